namespace VellaDor.Zombie
{
	/// <summary>
	/// The global mode of play; Normal is the idle play state every popup returns to.
	/// </summary>
	public enum GameState : byte
	{
		Normal = 0,
		LevelUp,
		Upgrade,
		CoffeTime,
		LuckyWheel,
		AddFriend,
		MovingOn,
		MovingOnStart,
		GatherSurvivor,
		OpenChest,
		BattleLobby,
		Battle,
	}
}
