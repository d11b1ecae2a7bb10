/*
 * Holds one room's saved and running state: equipment names, bonus factors, level, production
 * timing and revenue, with the room's fixed facts kept in Info. The constructor sets Info, ID, the
 * unlock condition and an empty blueprint collection before it calls SetToDefaultValue. That order
 * must be kept, because SetToDefaultValue reads Info and resets BluePrint. ToJson writes only a
 * few of the fields.
 */
using System;
using System.Collections.Generic;
using VellaDor.Big;

namespace VellaDor.Zombie
{
	/// <summary>
	/// The state of one room, built from its sheet row; ID is the 1-based room number.
	/// </summary>
	[Serializable]
	public class RoomData : IRoomData
	{
		public RoomData(RoomInfo info)
		{
			Info = info;
			ID = info.ID;
			UnlockCondition = new RoomUnlockCondition(info);
			BluePrint = new BluePrintCollection();
			SetToDefaultValue();
		}

		public string WeaponName { get; set; }
		public string AbilityName { get; set; }
		public string LastWeaponName { get; set; }
		public string LastAbilityName { get; set; }
		public double AtkDmgBonus { get; set; }
		public double AtkSpeedBonus { get; set; }
		public int FacebookFriendNumber { get; set; }
		public List<string> FriendIDs { get; set; }
		public int ID { get; set; }
		public bool IsFirstTimeUnlocked { get; set; }
		public bool AutoCollectProduction { get; set; }
		public bool RateDisplay { get; set; }
		public bool IsUnlocked { get; set; }
		public int Level { get; set; }
		public float LoadingTimeBonus { get; set; }
		public double ProfitBonus { get; set; }
		public float LevelUpPriceReducePermanent { get; set; }
		public float LevelUpPriceReduceTemp { get; set; }
		public float LevelUpPriceUpgradeBonus { get; set; }
		public int DoubleProfitUpgradeTime { get; set; }
		public BluePrintCollection BluePrint { get; set; }
		public RoomUnlockCondition UnlockCondition { get; set; }
		public RoomInfo Info { get; set; }
		public bool IsGathered { get; set; }
		public float CurrentLoadingTime { get; set; }
		public BigDouble RoomRevenue { get; set; }
		public BigDouble CurrentRoomRevenue { get; set; }
		public float TotalLoadingTime { get; set; }
		public BigDouble NextUpgradePrice { get; set; }
		public BigDouble RoomRevenuePerSecond { get; set; }
		public bool IsAbleToBuildWithBluePrint { get; set; }
		public int NextLevelEffected { get; set; }
		public int PreviousLevelEffected { get; set; }
		public bool ActiveBluePrintEffect { get; set; }

		/// <summary>
		/// A locked room at level 1 with no equipment, neutral bonuses and nothing produced.
		/// </summary>
		public void SetToDefaultValue()
		{
			// Having no equipment is marked with the text "empty", not with null.
			WeaponName = "empty";
			AbilityName = "empty";
			LastWeaponName = "empty";
			LastAbilityName = "empty";
			AtkDmgBonus = 1;
			AtkSpeedBonus = 1;
			FacebookFriendNumber = 0;
			// A new list is made on each reset, so a reset drops the old friend IDs even if
			// another object still holds the previous list.
			FriendIDs = new List<string>();
			IsFirstTimeUnlocked = true;
			AutoCollectProduction = false;
			RateDisplay = false;
			IsUnlocked = false;
			Level = 1;
			LoadingTimeBonus = 1;
			ProfitBonus = 1;
			LevelUpPriceReducePermanent = 1;
			LevelUpPriceReduceTemp = 1;
			LevelUpPriceUpgradeBonus = 1;
			DoubleProfitUpgradeTime = 0;
			BluePrint.Reset();
			IsGathered = false;
			CurrentLoadingTime = 0;
			RoomRevenue = 0;
			CurrentRoomRevenue = 0;
			// The loading time resets to the base value from Info, which is why Info must be set
			// before this method runs.
			TotalLoadingTime = Info.BaseLoadingTime;
			// Computed after Level and the price factors have been reset, so ZombieMath receives
			// the room in its default state; moving this line higher would price the room from the
			// old values.
			NextUpgradePrice = ZombieMath.RoomNextLevelUpgradePrice(this);
			RoomRevenuePerSecond = 0;
			IsAbleToBuildWithBluePrint = false;
			NextLevelEffected = 0;
			PreviousLevelEffected = 0;
			ActiveBluePrintEffect = false;
		}

		/// <summary>
		/// Only the ID, level, unlock flag, equipped names and DoubleProfitUpgradeTime are written;
		/// bonuses, revenue and timing are left out.
		/// </summary>
		public JSONObject ToJson()
		{
			JSONObject json = new JSONObject();
			json.AddField("ID", ID);
			json.AddField("Level", Level);
			json.AddField("IsUnlocked", IsUnlocked);
			json.AddField("WeaponName", WeaponName);
			json.AddField("AbilityName", AbilityName);
			json.AddField("DoubleProfitUpgradeTime", DoubleProfitUpgradeTime);
			return json;
		}
	}
}
