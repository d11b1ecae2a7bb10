using strange.extensions.mediation.impl;

namespace VellaDor.Zombie.UI
{
	/// <summary>
	/// Shown by the battle button once every wave has been won; its close button closes it.
	/// </summary>
	public class FinishAllBattlePopupView : View
	{
		public tk2dUIItem btnClose;
	}
}
