using System;
using System.Collections.Generic;
using System.IO;
using I2.Loc;
using strange.extensions.context.impl;
using UnityEngine;
using VellaDor.Big;
using VellaDor.Database.Google;
using VellaDor.Utils;
using VellaDor.Zombie;
using VellaDor.Zombie.Common;
using VellaDor.Zombie.Controller;
using VellaDor.Zombie.UI;
using Xunit;

/// <summary>
/// A battle played from the battle button as the player plays it: the lobby, the fight, the result, the reward and
/// the bonus gift.
/// </summary>
public class BattleLobbyTests
{
	[Fact]
	public void ABattleWonFromTheLobbyGivesTheWavesChestAndTheBonusGift()
	{
		// Four rooms built and armed through the game's signals, as BattleTests arms them, and the battle unlocked.
		var models = GameStartTests.StartGame(Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N")));
		var binder = ((MVCSContext)Engine.Find<ZombieContextView>().context).injectionBinder;
		ServiceLocator.Get<SignalManager>().changeGasSignal.Dispatch(BigDouble.create(1, 9), true);
		string[] weapons = { "AlarmClock", "SeedsSpitter", "ElectricGenerator", "ExpiredCanned" };
		for (int i = 0; i < weapons.Length; i++)
		{
			models[i].view.btnBuildFloor.SimulateClick();
			Engine.Step(3);
			binder.GetInstance<ChangeQuantityWeaponCardQuantitySignal>().Dispatch(weapons[i], 1);
			binder.GetInstance<EquipWeaponAndAbilitySignal>().Dispatch(weapons[i], i + 1);
		}
		var chests = new List<ChestType>();
		binder.GetInstance<OpenChestSignal>().AddListener((chest, paid) => chests.Add(chest));
		ServiceLocator.Get<SignalManager>().dispatcher.Dispatch(GameEvent.BattleUnlocked);
		var state = ServiceLocator.Get<GameGlobalState>();
		var popups = ServiceLocator.Get<PopupController>();
		var player = ServiceLocator.Get<IPlayerData>();

		Engine.Find<BattleButtonView>().btnBattle.SimulateClick();
		Assert.Equal(GamePopup.BattleReady, popups.currentPopup.Name);
		Assert.Equal(GameState.BattleLobby, state.currentState);

		Engine.Find<BattleReadyPopupView>().btnBattle.SimulateClick();
		Assert.Equal(GameState.Battle, state.currentState);
		for (int second = 0; second < 300 && state.currentState == GameState.Battle; second++)
		{
			Engine.Run(1f);
		}
		Assert.Equal(GamePopup.BattleResult, popups.currentPopup.Name);
		Assert.Equal(ScriptLocalization.Get("TID_BATTLE_WIN"), Engine.Find<BattleResultPopupView>().lbResult.text);
		Assert.Equal(1, player.Detail.totalOfWinningBattle);

		Engine.Find<BattleResultPopupView>().btnContinue.SimulateClick();
		Engine.Find<BattleWinPopup>().openLuckySpinBtn.SimulateClick();
		Assert.Equal(new[] { ChestType.Common }, chests);
		Assert.Equal(GamePopup.BattleBonusGift, popups.currentPopup.Name);

		// The free spin gives diamonds or a chest, by the drop rates.
		BigDouble diamonds = player.Detail.diamond;
		Engine.Find<BattleBonusGiftPopupView>().btnDoSpin.SimulateClick();
		Engine.Run(3f);
		Assert.True(player.Detail.diamond == diamonds + GetBattleBonusGiftCommand.BONUS_DIAMONDS || chests.Count == 2);
		Assert.Empty(Engine.Exceptions);
	}
}
