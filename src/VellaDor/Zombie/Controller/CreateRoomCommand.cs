/*
 * Builds the floors when saved data is loaded. It restores each room model from the save, places a
 * pooled RoomView for each floor from totalRoomIDUnlocked down to 0 except index 15, and then
 * positions the HUD, top piece and scroll view for that height. Floors below totalRoomIDUnlocked
 * get their loading time and revenue recalculated and a numbered sprite. Time spent away is
 * credited to the rooms, and GameEvent.LoadDataSuccess is dispatched last, once every model and
 * view is set.
 */
using System;
using System.Collections.Generic;
using VellaDor.Utils;
using VellaDor.Zombie.UI;
using VellaDor.Zombie.Common;
using VellaDor.Database.Google;
using VellaDor.Big;
using VellaDor.Zombie.Model;
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;
using DG.Tweening;
namespace VellaDor.Zombie.Controller
{
    public class CreateRoomCommand : Command
    {

        [Inject(ContextKeys.CONTEXT_DISPATCHER)]
        public IEventDispatcher dispatcher { get; set; }

        [Inject]
        public RoomViewModelCollection roomViewModelList { get; set; }

        [Inject]
        public AlleyDateTime alleyDateTime { get; set; }

        [Inject]
        public IPlayerData playerData { get; set; }

        [Inject]
        public ISaveGame saveGame { get; set; }

        public override void Execute()
        {
            var container = GameObject.FindObjectOfType<RoomHUDView>();
            RoomPoolManager roomPoolManager = ServiceLocator.Get<RoomPoolManager>();
            UnityEngine.Object template = Resources.Load(ResourceConfig.RoomTemplate);
            try
            {

                // With no room unlocked, every model is reset to its defaults before loading. An
                // exception from the reset is caught, and loading goes on.
                if (playerData.Detail.totalRoomIDUnlocked == 0)
                {
                    for (int j = 0; j < roomViewModelList.Count; j++)
                    {
                        roomViewModelList[j].model.SetToDefaultValue();
                    }
                }
            }
            catch (System.Exception)
            {

            }
            // LoadRoom runs on every model before any view is placed, so the loading time and
            // revenue computed below use the saved levels and bonuses.
            for (int j = 0; j < roomViewModelList.Count; j++)
            {
                LoadRoom(roomViewModelList[j].model);
            }
            // Walks from the highest index down to 0 and indexes the list by i directly, so the
            // collection needs at least totalRoomIDUnlocked + 1 entries.
            for (int i = playerData.Detail.totalRoomIDUnlocked; i >= 0; i--)
            {
                // Index 15 gets no view and no model update here.
                if (i == 15)continue;
                Debug.Log(roomPoolManager);
                RoomView room = roomPoolManager.GetRoomByID(i);
                room.enabled = true;
                room.gameObject.SetActive(true);
                string name = "RoomID_" + i;
                room.RoomID = i;
                room.transform.SetParent(container.transform);
                // Floors are stacked 13.8 units apart, so floor 3 sits at y = 41.4.
                room.transform.localPosition = new Vector3(0f, 13.8f * i, 0f);
                room.name = name;
                roomViewModelList[i].view = room;
                Debugger.Log.Invoke("IS Able to Build With BluePrint : " + roomViewModelList[i].model.IsAbleToBuildWithBluePrint);
                // With totalRoomIDUnlocked = 4, floors 0 to 3 are unlocked with sprites floor_01
                // to floor_04, and floor 4 shows floor_notReady.
                if (i < playerData.Detail.totalRoomIDUnlocked)
                {
                    roomViewModelList[i].model.IsUnlocked = true;
                    roomViewModelList[i].model.TotalLoadingTime = ZombieMath.TotalRoomLoadingTime(roomViewModelList[i].model, playerData);
                    ZombieMath.ReCalculatedRoomRevenue(roomViewModelList[i].model, playerData);
                    string floorName = "floor_" + (i + 1).ToString("00");
                    roomViewModelList[i].view.roomSprite.SetSprite(floorName);
                }
                else
                {
                    roomViewModelList[i].view.roomSprite.SetSprite("floor_notReady");
                }

            }
            int index = 1;
            // roomUnlock is the floor count used for layout. A value of 15 becomes 14; every other
            // value passes through unchanged.
            int roomUnlock = playerData.Detail.totalRoomIDUnlocked == 15 ? 14 : playerData.Detail.totalRoomIDUnlocked;
            // index is 1 on both paths, so Top sits one floor above roomUnlock.
            if (playerData.Detail.totalRoomIDUnlocked <= 8)
            {
                ServiceLocator.Get<RoomHUDMediator>().view.instruction.gameObject.SetActive(true);
                ServiceLocator.Get<RoomHUDMediator>().view.instruction.DoFadeIncludeChildren(1f, 0.4f, 0f);

                index = 1;
            }

            ServiceLocator.Get<RoomHUDMediator>().view.blueprintInfo.gameObject.SetActive(false);
            // Example: roomUnlock = 4 puts Top at y = (4 + 1) × 13.8 = 69 and moves MainObject
            // down by 4 × 13 = 52.
            ServiceLocator.Get<RoomHUDMediator>().view.Top.transform.localPosition = new Vector3(20.37f, (roomUnlock + index) * 13.8f, 0f);
            ServiceLocator.Get<RoomHUDMediator>().view.MainObject.localPosition += (Vector3.down *roomUnlock* 13f);
            // MainObject and ContentLength are changed with +=, so each run of this command shifts
            // them again from their current values.
            ServiceLocator.Get<RoomHUDMediator>().view.RoomScrollView.ContentLength += (roomUnlock * 13);
            // The constraint point and the content's starting y both use 3.5 + 13 × roomUnlock;
            // with roomUnlock = 4, both are 55.5.
            ServiceLocator.Get<RoomHUDMediator>().ScrollConstraintPoint = 3.5f + (roomUnlock * 13);
            ServiceLocator.Get<RoomHUDMediator>().view.RoomScrollView.contentContainer.transform.localPosition = new Vector3(18.37f, 3.5f + (roomUnlock * 13), 0f);

            if (playerData.OtherInfo.IsUnlocked9thRoom)
            {
                GenerateBluePrintSystem();
            }
            // Credited only after every unlocked room's revenue has been recalculated above.
            roomViewModelList.CreditTimeAway(playerData.Detail.pauseTime);
            Resources.UnloadUnusedAssets();
            dispatcher.Dispatch(GameEvent.LoadDataSuccess);
        }

        /// <summary>
        /// Puts back what the last save kept of the room (SaveGameDataCommand), its bonuses among
        /// them, then works out the price of its next level. A room never saved keeps its defaults.
        /// </summary>
        private void LoadRoom(IRoomData room)
        {
            // Each field is loaded as a nullable type, so a null result keeps the current value,
            // while a stored 0 or false is still applied.
            room.Level = saveGame.Load<int?>(room.ID, nameof(IRoomData.Level)) ?? room.Level;
            room.DoubleProfitUpgradeTime = saveGame.Load<int?>(room.ID, nameof(IRoomData.DoubleProfitUpgradeTime)) ?? room.DoubleProfitUpgradeTime;
            room.IsFirstTimeUnlocked = saveGame.Load<bool?>(room.ID, nameof(IRoomData.IsFirstTimeUnlocked)) ?? room.IsFirstTimeUnlocked;
            room.WeaponName = saveGame.Load<string>(room.ID, nameof(IRoomData.WeaponName)) ?? room.WeaponName;
            room.AbilityName = saveGame.Load<string>(room.ID, nameof(IRoomData.AbilityName)) ?? room.AbilityName;
            room.BluePrint.Data = saveGame.Load<List<int>>(room.ID, nameof(IRoomData.BluePrint)) ?? room.BluePrint.Data;
            room.LastWeaponName = saveGame.Load<string>(room.ID, nameof(IRoomData.LastWeaponName)) ?? room.LastWeaponName;
            room.LastAbilityName = saveGame.Load<string>(room.ID, nameof(IRoomData.LastAbilityName)) ?? room.LastAbilityName;
            room.AutoCollectProduction = saveGame.Load<bool?>(room.ID, nameof(IRoomData.AutoCollectProduction)) ?? room.AutoCollectProduction;
            room.ProfitBonus = saveGame.Load<double?>(room.ID, nameof(IRoomData.ProfitBonus)) ?? room.ProfitBonus;
            room.LoadingTimeBonus = saveGame.Load<float?>(room.ID, nameof(IRoomData.LoadingTimeBonus)) ?? room.LoadingTimeBonus;
            room.AtkDmgBonus = saveGame.Load<double?>(room.ID, nameof(IRoomData.AtkDmgBonus)) ?? room.AtkDmgBonus;
            room.AtkSpeedBonus = saveGame.Load<double?>(room.ID, nameof(IRoomData.AtkSpeedBonus)) ?? room.AtkSpeedBonus;
            room.LevelUpPriceReducePermanent = saveGame.Load<float?>(room.ID, nameof(IRoomData.LevelUpPriceReducePermanent)) ?? room.LevelUpPriceReducePermanent;
            // Computed last, from the level and price bonus just loaded.
            room.NextUpgradePrice = ZombieMath.RoomNextLevelUpgradePrice(room);
        }

        private void GenerateBluePrintSystem()
        {
        }
    }
}
