namespace VellaDor.Zombie
{
	/// <summary>
	/// Resources paths of the data files, the prefab templates and the pooled effects.
	/// </summary>
	public static class ResourceConfig
	{
		/// <summary>
		/// JSON text assets: the loading tips and texts (lists of I2 terms), the story config and
		/// the in-app purchase item information.
		/// </summary>
		public const string TipsData = "Data/Tips";
		public const string LoadingData = "Data/LoadingTexts";
		public const string Data_StoryConfig = "Data/StoryConfig";
		public const string IAPItemInformation = "Data/IAPItemInformation";
		public const string Data_ZombieConfig = "Data/ZombieConfig";

		/// <summary>
		/// Prefabs instantiated from Resources.
		/// </summary>
		public const string RoomTemplate = "Prefabs/Room";
		public const string SmallBluePrint3 = "BluePrint/SmallBluePrint3";
		public const string ItemUpgradeTemplate = "Prefabs/ItemUpgrade";
		public const string ItemRoomAchievementTemplate = "Prefabs/ItemRoomAchievement";
		public const string DailyRewardItem = "Prefabs/DailyRewardItem";
		public const string IAPTemplate = "Prefabs/IAPItem";

		/// <summary>
		/// Effects spawned through ObjectPool. The blueprint slot effects also have a
		/// "_Duplicated" variant.
		/// </summary>
		public const string GasEffect = "FX/GasEffect";
		public const string TapEffect = "FX/TapEffect";
		public const string FXGasFly = "FX/FXGasFly";
		public const string FXGasScale = "FX/FXGasScale";
		public const string FXSpendGas = "FX/FXSpendGas";
		public const string FXSpendSurvivor = "FX/FXSpendSurvivor";
		public const string FXZombieTap = "FX/FXZombieTap";
		public const string FXRoomBuilding = "FX/FXRoomBuilding";
		public const string FXBluePrintDoubleProfit = "FX/FXBluePrintDoubleProfit";
		public const string FXBluePrintFull = "FX/FXBluePrintFull";
		public const string FXBluePrintSlotThree = "FX/FXBluePrintSlotThree";
		public const string FXBluePrintSlotFour = "FX/FXBluePrintSlotFour";
		public const string FXBluePrintSlotSix = "FX/FXBluePrintSlotSix";
		public const string FXBluePrintSlotEight = "FX/FXBluePrintSlotEight";
		public const string FXLuckySpinExtraSpin = "FX/FXLuckySpinExtraSpin";
		public const string FXLuckySpinLevelUpDiscount = "FX/FXLuckySpinLevelUpDiscount";
		public const string FXLuckySpinYoloBoost = "FX/FXLuckySpinYoloBoost";
		public const string FXLuckySpin3Diamonds = "FX/FXLuckySpin3Diamonds";
		public const string FXLuckySpin10Diamonds = "FX/FXLuckySpin10Diamonds";
		public const string FXLuckySpinToolbox = "FX/FXLuckySpinToolbox";
		public const string FXLuckySpin20Survivors = "FX/FXLuckySpin20Survivors";
		public const string FXLuckySpin100Survivors = "FX/FXLuckySpin100Survivors";
	}
}
