namespace VellaDor.Zombie.Battle
{
	/// <summary>
	/// Resources paths of the battle data sheets and of the projectile prefabs.
	/// </summary>
	public static class BattlePrefabName
	{
		/// <summary>
		/// Ends with a slash; projectile names such as "FlameThrower/FlameThrower_Room_12_Projectile"
		/// are appended to it.
		/// </summary>
		public const string PROJECTILE_FOLDER = "Battle/Projectiles/";

		/// <summary>
		/// A weapon's prefab is named after its weapon, a zombie's after its code name.
		/// </summary>
		public const string WEAPON_FOLDER = "Battle/Weapons/";
		public const string ZOMBIE_FOLDER = "Battle/Zombies/";
		public const string HELICOPTER_SKILL = "Battle/Skills/Helicopter";

		public const string ZOMBIE_CONFIG_DATA = "Data/Zombie";
		public const string ACTIVE_ABILITY_CONFIG_DATA = "Data/ActiveAbility";
		public const string PASSIVE_ABILITY_CONFIG_DATA = "Data/PassiveAbility";
		public const string WEAPON_CONFIG_DATA = "Data/Weapon";
		public const string BATTLE_BONUS_GIFT_DATA = "Data/BattleBonusGifts";
		public const string CARD_LEVEL_CONFIG_DATA = "Data/CardLevelData";
		public const string ROOM_ACHIEVEMENTS_DATA = "Data/RoomAchievements";
		public const string All_ROOM_ACHIEVEMENTS_DATA = "Data/AllRoomAchievements";
		public const string ROOM_INFO = "Data/RoomInfo";
		public const string CHEST_CONFIG_DATA = "Data/ChestData";
		public const string WAVE_CONFIG_DATA = "Data/BattleWave";
	}
}
