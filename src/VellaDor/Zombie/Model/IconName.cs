namespace VellaDor.Zombie.Model
{
	/// <summary>
	/// tk2d sprite names set on icons at run time.
	/// </summary>
	public static class IconName
	{
		public const string Gas = "icon_gas";
		public const string Diamond = "icon_diamond";
		public const string commonChest = "chest_common";
		public const string rareChest = "chest_rare";
		public const string legendaryChest = "chest_legendary";

		/// <summary>
		/// Walker health bar: state 1 is full (three taps to kill), state 3 is one tap from death.
		/// </summary>
		public const string ZHeathBarState1 = "zombieHPbar_state1";
		public const string ZHeathBarState2 = "zombieHPbar_state2";
		public const string ZHeathBarState3 = "zombieHPbar_state3";

		public const string Video = "icon_video";
		public const string GreenTick = "icon_greenTick";
		public const string Awesome = "icon_awesome";
		public const string Cancel = "button_cancel";
		public const string LevelUp = "button_levelUp";
		public const string LuckyWheel = "button_luckyWheel";
		public const string RadioActive = "button_radioActive";
		public const string RadioInActive = "button_radioInActive";
		public const string CarEmpty = "car_empty";
		public const string CarFull = "car_full";
		public const string BuildFloorDone = "button_buildFloorDone";
		public const string GameCenterOn = "button_gameCenter_on";
		public const string GameCenterOff = "button_gameCenter_off";
		public const string SyncOn = "button_sync_on";
		public const string SyncOff = "button_sync_off";
	}
}
