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
		/// <summary>
		/// The tutorial's name for the idle play state.
		/// </summary>
		Gameplay = Normal,
		/// <summary>
		/// The main screen's buttons' name for the idle play state.
		/// </summary>
		Home = Normal,
	}

	/// <summary>
	/// Other names the tutorial and popups use for the idle play state.
	/// </summary>
	public static class PresentationState
	{
		public const GameState Gameplay = GameState.Normal;
	}

	public static class GameStates
	{
		public const GameState Running = GameState.Normal;
	}

	public static class StateName
	{
		public const GameState IDLE = GameState.Normal;
	}

	public static class GlobalGameState
	{
		public const GameState Normal = GameState.Normal;
	}
}
