/*
 * Exercises one room through its UI: building, tapping, the revenue countdown, level-ups, the info
 * popup and a save and restart. StartWithFirstRoom starts a game, rewinds TapCommand's static time
 * field through reflection, and builds room 0, which needs no gas. Tests then add gas through
 * changeGasSignal, as the game does, and advance the engine in steps. Player is looked up on every
 * read, so after a restart it is the new game's data.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using VellaDor.Big;
using VellaDor.Utils;
using VellaDor.Zombie;
using VellaDor.Zombie.Battle;
using VellaDor.Zombie.Controller;
using VellaDor.Zombie.Model;
using VellaDor.Zombie.UI;
using Xunit;

public class RoomTests
{
	// Starts the game in the folder (a new one when null) and builds the first room, which is free.
	static RoomViewModelCollection StartWithFirstRoom(string folder = null)
	{
		var rooms = GameStartTests.StartGame(folder ?? Path.Combine(Path.GetTempPath(), "room-test-" + Guid.NewGuid().ToString("N")));
		// The tap limit is kept in statics across starts, and the clock starts again at each one.
		typeof(TapCommand).GetField("time", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, -10f);
		// On a start from a saved folder the room is already built, so the click is skipped.
		if (!rooms[0].model.IsUnlocked)
		{
			rooms[0].view.btnBuildFloor.SimulateClick();
			Engine.Step(2);
		}
		return rooms;
	}

	// Level-up mode, from the level-up button, as a player who has it unlocked enters it.
	internal static void EnterLevelUpMode()
	{
		// All buttons are enabled first, so the level-up button responds even for a player who has
		// not reached it yet.
		ServiceLocator.Get<ButtonController>().EnableAllButton();
		Engine.Find<LevelUpView>().btnLevelUp.SimulateClick();
		Engine.Step(2);
	}

	static IPlayerData Player
	{
		get { return ServiceLocator.Get<IPlayerData>(); }
	}

	static void AddGas(BigDouble gas)
	{
		ServiceLocator.Get<SignalManager>().changeGasSignal.Dispatch(gas, true);
	}

	[Fact]
	public void ATapOnAnUnlockedRoomAtTapLevelOneEarnsItsTapYield()
	{
		IRoomData room = StartWithFirstRoom()[0].model;
		Player.Tap.Level = 1;
		Player.Tap.ProfitBonus = 2;

		ServiceLocator.Get<RoomViewModelCollection>()[0].view.roomUI.SimulateClick();

		// Gas starts at zero, so after one tap it equals the per-tap yield for tap level 1 with
		// profit bonus 2.
		Assert.True(Player.Detail.gas == ZombieMath.PerTapProductionBonus(room, Player));
		Assert.True(Player.Detail.gas > 0);
	}

	[Fact]
	public void ARoomFillsInItsLoadingTimeAndATapCollectsItDuringTheTutorial()
	{
		RoomViewModel room = StartWithFirstRoom()[0];
		int reported = 0;
		ServiceLocator.Get<SignalManager>().roomRevenueCountdownFinishedSignal.AddListener((m, r) => reported++);
		Assert.True(room.model.RoomRevenuePerSecond == room.model.RoomRevenue / room.model.TotalLoadingTime);

		// The countdown adds 0.02 s of loading a frame.
		Engine.Step((int)(room.model.TotalLoadingTime / 0.02f) + 5);

		Assert.True(room.model.CurrentRoomRevenue == room.model.RoomRevenue);
		// The countdown signal fires once even with the spare steps, so a full room does not
		// report again.
		Assert.Equal(1, reported);
		room.view.roomUI.SimulateClick();
		// Gas was zero, so collecting adds exactly one full revenue and empties the room.
		Assert.True(Player.Detail.gas == room.model.RoomRevenue);
		Assert.True(room.model.CurrentRoomRevenue == 0);
		Engine.Step(60);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void BuildingAFloorCostsItsPriceUpToTheNinthRoom()
	{
		var rooms = StartWithFirstRoom();
		// With no gas the click leaves the room locked.
		rooms[1].view.btnBuildFloor.SimulateClick();
		Assert.False(rooms[1].model.IsUnlocked);

		// Paying the price plus 3 leaves exactly 3 gas, which the later rooms, each paid exactly,
		// do not change.
		AddGas(rooms[1].model.UnlockCondition.BigPrice + 3);
		rooms[1].view.btnBuildFloor.SimulateClick();
		Engine.Step(2);

		Assert.True(rooms[1].model.IsUnlocked);
		Assert.True(Player.Detail.gas == 3);
		Assert.Equal(2, Player.Detail.totalRoomIDUnlocked);
		Assert.True(rooms[1].model.RoomRevenue > 0);
		// Rooms 2 to 8 make nine built rooms in all. The 150 steps let whatever the ninth room
		// sets off run, so any exception lands in Engine.Exceptions.
		for (int i = 2; i < 9; i++)
		{
			AddGas(rooms[i].model.UnlockCondition.BigPrice);
			rooms[i].view.btnBuildFloor.SimulateClick();
			Engine.Step(2);
		}
		Assert.True(rooms[8].model.IsUnlocked);
		Assert.False(Player.OtherInfo.FirstTimeUnlocked9thRoom);
		Engine.Step(150);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void ALevelUpCostsItsPriceAndRaisesLevelAndRevenueAndNeedsTheGas()
	{
		RoomViewModel room = StartWithFirstRoom()[0];
		BigDouble price = room.model.NextUpgradePrice;
		BigDouble revenue = room.model.RoomRevenue;
		AddGas(price);
		EnterLevelUpMode();

		// A press held for 10 steps and then released buys one level with exactly the gas on hand.
		room.view.btnLevelUp.SimulatePress();
		Engine.Step(10);
		room.view.btnLevelUp.SimulateRelease(true);

		Assert.Equal(2, room.model.Level);
		Assert.True(Player.Detail.gas == 0);
		// Revenue scales with level, so level 2 doubles the level-1 revenue.
		Assert.True(room.model.RoomRevenue == revenue * 2);
		Assert.True(room.model.RoomRevenuePerSecond == room.model.RoomRevenue / room.model.TotalLoadingTime);

		// With no gas left, a second click leaves the level at 2.
		room.view.btnLevelUp.SimulateClick();
		Assert.Equal(2, room.model.Level);

		// Level 10 brings the first achievement, twice the profit.
		room.model.Level = 9;
		AddGas(room.model.NextUpgradePrice);
		room.view.btnLevelUp.SimulateClick();
		Assert.Equal(10, room.model.Level);
		Assert.Equal(2, room.model.ProfitBonus);
		Assert.True(room.model.RoomRevenue == revenue * 20);
		Assert.True(room.model.NextUpgradePrice == ZombieMath.RoomNextLevelUpgradePrice(room.model));
		Assert.True(room.model.NextUpgradePrice > price);
	}

	[Fact]
	public void TheTapThatReachesTheNextLevelsExperienceRaisesThePlayersLevelAndCreditsItsDiamonds()
	{
		RoomViewModel room = StartWithFirstRoom()[0];
		// One tap short of the next level's experience, so the click below crosses it.
		Player.Detail.noOfTap = Player.Detail.nextLevelExp - 1;

		room.view.roomUI.SimulateClick();

		Assert.Equal(2, Player.Detail.level);
		Assert.Equal(0, Player.Detail.noOfTap);
		// The next target is computed for level 3 starting from zero taps.
		Assert.Equal(ZombieMath.NextLevelExp(3, 0), Player.Detail.nextLevelExp);
		Assert.True(Player.Detail.diamond == ServiceLocator.Get<FFDiamondConfig>().RewardOnEachLevel);
		Engine.Step(90);
		Assert.Equal("2", Engine.Find<PlayerInfoView>().lbLevel.text);
		Assert.Equal("2", Engine.Find<PlayerLevelUpPopup>().textLevel.text);

		Player.Detail.level = 9;
		Player.Detail.noOfTap = Player.Detail.nextLevelExp - 1;
		room.view.roomUI.SimulateClick();
		Assert.Equal(10, Player.Detail.level);
		// The diamonds went from one level reward to that plus the ten-level reward. So reaching
		// level 10 adds only RewardOnEach10Level.
		Assert.True(Player.Detail.diamond == ServiceLocator.Get<FFDiamondConfig>().RewardOnEachLevel + ServiceLocator.Get<FFDiamondConfig>().RewardOnEach10Level);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void TheRoomInfoPopupShowsTheRoomsAchievements()
	{
		RoomViewModel room = StartWithFirstRoom()[0];
		// At level 30 the achievement at index 1 is reached and the one at index 2 is not.
		room.model.Level = 30;
		EnterLevelUpMode();

		room.view.levelUpUI.btnInfo.SimulateClick();
		Engine.Step(10);

		RoomInforMediator popup = Engine.Find<RoomInforMediator>();
		Assert.True(popup.gameObject.activeInHierarchy);
		Assert.Equal("Bedroom", popup.view.pantry.lbRoomName.text);
		Assert.Equal(ConfigReader.ReadRoomAchievementsData().Count, popup.achievementItem.Count);
		Assert.False(popup.achievementItem[1].lockCover.activeSelf);
		Assert.True(popup.achievementItem[2].lockCover.activeSelf);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void ARoomsLevelAndUpgradesSurviveARestartAndItProducesAtOnce()
	{
		string folder = Path.Combine(Path.GetTempPath(), "room-test-" + Guid.NewGuid().ToString("N"));
		IRoomData saved = StartWithFirstRoom(folder)[0].model;
		saved.Level = 12;
		saved.ProfitBonus = 2;
		saved.DoubleProfitUpgradeTime = 1;
		saved.IsFirstTimeUnlocked = false;
		// These changes are saved by the pause and must come back on the start that follows.
		saved.BluePrint.Data.Add(2);
		Engine.Pause(true);

		RoomViewModel room = StartWithFirstRoom(folder)[0];

		Assert.True(room.model.IsUnlocked);
		Assert.Equal(12, room.model.Level);
		Assert.Equal(1, room.model.DoubleProfitUpgradeTime);
		Assert.False(room.model.IsFirstTimeUnlocked);
		Assert.Equal(new[] { 2 }, room.model.BluePrint.Data);
		Assert.Equal(2, room.model.ProfitBonus);
		// 12 levels × base price × ProfitBonus 2 × a further 2, which goes with the one
		// double-profit upgrade.
		Assert.True(room.model.RoomRevenue == 12 * room.model.Info.BaseSellingPrice * 2 * 2);
		// A restored room refills within one loading time, so it produces as soon as the game
		// starts.
		Engine.Step((int)(room.model.TotalLoadingTime / 0.02f) + 5);
		Assert.True(room.model.CurrentRoomRevenue == room.model.RoomRevenue);
	}
}
