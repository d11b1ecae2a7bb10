using System.Collections.Generic;
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using VellaDor.Database.Google;
using VellaDor.Zombie.Common;
using VellaDor.Zombie.Model;

namespace VellaDor.Zombie.Controller
{
    /// <summary>
    /// Buys a shop item: refuses it when the balance of its payment type is short (a diamond item
    /// then sends the player to the diamond tab), pays its price, applies its effect by its type
    /// and tells the shop. Gas and survivor items, but the one-box gas item, are bought once.
    /// </summary>
    public class BuyItemCommand : Command
    {
        [Inject(ContextKeys.CONTEXT_DISPATCHER)]
        public IEventDispatcher dispatcher { get; set; }

        [Inject]
        public ItemData item { get; set; }

        [Inject]
        public IPlayerData playerData { get; set; }

        [Inject]
        public RoomViewModelCollection roomViewModels { get; set; }

        [Inject]
        public ChangeGasSignal changeGasSignal { get; set; }

        [Inject]
        public ChangeSurvivorSignal changeSurvivorSignal { get; set; }

        [Inject]
        public ChangeDiamondSignal changeDiamondSignal { get; set; }

        [Inject]
        public ChangeToolboxSignal changeToolboxSignal { get; set; }

        [Inject]
        public OpenChestSignal openChestSignal { get; set; }

        public override void Execute()
        {
            switch (item.paymentType)
            {
                case PaymentType.Gas:
                    if (playerData.Detail.gas < item.BigPrice)
                        return;
                    changeGasSignal.Dispatch(-item.BigPrice, false);
                    break;
                case PaymentType.Survivor:
                    if (playerData.Detail.survivor < item.BigPrice)
                        return;
                    changeSurvivorSignal.Dispatch(-item.BigPrice);
                    break;
                case PaymentType.Diamond:
                    if (playerData.Detail.diamond < item.BigPrice)
                    {
                        dispatcher.Dispatch(GameEvent.OnDontEnoughDiamond);
                        return;
                    }
                    changeDiamondSignal.Dispatch(-item.BigPrice);
                    break;
            }

            List<RoomViewModel> rooms = roomViewModels.FindAll(e => item.RoomID.Contains(e.model.Info.ID));
            switch (item.ItemType)
            {
                case ItemType.AutoCollectProduction:
                    foreach (RoomViewModel room in rooms)
                    {
                        room.model.AutoCollectProduction = true;
                        // A room not placed yet starts collecting by itself when it is placed.
                        if (room.view != null)
                        {
                            room.view.autoCollectProductionSignal.Dispatch();
                            room.view.ShowCharacter(true);
                        }
                    }
                    break;
                case ItemType.CollectSurvivorWithoutRestart:
                    changeSurvivorSignal.Dispatch(ZombieMath.NumberOfSurvivorCanBeCollected(playerData));
                    break;
                case ItemType.ProfitBonus:
                    // Diamonds buy the permanent bonus, an item of no single room every room's
                    // profit, the others their rooms' profit.
                    if (item.paymentType == PaymentType.Diamond)
                        playerData.Bonus.PermamentProfitBonus *= item.ItemValue;
                    else if (item.RoomID[0] == -1)
                        ZombieMath.IncreaseAllProfit(item.ItemValue, playerData);
                    foreach (RoomViewModel room in rooms)
                        room.model.ProfitBonus *= item.ItemValue;
                    dispatcher.Dispatch(GameEvent.PermamentProfitBonus);
                    break;
                case ItemType.LoadingTimeBonus:
                    // The bonus multiplies the loading time: twice as fast halves it.
                    playerData.Bonus.LoadingTimeBonus /= item.ItemValue;
                    foreach (RoomViewModel room in roomViewModels)
                        room.model.TotalLoadingTime = ZombieMath.TotalRoomLoadingTime(room.model, playerData);
                    break;
                case ItemType.SurvivorProductiveBonus:
                    playerData.Bonus.SurvivorProfitBonus *= item.ItemValue;
                    playerData.Bonus.TotalSurivorProfitBonus = ZombieMath.TotalSurvivorProfitBonus(playerData);
                    break;
                case ItemType.RoomLeveUpBonus:
                    foreach (RoomViewModel room in roomViewModels)
                    {
                        room.model.LevelUpPriceReducePermanent *= item.ItemValue;
                        room.model.NextUpgradePrice = ZombieMath.RoomNextLevelUpgradePrice(room.model);
                    }
                    break;
                case ItemType.MoveClock:
                    // The gas the rooms make in the item's hours.
                    changeGasSignal.Dispatch(roomViewModels.GasPerSecond() * (item.ItemValue * 3600f), true);
                    break;
                case ItemType.CarUpgrade:
                    playerData.Car.Level++;
                    playerData.Car.DistanceBonus = item.ItemValue;
                    break;
                case ItemType.TapUpgrade:
                    // A running yolo boost doubles the tap bonus too, and halves it when it ends.
                    playerData.Tap.Level++;
                    playerData.Tap.ProfitBonus = item.ItemValue * (playerData.Bonus.IsApplyFogAway ? ZombieGameConstant.FogAwayProfitBonus : 1f);
                    break;
                case ItemType.ThreeBoxes:
                case ItemType.OneBox:
                    changeToolboxSignal.Dispatch((int)item.ItemValue);
                    break;
                case ItemType.SpecialBluePrintBox:
                    playerData.Detail.uniqueToolBox += (int)item.ItemValue;
                    break;
                case ItemType.Chest:
                    // Chests are valued 1 to 3 from common to legendary; the flag tells the shop's
                    // free chest.
                    openChestSignal.Dispatch((ChestType)((int)item.ItemValue - 1), item.BigPrice == 0);
                    break;
            }
            ZombieMath.ReCalculatedAllRoomRevenue(roomViewModels, playerData);
            dispatcher.Dispatch(GameEvent.OnChangeRevenuerate);

            if (item.paymentType != PaymentType.Diamond && item.ItemType != ItemType.OneBox)
            {
                playerData.Detail.boughtItemIDCollection.Add(item.ID);
            }
            dispatcher.Dispatch(GameEvent.BuyAnItemSuccess, item);
        }
    }
}
