using strange.extensions.mediation.impl;

namespace VellaDor.Zombie.UI
{
	/// <summary>
	/// The reward of a won battle: the wave's chest, and the button that takes it and opens the
	/// bonus gift spin.
	/// </summary>
	public class BattleWinPopup : View
	{
		public tk2dTextMesh lbChest;
		public tk2dUIItem openLuckySpinBtn;
	}
}
