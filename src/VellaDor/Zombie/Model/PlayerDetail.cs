using System;
using System.Collections.Generic;
using VellaDor.Big;

namespace VellaDor.Zombie.Model
{
	/// <summary>
	/// The player's core profile: level, currencies, counters and the times of timed features
	/// (times are DateTime ticks, countdowns are seconds).
	/// </summary>
	[Serializable]
	public class PlayerDetail
	{
		public string provider;
		public BigDouble diamond;
		public BigDouble gas;
		public BigDouble survivor;
		public BigDouble previousSurvivor;
		public int level;
		public int noOfTap;
		public int luckySpinRemain;
		public int luckSpineCummutative;
		public long lastTimeUsedFogAway;
		public long lastTimeUsedMovingOn;
		public long lastTimeUsedLuckySpinOffer;
		public long lastTimeGetFreeChest;
		public int luckySpinOfferTimeRemain;
		public int makingCoffeeTimeCountDown;
		public int saleManOfferTime;
		public long firstTimeFacebookFriendsActivated;
		public int nextLevelExp;
		public int toolbox;
		public BigDouble totalGasSinceLastTimeReset;
		public BigDouble sessionGasEarning;
		public BigDouble totalLifeTimeGas;
		public BigDouble gasPerSecond;
		public bool isMovingOnUnlocked;
		public List<int> boughtItemIDCollection;
		public int totalRoomUnderTenUnlocked;
		public BigDouble previousSurvivorFromLastTimeRestart;
		public long pauseTime;
		public List<int> roomIDUlockedCollection;
		public int totalOfLosingBattle;
		public int totalOfWinningBattle;
		public int totalFriends;
		public string[] friendIDs;
		public long lastTimeBattle;
		public long lastTimeGetDailyReward;
		public int currentDailyReward;
		public int beingBattleBonusReward;
		public int uniqueToolBox;
		public int nextMovingRewardChest;
		public int totalCommonChestOpened;
		public int totalRareChestOpened;
		public int totalLegendaryChestOpened;
		public int movingOnRareChestRate;
		public int maxTotalRoomUnlock;

		/// <summary>
		/// The number of rooms unlocked so far.
		/// </summary>
		public int totalRoomIDUnlocked
		{
			get { return roomIDUlockedCollection.Count; }
		}

		public PlayerDetail()
		{
			provider = string.Empty;
			level = 1;
			nextLevelExp = ZombieMath.NextLevelExp(level + 1, 0);
			boughtItemIDCollection = new List<int>();
			roomIDUlockedCollection = new List<int>();
			friendIDs = new string[0];
			// The next moving-on chest is a common one, and a rare one comes at 5% odds.
			nextMovingRewardChest = 1;
			movingOnRareChestRate = 5;
		}
	}
}
