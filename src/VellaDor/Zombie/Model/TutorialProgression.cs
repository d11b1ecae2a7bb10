using System;

namespace VellaDor.Zombie.Model
{
	/// <summary>
	/// Which tutorial steps the player has been through.
	/// </summary>
	[Serializable]
	public class TutorialProgression
	{
		public bool IsDone;
		public bool IsShowSurvivorStep;
		public bool IsShowChestShopStep;
		public bool IsShowBluePrintStep;
		public bool IsShowFirstTimeBattleStep;
		public bool IsShowFirstTimeWinBattleStep;
		public bool IsShowFirstTimeOpenChest;
		public int FirstTimeOpenChestState;
	}
}
