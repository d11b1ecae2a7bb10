using System;
using VellaDor.Database.Google;

namespace VellaDor.Zombie
{
	/// <summary>
	/// The fixed values of one room, from its row of the room sheet. ID is 1-based.
	/// </summary>
	[Serializable]
	public class RoomInfo
	{
		public int ID;
		public string DisplayName;
		public float BaseLoadingTime;
		public double BaseSellingPrice;
		public double UpgradeStartingPrice;
		public float PriceUpgradeIncreasingPerLevel;
		public float WeaponDamageMultiplier;

		public RoomInfo(RoomInfoRawData row)
		{
			ID = row.ID;
			DisplayName = row.Displayname;
			BaseLoadingTime = row.Baseloadingtime;
			BaseSellingPrice = row.Basesellingprice;
			UpgradeStartingPrice = row.Upgradestartingprice;
			PriceUpgradeIncreasingPerLevel = row.Priceupgradeincreasingperlevel;
			WeaponDamageMultiplier = row.Weapondamagemultiplier;
		}
	}
}
