/*
 * Buys shop items through their buttons and checks each price, effect, remaining shop row and what
 * survives a restart. It also checks how a local server process records a diamond spend and
 * refuses a paid pack. StartWithShop saves the upgrade button unlocked and the starting gas,
 * survivors and diamonds through a pause, restarts in the same folder, and opens the shop from the
 * upgrade view. StepUntil advances the engine until its condition holds or 30 seconds pass. It
 * never fails on its own, so each caller asserts afterwards.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text.Json;
using System.Threading;
using UnityEngine;
using UnityEngine.Purchasing;
using VellaDor.Big;
using VellaDor.HTTP;
using VellaDor.Service;
using VellaDor.Utils;
using VellaDor.Zombie;
using VellaDor.Zombie.Common;
using VellaDor.Zombie.Model;
using VellaDor.Zombie.UI;
using Xunit;

public class ShopTests
{
	static IPlayerData Player
	{
		get { return ServiceLocator.Get<SignalManager>().playerData; }
	}

	static string NewFolder()
	{
		return Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
	}

	// A player with the upgrade button unlocked and the given gas, survivors and diamonds, saved through the game's
	// pause and started again; the shop is opened from the upgrade button.
	static UIShopMediator StartWithShop(string folder, int gas, int survivors, int diamonds)
	{
		GameStartTests.StartGame(folder);
		ButtonEnableData buttons = ServiceLocator.Get<ButtonEnableData>();
		buttons.upgradeButton = true;
		buttons.Save();
		SignalManager signals = ServiceLocator.Get<SignalManager>();
		signals.changeGasSignal.Dispatch(gas, true);
		signals.changeSurvivorSignal.Dispatch(survivors);
		signals.changeDiamondSignal.Dispatch(diamonds);
		Engine.Pause(true);
		GameStartTests.StartGame(folder);
		Engine.FindAll<UIUpgradeView>()[0].upgradeItem.SimulateClick();
		Engine.Step(30);
		return ServiceLocator.Get<UIShopMediator>();
	}

	[Fact]
	public void AGasItemIsPaidTakesEffectAndLeavesTheShopForGoodAndADiamondItemWithoutDiamondsIsRefused()
	{
		string folder = NewFolder();
		UIShopMediator shop = StartWithShop(folder, 1000, 0, 0);
		int bought = 0;
		ServiceLocator.Get<SignalManager>().dispatcher.AddListener(GameEvent.BuyAnItemSuccess, () => bought++);

		// "Auto collect Bedroom", 100 gas.
		shop.gasItemViewCollection.Find(v => v.itemData.ID == 1).btnBuyItem.SimulateClick();
		Engine.Step(10);

		Assert.True(Player.Detail.gas == 900);
		Assert.True(ServiceLocator.Get<RoomViewModelCollection>()[0].model.AutoCollectProduction);
		Assert.Equal(1, bought);
		// A bought gas item's row leaves the shop, and the restart below shows it stays gone.
		Assert.DoesNotContain(shop.gasItemViewCollection, v => v.itemData.ID == 1);

		// "Permanent profit x3", 300 diamonds, with none.
		shop.diamondItemViewCollection.Find(v => v.itemData.ID == 95).btnBuyItem.SimulateClick();
		Engine.Step(10);

		Assert.Equal(1f, Player.Bonus.PermamentProfitBonus);
		Assert.Equal((int)ShopTabDefine.BuyDiamond, ServiceLocator.Get<ShopViewToggleGroup>().ToggleGroup.SelectedIndex);
		Assert.Equal(1, bought);

		Engine.Pause(true);
		GameStartTests.StartGame(folder);

		Assert.DoesNotContain(ServiceLocator.Get<UIShopMediator>().gasItemViewCollection, v => v.itemData.ID == 1);
		Assert.True(ServiceLocator.Get<RoomViewModelCollection>()[0].model.AutoCollectProduction);
		Assert.True(Player.Detail.gas == 900);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void ABoughtLastGasRowIsTakenByTheNextDearerItem()
	{
		BoostTests.StartPastTutorial(NewFolder());
		ServiceLocator.Get<SignalManager>().changeGasSignal.Dispatch(1000000, true);
		Engine.FindAll<UIUpgradeView>()[0].upgradeItem.SimulateClick();
		Engine.Step(30);
		UIShopMediator shop = ServiceLocator.Get<UIShopMediator>();

		// "Kitchen profit x3" at 900,000 is the last row; "Auto collect Clinic" at 3,800,000 is the next price up.
		shop.gasItemViewCollection.Find(v => v.itemData.ID == 20).btnBuyItem.SimulateClick();
		Engine.Step(10);

		// After the last row is bought, item 6 fills that slot as the last row.
		Assert.Equal(6, shop.gasItemViewCollection[shop.gasItemViewCollection.Count - 1].itemData.ID);
	}

	[Fact]
	public void SurvivorsSpentThroughTheConfirmPopupLowerTheSurvivorProfitBonusOfTheRooms()
	{
		UIShopMediator shop = StartWithShop(NewFolder(), 0, 200, 0);
		IRoomData room = ServiceLocator.Get<RoomViewModelCollection>()[0].model;

		// "Level up 10% cheaper", 100 survivors: at least 30% of them, so it asks first.
		shop.survivorItemViewCollection.Find(v => v.itemData.ID == 34).btnBuyItem.SimulateClick();
		Engine.Step(30);
		SpendSurvivorConfirmMediator confirm = ServiceLocator.Get<SpendSurvivorConfirmMediator>();
		Assert.True(confirm.gameObject.activeSelf);
		Assert.True(Player.Detail.survivor == 200);

		confirm.view.btnBuy.SimulateClick();
		Engine.Step(30);

		Assert.True(Player.Detail.survivor == 100);
		Assert.Equal(2, BigDouble.ToDouble(Player.Bonus.TotalSurivorProfitBonus), 5);
		// Room revenue is checked as level × base price × 3, rounded.
		Assert.Equal(Math.Round(room.Level * room.Info.BaseSellingPrice * 3), BigDouble.ToDouble(room.RoomRevenue));
		// 0.9 is the 10% cheaper level-up price.
		Assert.Equal(0.9f, room.LevelUpPriceReducePermanent);
		Assert.True(shop.gameObject.activeSelf);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void TheServerLogsADiamondSpendOnceAndRefusesAPaidPack()
	{
		int port = GameStartTests.FreePort();
		// The server writes its log to server.json in a temp folder named after the port.
		string server = Path.Combine(Path.GetTempPath(), "gameserver-" + port, "server.json");
		using (Process process = GameStartTests.StartServer(port))
		{
			try
			{
				// A spend saved before it is sent is sent at the next start, and only then.
				string folder = NewFolder();
				StartOnServer(folder, port);
				ServiceLocator.Get<SignalManager>().changeDiamondSignal.Dispatch(100);
				ItemData moveClock = ServiceLocator.Get<UIShopMediator>().diamondItemViewCollection.Find(v => v.itemData.ID == 94).itemData;
				ServiceLocator.Get<SignalManager>().buyItemSignal.Dispatch(moveClock);
				// Diamonds go from 100 to 80, so this item costs 20.
				Assert.True(Player.Detail.diamond == 80);
				Engine.Pause(true);
				StartOnServer(folder, port);
				// The spend is logged only after the second start in the folder.
				StepUntil(() => Logged(server, "actions") == 1);
				Assert.Equal(1, Logged(server, "actions"));

				Engine.Pause(true);
				StartOnServer(folder, port);
				// Waiting for the connection and then 150 more steps gives a resend time to
				// happen. The count must still be 1.
				StepUntil(() => HTTPRequestManager.IsInternetAvailable());
				Engine.Step(150);
				Assert.Equal(1, Logged(server, "actions"));

				string refusal = null;
				// The handler records the refusal reason and is removed right after, so it does
				// not outlive this test.
				IAPService.PurchaseDiscard discard = reason => refusal = reason;
				IAPService.OnPurchaseDiscard += discard;
				TestStore.Pay("diamond.pack4000.bestvalue");
				StepUntil(() => refusal != null);
				IAPService.OnPurchaseDiscard -= discard;
				Assert.Equal("Are you trying to hack our game!", refusal);
				// The refused pack leaves the diamonds, the best-value counter and the purchase
				// log unchanged.
				Assert.True(Player.Detail.diamond == 80);
				Assert.Equal(0, Player.OtherInfo.NumberOfBestValueBought);
				Assert.Equal(0, Logged(server, "purchases"));
			}
			finally
			{
				// Killing with true ends the whole process tree.
				process.Kill(true);
			}
		}
	}

	static void StartOnServer(string folder, int port)
	{
		GameStartTests.StartGame(folder);
		// The URL is set only after the start returns, so it applies to requests made later in
		// this run and to the next start.
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", "http://127.0.0.1:" + port + "/");
	}

	static int Logged(string server, string list)
	{
		// A missing log file counts as zero entries.
		return File.Exists(server) ? JsonDocument.Parse(File.ReadAllText(server)).RootElement.GetProperty(list).GetArrayLength() : 0;
	}

	static void StepUntil(Func<bool> done)
	{
		Stopwatch clock = Stopwatch.StartNew();
		while (!done() && clock.Elapsed < TimeSpan.FromSeconds(30))
		{
			Engine.Step();
			Thread.Sleep(2);
		}
	}
}
