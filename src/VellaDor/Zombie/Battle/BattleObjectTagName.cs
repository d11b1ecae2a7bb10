namespace VellaDor.Zombie.Battle
{
	/// <summary>
	/// Tags of battle scene objects the code looks up.
	/// </summary>
	public static class BattleObjectTagName
	{
		public const string FortressGroundGrate = "FortressGroundGrate";
	}
}
