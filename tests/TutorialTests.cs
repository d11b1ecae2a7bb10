/*
 * Drives the tutorial through the running game with simulated taps and frame steps, checking which
 * step the tutorial controller reaches and which buttons it unlocks. Each test starts a game in a
 * new temporary folder through GameStartTests.StartGame and looks up shared controllers from
 * ServiceLocator. Two tests pause the engine and call StartGame again on the same folder, so the
 * second run loads what the first one saved. The helpers step a fixed number of frames after each
 * action so signals settle before the next assertion.
 */
using System;
using System.IO;
using UnityEngine;
using VellaDor.Utils;
using VellaDor.Zombie;
using VellaDor.Zombie.Controller;
using VellaDor.Zombie.Model;
using VellaDor.Zombie.Tutorial;
using VellaDor.Zombie.UI;
using Xunit;

public class TutorialTests
{
	/// <summary>
	/// Looked up on every use, so after a second StartGame it returns whatever controller the
	/// locator holds at that point.
	/// </summary>
	static TutorialController Tutorial
	{
		get { return ServiceLocator.Get<TutorialController>(); }
	}

	static void AddGas(int gas)
	{
		// Gas arrives through the game's own signal, and two frames are stepped so listeners can
		// handle it before the next tap.
		ServiceLocator.Get<SignalManager>().changeGasSignal.Dispatch(gas, true);
		Engine.Step(2);
	}

	// Taps the story on the screen through to its end.
	static void EndStory(StoryName name)
	{
		FFGameStory story = Engine.Find<FFGameStory>();
		Assert.Equal(name, story.CurrentStory.Name);
		Assert.True(Tutorial.IsInTutorial);
		// Two taps close the story. The tutorial flag must go from true to false across them, so a
		// story that stays open fails here.
		story.btnBackground.SimulateClick();
		story.btnBackground.SimulateClick();
		Assert.False(Tutorial.IsInTutorial);
		Engine.Step(2);
	}

	static void Tap(Component button, int frames = 10)
	{
		// Fails the test if the click is refused. The default of 10 frames gives the result time
		// to settle.
		Assert.True(button.GetComponent<tk2dUIItem>().SimulateClick());
		Engine.Step(frames);
	}

	static int ActiveCopies(string prefab)
	{
		// Counts active instances by Unity's clone name, so prefab FXRoomRevenueBlink matches
		// objects named FXRoomRevenueBlink(Clone). Inactive copies are not counted.
		return Array.FindAll(Engine.FindAll<GameObject>(), g => g.name == prefab + "(Clone)" && g.activeSelf).Length;
	}

	[Fact]
	public void ANewPlayerIsLedFromTheFirstStoryToCoffeeTimeAndARestartResumesTheSavedStep()
	{
		string folder = Path.Combine(Path.GetTempPath(), "tutorial-test-" + Guid.NewGuid().ToString("N"));
		RoomViewModelCollection rooms = GameStartTests.StartGame(folder);
		EndStory(StoryName.GameIntroduction);
		Assert.True(ServiceLocator.Get<IPlayerData>().OtherInfo.AlReadyOpenedGame);
		Tap(rooms[0].view.btnBuildFloor);
		Assert.Equal((int)TutorialStepName.Collect15Gas, Tutorial.currentIndex);
		// Stops the first run so that the next StartGame on the same folder has to restore the
		// saved Collect15Gas step.
		Engine.Pause(true);

		rooms = GameStartTests.StartGame(folder);
		ButtonEnableData buttons = ServiceLocator.Get<ButtonEnableData>();
		Assert.Equal((int)TutorialStepName.Collect15Gas, Tutorial.currentIndex);
		AddGas(15);
		Tap(rooms[1].view.btnBuildFloor);
		AddGas(70);
		EndStory(StoryName.LevelUp);
		LevelUpView levelUp = Engine.Find<LevelUpView>();
		Tap(levelUp.btnLevelUp);
		// The rooms are levelled up till the gas runs short; then the button leaves level-up mode.
		for (int i = 0; i < 100 && !levelUp.IsEnable; i++)
		{
			// Taps alternate between rooms 0 and 1 with one frame each. The bound of 100 ends the
			// loop if the button never becomes enabled.
			Tap(rooms[i % 2].view.levelUpUI.btnLevelUp, 1);
		}
		Tap(levelUp.btnLevelUp);
		Assert.True(buttons.levelUpButton);

		AddGas(500);
		EndStory(StoryName.Upgrade);
		Tap(Engine.Find<UIUpgradeView>().upgradeItem, 30);
		UIShopMediator shop = ServiceLocator.Get<UIShopMediator>();
		// The hidden close button shows the tutorial is holding the shop open until the gas item
		// is bought.
		Assert.False(shop.view.closeButton.gameObject.activeSelf);
		Tap(shop.gasItemViewCollection[0].btnBuyItem);
		Tap(shop.view.closeButton, 30);
		Assert.True(buttons.upgradeButton);

		// Runs the engine long enough for the next story to appear.
		Engine.Run(16);
		EndStory(StoryName.RadioActive);
		Tap(Engine.Find<FogAwayView>().btnFogAway);
		Tap(Engine.Find<FogAwayStartPopupView>().btnWatchAd);
		Engine.Run(10);
		Tap(Engine.Find<FogAwayFinishPopupView>().btnAwesome);
		Assert.True(buttons.fogAwayButton);

		Engine.Run(21);
		EndStory(StoryName.AlmightyFinger);
		Tap(Engine.Find<UIUpgradeView>().upgradeItem, 30);
		Tap(ServiceLocator.Get<ShopViewToggleGroup>().ToggleGroup.ToggleBtns[(int)ShopTabDefine.DiamondUpgrade].uiItem);
		// Picks the diamond upgrade whose BigPrice is 0.
		Tap(shop.diamondItemViewCollection.Find(v => v.itemData.BigPrice == 0).btnBuyItem);
		Tap(shop.view.closeButton, 30);
		Assert.Equal((int)TutorialStepName.KillZombie, Tutorial.currentIndex);

		Engine.Run(16);
		EndStory(StoryName.Zombie);
		TutorialWalker walker = Engine.Find<TutorialWalker>();
		// Taps exactly TapToKill times, 15 frames apart, so the last tap kills the walker and
		// moves the step on.
		for (int tap = 0; tap < walker.Data.TapToKill; tap++)
		{
			Tap(walker.walkerItem, 15);
		}
		Assert.Equal((int)TutorialStepName.CoffeeTime, Tutorial.currentIndex);

		Engine.Run(16);
		EndStory(StoryName.CoffeeTime);
		Tap(Engine.Find<CoffeeTimeView>().btnViewAd);
		Tap(Engine.Find<CoffeeTimeStartPopupView>().btnFreeCoffeeTime);
		// One unit past CoffeeTimeSecond, so the finish popup is already open when it is looked
		// up.
		Engine.Run(ZombieGameConstant.CoffeeTimeSecond + 1);
		Tap(Engine.Find<CoffeeTimeFinishPopupView>().btnAwesome);
		Engine.Run(1);

		Assert.True(ServiceLocator.Get<IPlayerData>().Tutorial.IsDone);
		Assert.True(buttons.luckyWheelButton && buttons.addFriendsButton);
		Assert.True(ServiceLocator.Get<ButtonController>().GetButtonByStateName(ButtonState.AddFriends).IsEnable);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void PastTheTutorialTheFourthRoomOpensTheLobbyWhereTheFirstChestsTutorialLeadsToTheShopsFreeChest()
	{
		string folder = Path.Combine(Path.GetTempPath(), "tutorial-test-" + Guid.NewGuid().ToString("N"));
		RoomViewModelCollection rooms = GameStartTests.StartGame(folder);
		for (int i = 0; i < 3; i++)
		{
			AddGas(1000);
			Tap(rooms[i].view.btnBuildFloor);
		}
		// Marking the tutorial done and saving the unlocked buttons lets the restart skip the main
		// tutorial, with the battle button still off.
		ServiceLocator.Get<IPlayerData>().Tutorial.IsDone = true;
		ServiceLocator.Get<ButtonEnableData>().UnlockAllButton();
		ServiceLocator.Get<ButtonEnableData>().Save();
		Engine.Pause(true);
		rooms = GameStartTests.StartGame(folder);
		IPlayerData player = ServiceLocator.Get<IPlayerData>();
		Assert.False(Engine.Find<BattleButtonView>().IsEnable);

		AddGas(1000);
		// Building the fourth room is what turns on the battle button tapped next.
		Tap(rooms[3].view.btnBuildFloor);
		Tap(Engine.Find<BattleButtonView>().btnBattle, 30);
		EndStory(StoryName.FirstTimeOpenChestShop);
		Tap(Engine.Find<BattleReadyPopupView>().btnQuit);
		Engine.Run(2);
		Tap(Engine.Find<UIUpgradeView>().upgradeItem, 30);
		UIShopMediator shop = ServiceLocator.Get<UIShopMediator>();
		Assert.False(shop.view.closeButton.gameObject.activeSelf);
		Tap(ServiceLocator.Get<ShopViewToggleGroup>().ToggleGroup.ToggleBtns[(int)ShopTabDefine.ToolBox].uiItem);
		// Buying the first chest completes the chest step; the flags below record this, and the
		// close button comes back.
		Tap(shop.chestItemViewcollection[0].btnBuyItem, 30);

		Assert.True(player.Tutorial.IsShowChestShopStep);
		Assert.Equal(1, player.Tutorial.FirstTimeOpenChestState);
		Assert.True(shop.view.closeButton.gameObject.activeSelf);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void TwoRoomsFilledBeforeACollectLeaveNoRoomHighlightBehindInTheFifteenGasStep()
	{
		// The first rooms are built while the first story still shows.
		RoomViewModelCollection rooms = GameStartTests.StartGame(Path.Combine(Path.GetTempPath(), "tutorial-test-" + Guid.NewGuid().ToString("N")));
		Tap(rooms[0].view.btnBuildFloor);
		AddGas(15);
		Tap(rooms[1].view.btnBuildFloor);
		EndStory(StoryName.GameIntroduction);
		Assert.Equal((int)TutorialStepName.Collect15Gas, Tutorial.currentIndex);
		// Steps enough frames for room 1 to finish loading, at 0.02 per frame plus 5 spare. For
		// example, a TotalLoadingTime of 1 gives 50 + 5 = 55 frames.
		Engine.Step((int)(rooms[1].model.TotalLoadingTime / 0.02f) + 5);
		Assert.Equal(2, ActiveCopies("FXRoomRevenueBlink"));
		// Collecting from room 0 must clear both blink effects, not only its own.
		rooms[0].view.roomUI.SimulateClick();
		Assert.Equal(0, ActiveCopies("FXRoomRevenueBlink"));
		Assert.Empty(Engine.Exceptions);
	}
}
