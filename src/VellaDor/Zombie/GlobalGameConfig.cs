/*
 * Holds game-wide tuning values behind IGlobalGameConfig, filled through property setters after
 * construction. TapBonusConfig entries pair a bonus with the tap count that unlocks it.
 */
using VellaDor.Zombie.Model.BluePrint;
using UnityEngine;
using System.Collections.Generic;
using VellaDor.Zombie.Model;

namespace VellaDor.Zombie
{
	public class GlobalGameConfig : IGlobalGameConfig
	{
		public List<TapBonusConfig> TapBonusConfig { get;set; }
        public BluePrintDropRate BluePrintDropRate { get;set; }
		public int RoomIDToUnlockMovingOn{ get; set; }
		public float PerFacebookFriendProfit{get;set;}
		public BluePrintConfig BluePrint{ get; set; } 

		public GlobalGameConfig ()

		{
            
		}
	}


	public class TapBonusConfig
	{
		public float Bonus;
		public int NumberOfTapToUnlock;
	}
}
