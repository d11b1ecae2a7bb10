/*
 * Plays the game's boosts, daily reward and lucky wheel through Engine and checks what they do to
 * room revenue, player data and popups. Each test begins in a fresh temp folder with
 * StartPastTutorial, which starts a new game, builds the first room, marks the tutorial done and
 * restarts from that save. Engine.Pause(true) followed by GameStartTests.StartGame on the same
 * folder is how a test saves and reloads part-way. Buttons are pressed with SimulateClick, single
 * frames advanced with Engine.Step and longer spans with Engine.Run, and every test ends by
 * requiring Engine.Exceptions to be empty.
 */
using System;
using System.IO;
using strange.extensions.context.impl;
using UnityEngine;
using VellaDor.Big;
using VellaDor.Utils;
using VellaDor.Zombie;
using VellaDor.Zombie.Controller;
using VellaDor.Zombie.Model;
using VellaDor.Zombie.UI;
using Vellador.SaveGame;
using Vellador.Flatbuffer;
using Xunit;

public class BoostTests
{
	/// <summary>
	/// Looked up on every use rather than cached: StartGame calls ServiceLocator.Reset, so a
	/// reference kept across a restart would still point at the previous start's objects.
	/// </summary>
	static IPlayerData Player
	{
		get { return ServiceLocator.Get<SignalManager>().playerData; }
	}

	static SignalManager Signals
	{
		get { return ServiceLocator.Get<SignalManager>(); }
	}

	/// <summary>
	/// Only builds a unique path (the Guid in "N" form, 32 hex digits without hyphens); StartGame
	/// hands it to the game as its data folder, so no two tests share a save.
	/// </summary>
	static string NewFolder()
	{
		return Path.Combine(Path.GetTempPath(), "boost-test-" + Guid.NewGuid().ToString("N"));
	}

	// A player past the tutorial (its last steps done, every button unlocked, today's daily reward taken) with the
	// first room built at the given level and the given diamonds, saved through the game's pause and started again.
	internal static RoomViewModelCollection StartPastTutorial(string folder, int level = 1, int diamonds = 0)
	{
		RoomViewModelCollection rooms = GameStartTests.StartGame(folder);
		// The first room is built before the restart so that the restarted game loads a built
		// room.
		rooms[0].view.btnBuildFloor.SimulateClick();
		Engine.Step(2);
		// The level and the bonuses of the achievements it passed, as levelling up gives them.
		rooms[0].model.Level = level;
		var achievements = ((MVCSContext)Engine.Find<ZombieContextView>().context).injectionBinder.GetInstance<RoomLevelUpAchievementConfig>();
		// Applies each single-room achievement whose key is at or below the level: level 1 gets
		// only those keyed 1 or lower, level 1000 gets every one keyed up to 1000.
		foreach (var achievement in achievements.SingleRoom)
		{
			if (achievement.Key <= level)
			{
				RoomLevelUpCommand.ApplyBonus(rooms[0].model, achievement.Value);
			}
		}
		Player.Tutorial.IsDone = true;
		Player.Tutorial.IsShowChestShopStep = true;
		Player.OtherInfo.FirstTimeClickOnLuckyWheelButton = false;
		Player.Detail.lastTimeGetDailyReward = AlleyDateTime.NowTicks();
		// Written with its own Save call so the unlocked buttons are in the folder when the
		// restart below loads it.
		ServiceLocator.Get<ButtonEnableData>().UnlockAllButton();
		ServiceLocator.Get<ButtonEnableData>().Save();
		Signals.changeDiamondSignal.Dispatch(diamonds);
		// Pausing saves the player, so the restart reads everything set above; the 30 frames after
		// it let the restarted scene run before the test acts.
		Engine.Pause(true);
		rooms = GameStartTests.StartGame(folder);
		Engine.Step(30);
		return rooms;
	}

	static GameState State
	{
		get { return Signals.gameState.currentState; }
	}

	/// <summary>
	/// With no popup open, currentPopup?.Name is null, and comparing it with the popup gives false.
	/// </summary>
	static bool IsOpen(GamePopup popup)
	{
		return ServiceLocator.Get<PopupController>().currentPopup?.Name == popup;
	}

	[Fact]
	public void FreeCoffeeTimeDoublesTheRoomsRevenueForItsTimeThenTheFinishPopupTellsWhatItMade()
	{
		RoomViewModelCollection rooms = StartPastTutorial(NewFolder());
		RoomViewModel room = rooms[0];
		// Taken before the boost, so the doubled and restored values below are measured against
		// it.
		BigDouble revenue = room.model.RoomRevenue;
		// The third room is not placed yet, so it has no view; the boost reaches it all the same.
		Assert.Null(rooms[2].view);
		float loadingTime = rooms[2].model.TotalLoadingTime;

		Engine.Find<CoffeeTimeView>().btnViewAd.SimulateClick();
		Engine.Step(10);
		Assert.True(IsOpen(GamePopup.CoffeeTimeStart));
		ServiceLocator.Get<CoffeeTimeStartPopupMediator>().view.btnFreeCoffeeTime.SimulateClick();
		Engine.Step(10);

		Assert.True(room.model.RoomRevenue == revenue * 2);
		Assert.Equal(GameState.CoffeTime, State);
		// A click on the room mid-boost is counted in CoffeeTimeGasProduced at the doubled
		// revenue.
		Engine.Run(5);
		room.view.roomUI.SimulateClick();
		Assert.True(Player.Bonus.CoffeeTimeGasProduced == revenue * 2);
		// Running the full CoffeeTimeSecond after the free start is enough for the boost to end
		// and undo itself.
		Engine.Run(ZombieGameConstant.CoffeeTimeSecond);

		Assert.True(room.model.RoomRevenue == revenue);
		Assert.Equal(loadingTime, rooms[2].model.TotalLoadingTime);
		Assert.False(Player.Bonus.IsCoffeeTimeActivated);
		Assert.Equal(GameState.Normal, State);
		Assert.True(IsOpen(GamePopup.CoffeeTimeFinish));
		// The label is compared as text, so this also fixes how the finish popup formats the
		// amount.
		Assert.Equal("2", Engine.Find<CoffeeTimeFinishPopupView>().lbGasProduced.text);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void ARoomBuiltWhileCoffeeTimeRunsKeepsItsOwnRevenueWhenTheBoostEnds()
	{
		RoomViewModelCollection rooms = StartPastTutorial(NewFolder());
		// The gas given must cover the second room's build, which IsUnlocked checks below; the
		// coffee time is started by its signal, skipping the popup.
		Signals.changeGasSignal.Dispatch(BigDouble.create(1, 9), true);
		Signals.coffeeTimeSignal.Dispatch();
		Engine.Step(10);
		rooms[1].view.btnBuildFloor.SimulateClick();
		Engine.Step(10);
		Assert.True(rooms[1].model.IsUnlocked);
		// Two beyond CoffeeTimeSecond, so the end is passed even though the boost started frames
		// before the build.
		Engine.Run(ZombieGameConstant.CoffeeTimeSecond + 2);

		Assert.False(Player.Bonus.IsCoffeeTimeActivated);
		// Computed afresh from the model and player, so after the boost ends the room built during
		// it must agree with ZombieMath.RoomRevenue.
		Assert.True(rooms[1].model.RoomRevenue == ZombieMath.RoomRevenue(rooms[1].model, Player));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void ASecondFogAwayPrizeKeepsTheBonusUntilItsOwnTimeAndTheBoostIsSoldForDiamonds()
	{
		RoomViewModel room = StartPastTutorial(NewFolder(), diamonds: 25)[0];
		BigDouble revenue = room.model.RoomRevenue;
		Signals.fogAwayActiveSignal.Dispatch(false, 10);
		Engine.Run(2);
		// The wheel's second prize adds an hour to the time left.
		Signals.fogAwayActiveSignal.Dispatch(false, Player.Bonus.FogAwayTimeRemain + ZombieGameConstant.FogAwayOneHour);
		// 15 goes past the 10 the first prize gave, so the bonus still being on shows that the
		// first prize's end did not take it off.
		Engine.Run(15);

		Assert.True(Player.Bonus.IsApplyFogAway);
		// Still double, not four times, though two prizes were taken.
		Assert.True(room.model.RoomRevenue == revenue * 2);

		Engine.Find<FogAwayView>().btnFogAway.SimulateClick();
		Engine.Step(10);
		Assert.True(IsOpen(GamePopup.FogAwayStart));
		Engine.Find<FogAwayStartPopupView>().btnBuyWithDiamond.SimulateClick();
		Engine.Step(10);

		// Buying takes all 25 diamonds given at the start, and the time left becomes FogAwaySecond
		// rather than that plus the hour still running.
		Assert.True(Player.Detail.diamond == 0);
		Assert.Equal(1, Player.ExtraInfoForAnalytic.YoloBought);
		Assert.Equal(ZombieGameConstant.FogAwaySecond, Player.Bonus.FogAwayTimeRemain);
		Assert.True(room.model.RoomRevenue == revenue * 2);
		Assert.True(IsOpen(GamePopup.FogAwayFinish));

		// The boost's animation, destroyed as a scene change does, does not answer the boost that closing sends.
		GameObject yolo = new GameObject("YoloBoostAnimation");
		// The component is added while the object is inactive, and the object is activated only
		// after electric has its Rigidbody2D.
		yolo.SetActive(false);
		YoloBoostAnimation animation = yolo.AddComponent<YoloBoostAnimation>();
		animation.electric.AddComponent<Rigidbody2D>();
		yolo.SetActive(true);
		Engine.Step();
		// Destroyed, with a frame run, before the popup closes, so the boost that closing sends
		// finds a destroyed animation.
		UnityEngine.Object.Destroy(yolo);
		Engine.Step();
		Engine.Find<FogAwayFinishPopupView>().btnAwesome.SimulateClick();
		// electric staying inactive, with no exception recorded below, is how the test sees the
		// destroyed animation ignore the boost.
		Assert.False(animation.electric.activeSelf);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void AFogAwaySavedWhileItRunsIsUndoneWhenItsTimeIsUpAfterARestart()
	{
		string folder = NewFolder();
		BigDouble revenue = StartPastTutorial(folder)[0].model.RoomRevenue;
		Signals.fogAwayActiveSignal.Dispatch(false, 10);
		// Two of the 10 run before the save; after the restart 4 more make 6, still inside the
		// bonus, and 5 more make 11, past it.
		Engine.Run(2);
		Engine.Pause(true);

		IRoomData room = GameStartTests.StartGame(folder)[0].model;
		Engine.Run(4);
		Assert.True(Player.Bonus.IsApplyFogAway);
		Assert.True(room.RoomRevenue == revenue * 2);
		Engine.Run(5);

		Assert.False(Player.Bonus.IsApplyFogAway);
		// ProfitBonus back at 1 shows the undo reached the player's bonus as well as the room.
		Assert.Equal(1, Player.Bonus.ProfitBonus);
		Assert.True(room.RoomRevenue == revenue);
		Assert.Empty(Engine.Exceptions);
	}

	// Saves the game as pausing does, dated the given hours earlier.
	static void LeaveFor(double hours)
	{
		Engine.Pause(true);
		// TimeSpan ticks are 100 ns, so one hour moves pauseTime back 36,000,000,000 ticks; the
		// player file is then written again after the pause's own save, so the next start reads
		// the backdated time.
		Player.Detail.pauseTime -= TimeSpan.FromHours(hours).Ticks;
		((SaveGameElement<PlayerSaveData>)Player).SaveToFile(SaveGameKeyManager.PLAYER_DATA_FLATBUFFERS);
	}

	[Fact]
	public void AStartAfterTimeAwayFindsTheGasMadeMeanwhileAndTheDailyDoubleDoublesItOnceADay()
	{
		string folder = NewFolder();
		StartPastTutorial(folder, level: 1000);
		LeaveFor(1);

		IRoomData room = GameStartTests.StartGame(folder)[0].model;
		// Right after the start the revenue is not doubled; the doubling only comes from the
		// popup's collect button.
		Assert.True(room.CurrentRoomRevenue == room.RoomRevenue);
		Engine.Run(3);
		Assert.True(IsOpen(GamePopup.CommingBack));
		Engine.Find<CommingBackPopupView>().btnCollectNow.SimulateClick();
		Engine.Run(10);
		Assert.True(room.CurrentRoomRevenue == room.RoomRevenue * 2);

		// A second return on the same day: the same button now leaves the revenue as it was, so
		// the doubling is given once a day.
		LeaveFor(1);
		room = GameStartTests.StartGame(folder)[0].model;
		Engine.Run(3);
		Assert.True(IsOpen(GamePopup.CommingBack));
		Engine.Find<CommingBackPopupView>().btnCollectNow.SimulateClick();
		Engine.Run(10);
		Assert.True(room.CurrentRoomRevenue == room.RoomRevenue);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void TheDailyRewardCreditsTheDaysDiamondsOnceADayAndMovesToTheNextDay()
	{
		string folder = NewFolder();
		StartPastTutorial(folder);
		// Yesterday's reward was the last one taken.
		Player.Detail.lastTimeGetDailyReward -= TimeSpan.FromDays(1).Ticks;
		// Pausing writes the backdated time; otherwise the restart would read the save from
		// StartPastTutorial, which dates the last reward now.
		Engine.Pause(true);

		GameStartTests.StartGame(folder);
		Engine.Run(5);
		Assert.True(IsOpen(GamePopup.DailyReward));
		Assert.Equal(1, Player.Detail.currentDailyReward);
		Assert.True(Player.Detail.diamond == 5);

		// A restart with no change to the dates shows no popup and credits nothing more.
		Engine.Pause(true);
		GameStartTests.StartGame(folder);
		Engine.Run(5);
		Assert.False(IsOpen(GamePopup.DailyReward));
		Assert.Equal(1, Player.Detail.currentDailyReward);
		Assert.True(Player.Detail.diamond == 5);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void ASpinBoughtWithDiamondsIsUsedUpOnTheWheelAndAnAdGivesAnother()
	{
		StartPastTutorial(NewFolder(), diamonds: 15);
		int chests = 0;
		// Counts each openChestSignal dispatch, so the single chest from the spin's end can be
		// checked exactly.
		ServiceLocator.Get<LuckySpinEndMediator>().openChestSignal.AddListener((type, free) => chests++);
		// Seeding UnityEngine.Random with 18 is what lets the test expect OneCommonChest below.
		UnityEngine.Random.InitState(18);
		Engine.Find<UIButtonLuckyWheelView>().btnLucky.SimulateClick();
		Engine.Step(10);
		Engine.Find<LuckyWheelOverviewView>().btnBuyWithDiamonds.SimulateClick();
		Engine.Step(10);
		Assert.True(Player.Detail.diamond == 0);
		Assert.Equal(1, Player.Detail.luckySpinRemain);

		Engine.Find<LuckySpinStartView>().btnUseSpin.SimulateClick();
		// The spin is used up at the click, before the wheel has run.
		Assert.Equal(0, Player.Detail.luckySpinRemain);
		Engine.Run(10);
		Assert.Equal(LuckyRewardType.OneCommonChest, ServiceLocator.Get<LuckySpinEndMediator>().rewardType);
		Engine.Find<LuckySpinEndView>().btnAwesome.SimulateClick();
		Assert.Equal(1, chests);

		// The ad offer runs from the start: a finished video gives a spin and ends the offer.
		Engine.Find<UIButtonLuckyWheelView>().btnLucky.SimulateClick();
		Engine.Step(10);
		Engine.Find<LuckyWheelOverviewView>().btnGetOneLucky.SimulateClick();
		Engine.Run(10);
		Assert.Equal(1, Player.Detail.luckySpinRemain);
		Assert.Equal(0, Player.Detail.saleManOfferTime);
		Assert.True(Engine.Find<LuckyWheelOverviewView>().btnUseSpin.gameObject.activeSelf);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void TheWheelsOfferCountdownStopsFetchingOnceAVideoIsReady()
	{
		StartPastTutorial(NewFolder());
		PopupController popups = ServiceLocator.Get<PopupController>();
		tk2dTextMesh countdown = Engine.Find<LuckyWheelOverviewView>().lbOfferReadyCountDown;
		try
		{
			// Opened with no video ready, the offer fetches one; closed and opened again at once, with a video ready.
			Environment.SetEnvironmentVariable("ADS_VIDEO", "none");
			popups.Open(GamePopup.LuckSpinOverview);
			Engine.Run(2);
			Environment.SetEnvironmentVariable("ADS_VIDEO", null);
			popups.CloseCurrentPopup();
			popups.Open(GamePopup.LuckSpinOverview);
			// Every one of 150 frames is checked, not only the last, so any single frame whose
			// text ends otherwise fails the test.
			for (int frame = 0; frame < 150; frame++)
			{
				Engine.Step();
				Assert.EndsWith("TID_LUCKYWHEEL_18", countdown.text);
			}
		}
		finally
		{
			// ADS_VIDEO is set for the whole process, so it is cleared here even when an assert
			// fails, leaving later tests with their ads unchanged.
			Environment.SetEnvironmentVariable("ADS_VIDEO", null);
		}
		Assert.Empty(Engine.Exceptions);
	}
}
