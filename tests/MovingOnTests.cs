/*
 * Drives the moving-on flow through the game's own buttons and signals. Each test starts a game in
 * a new temp folder and builds rooms by giving each locked one exactly its gas price and clicking
 * its build button. It then steps the engine and checks what the move resets and what it keeps.
 * Player and State look up the SignalManager on every read, so after a restart they point at the
 * new game's data. The second test starts twice in one folder, with Engine.Pause(true) in between,
 * so the second start reads what the first one saved.
 */
using System;
using System.IO;
using System.Reflection;
using strange.extensions.context.impl;
using UnityEngine;
using VellaDor.Big;
using VellaDor.Utils;
using VellaDor.Zombie;
using VellaDor.Zombie.Common;
using VellaDor.Zombie.UI;
using Xunit;

public class MovingOnTests
{
	static IPlayerData Player
	{
		get { return ServiceLocator.Get<SignalManager>().playerData; }
	}

	static IGlobalGameState State
	{
		get { return ServiceLocator.Get<SignalManager>().gameState; }
	}

	// Starts the game in the folder and builds the first rooms up to the count.
	static RoomViewModelCollection StartWithRooms(string folder, int count)
	{
		return BuildRooms(GameStartTests.StartGame(folder), count);
	}

	// Builds the first rooms up to the count, each paid with gas given through the game's signal.
	static RoomViewModelCollection BuildRooms(RoomViewModelCollection rooms, int count)
	{
		// Rooms that are already unlocked get no gas and no click: room 0 when it was built for
		// free, or rooms restored from a save. Each locked room gets exactly its BigPrice, so the
		// gas balance is the same after the loop as before it.
		for (int i = 0; i < count; i++)
		{
			if (!rooms[i].model.IsUnlocked)
			{
				ServiceLocator.Get<SignalManager>().changeGasSignal.Dispatch(rooms[i].model.UnlockCondition.BigPrice, true);
				rooms[i].view.btnBuildFloor.SimulateClick();
				// Two steps pass after each click before the next room's price is read.
				Engine.Step(2);
			}
		}
		return rooms;
	}

	static string NewFolder()
	{
		// The "N" format gives 32 hex digits with no dashes, so every call names a folder that no
		// other run has used.
		return Path.Combine(Path.GetTempPath(), "movingon-test-" + Guid.NewGuid().ToString("N"));
	}

	[Fact]
	public void LetsGoAddsTheShownSurvivorsAndTheTripEndsInAnEmptyStreetKeepingWhatLasts()
	{
		var rooms = StartWithRooms(NewFolder(), 6);
		// create(m, e) is m × 10^e, as the formatter test's 1e93 case shows. This leaves plenty of
		// gas on hand when the move starts, and the move must bring it to zero.
		ServiceLocator.Get<SignalManager>().changeGasSignal.Dispatch(BigDouble.create(1, 12), true);
		// The diamonds, toolboxes, permanent bonus, blueprint and equipped weapon set here should
		// outlive the move. Room 1's level and every room's unlock should be reset by it.
		Player.Detail.diamond = 50;
		Player.Detail.toolbox = 2;
		Player.Bonus.PermamentProfitBonus = 3;
		rooms[1].model.Level = 5;
		rooms[0].model.BluePrint.Data.Add(2);
		IWeaponAndAbility weapon = ServiceLocator.Get<WeaponAndAbilityCollection>().weaponCollection.data[0];
		((MVCSContext)Engine.Find<ZombieContextView>().context).injectionBinder.GetInstance<EquipWeaponAndAbilitySignal>().Dispatch(weapon.Name, 1);
		int finished = 0;
		// This counter must end at exactly 1, so finishing the trip must raise the event once and
		// only once.
		ServiceLocator.Get<SignalManager>().dispatcher.AddListener(GameEvent.MovingOnFinished, () => finished++);
		// A background layer that scrolls forward: its tiles, 20 apart, lead toward -x from partThree.
		ParalaxScrollImage forward = new GameObject("Forward").AddComponent<ParalaxScrollImage>();
		forward.direction = ParalaxScrollImage.ScrollDirection.Forward;
		forward.scrollSpeed = 6f;
		forward.swapOffset = 20f;
		forward.tillingStep = 40f;
		// partTwo is left where it starts; the assertions only check the strip's spacing and
		// partThree's range after scrolling.
		forward.partOne.localPosition = new Vector3(20f, 0f, 0f);
		forward.partThree.localPosition = new Vector3(-20f, 0f, 0f);

		Engine.Find<GoView>().btnGO.SimulateClick();
		Engine.Step(30);
		// The gain is read while the built rooms and gas still exist, because the move clears
		// both. Afterwards it must equal the survivors credited.
		BigDouble gain = ZombieMath.NumberOfSurvivorCanBeCollected(Player);
		Engine.Find<MovingOnPreperationPopupView>().BtnGoToNextState.SimulateClick();
		Assert.Equal(GameState.MovingOnStart, State.currentState);
		// 300 steps are enough for the whole trip to run to MovingOnFinished.
		Engine.Step(30 * 10);

		Assert.Equal(1, finished);
		Assert.True(gain > 1);
		Assert.True(Player.Detail.survivor == gain);
		// The label must end with " = " followed by the gain in short form with two decimals.
		Assert.EndsWith(" = " + gain.ConvertToWackyString(2), Engine.Find<MovingOnFinishedPopupView>().lbTotalSurvivors.text);
		Assert.Equal(0, Player.Detail.totalRoomIDUnlocked);
		Assert.DoesNotContain(rooms, r => r.model.IsUnlocked);
		Assert.Equal(1, rooms[1].model.Level);
		Assert.True(Player.Detail.gas == 0);
		Assert.Equal(1, Player.OtherInfo.LifeTimeMovingOnFinished);
		Assert.Equal(GameState.Normal, State.currentState);
		Assert.True(Player.Detail.diamond == 50);
		Assert.Equal(2, Player.Detail.toolbox);
		Assert.Equal(3f, Player.Bonus.PermamentProfitBonus);
		Assert.Equal(6, Player.Detail.maxTotalRoomUnlock);
		Assert.Equal(new[] { 2 }, rooms[0].model.BluePrint.Data);
		Assert.Equal(0, weapon.roomIdEquip);
		// The forward layer scrolled toward -x and recycled its tiles: still one strip, 20 apart.
		float[] tiles = { forward.partThree.localPosition.x, forward.partTwo.localPosition.x, forward.partOne.localPosition.x };
		Assert.InRange(tiles[0], -40f, -20f);
		Assert.Equal(20f, tiles[1] - tiles[0], 3);
		Assert.Equal(20f, tiles[2] - tiles[1], 3);

		// With every room locked again, GO stays disabled until six rooms are rebuilt.
		Assert.False(Engine.Find<GoView>().IsEnable);

		// The first room, built again, gets back its weapon; the sixth opens moving on again.
		BuildRooms(rooms, 6);
		Assert.Equal(1, weapon.roomIdEquip);
		Assert.True(Engine.Find<GoView>().IsEnable);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void ARareChestComesBackRareTheGoButtonWaitsForTheSixthRoomAndTheReadyPopupStartsTheMove()
	{
		string folder = NewFolder();
		StartWithRooms(folder, 1);
		Player.Tutorial.IsShowFirstTimeOpenChest = true;
		// A rate of 100 makes the chest rolled when the finish popup is acknowledged a rare one.
		// The pause below saves that roll for the second start.
		Player.Detail.movingOnRareChestRate = 100;
		ServiceLocator.Get<IPopupController>().Open(GamePopup.MovingOnFinish);
		Engine.Find<MovingOnFinishedPopupView>().btnAwesome.SimulateClick();
		Engine.Pause(true);

		var rooms = StartWithRooms(folder, 1);
		Assert.False(Engine.Find<GoView>().IsEnable);
		// Setting the last move to now starts the countdown from its full length.
		Player.Detail.lastTimeUsedMovingOn = DateTime.Now.Ticks;
		ServiceLocator.Get<IPopupController>().Open(GamePopup.MovingOnPreperation);
		Assert.Equal("chest_rare", Engine.Find<MovingOnPreperationPopupView>().rewardChest.CurrentSprite.name);
		// The wait left after a pause is the hour between moves.
		Engine.Pause(true);
		Engine.Pause(false);
		// _countDownTime is private, so it is read through reflection from the mediator the engine
		// finds. The lower bound of 3500 s leaves room for time that passed during the pause.
		var wait = (TimeSpan)typeof(MovingOnPreparationPopupMediator).GetField("_countDownTime", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Engine.Find<MovingOnPreparationPopupMediator>());
		Assert.InRange(wait.TotalSeconds, 3500, ZombieGameConstant.MovingOnSecond);
		ServiceLocator.Get<IPopupController>().CloseCurrentPopup();

		// Gathering: each built room's survivor tapped into the car opens the ready popup.
		State.currentState = GameState.GatherSurvivor;
		rooms[0].view.roomUI.SimulateClick();
		Engine.Step(30);
		Assert.True(Engine.Find<MovingOnReadyPopupView>().gameObject.activeSelf);
		Engine.Find<MovingOnReadyPopupView>().btnGoNow.SimulateClick();
		Assert.Equal(GameState.MovingOnStart, State.currentState);
		Engine.Step(30 * 10);
		Assert.Equal(1, Player.OtherInfo.LifeTimeMovingOnFinished);
		Assert.Equal(GameState.Normal, State.currentState);
		Assert.Empty(Engine.Exceptions);
	}
}
