/*
 * Describes one room's state: equipped weapon and ability names with their last values, attack
 * bonuses, friend data, unlock and display flags, level and price modifiers, blueprint and unlock
 * condition, loading times and revenue. SetToDefaultValue and ToJson let callers reset it and
 * write it out as a JSONObject.
 */
using System.Collections.Generic;
using VellaDor.Big;

namespace VellaDor.Zombie {
	public interface IRoomData {
		string WeaponName{get; set; }
		string AbilityName{get; set; }
		string LastWeaponName{get; set;}
		string LastAbilityName{get; set;}
		double AtkDmgBonus{get; set; }
		double AtkSpeedBonus { get; set; }
		int FacebookFriendNumber{get; set; }
		List<string> FriendIDs{get; set;}
		int ID { get; set; }
		bool IsFirstTimeUnlocked { get; set; }
		bool AutoCollectProduction { get; set; }
		bool RateDisplay { get; set; }
		bool IsUnlocked { get; set; }
		int Level { get; set; }
		float LoadingTimeBonus { get; set; }
		double ProfitBonus { get; set; }
		float LevelUpPriceReducePermanent { get; set; }
		float LevelUpPriceReduceTemp { get; set; }
		float LevelUpPriceUpgradeBonus { get; set; }
		int DoubleProfitUpgradeTime { get; set; }
		BluePrintCollection BluePrint { get; set; }
		RoomUnlockCondition UnlockCondition { get; set; }
		RoomInfo Info { get; set; }
		bool IsGathered { get; set; }
		float CurrentLoadingTime { get; set; }
		/// <summary>
		/// Revenue, current revenue, revenue per second and upgrade price use BigDouble from
		/// VellaDor.Big, while the bonus and time fields stay double or float.
		/// </summary>
		BigDouble RoomRevenue { get; set; }
		BigDouble CurrentRoomRevenue { get; set; }
		float TotalLoadingTime { get; set; }
		BigDouble NextUpgradePrice { get; set; }
		BigDouble RoomRevenuePerSecond { get; set; }
		bool IsAbleToBuildWithBluePrint { get; set; }
		int NextLevelEffected { get; set; }
		int PreviousLevelEffected { get; set; }
		bool ActiveBluePrintEffect { get; set; }
		void SetToDefaultValue();
		JSONObject ToJson();
	}
}
