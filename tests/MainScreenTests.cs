/*
 * Checks the shop opened from the first upgrade button: it opens on the gas tab with gas items and
 * puts the game in Upgrade state, and its close button hides it and returns to Normal. A second
 * opening checks that when another popup replaces the shop, the upgrade button moves from its shop
 * position back to where the main screen has it.
 */
using System;
using System.IO;
using UnityEngine;
using VellaDor.Utils;
using VellaDor.Zombie;
using VellaDor.Zombie.Model;
using VellaDor.Zombie.UI;
using Xunit;

public class MainScreenTests
{
	[Fact]
	public void TheUpgradeButtonOpensTheShopOnItsGasTabAndItsCloseButtonClosesIt()
	{
		string folder = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		GameStartTests.StartGame(folder);
		ButtonEnableData buttons = ServiceLocator.Get<ButtonEnableData>();
		// Enabled and saved before a second start, so the upgrade button is there when the game
		// loads the folder again.
		buttons.upgradeButton = true;
		buttons.Save();
		GameStartTests.StartGame(folder);
		// A new player's first story stays on the screen till it is tapped through.
		Engine.Find<VellaDor.Zombie.Tutorial.FFGameStory>().btnBackground.SimulateClick();
		Engine.Find<VellaDor.Zombie.Tutorial.FFGameStory>().btnBackground.SimulateClick();
		UIShopMediator shop = ServiceLocator.Get<UIShopMediator>();
		Assert.False(shop.gameObject.activeSelf);

		Engine.FindAll<UIUpgradeView>()[0].upgradeItem.SimulateClick();
		Engine.Step(30);

		Assert.True(shop.gameObject.activeInHierarchy);
		Assert.Equal((int)ShopTabDefine.GasUpgrade, ServiceLocator.Get<ShopViewToggleGroup>().ToggleGroup.SelectedIndex);
		Assert.NotEmpty(shop.gasItemViewCollection);
		Assert.Equal(GameState.Upgrade, ServiceLocator.Get<GameGlobalState>().currentState);

		shop.view.closeButton.SimulateClick();
		Engine.Step(30);

		Assert.False(shop.gameObject.activeSelf);
		Assert.Equal(GameState.Normal, ServiceLocator.Get<GameGlobalState>().currentState);

		// Opened again, the shop that another popup replaces brings the main buttons back, as on its first opening.
		UIUpgradeView upgrade = Engine.FindAll<UIUpgradeView>()[0];
		upgrade.upgradeItem.SimulateClick();
		Engine.Step(30);
		// Assert.Equal with precision 2 rounds both values to two decimals; the button sits at -20
		// while the shop is open and at -5 once another popup has replaced it.
		Assert.Equal(-20f, upgrade.transform.localPosition.y, 2);
		shop.view.statsView.btnOpenToolBox.SimulateClick();
		Engine.Step(30);
		Assert.Equal(GamePopup.BluePrintUnAvailable, ServiceLocator.Get<PopupController>().currentPopup.Name);
		Assert.Equal(-5f, upgrade.transform.localPosition.y, 2);
		Assert.Empty(Engine.Exceptions);
	}
}
