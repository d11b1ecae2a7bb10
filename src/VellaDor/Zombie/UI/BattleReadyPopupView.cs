using strange.extensions.mediation.impl;

namespace VellaDor.Zombie.UI
{
	/// <summary>
	/// The battle lobby: the button that starts the fight and the one that goes back home.
	/// </summary>
	public class BattleReadyPopupView : View
	{
		public tk2dUIItem btnBattle;
		public tk2dUIItem btnQuit;
	}
}
