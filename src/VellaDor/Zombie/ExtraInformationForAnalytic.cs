/*
 * Holds per-item purchase counters for analytics and writes them out as one JSON object. Every
 * counter starts at zero and is incremented elsewhere as purchases succeed. ToJson emits each
 * counter under a key spelled like its field.
 */
using System;
using VellaDor.Zombie.Model;
using VellaDor.Zombie.Common;
using strange.extensions.command.impl;

namespace VellaDor.Zombie
{
	[System.Serializable]
	public class ExtraInformationForAnalytic
	{
		public int LuckyWheelBought;
		public int YoloBought;
		public int CoffeeBought;
		public int AlmightyFingerBought;
		public int CarUpgradeBought;
		public int BlueprintsBought;
		public int UniqueBlueprintBought;
		public int Move4hoursBought;
		public int Move24hoursBought;
		public int CollectWithoutRestartingBought;
		public int PermanentProfitx3Bought;
		public int Move7daysBought;

		/// <summary>
		/// Setting every counter to zero only restates the int default, so a new record counts no
		/// purchases.
		/// </summary>
		public ExtraInformationForAnalytic()
		{
			LuckyWheelBought=0;
			YoloBought=0;
			CoffeeBought=0;
			AlmightyFingerBought=0;
			CarUpgradeBought=0;
			BlueprintsBought=0;
			UniqueBlueprintBought=0;
			Move4hoursBought=0;
			Move24hoursBought=0;
			CollectWithoutRestartingBought=0;
			PermanentProfitx3Bought=0;
			Move7daysBought=0;
		}

		/// <summary>
		/// Each counter needs its own AddField line. A new field without one is silently left out
		/// of the output, and renaming a key breaks any reader expecting the old one.
		/// </summary>
		public JSONObject ToJson()
		{
			JSONObject json=new JSONObject();
			json.AddField("LuckyWheelBought",LuckyWheelBought);
			json.AddField("YoloBought",YoloBought);
			json.AddField("CoffeeBought",CoffeeBought);
			json.AddField("AlmightyFingerBought",AlmightyFingerBought);
			json.AddField("CarUpgradeBought",CarUpgradeBought);
			json.AddField("BlueprintsBought",BlueprintsBought);
			json.AddField("UniqueBlueprintBought",UniqueBlueprintBought);
			json.AddField("Move4hoursBought",Move4hoursBought);
			json.AddField("Move24hoursBought",Move24hoursBought);
			json.AddField("CollectWithoutRestartingBought",CollectWithoutRestartingBought);
			json.AddField("PermanentProfitx3Bought",PermanentProfitx3Bought);
			json.AddField("Move7daysBought",Move7daysBought);
			return json;
		}
	}
}
