namespace VellaDor.Zombie
{
	/// <summary>
	/// The buttons of the main screen that ButtonController shows, hides and enables.
	/// </summary>
	public enum ButtonState : byte
	{
		MainMenu,
		Close,
		LevelUp,
		Upgrade,
		FogAway,
		WorkFaster,
		LuckyTime,
		AddFriends,
		MovingOn,
		battle,
		saleOff,
	}
}
