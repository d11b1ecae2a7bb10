namespace VellaDor.Database.Google
{
	/// <summary>
	/// Rarity of a weapon or ability card. The upper-case names are the sheet's; the other
	/// spellings name the same values.
	/// </summary>
	public enum RarityType : int
	{
		COMMON = 0,
		RARE = 1,
		LEGENDARY = 2,
		METAL = 3,
		Common = COMMON,
		Rare = RARE,
		Legendary = LEGENDARY,
		Default = COMMON,
	}

	public enum ChestType : int
	{
		Common = 0,
		Rare = 1,
		Legendary = 2,
		COMMON_CHEST = Common,
	}

	public enum DailyRewardType : int
	{
		Diamond = 0,
		CommonChest = 1,
		RareChest = 2,
		LegendaryChest = 3,
	}

	public enum BattleBonusRewardType : int
	{
		Diamond = 0,
		CommonChest = 1,
		RareChest = 2,
		LegendaryChest = 3,
	}

	/// <summary>
	/// What a passive ability raises or lowers; any type without its own label shows as zombie speed.
	/// </summary>
	public enum PassiveBonusType : int
	{
		Damage = 0,
		AttackSpeed = 1,
		ZombieHP = 3,
		PernaltyZombie = 4,
		DamageNAttackSpeed = 5,
		DamageNZombieSpeed = 6,
		AttackSpeedNZombieSpeed = 7,
	}
}
