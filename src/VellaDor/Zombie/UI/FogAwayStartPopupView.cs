using strange.extensions.mediation.impl;

namespace VellaDor.Zombie.UI
{
	/// <summary>
	/// The buttons of the popup that offers the fog-away boost, and its diamond price.
	/// </summary>
	public class FogAwayStartPopupView : View
	{
		public tk2dUIItem btnWatchAd;
		public tk2dUIItem btnBuyWithDiamond;
		public tk2dTextMesh priceText;
	}
}
