/*
 * Drives the blueprint popup, a horizontal strip of big blueprint views, one per room, keyed by
 * room data. The strip is built in OnRegister and extended when a room unlocks, and the player
 * slides through it 35 units per room with the next and previous buttons or with a scroll that
 * snaps on release. RoomIndex holds the zero-based position, so the room ID is RoomIndex + 1.
 * OnChangeRoom turns the selected room's state into labels, icons and a ButtonClickCommand, which
 * decides whether the main part button opens a box, upgrades the room or unlocks it. Upgrades and
 * unlocks dispatch signals, spawn an effect and run a coroutine that clears and redraws the
 * blueprint while navigation is locked. A congratulation panel shown after a box opens leads back
 * to the strip at that box's room, and Open must set isCompleted before any navigation or
 * main-button click does anything.
 */
using VellaDor.Big;
using VellaDor.Utils;
using VellaDor.Zombie.Common;
using DG.Tweening;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace VellaDor.Zombie.UI
{
    /// <summary>
    /// Mediator for the blueprint popup view. It registers itself with ServiceLocator and as the
    /// popupController entry for GamePopup.BluePrintSystem, and serves IPopupView through Open,
    /// Close and Name.
    /// </summary>
    public class ToolBoxPopupMediator : EventMediator, IPopupView
    {
        #region Private Variables.

        /// <summary>
        /// Action run by the main part button (btnUseNormalPart). OnChangeRoom sets it to Upgrade,
        /// UnlockRoom or OpenABox for every room it shows, and ChangeButtonStateToOpenABox sets it
        /// back to OpenABox.
        /// </summary>
        private ButtonClickCommand buttonClickCommand;

        /// <summary>
        /// Gate for the next, previous and main part buttons. It is false until Open runs, and
        /// false again while a 0.3 s next or previous slide is playing, so a second click during
        /// the slide is ignored.
        /// </summary>
        private bool isCompleted = false;

        /// <summary>
        /// Zero-based position of the blueprint in view. The room shown has ID RoomIndex + 1, and
        /// the strip's parent sits at x = -35 * RoomIndex; OnRegister resets it to 0 whatever the
        /// serialized value.
        /// </summary>
        [SerializeField]
        private int RoomIndex = 0;

        /// <summary>
        /// One-based room ID of the last box opened, taken from the OpenBluePrintBox event or from
        /// the Open* methods. Closing the congratulation panel jumps the strip to index ID - 1.
        /// </summary>
        private int mLastRoomIDWhenOpenBlueBox = 0;

        /// <summary>
        /// True from the moment ChangeButtonStateToOpenABox starts shrinking the part buttons until
        /// that shrink completes. OnChangeRoom checks it to kill the pending tweens.
        /// </summary>
        private bool isChangingToOpenAbox;

        /// <summary>
        /// True while ResetRoomBluePrint runs; next and previous clicks return early while it is
        /// set.
        /// </summary>
        private bool isResettingRoom;

        /// <summary>
        /// Together with isButtonChangedToOpenBoxState, records which layout SwapUpgradeButton last
        /// applied, so each layout's animation plays only once until the other layout is requested.
        /// </summary>
        private bool isButtonChangedToUpradeOrBuildState;

        /// <summary>
        /// Set when SwapUpgradeButton(false) applies the open-box layout, and cleared by
        /// SwapUpgradeButton(true).
        /// </summary>
        private bool isButtonChangedToOpenBoxState;

        #endregion Private Variables.

        #region Public Variables.

        /// <summary>
        /// Read by Close and by the congratulation Awesome button, which both dispatch zero-amount
        /// gas and diamond changes when it is set; this class only reads it.
        /// </summary>
        public bool isDuplicate;

        /// <summary>
        /// Popup view holding the blueprint strip (bluePrintView), the congratulation panel
        /// (congratsObject) and the title label.
        /// </summary>
        [Inject]
        public ToolBoxPopupView view { get; set; }

        [Inject]
        public RoomViewModelCollection roomViewModelCollection { get; set; }

        [Inject]
        public IPopupController popupController { get; set; }

        [Inject]
        public OpenBluePrintBoxSignal openBluePrintBoxSignal { get; set; }

        [Inject]
        public RoomUnlockSignal roomUnlockSignal { get; set; }

        [Inject]
        public UpgradeRoomWithBluePrintSignal upgradeRoomWithBluePrintSignal { get; set; }

        [Inject]
        public RoomUnlockSuccessSignal roomUnlockSuccessSignal { get; set; }

        [Inject]
        public IPlayerData playerData { get; set; }

        [Inject]
        public IRoutineRunner routineRunner { get; set; }

        [Inject]
        public ChangeGasSignal changeGasSignal { get; set; }

        [Inject]
        public ChangeDiamondSignal changeDiamondSignal { get; set; }

        #endregion Public Variables.

        public override void OnRegister()
        {
            // Starts in the open-box action; the first Open call replaces it through OnChangeRoom.
            buttonClickCommand = ButtonClickCommand.OpenABox;
            ServiceLocator.Set(this);

            // Registers under the same key that Name returns.
            popupController.PopupDict.Add(GamePopup.BluePrintSystem, this);

            // Rooms with ID 9 or lower all use this shared prefab; higher rooms load a prefab
            // named after their BlueprintNumber.
            GameObject bluePrintPart = Resources.Load<GameObject>("BluePrint/BluePrint3");
            // Each built view is placed 35 units right of the previous one, the same step the
            // navigation tweens and the scroll snap use.
            int bluePrintUICounter = 0;

            // Other methods index this with a room's model, and indexing a room that was never
            // added throws KeyNotFoundException.
            view.bluePrintView.bluePrinPartViewCollection = new Dictionary<IRoomData, BluePrintPartView>();
            foreach (RoomViewModel i in roomViewModelCollection)
            {
                // Builds views up to the first locked room: with totalRoomIDUnlocked = 3, IDs 1 to
                // 4 are built and the loop stops at ID 5. Because it breaks rather than skips, it
                // relies on the collection being in ascending ID order.
                if (i.model.Info.ID > 1 + playerData.Detail.totalRoomIDUnlocked)
                    break;
                GameObject go;
                if (i.model.Info.ID <= 9)
                {
                    go = UnityEngine.Object.Instantiate(bluePrintPart) as GameObject;
                    go.transform.SetParent(view.bluePrintView.BluePrintContent.transform);
                    // Post-increment gives x = 0, 35, 70, and so on in build order, so the fourth
                    // view sits at x = 105.
                    go.transform.localPosition = new Vector3((bluePrintUICounter++) * 35, 0, 0.75f);
                }
                else
                {
                    // The prefab path ends in the part count, so BlueprintNumber 6 loads
                    // BluePrint/BluePrint6.
                    GameObject resourceBluePrint = Resources.Load<GameObject>("BluePrint/BluePrint" + i.model.UnlockCondition.BlueprintNumber.ToString());
                    go = UnityEngine.Object.Instantiate(resourceBluePrint) as GameObject;
                    go.transform.SetParent(view.bluePrintView.BluePrintContent.transform);
                    go.transform.localPosition = new Vector3((bluePrintUICounter++) * 35, 0, 0.75f);
                }

                BluePrintPartView bluePrintParts = go.GetComponent<BluePrintPartView>();
                // Two-digit ID formatting gives names such as blueprint_floor07_empty for room 7
                // and blueprint_floor12_empty for room 12.
                bluePrintParts.mainPart.SetSprite("blueprint_floor" + i.model.Info.ID.ToString("00") + "_empty");

                // A locked room above 9 shows every part 1..BlueprintNumber when it can already be
                // built, and otherwise only its first TotalBluePrint collected parts. Every other
                // room shows all of its collected parts.
                if (i.model.Info.ID > 9 && !i.model.IsUnlocked)
                {
                    if (i.model.IsAbleToBuildWithBluePrint)
                    {
                        // These part numbers start at 1, whereas the other branches pass the
                        // stored part numbers from BluePrint.Data.
                        for (int index = 1; index <= i.model.UnlockCondition.BlueprintNumber; index++)
                        {
                            bluePrintParts.OpenPart(index, i.model.Info.ID, true);
                        }
                    }
                    else
                    {
                        for (int index = 0; index < i.model.BluePrint.TotalBluePrint; index++)
                        {
                            bluePrintParts.OpenPart(i.model.BluePrint.Data[index], i.model.Info.ID, true);
                        }
                    }
                }
                else
                {
                    for (int index = 0; index < i.model.BluePrint.Data.Count; index++)
                    {
                        bluePrintParts.OpenPart(i.model.BluePrint.Data[index], i.model.Info.ID, true);
                    }
                }

                view.bluePrintView.bluePrinPartViewCollection.Add(i.model, bluePrintParts);
            }

            view.congratsView.btnAwesome.OnClick += View_congratsView_btnAwesome_OnClick;
            view.bluePrintView.btnNextRoom.OnClick += OnClickNextButton;
            view.bluePrintView.btnPreviousRoom.OnClick += OnClickPreviousButton;

            // The main part button runs the command switch in OnBuyAChestButtonClick, while
            // btnBuyAChest only opens the shop.
            view.bluePrintView.btnUseNormalPart.OnClick += OnBuyAChestButtonClick;
            view.bluePrintView.btnUseUniquePart.OnClick += OnOpenAUniquePartClick;
            view.bluePrintView.btnBuyAChest.OnClick += OnBuyABoxButtonClick;

            // When a drag ends, the strip snaps to a whole room and that room's state is
            // refreshed.
            view.bluePrintView.scrollToolBoxView.OnScrollEnd += View_bluePrintView_scrollToolBoxView_OnScrollEnd;
            RoomIndex = 0;
            view.bluePrintView.scrollToolBoxView.maxScrollSpeed = 0;

            // Stays hidden until the popup is opened.
            gameObject.SetActive(false);

            // The box-open event's payload carries the room ID.
            dispatcher.AddListener(GameEvent.OpenBluePrintBox, OnOpenBluePrintBox);
            dispatcher.AddListener(GameEvent.MovingOnFinished, OnMovingOnFinished);
            roomUnlockSuccessSignal.AddListener(OnUnlockRoomSuccess);
        }

        /// <summary>
        /// When MovingOnFinished fires, hides the big blueprints of rooms with ID 10 and above.
        /// CreateBluePrintView turns a room's view back on when it is needed again.
        /// </summary>
        private void OnMovingOnFinished()
        {
            foreach (KeyValuePair<IRoomData, BluePrintPartView> pair in view.bluePrintView.bluePrinPartViewCollection)
            {
                if (pair.Key.Info.ID >= 10)
                    pair.Value.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Makes sure a big blueprint exists and is visible for the room, reusing the cached view
        /// or instantiating one from the room's BlueprintNumber prefab, then opens its parts. A new
        /// view is placed at (totalRoomIDUnlocked + 1) * 35, for example x = 175 when 4 rooms are
        /// unlocked.
        /// </summary>
        private void CreateBluePrintView(IRoomData room)
        {
            BluePrintPartView bluePrintParts;

            if (view.bluePrintView.bluePrinPartViewCollection.ContainsKey(room))
            {
                bluePrintParts = view.bluePrintView.bluePrinPartViewCollection[room];
                bluePrintParts.gameObject.SetActive(true);
            }
            else
            {
                GameObject resourceBluePrint = Resources.Load<GameObject>("BluePrint/BluePrint" + room.UnlockCondition.BlueprintNumber.ToString());
                GameObject newBluePrint = UnityEngine.Object.Instantiate(resourceBluePrint) as GameObject;
                newBluePrint.transform.SetParent(view.bluePrintView.BluePrintContent.transform);
                newBluePrint.transform.localPosition = new Vector3((playerData.Detail.totalRoomIDUnlocked + 1) * 35, 0, 0.75f);
                bluePrintParts = newBluePrint.GetComponent<BluePrintPartView>();
                bluePrintParts.mainPart.SetSprite("blueprint_floor" + room.Info.ID.ToString("00") + "_empty");
                view.bluePrintView.bluePrinPartViewCollection.Add(room, bluePrintParts);
            }

            if (room.Info.ID > 9 && !room.IsUnlocked)
            {
                Debugger.Log("is able to build with blue print : " + room.IsAbleToBuildWithBluePrint);
                // Unlike OnRegister, a room that is not being unlocked for the first time also
                // shows every part 1..BlueprintNumber.
                if (room.IsAbleToBuildWithBluePrint || !room.IsFirstTimeUnlocked)
                {
                    for (int i = 1; i <= room.UnlockCondition.BlueprintNumber; i++)
                    {
                        bluePrintParts.OpenPart(i, room.Info.ID, true);
                    }
                }
                else
                {
                    for (int i = 0; i < room.BluePrint.TotalBluePrint; i++)
                    {
                        bluePrintParts.OpenPart(room.BluePrint.Data[i], room.Info.ID, true);
                    }
                }
            }
            else
            {
                for (int i = 0; i < room.BluePrint.Data.Count; i++)
                {
                    bluePrintParts.OpenPart(room.BluePrint.Data[i], room.Info.ID, true);
                }
            }
        }

        /// <summary>
        /// Fire When Room Unlocked.
        /// </summary>
        /// <param name="roomMediator"></param>
        /// <param name="roomData"></param>
        private void OnUnlockRoomSuccess(RoomMediator roomMediator, IRoomData roomData)
        {
            // If not 1st time unlocked We need to reset big blue print too
            if (roomData.Info.ID >= 10)
            {
                // For unlocked rooms with ID 10 and above, starts the clear-and-redraw coroutine;
                // if no view model holds this data, the reset is skipped.
                RoomViewModel tempRoomViewModel = roomViewModelCollection.Find(e => e.model == roomData);
                if (tempRoomViewModel != null)
                {
                    routineRunner.StartCoroutine(ResetRoomBluePrint(tempRoomViewModel));
                }
            }

            // Room 15 has no next room, so no next button or new blueprint is prepared.
            if (roomMediator.roomModel.Info.ID == 15) // If Max Room means we can't Do nothing
                return;

            // Prepares the room after the one just unlocked: the next button pops in and that
            // room's blueprint view is created or reactivated.
            var nextRoom = roomViewModelCollection.Find(e => e.model.Info.ID == roomMediator.roomModel.Info.ID + 1);
            view.bluePrintView.btnNextRoom.gameObject.SetActive(true);
            view.bluePrintView.btnNextRoom.transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutBack);
            CreateBluePrintView(nextRoom.model);
        }

        private void OnOpenBluePrintBox(IEvent payLoad)
        {
            // The payload is cast straight to int, so data of any other type makes the cast throw
            // InvalidCastException.
            mLastRoomIDWhenOpenBlueBox = (int)payLoad.data;
        }

        private void View_bluePrintView_scrollToolBoxView_OnScrollEnd()
        {
            // Clamping to [-490, 0] limits the result to indices 0 to 14 at 35 units each.
            float cX = Mathf.Clamp(view.bluePrintView.BluePrintContent.transform.parent.localPosition.x, -490, 0);
            // Rounds to the nearest room: x = -80 gives 80 / 35 = 2.29, which is index 2, room ID
            // 3.
            int roomIndex = Mathf.RoundToInt(cX * -1 / 35);

            // Caps the index at totalRoomIDUnlocked, the first locked room. With 3 rooms unlocked,
            // any index from 3 up ends as 3.
            if (roomIndex + 1 > playerData.Detail.totalRoomIDUnlocked)
            {
                roomIndex = playerData.Detail.totalRoomIDUnlocked;
            }

            // Snaps over 0.3 s, and the room state refreshes only if the index changed.
            ForceViewBluePrintAtRoom(roomIndex, 0.3f);
        }

        /// <summary>
        /// Moves the strip to the given zero-based index. When the index differs from RoomIndex, or
        /// forceChange is set, it adopts that index, refreshes the room through OnChangeRoom and
        /// sets the arrow buttons; the default 0.003 s duration makes the move almost instant.
        /// </summary>
        private void ForceViewBluePrintAtRoom(int roomIndex, float movementTime = 0.003f, bool forceChange = false)
        {
            view.bluePrintView.BluePrintContent.transform.parent.DOLocalMoveX(-35 * roomIndex, movementTime)
                .SetEase(Ease.OutBack);

            if (RoomIndex != roomIndex || forceChange == true)
            {
                Debugger.Log("Room INdex " + RoomIndex);
                RoomIndex = roomIndex;

                OnChangeRoom(RoomIndex + 1);
                // Arrow rules: index 0 hides previous; the last reachable index
                // (totalRoomIDUnlocked) or index 14 hides next; any index above 0 shows previous;
                // any index below totalRoomIDUnlocked other than 14 shows next. With 3 rooms
                // unlocked, index 3 shows only previous and index 1 shows both arrows.
                if (RoomIndex == 0)
                {
                    view.bluePrintView.btnPreviousRoom.gameObject.SetActive(false);
                    view.bluePrintView.btnNextRoom.gameObject.SetActive(true);
                }
                else if (RoomIndex == playerData.Detail.totalRoomIDUnlocked || (RoomIndex == 14))
                {
                    view.bluePrintView.btnPreviousRoom.gameObject.SetActive(true);
                    view.bluePrintView.btnNextRoom.gameObject.SetActive(false);
                }

                if (RoomIndex >= 1)
                {
                    view.bluePrintView.btnPreviousRoom.gameObject.SetActive(true);
                }

                if (RoomIndex <= playerData.Detail.totalRoomIDUnlocked - 1 && RoomIndex != 14)
                {
                    view.bluePrintView.btnNextRoom.gameObject.SetActive(true);
                }
            }
        }

        /// <summary>
        /// Spends one unique box without checking isCompleted. It needs at least one box, counts it
        /// in TotalSpecialBoxOpened, lowers the stock, updates the label and dispatches
        /// BuySpecialBox, then refreshes the part buttons for the new counts.
        /// </summary>
        private void OnOpenAUniquePartClick()
        {
            if (playerData.Detail.uniqueToolBox < 1)
                return;
            playerData.OtherInfo.TotalSpecialBoxOpened += 1;
            playerData.Detail.uniqueToolBox--;
            view.bluePrintView.lbTotalUniquePart.text = "x" + playerData.Detail.uniqueToolBox.ToString();
            dispatcher.Dispatch(GameEvent.BuySpecialBox);
            ChangeButtonStateToOpenABox();
        }

        /// <summary>
        /// Runs the main part button's current command; it is ignored while isCompleted is false.
        /// </summary>
        private void OnBuyAChestButtonClick()
        {
            if (!isCompleted)
                return;

            RoomViewModel roomViewModel = null;
            switch (buttonClickCommand)
            {
                case ButtonClickCommand.OpenABox:

                    // Opening the box is handed to the signal, and the toolbox label is then
                    // refreshed from playerData.
                    openBluePrintBoxSignal.Dispatch();
                    view.bluePrintView.lbTotalBluePrint.text = "x" + playerData.Detail.toolbox.ToString();
                    ChangeButtonStateToOpenABox();
                    break;

                case ButtonClickCommand.Upgrade:
                    // The room ID is RoomIndex + 1, matched here as ID - 1 == RoomIndex.
                    roomViewModel = roomViewModelCollection.Find(e => e.model.Info.ID - 1 == RoomIndex);
                    view.bluePrintView.buildFloorIconObj.SetActive(false);
                    view.bluePrintView.openABoxIconObj.SetActive(true);
                    view.bluePrintView.lbCompletedText.text = string.Format(I2.Loc.ScriptLocalization.Get("TID_BLUEPRINT_7"), I2.Loc.ScriptLocalization.Get(roomViewModel.model.Info.DisplayName));
                    // The upgrade signal receives both the room data and the RoomMediator found on
                    // the room's view.
                    upgradeRoomWithBluePrintSignal.Dispatch(roomViewModel.model, roomViewModel.view.GetComponent<RoomMediator>());
                    ChangeButtonStateToOpenABox();

                    // After the upgrade, the buttons go back to the open-box layout.
                    SwapUpgradeButton(false);
                    view.bluePrintView.lbUpgradeOrBuildRoom.text = GetLbUpgradeOrBuildRoomText();
                    view.bluePrintView.lbBuildItOrUpgrade.text = string.Empty;

                    roomViewModel.view.ResetSmallBluePrint();

                    // A pooled effect is parented to this room's big blueprint, reset with
                    // ResetToDefaultValue and stored as that blueprint's UnlockedFX.
                    GameObject fx = ObjectPool.Spawn(ResourceConfig.FXBluePrintDoubleProfit);
                    fx.transform.SetParent(view.bluePrintView.bluePrinPartViewCollection[roomViewModel.model].transform);
                    FXBluePrintDoubleProfit fxDouble = fx.GetComponent<FXBluePrintDoubleProfit>();
                    fxDouble.ChangeMessage(I2.Loc.ScriptLocalization.Get("TID_LEVELUP_9"));
                    GameUtils.ResetToDefaultValue(fx.transform);
                    view.bluePrintView.bluePrinPartViewCollection[roomViewModel.model].UnlockedFX = fx;

                    // Clears and redraws the big blueprint after a 1 s pause, with navigation
                    // blocked meanwhile.
                    routineRunner.StartCoroutine(ResetRoomBluePrint(roomViewModel));

                    string roomName = I2.Loc.ScriptLocalization.Get(roomViewModel.model.Info.DisplayName);
                    // Rooms 9 and 8 use short localized names in the title.
                    if (roomViewModel.model.Info.ID == 9)
                        roomName = I2.Loc.ScriptLocalization.Get("TID_SHORTNAME_1");
                    else if (roomViewModel.model.Info.ID == 8)
                        roomName = I2.Loc.ScriptLocalization.Get("TID_SHORTNAME_2");

                    // Appends the upgrade count when it is at least 1, so a
                    // DoubleProfitUpgradeTime of 2 gives a title such as Name +2.
                    view.lbTitle.text = roomName + (roomViewModel.model.DoubleProfitUpgradeTime < 1 ? string.Empty : " +" + roomViewModel.model.DoubleProfitUpgradeTime);

                    break;

                case ButtonClickCommand.UnlockRoom:
                    // Unlocking needs gas of at least the room's BigPrice. If gas falls short,
                    // nothing happens and the command stays UnlockRoom.
                    roomViewModel = roomViewModelCollection.Find(e => e.model.Info.ID == RoomIndex + 1);

                    if (roomViewModel.model.UnlockCondition.BigPrice <= playerData.Detail.gas)
                    {
                        roomUnlockSignal.Dispatch(roomViewModel.view.GetComponent<RoomMediator>(), roomViewModel.model);

                        // fx and fxDouble were declared in the Upgrade section; C# switch sections
                        // share one scope, and both are assigned fresh here before use.
                        fx = ObjectPool.Spawn(ResourceConfig.FXBluePrintDoubleProfit);
                        fx.transform.SetParent(view.bluePrintView.bluePrinPartViewCollection[roomViewModel.model].transform);
                        GameUtils.ResetToDefaultValue(fx.transform);
                        fxDouble = fx.GetComponent<FXBluePrintDoubleProfit>();
                        fxDouble.ChangeMessage(string.Format(I2.Loc.ScriptLocalization.Get("TID_BLUEPRINT_8"), I2.Loc.ScriptLocalization.Get(roomViewModel.model.Info.DisplayName)));
                        view.bluePrintView.bluePrinPartViewCollection[roomViewModel.model].UnlockedFX = fx;

                        SwapUpgradeButton(false);
                        view.bluePrintView.lbUpgradeOrBuildRoom.text = GetLbUpgradeOrBuildRoomText();
                        view.bluePrintView.lbBuildItOrUpgrade.text = string.Empty;

                        ChangeButtonStateToOpenABox();
                        view.bluePrintView.buildFloorIconObj.SetActive(false);
                        view.bluePrintView.openABoxIconObj.SetActive(true);

                        routineRunner.StartCoroutine(ResetRoomBluePrint(roomViewModel));
                    }
                    break;
            }
        }

        /// <summary>
        /// Sends the player to the shop's chest tab: it calls
        /// ButtonController.OpenAllButton(false), activates the chest tab and opens the Shop popup.
        /// </summary>
        private void OnBuyABoxButtonClick()
        {
            ServiceLocator.Get<ButtonController>().OpenAllButton(false);
            ServiceLocator.Get<ShopViewToggleGroup>().ActiveChestShop();
            ServiceLocator.Get<PopupController>().Open(GamePopup.Shop);
        }

        /// <summary>
        /// Open a specific part.
        /// </summary>
        /// <param name="partIndex"></param>
        /// <param name="room"></param>
        public void OpenPart(int partIndex, IRoomData room)
        {
            // Records the room as the last box target, then opens one part on its big blueprint. A
            // room with no cached view makes the dictionary indexer throw KeyNotFoundException.
            mLastRoomIDWhenOpenBlueBox = room.Info.ID;
            view.bluePrintView.bluePrinPartViewCollection[room].OpenPart(partIndex, room.Info.ID, true);
        }

        /// <summary>
        /// Event For Scroll to next blue print.
        /// </summary>
        private void OnClickNextButton()
        {
            // Ignored while another slide is running, at the last reachable index (the first
            // locked room), or during a blueprint reset.
            if (!isCompleted)
                return;

            if (RoomIndex == playerData.Detail.totalRoomIDUnlocked)
            {
                return;
            }

            if (isResettingRoom)
                return;

            // Blocks further clicks until the 0.3 s slide completes and the callback advances
            // RoomIndex.
            isCompleted = false;
            view.bluePrintView.BluePrintContent.transform.parent.DOLocalMoveX(view.bluePrintView.BluePrintContent.transform.parent.localPosition.x - 35, 0.3f)
                .SetEase(Ease.OutBack).OnComplete(() =>
                {
                    RoomIndex++;
                    Debugger.Log("Click Next " + RoomIndex);
                    // Next hides at the first locked room, or at index 14 (room 15) once all 15
                    // rooms are unlocked.
                    if (RoomIndex == playerData.Detail.totalRoomIDUnlocked || (RoomIndex == 14 && playerData.Detail.totalRoomIDUnlocked == 15))
                    {
                        view.bluePrintView.btnNextRoom.gameObject.SetActive(false);
                    }
                    // Reaching index 1 pops the previous button in from zero scale.
                    if (RoomIndex == 1)
                    {
                        view.bluePrintView.btnPreviousRoom.gameObject.SetActive(true);
                        view.bluePrintView.btnPreviousRoom.transform.localScale = Vector3.zero;
                        view.bluePrintView.btnPreviousRoom.transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutBack);
                    }

                    isCompleted = true;
                });
            // Refreshes right away, before RoomIndex goes up, so + 2 targets the destination: from
            // index 2 (room 3) it loads room 4.
            OnChangeRoom(RoomIndex + 2);
        }

        private void OnClickPreviousButton()
        {
            if (!isCompleted)
                return;
            if (RoomIndex == 0)
            {
                return;
            }

            if (isResettingRoom)
                return;

            // Blocks further clicks until the slide completes and the callback lowers RoomIndex.
            isCompleted = false;
            view.bluePrintView.BluePrintContent.transform.parent.DOLocalMoveX(view.bluePrintView.BluePrintContent.transform.parent.localPosition.x + 35, 0.3f)
                .SetEase(Ease.OutBack).OnComplete(() =>
                {
                    RoomIndex--;
                    if (RoomIndex == 0)
                    {
                        view.bluePrintView.btnPreviousRoom.gameObject.SetActive(false);
                    }
                    // Next pops back in only if it was hidden and the new index is below
                    // totalRoomIDUnlocked.
                    if (RoomIndex <= playerData.Detail.totalRoomIDUnlocked - 1 && view.bluePrintView.btnNextRoom.gameObject.activeSelf == false)
                    {
                        view.bluePrintView.btnNextRoom.gameObject.SetActive(true);
                        view.bluePrintView.btnNextRoom.transform.localScale = Vector3.zero;
                        view.bluePrintView.btnNextRoom.transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutBack);
                    }
                    isCompleted = true;
                });
            // Called before the decrement, so RoomIndex itself is the destination's room ID: from
            // index 3 (room 4) it loads room 3.
            OnChangeRoom(RoomIndex);
        }

        /// <summary>
        /// Applies a room's state to the popup by room ID and picks the main button's command.
        /// Rooms up to 9 can be upgraded for free when exactly 3 parts are collected and otherwise
        /// stay collecting. Unlocked rooms above 9 can be upgraded once BlueprintNumber parts are
        /// held. Locked rooms above 9 can be unlocked for gas when buildable and otherwise stay
        /// collecting. Every branch sets buttonClickCommand, directly or through
        /// ChangeButtonStateToOpenABox.
        /// </summary>
        private void OnChangeRoom(int RoomID)
        {
            // If a shrink started by ChangeButtonStateToOpenABox is still running, DOKill stops
            // its tweens without completing them. That keeps its callback, which swaps the part
            // button for the buy-chest button, from running after the new room state is applied.
            if (isChangingToOpenAbox)
            {
                // Kill before Using Scale Method => No More War Crime!
                view.bluePrintView.btnUseNormalPart.transform.DOKill();
                view.bluePrintView.btnBuyAChest.transform.DOKill();
            }
            // Resets to a neutral look first, and the branches below override what they need.
            view.bluePrintView.lbBuildItOrUpgrade.text = string.Empty;
            view.bluePrintView.btnUseNormalPart.transform.DoFadeIncludeChildren(1, 0.2f);
            view.bluePrintView.btnUseUniquePart.transform.DoFadeIncludeChildren(1, 0.2f);

            if (view.bluePrintView.lbUnlockedPrice.gameObject.activeSelf)
            {
                view.bluePrintView.openABoxIconObj.SetActive(true);
                view.bluePrintView.buildFloorIconObj.SetActive(false);
            }

            RoomViewModel roomViewModel = null;
            // An ID of 0 is treated as room 1.
            if (RoomID == 0) RoomID = 1;
            roomViewModel = roomViewModelCollection.Find(e => e.model.Info.ID == RoomID);
            string title = I2.Loc.ScriptLocalization.Get(roomViewModel.model.Info.DisplayName);
            // Matches on the localized display name's text, so only titles whose translation
            // contains these words are shortened.
            if (title.ToLower().Contains("water"))
                title = I2.Loc.ScriptLocalization.Get("TID_SHORTNAME_2");
            else if (title.ToLower().Contains("communication"))
                title = I2.Loc.ScriptLocalization.Get("TID_SHORTNAME_1");
            Debug.Log(title);
            view.lbTitle.text = title + (roomViewModel.model.DoubleProfitUpgradeTime < 1 ? string.Empty : " +" + roomViewModel.model.DoubleProfitUpgradeTime);
            RoomViewModel thisRoomViewModel = roomViewModelCollection.Find(e => e.model.Info.ID == RoomID);
            view.bluePrintView.lbUnlockedPrice.text = string.Empty;

            if (RoomID <= 9) // Default blue print
            {
                // For rooms 1 to 9, exactly 3 collected parts means a free upgrade is offered.
                if (thisRoomViewModel.model.BluePrint.TotalBluePrint == 3)
                {
                    view.bluePrintView.lbUnlockedPrice.text = I2.Loc.ScriptLocalization.Get("TID_TEXT_FREE");
                    view.bluePrintView.buildFloorIconObj.SetActive(true);
                    view.bluePrintView.openABoxIconObj.SetActive(false);
                    view.bluePrintView.btnUseNormalPart.transform.DoFadeIncludeChildren(1, 0.5f);
                    view.bluePrintView.btnUseUniquePart.transform.DoFadeIncludeChildren(1, 0.5f);
                    view.bluePrintView.buildFloorIconObj.transform.DoFadeIncludeChildren(1, 0.5f);
                    view.bluePrintView.lbUpgradeOrBuildRoom.text = I2.Loc.ScriptLocalization.Get("TID_BT_BLUEPRINT_4");
                    view.bluePrintView.lbCompletedText.text = I2.Loc.ScriptLocalization.Get("TID_BLUEPRINT_4");

                    SwapUpgradeButton(true);
                    buttonClickCommand = ButtonClickCommand.Upgrade;

                    view.bluePrintView.lbBuildItOrUpgrade.text = I2.Loc.ScriptLocalization.Get("TID_BLUEPRINT_5");
                    view.bluePrintView.btnUseNormalPart.transform.DoFadeIncludeChildren(1, 0.5f);
                    view.bluePrintView.btnUseUniquePart.transform.DoFadeIncludeChildren(1, 0.5f);
                    view.bluePrintView.buildFloorIconObj.transform.DoFadeIncludeChildren(1, 0.5f);
                }
                else
                {
                    view.bluePrintView.lbCompletedText.text = I2.Loc.ScriptLocalization.Get("TID_BLUEPRINT_9");

                    view.bluePrintView.lbUpgradeOrBuildRoom.text = GetLbUpgradeOrBuildRoomText();
                    ChangeButtonStateToOpenABox();

                    SwapUpgradeButton(false);
                }
            }
            else // Recycle Blue print
            {
                // For rooms above 9, the price label pops in from 0.6 scale.
                view.bluePrintView.lbUnlockedPrice.transform.localScale = (Vector3.one * 0.6f);
                view.bluePrintView.lbUnlockedPrice.transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutBack);

                if (thisRoomViewModel.model.IsUnlocked) // It's already unlocked
                {
                    // Holding fewer parts than BlueprintNumber means the room is still collecting;
                    // holding at least that many offers the free upgrade.
                    if (thisRoomViewModel.model.UnlockCondition.BlueprintNumber > thisRoomViewModel.model.BluePrint.TotalBluePrint)
                    {
                        view.bluePrintView.buildFloorIconObj.SetActive(false);
                        view.bluePrintView.openABoxIconObj.SetActive(true);
                        view.bluePrintView.lbCompletedText.text = I2.Loc.ScriptLocalization.Get("TID_BLUEPRINT_9");

                        view.bluePrintView.lbUpgradeOrBuildRoom.text = GetLbUpgradeOrBuildRoomText();
                        ChangeButtonStateToOpenABox();

                        SwapUpgradeButton(false);
                    }
                    else
                    {
                        view.bluePrintView.buildFloorIconObj.SetActive(true);
                        view.bluePrintView.openABoxIconObj.SetActive(false);
                        view.bluePrintView.btnUseNormalPart.transform.DoFadeIncludeChildren(1, 0.5f);
                        view.bluePrintView.btnUseUniquePart.transform.DoFadeIncludeChildren(1, 0.5f);
                        view.bluePrintView.buildFloorIconObj.transform.DoFadeIncludeChildren(1, 0.5f);
                        view.bluePrintView.lbUnlockedPrice.text = I2.Loc.ScriptLocalization.Get("TID_TEXT_FREE");
                        view.bluePrintView.lbUpgradeOrBuildRoom.text = I2.Loc.ScriptLocalization.Get("TID_BT_BLUEPRINT_4");
                        view.bluePrintView.lbCompletedText.text = I2.Loc.ScriptLocalization.Get("TID_BLUEPRINT_4");
                        view.bluePrintView.lbBuildItOrUpgrade.text = I2.Loc.ScriptLocalization.Get("TID_BLUEPRINT_5");

                        SwapUpgradeButton(true);

                        buttonClickCommand = ButtonClickCommand.Upgrade;
                    }
                }
                else
                {
                    // It's Not Unlocked
                    if ((thisRoomViewModel.model.BluePrint.TotalBluePrint >= thisRoomViewModel.model.UnlockCondition.BlueprintNumber || thisRoomViewModel.model.IsFirstTimeUnlocked == false || thisRoomViewModel.model.IsAbleToBuildWithBluePrint))
                    {
                        // Buildable when all parts are held, the room was unlocked before, or the
                        // model reports it can be built. The price label then shows BigPrice
                        // passed through ConvertToWackyString with argument 2.
                        view.bluePrintView.buildFloorIconObj.SetActive(true);
                        view.bluePrintView.openABoxIconObj.SetActive(false);
                        buttonClickCommand = ButtonClickCommand.UnlockRoom;

                        SwapUpgradeButton(true);
                        view.bluePrintView.lbCompletedText.text = string.Format(I2.Loc.ScriptLocalization.Get("TID_BLUEPRINT_7"), I2.Loc.ScriptLocalization.Get(thisRoomViewModel.model.Info.DisplayName));
                        view.bluePrintView.lbUnlockedPrice.text = ZombieMath.ConvertToWackyString(thisRoomViewModel.model.UnlockCondition.BigPrice, 2);

                        view.bluePrintView.lbUpgradeOrBuildRoom.text = I2.Loc.ScriptLocalization.Get("TID_BT_BLUEPRINT_3");
                        // Unlockable
                        if (thisRoomViewModel.model.UnlockCondition.BigPrice <= playerData.Detail.gas)
                        {
                            // Affordable: the button is at full opacity.
                            view.bluePrintView.btnUseNormalPart.transform.DoFadeIncludeChildren(1, 0.5f);
                            view.bluePrintView.lbBuildItOrUpgrade.text = I2.Loc.ScriptLocalization.Get("TID_BLUEPRINT_10");
                        }
                        else
                        {
                            // Not enough gas: the button fades to half opacity, and
                            // OnBuyAChestButtonClick checks the price against gas again before
                            // unlocking.
                            view.bluePrintView.btnUseNormalPart.transform.DoFadeIncludeChildren(0.5f, 0.5f);
                            view.bluePrintView.lbCompletedText.text = string.Format(I2.Loc.ScriptLocalization.Get("TID_BLUEPRINT_7"), I2.Loc.ScriptLocalization.Get(thisRoomViewModel.model.Info.DisplayName));
                            view.bluePrintView.lbBuildItOrUpgrade.text = I2.Loc.ScriptLocalization.Get("TID_BLUEPRINT_6");
                        }
                    }
                    else
                    {
                        // Still collecting: shows the open-box icon and layout.
                        view.bluePrintView.buildFloorIconObj.SetActive(false);
                        view.bluePrintView.openABoxIconObj.SetActive(true);
                        view.bluePrintView.lbCompletedText.text = I2.Loc.ScriptLocalization.Get("TID_BLUEPRINT_1");

                        view.bluePrintView.lbUpgradeOrBuildRoom.text = GetLbUpgradeOrBuildRoomText();
                        ChangeButtonStateToOpenABox();

                        SwapUpgradeButton(false);
                    }
                }
            }
        }

        /// <summary>
        /// Sets the open-box command and lays out the part buttons by stock. With no boxes of
        /// either kind, both part buttons shrink to half scale over 0.3 s and are then hidden, and
        /// the buy-chest button takes the normal one's place. Otherwise the buy-chest button hides
        /// and both part buttons slide to x 37 and 12, each at full opacity when its stock is above
        /// 0 and at half opacity otherwise.
        /// </summary>
        private void ChangeButtonStateToOpenABox()
        {
            buttonClickCommand = ButtonClickCommand.OpenABox;

            if (playerData.Detail.toolbox < 1 && playerData.Detail.uniqueToolBox < 1)
            {
                isChangingToOpenAbox = true;
                view.bluePrintView.btnUseNormalPart.transform.DOScale(Vector3.one * 0.5f, 0.3f).SetEase(Ease.InBack).OnComplete(() =>
                {
                    view.bluePrintView.btnUseNormalPart.gameObject.SetActive(false);
                    view.bluePrintView.btnBuyAChest.gameObject.SetActive(true);

                    // Clears any leftover scale tween on the chest button and restores full scale
                    // before it is shown at rest.
                    view.bluePrintView.btnBuyAChest.transform.DOKill();
                    view.bluePrintView.btnBuyAChest.transform.localScale = Vector3.one;
                    isChangingToOpenAbox = false;
                });

                view.bluePrintView.btnUseUniquePart.transform.DOScale(Vector3.one * 0.5f, 0.3f).SetEase(Ease.InBack).OnComplete(() =>
                {
                    view.bluePrintView.btnUseUniquePart.gameObject.SetActive(false);
                });
            }
            else
            {
                view.bluePrintView.btnBuyAChest.gameObject.SetActive(false);
                view.bluePrintView.btnUseNormalPart.gameObject.SetActive(true);

                view.bluePrintView.btnUseUniquePart.gameObject.SetActive(true);
                view.bluePrintView.btnUseNormalPart.transform.DOLocalMoveX(37, 0.3f).SetEase(Ease.OutBack);
                view.bluePrintView.btnUseUniquePart.transform.DOLocalMoveX(12, 0.3f).SetEase(Ease.OutBack);

                if (playerData.Detail.toolbox > 0)
                {
                    view.bluePrintView.btnUseNormalPart.transform.DoFadeIncludeChildren(1, 0.5f);
                    view.bluePrintView.buildFloorIconObj.transform.DoFadeIncludeChildren(1, 0.5f);
                }
                else
                {
                    view.bluePrintView.btnUseNormalPart.transform.DoFadeIncludeChildren(0.5f, 0.5f);
                    view.bluePrintView.buildFloorIconObj.transform.DoFadeIncludeChildren(0.5f, 0.5f);
                }
                if (playerData.Detail.uniqueToolBox > 0)
                {
                    view.bluePrintView.btnUseUniquePart.transform.DoFadeIncludeChildren(1, 0.5f);
                }
                else
                {
                    view.bluePrintView.btnUseUniquePart.transform.DoFadeIncludeChildren(0.5f, 0.5f);
                }
            }
        }

        /// <summary>
        /// Coroutine run through routineRunner. It locks navigation and scrolling, waits 1 s, hides
        /// every part of the room's big blueprint, unlocks, waits 0.5 s, then refreshes whichever
        /// room RoomIndex shows and reopens the collected parts from BluePrint.Data.
        /// </summary>
        private IEnumerator ResetRoomBluePrint(RoomViewModel roomViewModel)
        {
            isResettingRoom = true;
            // Disabling the scroll component keeps the strip still while the parts are hidden.
            view.bluePrintView.scrollToolBoxView.enabled = false;
            view.bluePrintView.lbCompletedText.text = I2.Loc.ScriptLocalization.Get("TID_BLUEPRINT_9");

            yield return new WaitForSeconds(1);

            ResetBigBluePrint(roomViewModel);

            view.bluePrintView.scrollToolBoxView.enabled = true;
            isResettingRoom = false;

            yield return new WaitForSeconds(0.5f);

            // Uses RoomIndex as it is now, which may have changed during the 0.5 s wait because
            // navigation is unlocked by then.
            OnChangeRoom(RoomIndex + 1);
            ShowCurrentBluePrint(roomViewModel);
        }

        /// <summary>
        /// Opens each collected part recorded in BluePrint.Data. Any exception, such as a room
        /// missing from the view dictionary, is logged and swallowed, and the parts opened so far
        /// stay open.
        /// </summary>
        private void ShowCurrentBluePrint(RoomViewModel roomViewModel)
        {
            try
            {
                int roomID = roomViewModel.model.Info.ID;
                for (int i = 0; i < roomViewModel.model.BluePrint.Data.Count; i++)
                {
                    view.bluePrintView.bluePrinPartViewCollection[roomViewModel.model].OpenPart(roomViewModel.model.BluePrint.Data[i], roomID, true);
                }
            }
            catch (Exception ex)
            {
                Debugger.Log("Exception : " + ex);
            }
        }

        /// <summary>
        /// Hides all parts of the room's big blueprint; it throws KeyNotFoundException if the room
        /// has no cached view.
        /// </summary>
        private void ResetBigBluePrint(RoomViewModel roomViewModel)
        {
            view.bluePrintView.bluePrinPartViewCollection[roomViewModel.model].HideAllPart();
        }

        /// <summary>
        /// Switches the part buttons between the upgrade or build layout (true), where only
        /// btnUseNormalPart stays visible, and the open-box layout (false). Thanks to the two
        /// flags, each layout's setup runs once per switch, and repeated calls with the same value
        /// only clear the other flag.
        /// </summary>
        private void SwapUpgradeButton(bool isUpgradeOrBuild)
        {
            if (isUpgradeOrBuild)
            {
                if (!isButtonChangedToUpradeOrBuildState)
                {
                    view.bluePrintView.btnBuyAChest.transform.DOKill();
                    view.bluePrintView.btnBuyAChest.transform.DOScale(Vector3.one * 0.3f, 0.3f);
                    view.bluePrintView.btnBuyAChest.gameObject.SetActive(false);
                    view.bluePrintView.btnUseNormalPart.gameObject.SetActive(true);
                    view.bluePrintView.btnUseUniquePart.gameObject.SetActive(true);

                    view.bluePrintView.btnUseNormalPart.transform.DOLocalMoveX(37, 0.3f).SetEase(Ease.OutBack);
                    view.bluePrintView.btnUseUniquePart.transform.DOLocalMoveX(12, 0.3f).SetEase(Ease.OutBack);

                    view.bluePrintView.btnUseNormalPart.transform.localScale = Vector3.one;
                    view.bluePrintView.btnUseNormalPart.transform.DOLocalMoveX(26, 0.3f).SetEase(Ease.OutBack).OnComplete(() =>
                    {
                        view.bluePrintView.btnUseNormalPart.transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutBack);
                    });

                    view.bluePrintView.btnUseUniquePart.gameObject.SetActive(false);
                    view.bluePrintView.btnUseUniquePart.transform.localScale = Vector3.one;
                    view.bluePrintView.btnUseUniquePart.transform.DOLocalMoveX(26, 0.3f).SetEase(Ease.OutBack).OnComplete(() =>
                    {
                        view.bluePrintView.btnUseUniquePart.transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutBack);
                        view.bluePrintView.btnUseUniquePart.gameObject.SetActive(false);
                    });

                    isButtonChangedToUpradeOrBuildState = true;
                }

                isButtonChangedToOpenBoxState = false;
            }
            else
            {
                if (!isButtonChangedToOpenBoxState)
                {
                    // The part buttons show when either stock is positive; otherwise the buy-chest
                    // button shows instead.
                    bool isShowNormalButton = playerData.Detail.toolbox > 0 || playerData.Detail.uniqueToolBox > 0;
                    view.bluePrintView.btnUseNormalPart.transform.DOKill();
                    view.bluePrintView.btnBuyAChest.gameObject.SetActive(!isShowNormalButton);

                    view.bluePrintView.btnBuyAChest.transform.DOKill();
                    view.bluePrintView.btnBuyAChest.transform.DOScale(Vector3.one, 0.3f);

                    view.bluePrintView.btnUseNormalPart.gameObject.SetActive(isShowNormalButton);
                    view.bluePrintView.btnUseNormalPart.transform.DOLocalMoveX(37, 0.3f).SetEase(Ease.OutBack);

                    view.bluePrintView.btnUseUniquePart.gameObject.SetActive(isShowNormalButton);
                    view.bluePrintView.btnUseUniquePart.transform.DOLocalMoveX(12, 0.3f).SetEase(Ease.OutBack);

                    isButtonChangedToOpenBoxState = true;
                }

                isButtonChangedToUpradeOrBuildState = false;
            }
        }

        /// <summary>
        /// Returns from the congratulation panel to the strip. It dispatches zero gas and diamond
        /// changes when isDuplicate is set, punches the popup's scale and then resets it to 1, and
        /// forces the strip to the box's room so the state refreshes even if that index is already
        /// current.
        /// </summary>
        private void View_congratsView_btnAwesome_OnClick()
        {
            if (isDuplicate)
            {
                changeGasSignal.Dispatch((BigDouble)0L, true);
                changeDiamondSignal.Dispatch((BigDouble)0L);
            }

            view.congratsObject.gameObject.SetActive(false);
            view.bluePrintViewObject.SetActive(true);

            view.transform.DOPunchScale(new Vector3(0.2f, 0.2f, 0.2f), 0.5f, 3).OnComplete(() =>
            {
                view.transform.localScale = Vector3.one;
            });

            // Converts room ID to index, so a box for room 12 moves the strip to index 11.
            ForceViewBluePrintAtRoom(mLastRoomIDWhenOpenBlueBox - 1, 0.004f, true);

            ServiceLocator.Get<OpenBlueBoxMediator>().RecycleBluePrintFX();
        }

        /// <summary>
        /// Shows the congratulation panel for a box opened for roomID, first hiding part objects
        /// three, four, six and eight. It opens this popup unless it is already the current one,
        /// and isDuplicated only picks the title key.
        /// </summary>
        public void OpenWithBluePrintBox(int roomID, bool isDuplicated = false)
        {
            mLastRoomIDWhenOpenBlueBox = roomID;
            view.congratsObject.partThree.gameObject.SetActive(false);
            view.congratsObject.partFour.gameObject.SetActive(false);
            view.congratsObject.partSix.gameObject.SetActive(false);
            view.congratsObject.partEight.gameObject.SetActive(false);

            // The condition reduces to currentPopup != this, a null current popup included.
            if ((popupController.currentPopup != null && popupController.currentPopup != this) || popupController.currentPopup == null)
            {
                popupController.Open(this);
            }
            view.congratsObject.gameObject.SetActive(true);
            view.congratsObject.ShowDuplicated(false);
            view.bluePrintViewObject.SetActive(false);
            if (isDuplicated)
            {
                view.lbTitle.text = I2.Loc.ScriptLocalization.Get("TID_BLUEPRINT_11");
            }
            else
            {
                view.lbTitle.text = I2.Loc.ScriptLocalization.Get("TID_BLUEPRINT_2");
            }

            Debug.Log("Last Room ID " + mLastRoomIDWhenOpenBlueBox);
            RoomViewModel roomViewModel = roomViewModelCollection.Find(e => e.model.Info.ID == mLastRoomIDWhenOpenBlueBox);
            view.congratsObject.lbPartInfo.text = I2.Loc.ScriptLocalization.Get(roomViewModel.model.Info.DisplayName);
        }

        /// <summary>
        /// Works like OpenWithBluePrintBox, but uses the panel's open-all display and always the
        /// standard title.
        /// </summary>
        public void OpenAllBluePrintBox(int roomID)
        {
            mLastRoomIDWhenOpenBlueBox = roomID;
            view.congratsObject.partThree.gameObject.SetActive(false);
            view.congratsObject.partFour.gameObject.SetActive(false);
            view.congratsObject.partSix.gameObject.SetActive(false);
            view.congratsObject.partEight.gameObject.SetActive(false);

            if ((popupController.currentPopup != null && popupController.currentPopup != this) || popupController.currentPopup == null)
            {
                popupController.Open(this);
            }
            view.congratsObject.gameObject.SetActive(true);
            view.congratsObject.ShowOpenAll();
            view.bluePrintViewObject.SetActive(false);

            view.lbTitle.text = I2.Loc.ScriptLocalization.Get("TID_BLUEPRINT_2");

            Debug.Log("Last Room ID " + mLastRoomIDWhenOpenBlueBox);
            RoomViewModel roomViewModel = roomViewModelCollection.Find(e => e.model.Info.ID == mLastRoomIDWhenOpenBlueBox);
            view.congratsObject.lbPartInfo.text = I2.Loc.ScriptLocalization.Get(roomViewModel.model.Info.DisplayName);
        }

        /// <summary>
        /// Opens the strip: it enables navigation through isCompleted, shows stock counts, fades
        /// each part button to full or half opacity by stock, refreshes the room at RoomIndex and
        /// plays the open animation.
        /// </summary>
        public void Open()
        {
            isCompleted = true;
            view.lbTitle.text = I2.Loc.ScriptLocalization.Get("TID_TEXT_FLOOR");
            view.congratsObject.gameObject.SetActive(false);
            view.bluePrintViewObject.SetActive(true);
            view.bluePrintView.lbTotalBluePrint.text = "x" + playerData.Detail.toolbox.ToString();
            view.bluePrintView.lbTotalUniquePart.text = "x" + playerData.Detail.uniqueToolBox.ToString();

            if (playerData.Detail.toolbox > 0)
            {
                view.bluePrintView.btnUseNormalPart.transform.DoFadeIncludeChildren(1, 0.5f);
            }
            else
            {
                view.bluePrintView.btnUseNormalPart.transform.DoFadeIncludeChildren(0.5f, 0.5f);
            }
            if (playerData.Detail.uniqueToolBox > 0)
            {
                view.bluePrintView.btnUseUniquePart.transform.DoFadeIncludeChildren(1, 0.5f);
            }
            else
            {
                view.bluePrintView.btnUseUniquePart.transform.DoFadeIncludeChildren(0.5f, 0.5f);
            }

            OnChangeRoom(RoomIndex + 1);

            PopupController.OpenWithAnimate(transform);
        }

        /// <summary>
        /// Moves to the room's index without forcing, so OnChangeRoom runs here only if the index
        /// changes, then opens this popup.
        /// </summary>
        public void ViewBluePrintWithRoomID(int roomID)
        {
            ForceViewBluePrintAtRoom(roomID - 1, 0.003f);
            popupController.Open(this);
        }

        /// <summary>
        /// When isDuplicate is set, dispatches the same zero gas and diamond changes as the Awesome
        /// button, then plays the close animation.
        /// </summary>
        public void Close()
        {
            if (isDuplicate)
            {
                changeGasSignal.Dispatch((BigDouble)0L, true);
                changeDiamondSignal.Dispatch((BigDouble)0L);
            }
            PopupController.CloseWithAnimate(transform);
        }

        /// <summary>
        /// Matches the key used when registering in PopupDict.
        /// </summary>
        public GamePopup Name
        {
            get
            {
                return GamePopup.BluePrintSystem;
            }
        }

        /// <summary>
        /// The localized pattern receives a newline as its {0} argument.
        /// </summary>
        private string GetLbUpgradeOrBuildRoomText()
        {
            return string.Format(I2.Loc.ScriptLocalization.Get("TID_BT_BLUEPRINT_2"), System.Environment.NewLine);
        }
    }
}
