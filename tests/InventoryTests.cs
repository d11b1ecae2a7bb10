using System;
using System.IO;
using System.Linq;
using strange.extensions.context.impl;
using UnityEngine;
using VellaDor.Big;
using VellaDor.Database.Google;
using VellaDor.Utils;
using VellaDor.Zombie;
using VellaDor.Zombie.Battle;
using VellaDor.Zombie.Common;
using VellaDor.Zombie.UI;
using Xunit;

/// <summary>
/// Chests, cards and the inventory, through the game's own code: chests opened from the shop or by the game's signal,
/// items equipped, moved and upgraded by tapping the room's slots and the inventory.
/// </summary>
public class InventoryTests
{
	static IPlayerData Player
	{
		get { return ServiceLocator.Get<IPlayerData>(); }
	}

	static T Signal<T>()
	{
		return ((MVCSContext)Engine.Find<ZombieContextView>().context).injectionBinder.GetInstance<T>();
	}

	// A new player, in the folder, who has built that many rooms with gas given through the game's signal.
	static RoomViewModelCollection StartWithRooms(string folder, int count)
	{
		RoomViewModelCollection rooms = GameStartTests.StartGame(folder);
		ServiceLocator.Get<SignalManager>().changeGasSignal.Dispatch(BigDouble.create(1, 9), true);
		for (int i = 0; i < count; i++)
		{
			rooms[i].view.btnBuildFloor.SimulateClick();
			Engine.Step(3);
		}
		return rooms;
	}

	static void OpenShop()
	{
		ServiceLocator.Get<IPopupController>().Open(GamePopup.Shop);
		Engine.Step(30);
	}

	// Opens the inventory from the room's weapon slot and taps the item's slot, then its button.
	static InventoryItemView TapInInventory(RoomViewModel room, string name, Func<InventoryItemView, tk2dUIItem> button)
	{
		RoomTests.EnterLevelUpMode();
		room.view.levelUpUI.btnWeapon.SimulateClick();
		Engine.Step(30);
		InventoryItemView slot = ServiceLocator.Get<InventoryMediator>().listWeaponItemView.Find(e => e.data.Name == name);
		slot.btnItem.SimulateClick();
		Engine.Step(10);
		button(slot).SimulateClick();
		Engine.Step(10);
		return slot;
	}

	[Fact]
	public void AChestsCardsUnlockAnItemThatIsUpgradedEquippedAndKeptAndCardsPastTheCapBecomeDiamonds()
	{
		string folder = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		RoomViewModelCollection rooms = StartWithRooms(folder, 1);
		bool tutorialChest = false;
		ServiceLocator.Get<SignalManager>().dispatcher.AddListener(GameEvent.OnFirstTimeOpenChestShopFinish, () => tutorialChest = true);

		// The shop's free common chest, the tutorial's: it holds the first room's items.
		OpenShop();
		ServiceLocator.Get<UIShopMediator>().chestItemViewcollection[0].btnBuyItem.SimulateClick();
		ServiceLocator.Get<IPopupController>().CloseCurrentPopup();
		Engine.Step(30);

		Assert.True(tutorialChest);
		Assert.Equal(1, Player.Detail.totalCommonChestOpened);
		Assert.True(AlleyDateTime.GetLastSeconds(Player.Detail.lastTimeGetFreeChest) < 60);
		IWeaponAndAbility clock = ServiceLocator.Get<WeaponAndAbilityCollection>().FindByName("AlarmClock");
		Assert.Equal(1, clock.Level);
		Assert.True(clock.Cards > 0);

		// Past the tutorial's chest step, a room's weapon slot opens the inventory. There, enough cards for the next
		// level show the upgrade button, which spends them; then "use" equips the item.
		Player.Tutorial.IsShowChestShopStep = true;
		int cost = ConfigReader.ReadCardLevelData()[RarityType.COMMON][1];
		int held = clock.Cards;
		Signal<ChangeQuantityWeaponCardQuantitySignal>().Dispatch("AlarmClock", cost);
		TapInInventory(rooms[0], "AlarmClock", e => e.btnUpGrade);
		Assert.Equal(2, clock.Level);
		Assert.Equal(held, clock.Cards);

		InventoryItemView slot = TapInInventory(rooms[0], "AlarmClock", e => e.btnUse);
		Assert.Equal("AlarmClock", rooms[0].model.WeaponName);
		Assert.Same(clock, rooms[0].view.weaponUI.data);
		Assert.True(slot.equipedIcon.gameObject.activeInHierarchy);
		Engine.Pause(true);

		rooms = GameStartTests.StartGame(folder);
		clock = ServiceLocator.Get<WeaponAndAbilityCollection>().FindByName("AlarmClock");
		Assert.Equal(1, clock.roomIdEquip);
		Assert.Equal(2, clock.Level);
		Assert.Same(clock, rooms[0].view.weaponModel);

		// With the items at their cap, a chest's cards are paid in diamonds, 10 each for common cards.
		foreach (string name in new[] { "AlarmClock", "Gust", "MineralWater" })
		{
			Signal<ChangeQuantityWeaponCardQuantitySignal>().Dispatch(name, 10000);
		}
		BigDouble diamonds = Player.Detail.diamond;
		ChestRewardData reward = null;
		ServiceLocator.Get<SignalManager>().dispatcher.AddListener(GameEvent.OnOpenChest, e => reward = (ChestRewardData)e.data);
		Signal<OpenChestSignal>().Dispatch(ChestType.Common, false);
		Assert.Equal(ConfigReader.ReadChestData(ChestType.Common).Totalitem - reward.bluePrint, reward.cards.Values.Sum());
		Assert.True(Player.Detail.diamond == diamonds + 10 * reward.cards.Values.Sum());
		Assert.Equal(2, Player.Detail.totalCommonChestOpened);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void TheInfoPanelsDescribeChestsAndItemsAndAnItemOfAnotherRoomMovesAfterTheConfirm()
	{
		RoomViewModelCollection rooms = StartWithRooms(Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N")), 2);

		// The shop's chest rows show what a chest holds on the panel over them.
		OpenShop();
		ServiceLocator.Get<UIShopMediator>().chestItemViewcollection[1].btnInfo.SimulateClick();
		Engine.Step(30);
		ChestInfoView chestInfo = ServiceLocator.Get<ChestInfoView>();
		Assert.True(chestInfo.apear && chestInfo.gameObject.activeInHierarchy);
		Assert.Equal("6-8", chestInfo.lbTotalCard.text);
		ServiceLocator.Get<IPopupController>().CloseCurrentPopup();

		Player.Tutorial.IsShowChestShopStep = true;
		Signal<ChangeQuantityWeaponCardQuantitySignal>().Dispatch("AlarmClock", 1);
		Signal<EquipWeaponAndAbilitySignal>().Dispatch("AlarmClock", 1);
		InventoryView inventory = ServiceLocator.Get<InventoryMediator>().view;

		InventoryItemView slot = TapInInventory(rooms[1], "AlarmClock", e => e.btnUse);
		Assert.True(inventory.equipConfirm.gameObject.activeInHierarchy);
		inventory.equipConfirm.btnNo.SimulateClick();
		Assert.Equal("AlarmClock", rooms[0].model.WeaponName);
		Assert.False(inventory.equipConfirm.gameObject.activeInHierarchy);

		TapInInventory(rooms[1], "AlarmClock", e => e.btnUse);
		inventory.equipConfirm.btnYes.SimulateClick();
		Assert.Equal("empty", rooms[0].model.WeaponName);
		Assert.Equal("AlarmClock", rooms[1].model.WeaponName);
		Assert.Equal(2, slot.data.roomIdEquip);

		TapInInventory(rooms[1], "AlarmClock", e => e.btnInfo);
		Assert.True(inventory.itemInfo.gameObject.activeInHierarchy);
		Assert.Equal("Alarm Clock", inventory.itemInfo.lbName.text);

		Assert.Empty(Engine.Exceptions);
	}
}
