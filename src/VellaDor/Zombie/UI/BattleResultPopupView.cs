using strange.extensions.mediation.impl;

namespace VellaDor.Zombie.UI
{
	/// <summary>
	/// The end of a fight: won or lost, the gas its killed zombies earned, and the button that
	/// goes on.
	/// </summary>
	public class BattleResultPopupView : View
	{
		public tk2dTextMesh lbResult;
		public tk2dTextMesh lbGasReward;
		public tk2dUIItem btnContinue;
	}
}
