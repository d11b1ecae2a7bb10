using strange.extensions.mediation.impl;

namespace VellaDor.Zombie.UI
{
	/// <summary>
	/// The bonus gift spin offered after a won battle: the spin button and the price of the next
	/// spin.
	/// </summary>
	public class BattleBonusGiftPopupView : View
	{
		public tk2dUIItem btnDoSpin;
		public tk2dTextMesh lbDiamondCost;
	}
}
