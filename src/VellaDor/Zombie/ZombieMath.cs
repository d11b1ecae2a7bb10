/*
 * Game formulas and number formatting for the zombie game. It holds gas, revenue, upgrade-price
 * and survivor formulas on BigDouble, plus parsing and display helpers. Revenue flows from
 * RoomRevenue through ReCalculatedRoomRevenue into each room's stored RoomRevenue and
 * RoomRevenuePerSecond. GasPerSecond then sums the stored values for unlocked rooms. Numbers are
 * shown through DoubleToShortDouble or ConvertToWackyString, and StringToDouble reads the postfix
 * form back. Init fills WackyHashCode with the names of PostFixShortcut values 0 to 30.
 */
using System;
using System.Collections.Generic;
using VellaDor.Database;
using VellaDor.Database.Google;
using VellaDor.Big;
using VellaDor.Zombie.Battle;
using UnityEngine;

namespace VellaDor.Zombie {

	/// <summary>
	/// Mantissa plus suffix. ToString groups thousands and drops the fraction, so prefix 12.6 with
	/// postfix K prints as "13K".
	/// </summary>
	public class ShortDouble {
		public float prefixValue;
		public string postfixValue;
		public override string ToString(){
			return prefixValue.ToString("###,##0") + postfixValue;
		}
	}

	public static class ZombieMath {

		#region Enum
		/// <summary>
		/// Matches by name or numeric string, ignoring case by default. Enum.Parse throws on an
		/// unknown name.
		/// </summary>
		public static T ToEnum <T> (this string value, bool ignoreCase = true) {
			return (T) Enum.Parse(typeof(T), value, ignoreCase);
		}
		#endregion

		static Dictionary<string, int> djm;

		private static Dictionary<int, string> WackyHashCode {get; set;}

		/// <summary>
		/// 10^12, the unit that gas totals are divided by in the survivor formulas.
		/// </summary>
		public static BigDouble PowerOfTwelve = new BigDouble(Math.Pow(10,12));

        /// <summary>
        /// Below this, ConvertToWackyStringWithoutFloatPoint prints with G3 instead of a postfix.
        /// </summary>
        static double minToConvert = 1000;

		public static void Init() {
			WackyHashCode = new Dictionary<int, string>();
			for ( int i = 0; i < 31; i++ ) {
				WackyHashCode.Add(i, ((PostFixShortcut)i).ToString());
			}
		}

        /// <summary>
        /// Inverts NumberOfSurvivorCanBeCollected(IPlayerData). 2.7777… is 1/0.36, so x2 is the gas
        /// at which that method yields 10 new survivors before rounding. A 5 three orders below
        /// x2's exponent is then added on top.
        /// </summary>
        public static BigDouble MinimumGas(IPlayerData playerData) {
            BigDouble x = new BigDouble((playerData.OtherInfo.TotalSurvivorSinceGameStarted + 10) / (600f * playerData.Car.DistanceBonus));
            BigDouble x2 = PowerOfTwelve * x.Pow(2.7777777777777777d);
            return x2 + BigDouble.create((5), x2.exponent - 3);
        }

        /// <summary>
        /// Uses the last digit, except that 10–19 in each hundred always take "th". So 112 gives
        /// "112th", 22 gives "22nd" and -1 gives "-1st".
        /// </summary>
        public static string ConvertNumberToOrdinalIndicator(this int number) {
            string num = number.ToString();
            char c = num[num.Length - 1];
            if (Math.Abs(number % 100) / 10 == 1)
                c = '0';
            switch (c) {
                case '1':
                    return num + "st";

                case '2':
                    return num + "nd";

                case '3':
                    return num + "rd";

                default:
                    return num + "th";
            }
        }

        public static int NextLevelExp(int level, int numberOfKilledZoombie, int xValue = 50) {
            // Log base 100 gives 0 at level 1. At level 100 it gives 100^1.5 × 1 × 50 = 50000, and
            // then the kills are subtracted, so the result can be negative.
            return (int)Mathf.Round(Mathf.Pow(level, 1.5f) * Mathf.Log(level, 100) * xValue - numberOfKilledZoombie);
        }

        /// <summary>
        /// The general profit bonus is always scaled. The tap bonus is scaled only when it is at
        /// least 1, and a shrinking factor (time &lt; 1) leaves a tap bonus of about 1 alone.
        /// </summary>
        public static void IncreaseAllProfit(float time, IPlayerData playerData) {
            playerData.Bonus.ProfitBonus *= time;
            if (playerData.Tap.ProfitBonus >= 1f) {
                if (time < 1 && Mathf.Approximately(playerData.Tap.ProfitBonus, 1f))
                    return;
                playerData.Tap.ProfitBonus *= time;
            }

        }

        //x.xxxEXX => BigDouble   
        //xxxxxXXX => BigDouble   
        public static BigDouble ToBigDouble(this string value) {
            string[] arr = value.Split(new string[] { "E+" }, StringSplitOptions.None);
            if (arr.Length == 1) {
                return new BigDouble(Convert.ToDouble(arr[0]));
            } else {
                return new BigDouble(Convert.ToDouble(arr[0]), Convert.ToInt64(arr[1]));
            }
        }

        public static double NextSpecialBoxPrice(double currentPrice) {
			// 10% growth rounded to whole units: 100 becomes 110, and 7 becomes 8 (from 7.7).
			return Math.Round(currentPrice * 1.1);
		}

		public static BigDouble NextOneBoxGasPrice(BigDouble currentPrice) {
            return currentPrice * 10;
        }

		public static BigDouble TotalSurvivorProfitBonus(IPlayerData playerData){
			return playerData.Detail.survivor * playerData.Bonus.SurvivorProfitBonus;
		}

		/// <summary>
		/// Refreshes the stored revenue of every room, locked or not.
		/// </summary>
		public static void ReCalculatedAllRoomRevenue(RoomViewModelCollection roomViewModelCollection, IPlayerData playerData) {
			for ( int i = 0, cnt = roomViewModelCollection.Count; i < cnt; i++ )
				ReCalculatedRoomRevenue(roomViewModelCollection[i].model, playerData);
		}

		/// <summary>
		/// The revenue of one cycle, and per second over the room's loading time.
		/// </summary>
		public static void ReCalculatedRoomRevenue(IRoomData roomData, IPlayerData playerData) {
			// Assigned first because the per-second figure divides it by the room's
			// TotalLoadingTime.
			roomData.RoomRevenue = RoomRevenue(roomData, playerData);
			roomData.RoomRevenuePerSecond = roomData.RoomRevenue / roomData.TotalLoadingTime;
		}

		public static BigDouble HeighestTapProductionBonus(RoomViewModelCollection roomViewModelCollection, IPlayerData playerData) {
			// Room 0 seeds the maximum without an unlock check. Rooms from index 1 count only when
			// unlocked.
			BigDouble heighestTapperBonus = PerTapProductionBonus(roomViewModelCollection[0].model, playerData);

			for (int i = 1, cnt = roomViewModelCollection.Count; i < cnt; i++ ){
				RoomViewModel roomViewModel = roomViewModelCollection[i];
				if(!roomViewModel.model.IsUnlocked)
					continue;

				BigDouble roomProfitBonus = PerTapProductionBonus(roomViewModel.model, playerData);
				if(heighestTapperBonus < roomProfitBonus)
					heighestTapperBonus = roomProfitBonus;
			}

			return heighestTapperBonus;
		}

		/// <summary>
		/// Gas per tap = tap bonus × (1 + survivor bonus) × room bonus × level × √(base price /
		/// base loading time), divided by the room ID.
		/// </summary>
		public static BigDouble PerTapProductionBonus(IRoomData roomData, IPlayerData playerData) {
			//gas per tap
			return ((BigDouble)playerData.Tap.ProfitBonus * (1 + playerData.Bonus.TotalSurivorProfitBonus) * roomData.ProfitBonus * roomData.Level * Math.Sqrt(roomData.Info.BaseSellingPrice / roomData.Info.BaseLoadingTime) / roomData.Info.ID).RoundSmall(200);
		}

		public static BigDouble RoomNextLevelUpgradePrice(IRoomData roomData) {
			// Price for the next level. The starting price is first scaled by the temporary,
			// permanent and upgrade-bonus multipliers, then grown geometrically. For example,
			// start 100, growth 1.07 and current level 9 give 100 × 1.07^10 ≈ 196.7.
			return RoomNextLevelUpgradePrice(roomData.Info.UpgradeStartingPrice * roomData.LevelUpPriceReduceTemp * roomData.LevelUpPriceReducePermanent * roomData.LevelUpPriceUpgradeBonus, roomData.Info.PriceUpgradeIncreasingPerLevel, roomData.Level+1);
		}

		static BigDouble RoomNextLevelUpgradePrice(double startingPrice, float priceUpgradeInscreasingPerLevel, int level) {
			return ((BigDouble)startingPrice * BigDouble.Pow(priceUpgradeInscreasingPerLevel, level)).RoundSmall(200);
		}

		static public BigDouble RoomRevenue(IRoomData roomData, IPlayerData playerData) {
			// Each double-profit upgrade doubles revenue: 3 upgrades give ×8, and 0 or fewer give
			// ×1. The survivor bonus is added to a base of 1.
			float tmpProfit = roomData.DoubleProfitUpgradeTime < 1 ? 1f : Mathf.Pow(2,roomData.DoubleProfitUpgradeTime);
			return RoomRevenue(roomData.Level, roomData.Info.BaseSellingPrice, (tmpProfit * playerData.Bonus.PermamentProfitBonus * playerData.Bonus.ProfitBonus * roomData.ProfitBonus) * (playerData.Bonus.TotalSurivorProfitBonus + 1));
		}

		static public float TotalRoomLoadingTime (IRoomData roomData, IPlayerData playerData) {
			// A bonus below 1 is inverted and stored back on the room, so 0.5 becomes 2 for this
			// and later calls.
			if(roomData.LoadingTimeBonus < 1)
				roomData.LoadingTimeBonus = 1/roomData.LoadingTimeBonus;
			float x = roomData.Info.BaseLoadingTime / roomData.LoadingTimeBonus * playerData.Bonus.LoadingTimeBonus;
			// Floors the time at 0.00001, so a zero or negative loading time never becomes a zero
			// divisor.
			if (x <= 0.00001f)
				return 0.00001f;
			return x;
		}

		static BigDouble RoomRevenue(int level, double sellingPrice , BigDouble bonus) {
			// Level × price × bonus: level 10, price 4 and bonus 1.5 give 60.
			return ( (level * sellingPrice) * bonus).RoundSmall(200);
		}

		static public BigDouble OLD_NumberOfSurvivorCanBeCollected(IPlayerData playerModel) {
            // Adds distance bonus × gas / (3 × 10^12), kills / (level × 10) and unlocked rooms^4 /
            // 12, then subtracts the survivors from the last restart. The sum is floored at 0, and
            // 36 is added per finished move-on.
            BigDouble x = ((playerModel.Car.DistanceBonus * (playerModel.Detail.totalGasSinceLastTimeReset / (3 * PowerOfTwelve)) + new BigDouble((playerModel.OtherInfo.LifeTimeZombiesKilled / (playerModel.Detail.level * 10d) + Math.Pow(playerModel.Detail.totalRoomIDUnlocked, 4) / 12)) - playerModel.Detail.previousSurvivorFromLastTimeRestart));
            return ((x < 0 ? 0 : x) + (playerModel.OtherInfo.LifeTimeMovingOnFinished * 36)).RoundSmall();
		}

        static public BigDouble NumberOfSurvivorCanBeCollected(IPlayerData playerModel) {
			// Survivors = 600 × distance bonus × (gas since reset / 10^12)^0.36, minus the
			// survivors gained so far. With 10^12 gas and bonus 1 this is 600 before the
			// subtraction. If the subtraction throws, it is skipped. Negative results return 0.
			BigDouble x = (playerModel.Detail.totalGasSinceLastTimeReset / PowerOfTwelve).Pow(0.36);
			BigDouble y = BigDouble.create(0,0);
			try {
				y = (600 * playerModel.Car.DistanceBonus) * x - playerModel.OtherInfo.TotalSurvivorSinceGameStarted;
			} catch (Exception) {
				y = (600 * playerModel.Car.DistanceBonus) * x;
			}
			return y < 0 ? 0 : y.RoundSmall();
		}

		static public BigDouble NumberOfSurvivorCanBeCollected(float carUpgradePercentage, BigDouble gas, int numberOfKilledZombie,  int level, BigDouble lastSurvivor, int totalRoomUnlocked, int restartTimes, int xValue = 118, int yValue = 14, int zValue = 10){
			// kills / (level × zValue) is integer division, so 25 kills at level 1 give 2. Totals
			// below 1 return 0.
			BigDouble survivor = new BigDouble(carUpgradePercentage) * (gas / PowerOfTwelve) + new BigDouble(numberOfKilledZombie / (level*zValue)) + (Math.Pow(totalRoomUnlocked,4) / 12 - lastSurvivor) + (restartTimes*4);
			if( survivor < 1){
				return new BigDouble(0);
			}
			return survivor.RoundSmall();
		}

		static public BigDouble CarTravelDistance(float carUpgradePercentage, BigDouble gas){
			// Car percentage × √(gas / 10^1.5). Percentage 1 with gas 31622.8 gives √1000 ≈ 31.6.
			return (carUpgradePercentage * (gas / Math.Pow(10,1.5)).Pow(0.5)).RoundSmall ();
		}

		static public ShortDouble DoubleToShortDouble(double value){
			// g6 keeps plain notation below 10^6, so 45000 takes the K path and becomes 45K.
			// 12345678 prints as "1.23457e+07". Its exponent 7 splits into group 2 and remainder
			// 1, giving prefix 12.3457 and postfix PostFixShortcut 2.
			string num = value.ToString ("g6");

			ShortDouble result = new ShortDouble();

			string[] arr = num.Split('e');
			if (arr.Length > 1) {
				int totalExponent = int.Parse (arr [1].Substring (1, arr [1].Length - 1));
				int numOfIncreaseExponent = totalExponent / 3;
				int remains = totalExponent % 3;
				result.prefixValue = float.Parse (arr[0]) * Mathf.Pow (10, remains);
				result.postfixValue = ((PostFixShortcut)numOfIncreaseExponent).ToString ();
			} else {
				string s = arr[0].Split('.')[0];
				if(s.Length >= 4){
					result.postfixValue = PostFixShortcut.K.ToString();
					result.prefixValue = (float)value / 1000f;
				} else {
					result.postfixValue = string.Empty;
					result.prefixValue = (float)value;
				}
			}
			
			return result;
		}

		public static double StringToDouble(string value) {
			if ( value.Length > 1) {
				if ( !Char.IsNumber(value[value.Length - 1]) ) {
					if ( !Char.IsNumber(value[value.Length - 2]) ){
						// GetHashCode on the enum yields its underlying value, used as the power
						// of 1000.
						int power = ToEnum< PostFixShortcut >(value.Substring(value.Length - 2, 2)).GetHashCode();
						return Convert.ToDouble(value.Substring(0, value.Length - 2)) * Math.Pow(10, 3 * power);
					}
					int power2 = ToEnum< PostFixShortcut >((value[value.Length - 1]).ToString()).GetHashCode();
					return Convert.ToDouble(value.Substring(0, value.Length - 1)) * Math.Pow(10, 3 * power2);
				}
				return Convert.ToDouble(value);
			}
			return Convert.ToDouble(value);
		}

		/// <summary>
		/// Reads the stored per-second revenue, so ReCalculatedRoomRevenue must have run for the
		/// sum to be current.
		/// </summary>
		public static BigDouble GasPerSecond(this RoomViewModelCollection roomModel){
			BigDouble accumulatedGas = new BigDouble(0);
			for(int i = 0; i < roomModel.Count; i++){
				if(roomModel[i].model.IsUnlocked)
					accumulatedGas += roomModel[i].model.RoomRevenuePerSecond;
			}
			return accumulatedGas;
		}

		public static BigDouble DuplicatedBluePrintPartGasBonus(this RoomViewModelCollection roomModel){
			return (roomModel.GasPerSecond() * 1.5f).RoundSmall();
		}


        public static string ConvertToWackyString(this float realValue) 
        {
            return ((BigDouble)realValue).ConvertToWackyString(2);
        }

        public static string ConvertToWackyString(this int value)
        {
            return ((BigDouble)value).ConvertToWackyString();
        }

        /// <summary>
        /// Sums this rarity's entries from index level onward: data [2, 3, 5] with level 1 gives 8.
        /// A level at or past the end gives 0. The config is read on each call.
        /// </summary>
        public static int MaxCardOfRarityAtLevel(RarityType cardRarity, int level)
        {
            int result = 0;
            List<int> data = ConfigReader.ReadCardLevelData()[cardRarity];
            for(int i = 0; i < data.Count; i++)
            {
                if (i < level)
                    continue;

                result += data[i];
            }
            return result;
        }

        public static string TimeSpanToString(this TimeSpan time)
        {
            // Lists only nonzero units, so 1 day and 5 minutes gives "1D 5M " with a trailing
            // space. A zero span gives an empty string.
            return (time.Days > 0 ? time.Days + "D " : string.Empty) + (time.Hours > 0 ? time.Hours + "H " : string.Empty) + (time.Minutes > 0 ? time.Minutes + "M " : string.Empty) + (time.Seconds > 0 ? time.Seconds + "SEC" : string.Empty);
        }

        public static string ShortTime(this TimeSpan time)
        {
            // Shows only the largest nonzero unit below days, so exactly one day gives an empty
            // string.
            if (time.Hours > 0)
                return time.Hours + "H";
            else if (time.Minutes > 0)
                return time.Minutes + "M";
            else if (time.Seconds > 0)
                return time.Seconds + "S";
            else
                return string.Empty;
        }

        public static string ConvertToWackyStringWithoutFloatPoint(this double realValue)
        {
            // Values from 1000 up get a postfix. Smaller ones use G3, so 12.345 becomes "12.3".
            if (realValue >= minToConvert)
            {
                return new BigDouble(realValue).ConvertToWackyString(2);
            }

            return realValue.ToString("G3");
        }



        public static string ConvertToWackyString(this BigDouble bigNumber, int precision = 2)
        {

            // From exponent 3 up, 5 × 10^(exponent−3) is subtracted before formatting, so 2.5 ×
            // 10^6 becomes 2.495 × 10^6. If that lowers the exponent, as with 1.002 × 10^6 minus
            // 5000, the original value is used instead.
            BigDouble x = (bigNumber.exponent < 3 ? bigNumber : (bigNumber - BigDouble.create(5,bigNumber.exponent-3)));
            x = (x.exponent < bigNumber.exponent ? bigNumber : x);
            precision = ((x.exponent < bigNumber.exponent) && ((int)bigNumber.exponent % 3 != 0 )? precision - 1 : precision);
            return BigString.ToString(x, precision);
        }

    }
}
