namespace VellaDor.Zombie
{
	/// <summary>
	/// Durations (in seconds unless the name says hours or days), bonuses and links of the game.
	/// </summary>
	public static class ZombieGameConstant
	{
		/// <summary>
		/// Yolo boost (fog away): one boost lasts an hour, stacked boosts last at most four hours,
		/// and while it runs all profit is doubled.
		/// </summary>
		public const int FogAwayOneHour = 3600;
		public const int FogAwaySecond = 4 * FogAwayOneHour;
		public const float FogAwayProfitBonus = 2f;

		/// <summary>
		/// Coffee time doubles revenue and speed for a minute (four times with the super coffee);
		/// the running bonus is kept here and goes back to the default when it ends.
		/// </summary>
		public const float CoffeeTimeSecond = 60f;
		public const float DefaultCoffeeTimeProfiBonus = 2f;
		public static float CoffeTimeProfitBonus = DefaultCoffeeTimeProfiBonus;

		public const int FacebookExtendTimeHours = 2;
		public const int FacebookFriendsCountDownDays = 3;

		/// <summary>
		/// Wait between free common chests, and between two moving-on runs.
		/// </summary>
		public const int FreeNormalChest = 4 * 3600;
		public const int MovingOnSecond = 3600;

		/// <summary>
		/// Lucky wheel offer: the salesman stays a minute, the next offer comes after half an hour.
		/// </summary>
		public const int SaleManOfferTime = 60;
		public const int LuckySpinCountDown = 1800;

		public const string GooglePlayStoreLink = "https://play.google.com/store/apps";
		public const string AppStoreLink = "https://apps.apple.com";

		/// <summary>
		/// The analytics accounts, to be filled in for a release.
		/// </summary>
		public const string GoogleAnalyticsTrackingCode = "YOUR_TRACKING_CODE";
		public const string FlurryApiKey = "YOUR_FLURRY_API_KEY";
	}
}
