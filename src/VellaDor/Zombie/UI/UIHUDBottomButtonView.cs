using UnityEngine;
using strange.extensions.mediation.impl;

namespace VellaDor.Zombie.UI
{
	/// <summary>
	/// The bottom bar that holds the main screen's buttons; the tutorial slides it sideways and
	/// shows its overlay image.
	/// </summary>
	public class UIHUDBottomButtonView : View
	{
		public GameObject overlayImage;

		public void ShowOverlayImage(bool isShow)
		{
			overlayImage.SetActive(isShow);
		}
	}
}
