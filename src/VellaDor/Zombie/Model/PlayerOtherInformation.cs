/*
 * A serializable record of the player's counters, first-time flags, timings, purchase tallies and
 * IDs, with public fields so it can be saved and restored as a whole. The constructor sets the
 * starting state: three flags on, the start time taken from the clock, and both IDs empty.
 */
using System;
using VellaDor.Big;

namespace VellaDor.Zombie.Model
{
	/// <summary>
	/// Lifetime counters, first-time flags and identities of the player.
	/// </summary>
	[Serializable]
	public class PlayerOtherInformation
	{
		/// <summary>
		/// Counters start at 0, and flags other than those set in the constructor start false,
		/// which are the field defaults.
		/// </summary>
		public int WatchingAdsTimes;
		public int TotalYoloBoostUsed;
		public int TotalCoffeTimeUsed;
		public int TotalLuckySpinUsed;
		public int TotalBlueBoxOpened;
		public int LifeTimeMovingOnFinished;
		public long LastTimeUseDailyDouble;
		public long LifeTimeTap;
		public int LifeTimeZombiesKilled;
		public int DifferentRoom;
		public int TotalInvitedFriends;
		public bool IsUnlocked9thRoom;
		public bool AlReadyOpenedGame;
		public bool FirstTimeUseMovingOn;
		public int TotalSpecialBoxOpened;
		public int TotalOneBoxGasOpened;
		public int PlayerLoginTime;
		public bool IsShowedFlyZombie;
		public bool FirstTimeLoginFacebookSucceed;
		public bool FirstTimeClickOnAddFriendButton;
		public bool FirstTimeClickOnLuckyWheelButton;
		public bool FirstTimeUnlocked9thRoom;
		public double LastIdleTime;
		public DateTime timeStartGame;
		public double TotalTimePlayed;
		public int TotalLuckyWheelUsed;
		public int TotalFlyingZombieKilled;
		public int TotalDailyDoubleUsed;
		public BigDouble TotalDiamondsSpent;
		public int NumberOfSmallPackBought;
		public int NumberOfMediumPackBought;
		public int NumberOfPopularPackBought;
		public int NumberOfBestValueBought;
		public int NumberOfOneBoxGas;
		public string PlayerID;
		public string FacebookID;
		public double TotalSurvivorSinceGameStarted;
		public double TotalSurvivorUsed;
		public bool IsShowedManagerInstruction;
		public bool IsShowedWorkShopManagerInstruction;

		public PlayerOtherInformation()
		{
			// These first-time flags start set, as the saved table's defaults do.
			FirstTimeClickOnAddFriendButton = true;
			FirstTimeClickOnLuckyWheelButton = true;
			FirstTimeUnlocked9thRoom = true;
			// DateTime.Now is the device's local time at construction, not UTC.
			timeStartGame = DateTime.Now;
			// Empty strings rather than null, so code that compares or concatenates the IDs needs
			// no null check before they are set.
			PlayerID = string.Empty;
			FacebookID = string.Empty;
		}
	}
}
