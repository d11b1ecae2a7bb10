/*
 * Holds the player's global profit multipliers and timed bonus states, and can export them to
 * JSON. Multipliers start at 1, and the survivor and per-friend rates start at 0.02.
 * SetToDefatulValueAfterMovingOn resets the location-bound values on a move. It keeps fog-away in
 * effect by reapplying its multiplier while the fog-away timer still runs.
 */
using System;
using strange.extensions.injector.impl;
using UnityEngine;
using VellaDor.Zombie.Common;
using VellaDor.Zombie.Model;
using VellaDor.Big;

namespace VellaDor.Zombie
{
	[System.Serializable]
	public class GlobalBonus
    {
		public float PermamentProfitBonus;
		public double ProfitBonus;
        public BigDouble TotalSurivorProfitBonus; 
		public float LoadingTimeBonus;
        public float SurvivorProfitBonus; 
        public bool IsApplyFogAway; 
        public bool IsCoffeeTimeActivated;
        public bool IsFacebookFriendsActivated;
		public int CoffeeTimeCountDownRemain;
        public BigDouble CoffeeTimeGasProduced;
        public int FogAwayTimeRemain; 
		public float ProfitBonusPerFBFriend;
		public long FacebookTimeRemain;
        public bool IsSuperCoffeeTimeAvailable;

		private  System.Collections.Generic.Dictionary<string, string> data;

		public GlobalBonus ()
		{
			PermamentProfitBonus = 1;
			ProfitBonus = 1;
			LoadingTimeBonus = 1;
			// This 0.02 starting rate is repeated in SetToDefatulValueAfterMovingOn, so change
			// both together.
			SurvivorProfitBonus = 0.02f;
			ProfitBonusPerFBFriend = 0.02f;
            
            IsApplyFogAway = false; 
            FogAwayTimeRemain = 0;
            FacebookTimeRemain = 0;
            IsCoffeeTimeActivated = false;
            IsFacebookFriendsActivated = false;
            IsSuperCoffeeTimeAvailable = false;
            CoffeeTimeGasProduced = new BigDouble(0);
        
		}

		public JSONObject ToJson()
		{
			JSONObject json=new JSONObject();
			json.AddField("PermamentProfitBonus",PermamentProfitBonus);
			// ProfitBonus is written as a string, unlike the numeric fields around it, so readers
			// must parse it back.
			json.AddField("ProfitBonus",ProfitBonus.ToString());
			json.AddField("LoadingTimeBonus",LoadingTimeBonus);
			json.AddField("SurvivorProfitBonus",SurvivorProfitBonus);
			json.AddField("ProfitBonusPerFBFriend",ProfitBonusPerFBFriend);
			json.AddField("IsApplyFogAway",IsApplyFogAway);
			json.AddField("FogAwayTimeRemain",FogAwayTimeRemain);
			json.AddField("FacebookTimeRemain",FacebookTimeRemain);
			json.AddField("IsCoffeeTimeActivated",IsCoffeeTimeActivated);
			json.AddField("IsFacebookFriendsActivated",IsFacebookFriendsActivated);
			json.AddField("IsSuperCoffeeTimeAvailable",IsSuperCoffeeTimeAvailable);
			json.AddField("CoffeeTimeCountDownRemain",CoffeeTimeCountDownRemain);

			return json;
		}
        //Reset bonus values  when Changing location    
	    public void SetToDefatulValueAfterMovingOn()
		{
            // PermamentProfitBonus, the fog-away timer and the Facebook state are not reset, so
            // they carry over to the new location.
            SurvivorProfitBonus = 0.02f;
            ProfitBonusPerFBFriend = 0.02f;
            ProfitBonus = 1;
            LoadingTimeBonus = 1;
            IsCoffeeTimeActivated = false;
            // ProfitBonus is reset to 1 first, so the fog multiplier never stacks on the old
            // location's bonus. With FogAwayTimeRemain at 30, ProfitBonus becomes 1 ×
            // FogAwayProfitBonus; at 0 it stays 1.
            if(FogAwayTimeRemain>0)
            {         
                ProfitBonus *= ZombieGameConstant.FogAwayProfitBonus;
            }
		}
	}
}
