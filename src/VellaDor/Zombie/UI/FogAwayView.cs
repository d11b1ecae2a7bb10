using UnityEngine;
using DG.Tweening;
using strange.extensions.mediation.impl;

namespace VellaDor.Zombie.UI
{
	/// <summary>
	/// Bottom-bar boost button. While a boost runs it shows the double icon and the time left.
	/// </summary>
	public class FogAwayView : View, IButton
	{
		public tk2dUIItem btnFogAway;
		public tk2dSprite fogAwayIcon;
		public tk2dTextMesh fogAwayCountDown;
		public GameObject doubleIcon;

		public bool IsEnable { get; set; }

		public ButtonClickSignal clickSignal { get; set; }

		public GameObject buttonObj
		{
			get
			{
				return gameObject;
			}
		}

		/// <summary>
		/// Slides in to Y -5 only when asked and enabled; any other call slides it out to Y -20,
		/// so a disabled button stays hidden.
		/// </summary>
		public void Appear(bool isOn = true)
		{
			if (isOn && IsEnable)
			{
				transform.DOLocalMoveY(-5, 0.5f).SetEase(Ease.OutBack);
			}
			else
			{
				transform.DOLocalMoveY(-20, 0.5f).SetEase(Ease.InBack);
			}
		}
	}
}
