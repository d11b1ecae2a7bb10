/*
 * Serializable tap-bonus state holding a level, a profit bonus and a total tap count, all starting
 * at zero. ToJson writes the three values under keys spelled like their fields.
 */
using System;

namespace VellaDor.Zombie
{
	[System.Serializable]
	public class TapBonus
	{
		public int Level;
		public float ProfitBonus;
		public int TotalTapSinceGameStart;
		private  System.Collections.Generic.Dictionary<string, string> data;

		public TapBonus ()
		{
			Level = 0;
			ProfitBonus = 0;
			TotalTapSinceGameStart = 0;
		}


		public JSONObject ToJson()
		{
			JSONObject json=new JSONObject();
			json.AddField("Level",Level);
			json.AddField("ProfitBonus",ProfitBonus);
			json.AddField("TotalTapSinceGameStart",TotalTapSinceGameStart);
			return json;
		}
	}
}
