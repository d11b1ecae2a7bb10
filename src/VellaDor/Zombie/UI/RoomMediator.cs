/*
 * Drives one room on screen from its room model. OnRegister finds the model for this view, sets
 * the survivor sprite, offsets and animation for the room ID, subscribes to dispatcher events and
 * view input, and puts the view into the normal state (unlocked) or the build/blueprint state
 * (locked). Revenue comes from the RevenueCountdown coroutine, run through routineRunner: it
 * advances CurrentLoadingTime and calls ChangeRoomRevenue each time a cycle completes. A tap
 * collects through NormalState, which dispatches the collect signal and restarts the countdown for
 * rooms that don't auto-collect. Holding the level-up button runs CountinousLevelUp, and
 * ReleaseAllEvent undoes the subscriptions that OnRegister and InitEventWhenUnlockRoomSuccess add.
 */
using System.Collections;
using UnityEngine;
using strange.extensions.mediation.impl;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using VellaDor.Zombie.Common;
using VellaDor.Zombie.Service;
using System;
using I2.Loc;
using DG.Tweening;
using VellaDor.Big;
using VellaDor.Utils;
using VellaDor.Zombie.Model;
using System.Collections.Generic;
using VellaDor.Zombie.Battle;

namespace VellaDor.Zombie.UI {
    public class RoomMediator : EventMediator {

        [Inject]
        public RoomViewModelCollection roomViewModels { get; set; }

        [Inject]
        public RoomView view { get; set; }

        [Inject]
        public IGameTimer gameTimer { get; set; }

        [Inject]
        public IPlayerData playerModel { get; set; }

        [Inject]
        public CollectGasSignal collecSignal { get; set; }

        [Inject]
        public RoomLevelUpSignal roomLeveUpSignal { get; set; }

        [Inject]
        public RoomUnlockSignal roomUnlockSignal { get; set; }

        [Inject]
        public IGlobalGameState globalState { get; set; }

        [Inject]
        public IRoutineRunner routineRunner { get; set; }

        [Inject]
        public TapSignal tapSignal { get; set; }

        [Inject(SocialServiceProvider.Facebook)]
        public ISocialService socialService { get; set; }

        [Inject]
        public GatherSurvivorSignal gatherSurvivorSignal { get; set; }

        [Inject]
        public RoomRevenueCountdownFinishedSignal roomRevenueCountdownFinishedSignal { get; set; }

        [Inject]
        public IPopupController popupController { get; set; }

        [Inject]
        public AddFacebookFriendFinishedSignal facebookSignal { get; set; }

        [Inject]
        public IBattleGameBridge battleGameBridge { get; set; }

        /// <summary>
        /// Set in OnRegister to the model of the RoomViewModel whose view equals this view. The
        /// lookup is skipped only when the model is already set and moving-on has been used this
        /// session. Find must return a match, or reading .model throws.
        /// </summary>
        public IRoomData roomModel;
        private WaitForSeconds countinousLevelUpWait;
        /// <summary>
        /// Idle "breathing" tween on the survivor, rebuilt by NormalAnimation. PlayTapAnimation
        /// pauses it and PlayReleaseAnimation resumes it, so a tap interrupts the idle motion.
        /// </summary>
        private Sequence sequence;
        private WaitForRealSeconds waitStep;

        /// <summary>
        /// Overwritten in OnRegister with the length of the room's "Release" clip plus 0.1 s.
        /// PlayReleaseAnimation waits this long before returning to the Tap pose.
        /// </summary>
        private float releaseAnimationTime = 0.6f;

        /// <summary>
        /// The revenue value last written to the gas label. ChangeRoomRevenue compares against it
        /// to limit label updates, and NormalState sets it to 0 so the next change always refreshes
        /// the label.
        /// </summary>
        private BigDouble revenueBefore;

        /// <summary>
        /// Coroutine handles are kept so routineRunner.StopCoroutine can stop the exact instance
        /// that was started. Each start replaces the stored handle.
        /// </summary>
        private IEnumerator revenueCountdown;
        private IEnumerator countinousLevelUp;
        private IEnumerator releaseAnimation;

        /// <summary>
        /// Becomes true the first time a cycle completes and the glow is switched on.
        /// Fade-completion callbacks set it back to false.
        /// </summary>
        private bool showFullProductionEffect;
        private bool isFullRoom = true;

        private float lastClick;

        /// <summary>
        /// StrangeIoC calls this after injection, so every injected property is usable here.
        /// ReCallRegister calls it again, and the positions below are reset first so that repeated
        /// runs don't pile up offsets.
        /// </summary>
        public override void OnRegister() {
            // Resets the survivor frame to a fixed local position before the per-room world-space
            // nudges below are added to it.
            view.levelUpUI.spSurvivor.transform.localPosition = new Vector3(-0.5f, -4.05f, 0f);
            lastClick = Time.realtimeSinceStartup;
            waitStep = new WaitForRealSeconds(0.1f);

            if (!ServiceLocator.Get<SignalManager>().IsUsedMovingOnInThisSession ||roomModel == null) {
                roomModel = roomViewModels.Find((RoomViewModel e) => { return e != null && e.view.Equals(view); }).model;
            }

            // Chooses the level-up survivor frame sprite for room IDs 1 to 15 and, for some of
            // them, shifts it in world space. Any other ID keeps the current sprite at the base
            // position.
            if (roomModel.Info.ID == 1) {
                view.levelUpUI.spSurvivor.SetSprite("Beroom_frame1");
            }
            else if (roomModel.Info.ID == 2) {
                view.levelUpUI.spSurvivor.SetSprite("Garden_Frame1");
                view.levelUpUI.spSurvivor.transform.position += new Vector3(0.5f, 0, 0);
            }
            else if (roomModel.Info.ID == 3) {
                view.levelUpUI.spSurvivor.SetSprite("Electric_Frame1");
                view.levelUpUI.spSurvivor.transform.position += new Vector3(-0.5f, 0, 0);

            }
            else if (roomModel.Info.ID == 4) {
                view.levelUpUI.spSurvivor.SetSprite("Pantry_Frame1");
            }
            else if (roomModel.Info.ID == 5) {
                view.levelUpUI.spSurvivor.SetSprite("Kitchen_Frame1");
            }
            else if (roomModel.Info.ID == 6) {
                view.levelUpUI.spSurvivor.SetSprite("Clinic_Frame1");
                view.levelUpUI.spSurvivor.transform.position += new Vector3(-3.5f, 0, 0);

            }
            else if (roomModel.Info.ID == 7) {
                view.levelUpUI.spSurvivor.SetSprite("Workshop_Frame1");
            }
            else if (roomModel.Info.ID == 8) {
                view.levelUpUI.spSurvivor.SetSprite("Water_Frame1");
                view.levelUpUI.spSurvivor.transform.position += new Vector3(1, 0, 0);
            }
            else if (roomModel.Info.ID == 9) {
                view.levelUpUI.spSurvivor.SetSprite("Communication_Frame1");
            }
            else if (roomModel.Info.ID == 10) {
                view.levelUpUI.spSurvivor.SetSprite("Carpenter_Frame1");
                view.levelUpUI.spSurvivor.transform.position += new Vector3(-1f, -1, 0);

            }
            else if (roomModel.Info.ID == 11) {
                view.levelUpUI.spSurvivor.SetSprite("Fitness_Frame1");
            }
            else if (roomModel.Info.ID == 12) {
                view.levelUpUI.spSurvivor.SetSprite("Bar_Frame1");
                view.levelUpUI.spSurvivor.transform.position += new Vector3(-1, -0.51f, 0);

            }
            else if (roomModel.Info.ID == 13) {
                view.levelUpUI.spSurvivor.SetSprite("Armory_Frame1");
                view.levelUpUI.spSurvivor.transform.position += new Vector3(-0.5f, -1, 0);

            }
            else if (roomModel.Info.ID == 14) {
                view.levelUpUI.spSurvivor.SetSprite("Lab_Frame1");

            }
            else if (roomModel.Info.ID == 15) {
                view.levelUpUI.spSurvivor.SetSprite("Sniper_Frame1");

            }

            // The animation library is loaded by name from the room ID: ID 3 loads "ZFloor3Anim".
            // Every room needs clips named "Tap" and "Release" in it.
            view.normalUI.survivorAnimation.Library = Resources.Load<tk2dSpriteAnimation>("ZFloor" + roomModel.Info.ID.ToString() + "Anim");
            // Clip length is frame count divided by fps, plus 0.1 s of slack. For example, 12
            // frames at 24 fps gives 0.5 + 0.1 = 0.6 s.
            releaseAnimationTime = 0.1f + view.normalUI.survivorAnimation.GetClipByName("Release").frames.Length / view.normalUI.survivorAnimation.GetClipByName("Release").fps;
            // Playing "Tap" and then stopping with a frame reset leaves the survivor still on the
            // first Tap frame.
            view.normalUI.survivorAnimation.Play("Tap");
            view.normalUI.survivorAnimation.StopAndResetFrame();
            dispatcher.AddListener(GameEvent.AutoCollectProduction, OnAutoCollectProduction);
            dispatcher.AddListener(GameEvent.YoloBoost, YoloBoostAnimation);
            countinousLevelUpWait = new WaitForSeconds(0.1f);
            view.Init(roomModel);
            dispatcher.AddListener(GameEvent.CloseButtonClick, OnCloseButtonClick);
            dispatcher.AddListener(GameEvent.ShowRevenueRate, ShowRevenueRate);
            dispatcher.AddListener(GameEvent.OnCardQuantityChange, OnCardQuantityChange);
            view.SetGasProduction(" ");
            view.btnBuildFloor.OnClick += OnBuildFloorClick;
            // Starts from zero and sets only the y offset for each known room ID. Rooms outside 1
            // to 15 keep a zero offset.
            view.survivorAddPos = Vector3.zero;

            switch (roomModel.Info.ID) {

                case 1:
                view.survivorAddPos.y = -(0.8f);
                break;

                case 2:
                view.survivorAddPos.y = -(0.5f);
                break;

                case 3:
                view.survivorAddPos.y = 0;
                break;

                case 4:
                view.survivorAddPos.y = 0;
                break;

                case 5:
                view.survivorAddPos.y = 0;
                break;

                case 6:

                view.survivorAddPos.y = 0;
                break;

                case 7:

                view.survivorAddPos.y = -(0.3f);
                break;

                case 8:

                view.survivorAddPos.y = -(0.2f);
                break;

                case 9:

                view.survivorAddPos.y = -(0.3f);
                break;

                case 10:

                view.survivorAddPos.y = -(1.1f);
                break;

                case 11:

                view.survivorAddPos.y = -(0.2f);
                break;

                case 12:

                view.survivorAddPos.y = -(0.5f);
                break;

                case 13:

                view.survivorAddPos.y = -(1.6f);
                break;

                case 14:

                view.survivorAddPos.y = 0;
                break;

                case 15:

                view.survivorAddPos.y = 0;
                break;

                default:

                break;
            }

            // The survivor's position and parent are recorded before GatherSurvivorState can
            // reparent it to the car.
            view.survivorOriginalPosition = view.normalUI.survivorAnimation.transform.localPosition;
            view.survivorOriginalParent = view.normalUI.survivorAnimation.transform.parent;


            // The small blueprint shows when the player has finished at least one moving-on and
            // hasn't yet first-unlocked the 9th room, or when more than 8 room IDs are unlocked.
            // With totalRoomIDUnlocked at 9 it always shows.
            if ((playerModel.OtherInfo.LifeTimeMovingOnFinished > 0 && !playerModel.OtherInfo.FirstTimeUnlocked9thRoom) || playerModel.Detail.totalRoomIDUnlocked > 8) {
                view.GenerateSmallBluePrintPart(roomModel);
                view.normalUI.bluePrintView.GetComponent<tk2dUIItem>().OnClick += OnSmallBluePrintClick;
            }
            // Wires the input of an unlocked room. InitEventWhenUnlockRoomSuccess adds the same
            // subscriptions to rooms unlocked later, and ReleaseAllEvent removes both sets.
            if (roomModel.IsUnlocked) {
                view.autoCollectProductionSignal.AddOnce(OnAutoCollectProduction);

                view.btnLevelUp.OnRelease += OnLevelUpButtonRelease;
                view.btnLevelUp.OnDown += OnLevelUpButtonDown;

                view.roomUI.OnClick += OnRoomClick;
                view.roomUI.OnDown += OnRoomDown;
                view.roomUI.OnRelease += OnRoomRelease;

                view.levelUpUI.btnWeapon.OnClick += OnWeaponButtonClick;
                view.levelUpUI.btnAbility.OnClick += OnAbilityButtonClick;
                view.levelUpUI.btnInfo.OnClick += OnClickInfoButton;

                view.SetState(RoomState.NormalState);
                try {
                    // Revenue of at least 1 is shown on the label with the glow faded in; anything
                    // less fades the glow out. If comparing or formatting throws, the catch below
                    // resets the stored revenue to zero and hides the glow.
                    if (roomModel.CurrentRoomRevenue >= 1)
                    {
                        view.SetGasProduction(ZombieMath.ConvertToWackyString(roomModel.CurrentRoomRevenue, 2));

                        view.normalUI.spFullGlow.DOFade(1, 0.2f).OnComplete(() =>
                        {
                            showFullProductionEffect = false;
                        });
                    }
                    else
                    {
                        view.normalUI.spFullGlow.DOFade(0, 0.2f).OnComplete(() =>
                        {
                            showFullProductionEffect = false;
                        });
                    }
                    

                } catch(Exception e) {

                    roomModel.CurrentRoomRevenue = new BigDouble(0);

                    view.normalUI.spFullGlow.DOFade(0, 0.2f).OnComplete(() => {
                        showFullProductionEffect = false;
                    });
                }
                

                // The bar takes a 0 to 1 fraction; for example, 1.5 s into a 3 s cycle shows as
                // half full.
                view.UpdatePosgressBar(roomModel.CurrentLoadingTime / roomModel.TotalLoadingTime);
                // The countdown starts when the room auto-collects or holds less than 1 revenue. A
                // manual room with revenue waiting stays idle until a tap in NormalState restarts
                // it.
                if (roomModel.AutoCollectProduction || roomModel.CurrentRoomRevenue < 1) {
                    revenueCountdown = RevenueCountdown();
                    routineRunner.StartCoroutine(revenueCountdown);
                }
                
                NormalAnimation();
            } else {
                // Locked room: the price label is always set. Rooms that need blueprints get the
                // blueprint state; the rest get the build state, enabled only when gas covers
                // BigPrice.
                view.SetRoomPrice(ZombieMath.ConvertToWackyString(roomModel.UnlockCondition.BigPrice, 2));
                if (roomModel.UnlockCondition.BlueprintNumber > 0) {
                    view.SetState(RoomState.BluePrintState);
                    view.GenerateBluePrintPart(roomModel);
                } else {
                    view.SetState(RoomState.BuildFloorState);
                    view.buildFloorState.SetActive(true);
                    Debug.Log("Room Gas : " + playerModel.Detail.gas);
                    if (playerModel.Detail.gas >= roomModel.UnlockCondition.BigPrice) {
                        view.SetBuildFloorActiveState(true);
                    } else {
                        view.SetBuildFloorActiveState(false);
                    }
                }
                view.normalUI.survivorAnimation.gameObject.SetActive(false);
            }
            // Every room listens for blueprint pieces, but the big blueprint button is hooked only
            // for IDs above 9, the same condition ReleaseAllEvent uses to unhook it.
            view.getOneBluePrintSignal.AddListener(GetOneBluePrint);
            if (roomModel.Info.ID > 9) {
                view.buildFloorWithBluePrintUI.btnBluePrint.OnClick += OnBluePrintButtonClick;
            }
            showFullProductionEffect = false;

            if (roomModel.AutoCollectProduction) {
                view.ShowCharacter(true);
            } else {
                view.ShowCharacter(false);
            }
            view.normalUI.lbGPS.gameObject.SetActive(false);

            dispatcher.AddListener(GameEvent.ChangeGameState, OnChangeGameState);

            view.roomMediator = this;

            view.normalUI.lbrevenueRate.text = string.Format(ScriptLocalization.Get("TID_ROOMVIEW_REVENUERATE"), ZombieMath.ConvertToWackyString(roomModel.RoomRevenuePerSecond, 2));

            // Baseline for the label throttle in ChangeRoomRevenue.
            revenueBefore = roomModel.CurrentRoomRevenue;
        }

        /// <summary>
        /// The payload is a card name string. The weapon or ability panel is rebuilt only when its
        /// current model has that name.
        /// </summary>
        void OnCardQuantityChange(IEvent payLoad) {
            if(view.weaponModel != null && view.weaponModel.Name == (string)payLoad.data) {
                view.weaponUI.Init(view.weaponModel);
            }

            if (view.abilityModel != null && view.abilityModel.Name == (string)payLoad.data) {
                view.abilityUI.Init(view.abilityModel);
            }
        }

        private void OnClickInfoButton() {
            // The static current view tells the RoomInfo popup which room it was opened for.
            RoomView.currentRoomView = view;
            popupController.Open(GamePopup.RoomInfo);
        }

        private void OnWeaponButtonClick() {
            // Before the chest-shop tutorial step a floating note explains the lock. After it, the
            // inventory opens on the weapon tab, which relies on InventoryMediator being available
            // from ServiceLocator right after Open.
            if (!playerModel.Tutorial.IsShowChestShopStep) {
                ShowNotification(view.levelUpUI.btnWeapon.transform.position);
            } else {
                RoomView.currentRoomView = view;
                popupController.Open(GamePopup.Inventory);
                ServiceLocator.Get<InventoryMediator>().view.inventory.toggleButtonGroup.SelectedIndex = (int)InventoryDefine.Weapon;
            }
        }

        private void OnAbilityButtonClick() {
            if (!playerModel.Tutorial.IsShowChestShopStep) {
                ShowNotification(view.levelUpUI.btnAbility.transform.position);
            } else {
                RoomView.currentRoomView = view;
                popupController.Open(GamePopup.Inventory);
                ServiceLocator.Get<InventoryMediator>().view.inventory.toggleButtonGroup.SelectedIndex = (int)InventoryDefine.Ability;
            }
        }

        /// <summary>
        /// The first message needs fewer than 4 room IDs unlocked and the chest-shop step not yet
        /// shown; callers check the latter already, so in practice only the room count decides. The
        /// note appears 7.5 units above the button, shrinks from 1 to 0.5 over 1.5 s and then
        /// hides, and rises to local y 12 after 0.5 s. DOKill cancels the tweens from an earlier
        /// tap so rapid taps restart cleanly.
        /// </summary>
        void ShowNotification(Vector2 position) {
            if (playerModel.Detail.totalRoomIDUnlocked < 4 && !playerModel.Tutorial.IsShowChestShopStep) {
                view.levelUpUI.note.GetComponent<tk2dTextMesh>().text = "Unlock by building the 4th room";
            } else {
                view.levelUpUI.note.GetComponent<tk2dTextMesh>().text = "you need to open a free chest first";
            }
            view.levelUpUI.note.transform.position = new Vector2(0, position.y + 7.5f);
            view.levelUpUI.note.SetActive(true);
            view.levelUpUI.note.transform.DOKill();

            view.levelUpUI.note.transform.localScale = Vector3.one;
            view.levelUpUI.note.transform.DOScale(Vector3.one * 0.5f, 1.5f).SetEase(Ease.InOutSine).OnComplete(() => {
                view.levelUpUI.note.SetActive(false);
            });
            view.levelUpUI.note.transform.DOLocalMoveY(12f, 1f).SetDelay(0.5f);
        }

        void GenerateSmallBluePrintPart() {
            view.GenerateSmallBluePrintPart(roomModel);
        }

        void OnChangeGameState(IEvent payLoad) {
            // The payload must be a boxed byte; unboxing any other type straight to byte throws
            // InvalidCastException. roomFx is toggled only for rooms with RoomID below
            // totalRoomIDUnlocked.
            GameState state = (GameState)(byte)payLoad.data;
            if (state == GameState.Normal) {
                view.normalUI.lbrevenueRate.text = string.Format(ScriptLocalization.Get("TID_ROOMVIEW_REVENUERATE"), ZombieMath.ConvertToWackyString(roomModel.RoomRevenuePerSecond, 2));
                if (view.RoomID < playerModel.Detail.totalRoomIDUnlocked)
                    view.roomFx.SetActive(true);
            }
            else {
                if (view.RoomID < playerModel.Detail.totalRoomIDUnlocked)
                    view.roomFx.SetActive(false);
            }
        }

        public void SetupSmallBluePrintClickEvent() {
            // Adds the same handler OnRegister adds under the blueprint condition. Each += is a
            // separate subscription, and each -= in ReleaseAllEvent removes one.
            view.normalUI.bluePrintView.GetComponent<tk2dUIItem>().OnClick += OnSmallBluePrintClick;
        }

        void OnSmallBluePrintClick() {
            // Does nothing during coffee time or while fewer than 9 room IDs are unlocked.
            if (playerModel.Bonus.IsCoffeeTimeActivated || playerModel.Detail.totalRoomIDUnlocked < 9) {
                return;
            }
            ServiceLocator.Get<ButtonController>().OpenAllButton(false);
            ServiceLocator.Get<ToolBoxPopupMediator>().ViewBluePrintWithRoomID(roomModel.Info.ID);
        }

        void OnBluePrintButtonClick() {
            // Building goes ahead only when the room is locked, gas covers the price,
            // and either this is not the first unlock or the blueprint requirement is met.
            // Otherwise the blueprint viewer opens, if one is registered.
            if ((!roomModel.IsFirstTimeUnlocked || (roomModel.BluePrint.TotalBluePrint == roomModel.UnlockCondition.BlueprintNumber || roomModel.IsAbleToBuildWithBluePrint)) && playerModel.Detail.gas >= roomModel.UnlockCondition.BigPrice && !roomModel.IsUnlocked) {
                // OnBuildFloorClick checks IsUnlocked again and dispatches the unlock signal.
                OnBuildFloorClick();
            } else {
                // IsSet guards the Get, so with no toolbox popup registered the click has no
                // effect.
                if (ServiceLocator.IsSet<ToolBoxPopupMediator>()) {
                    ServiceLocator.Get<ButtonController>().OpenAllButton(false);
                    ServiceLocator.Get<ToolBoxPopupMediator>().ViewBluePrintWithRoomID(roomModel.Info.ID);
                }
                
            }
        }

        /// <summary>
        /// Rooms above 9: an unlocked room updates its small view, showing the full image once
        /// every required piece is in. A locked room opens the piece on the build UI and, once all
        /// pieces are in and gas covers BigPrice, switches the button to the done sprite and
        /// enables it. Rooms 9 and below show the full image at 3 pieces. For example, 4 required,
        /// 4 held and enough gas gives a ready build button.
        /// </summary>
        void GetOneBluePrint(int part) {
            if (roomModel.Info.ID >9) {
                if (roomModel.IsUnlocked) {
                    if (view.normalUI.bluePrintView != null) {
                        if (roomModel.BluePrint.TotalBluePrint == roomModel.UnlockCondition.BlueprintNumber) {
                            view.normalUI.bluePrintView.HideAllPart();
                            view.normalUI.bluePrintView.fullPart.gameObject.SetActive(true);
                        } else {
                            view.normalUI.bluePrintView.OpenPart(part, roomModel.Info.ID, false);
                        }
                    }
                } else {
                    if (view.buildFloorWithBluePrintUI.bluePrintPart != null) {
                        view.buildFloorWithBluePrintUI.bluePrintPart.OpenPart(part, roomModel.Info.ID, true);
                    }

                    if (roomModel.BluePrint.TotalBluePrint == roomModel.UnlockCondition.BlueprintNumber) {
                        if (roomModel.UnlockCondition.BigPrice <= playerModel.Detail.gas) {
                            view.buildFloorWithBluePrintUI.btnBluePrint.GetComponent<tk2dBaseSprite>().SetSprite(IconName.BuildFloorDone);
                            view.SetBuildFloorActiveState(true);
                        }
                    }
                }
            }
            else {
                if (roomModel.BluePrint.TotalBluePrint == 3) {
                    view.normalUI.bluePrintView.HideAllPart();
                    view.normalUI.bluePrintView.fullPart.gameObject.SetActive(true);
                } else {
                    view.normalUI.bluePrintView.OpenPart(part, roomModel.Info.ID, false);
                }
            }
        }

        /// <summary>
        /// Run by name through Invoke 0.5 s after a collecting tap. The fly effect moves from the
        /// room's gas icon to the global gas icon in 0.8 s, then is recycled, and the scale effect
        /// shows for 0.5 s until Wait recycles it.
        /// </summary>
        void gasFly() {
            GameObject gasFX = ObjectPool.Spawn(ResourceConfig.FXGasFly);
            GameObject gasScale = ObjectPool.Spawn(ResourceConfig.FXGasScale);
            gasScale.SetActive(false);
            gasScale.transform.position = GameRoot.gasRootIcon.transform.position;
            gasFX.transform.position = view.normalUI.iconGas.transform.position;
            gasFX.transform.DOLocalMove(GameRoot.gasRootIcon.transform.position, 0.8f).OnComplete(() => {
                ObjectPool.Recycle(gasFX);
                gasScale.SetActive(true);
                routineRunner.StartCoroutine(Wait(gasScale));

            }).SetEase(Ease.InOutQuad, 0.4f, 0.3f);
        }

        /// <summary>
        /// Invoke and CancelInvoke find their targets by method-name string, so renaming
        /// disableParticlePB, gasFly, deactiveCollectGas, deactiveParticle or ChangeIconBG silently
        /// stops those calls.
        /// </summary>
        public void showParticle() {
            view.levelUpUI.particleProgressBar.SetActive(true);
            Invoke("disableParticlePB", 0.5f);
        }
        public void ShowRevenueRate(IEvent payLoad) {
            // The payload must be an ItemData. Only the first entry of its RoomID list is compared
            // with this room's ID.
            ItemData rateData = (ItemData)payLoad.data;
            if (rateData.RoomID[0] == roomModel.Info.ID) {
                roomModel.RateDisplay = true;
                view.ShowRateDisPlay(roomModel);
            }
        }

        public void OnChangeRevenueRate() {
            view.OnChangeRevenueRate(roomModel);
        }

        void disableParticlePB() {
            view.levelUpUI.particleProgressBar.SetActive(false);
        }

        IEnumerator Wait(GameObject gasScale) {
            yield return new WaitForSeconds(0.5f);
            ObjectPool.Recycle(gasScale);
        }

        /// <summary>
        /// In Normal state, a room with revenue above 0 shows the collect effect for 0.5 s and
        /// queues gasFly. CancelInvoke restarts that timer on quick repeat taps. Coffee time
        /// collects without the effect, gather mode sends the survivor, and any other state ignores
        /// the click.
        /// </summary>
        void OnRoomClick() {
            switch (globalState.currentState) {
                case GameState.Normal:
                if (!roomModel.IsUnlocked) { return; }

                if (roomModel.CurrentRoomRevenue > 0) {
                    CancelInvoke("deactiveCollectGas");
                    view.normalUI.collectGas.SetActive(true);
                    isFullRoom = false;
                    Invoke("deactiveCollectGas", 0.5f);
                    Invoke("gasFly", 0.5f);
                }
                NormalState();
                break;

                case GameState.CoffeTime:
                if (!roomModel.IsUnlocked) { return; }
                NormalState();
                break;

                case GameState.GatherSurvivor:
                GatherSurvivorState();
                break;
            }
        }

        /// <summary>
        /// CancelInvoke stops a pending ChangeIconBG from swapping the background while the button
        /// is held. The coroutine handle is stored so that release can stop it.
        /// </summary>
        private void OnLevelUpButtonDown() {
            if (roomModel.IsUnlocked) {
                CancelInvoke("ChangeIconBG");
                view.levelUpUI.bg.SetActive(true);
                view.levelUpUI.bgWithArrow.SetActive(false);
                countinousLevelUp = CountinousLevelUp();
                routineRunner.StartCoroutine(countinousLevelUp);
            }
        }

        /// <summary>
        /// Stopping the stored coroutine ends continuous level-ups on release. The arrow background
        /// comes back 0.5 s later unless another press cancels it.
        /// </summary>
        private void OnLevelUpButtonRelease() {
            view.levelUpUI.sprite.SetInteger("state", 0);
            Invoke("ChangeIconBG",0.5f);
            routineRunner.StopCoroutine(countinousLevelUp);
        }

        private void ChangeIconBG()
        {
            view.levelUpUI.bg.SetActive(false);
            view.levelUpUI.bgWithArrow.SetActive(true);
        }

        private void OnLevelUpButtonClick() {
        }

        void OnBuildFloorClick() {
            if (!roomModel.IsUnlocked) {
                roomUnlockSignal.Dispatch(this, roomModel);
            }
        }

        /// <summary>
        /// In every state the release animation runs afterwards. It plays "Release", returns to the
        /// first Tap frame and resumes the idle sequence. In gather mode IsGathered keeps the
        /// survivor from being sent twice when both click and release fire.
        /// </summary>
        void OnRoomRelease() {
            switch (globalState.currentState) {
                case GameState.Normal:
                view.SetClickFeedback();
                PlayTapAnimation();
                break;

                case GameState.CoffeTime:


                view.SetClickFeedback();
                PlayTapAnimation();
                break;

                case GameState.GatherSurvivor:
                GatherSurvivorState();
                break;
            }

            releaseAnimation = PlayReleaseAnimation();

            routineRunner.StartCoroutine(releaseAnimation);
        }

        void OnRoomDown() {
            switch (globalState.currentState) {
                case GameState.Normal:
                view.SetClickFeedback();
                PlayTapAnimation();
                break;
                case GameState.CoffeTime:
                view.SetClickFeedback();
                PlayTapAnimation();
                break;
            }
        }

        /// <summary>
        /// Kills the previous sequence before building a new one, so only one idle tween drives the
        /// survivor. The survivor scales to 1.01 × 1.025 over 2 s for 8 yoyo loops (4 out-and-back
        /// swings), after a random delay of 1.8 to 2.5 s picked once per call. The outer sequence
        /// then repeats forever.
        /// </summary>
        void NormalAnimation() {
            sequence.Kill();
            sequence = DOTween.Sequence();
            sequence.Insert(0, view.normalUI.survivorAnimation.transform.DOScale(new Vector3(1.01f, 1.025f, 1), 2).SetEase(Ease.InOutSine).SetLoops(8, LoopType.Yoyo).SetDelay(UnityEngine.Random.Range(1.8f, 2.5f)));
            sequence.SetLoops(-1);
        }

        /// <summary>
        /// Unity calls this on pause and resume. On resume, only auto-collecting unlocked rooms
        /// redraw their label and bar from the model.
        /// </summary>
        public void OnApplicationPause(bool pauseStatus) {
            if (!pauseStatus && roomModel.IsUnlocked) {
                if (roomModel.AutoCollectProduction) {
                    view.SetGasProduction(ZombieMath.ConvertToWackyString(roomModel.CurrentRoomRevenue, 2));
                    // On resume the bar is divided by TotalLoadingTime, as in the countdown.
                    view.UpdatePosgressBar(roomModel.CurrentLoadingTime / roomModel.TotalLoadingTime);
                }
            }
        }

        void OnAutoCollectProduction() {
            // Restarts the countdown only for an unlocked room with revenue above 0.
            if (roomModel.CurrentRoomRevenue > 0 && roomModel.IsUnlocked) {
                revenueCountdown = RevenueCountdown();
                routineRunner.StartCoroutine(revenueCountdown);
            }
        }

        void OnCloseButtonClick() {
            // Clearing IsGathered lets the next gather round take this survivor again. The
            // full-blueprint effect is switched on once, for rooms 9 and below that hold all 3
            // pieces, while in Normal state.
            roomModel.IsGathered = false;
            if (!roomModel.ActiveBluePrintEffect && roomModel.Info.ID <= 9 && globalState.currentState == GameState.Normal && roomModel.BluePrint.TotalBluePrint == 3) {
                roomModel.ActiveBluePrintEffect = true;
                if (view.normalUI.bluePrintView != null && view.normalUI.bluePrintView.FullFX != null) {
                    view.normalUI.bluePrintView.FullFX.SetActive(true);
                }
            }
        }

        void OnMovingOnStart() {
        }

        /// <summary>
        /// In Normal, coffee time or Upgrade, a locked room's build button is enabled when gas
        /// covers UnlockCondition.Price and the blueprint rule passes. That rule passes when enough
        /// pieces are held, when the room isn't on its first unlock, or when
        /// IsAbleToBuildWithBluePrint is set.
        /// </summary>
        public void OnUpdateGas() {
            if ((globalState.currentState == GameState.Normal || globalState.currentState == GameState.CoffeTime || globalState.currentState == GameState.Upgrade)) {
                if (!roomModel.IsUnlocked) {
                    if (playerModel.Detail.gas >= roomModel.UnlockCondition.Price) {
                        if (roomModel.UnlockCondition.BlueprintNumber > 0) {
                            if (roomModel.BluePrint.TotalBluePrint >= roomModel.UnlockCondition.BlueprintNumber || !roomModel.IsFirstTimeUnlocked || roomModel.IsAbleToBuildWithBluePrint) {
                                view.SetBuildFloorActiveState(true);
                            } else {
                                view.SetBuildFloorActiveState(false);
                            }
                        } else {
                            view.SetBuildFloorActiveState(true);
                        }

                    } else {
                        view.SetBuildFloorActiveState(false);
                    }
                }
            }

            // In LevelUp, an unlocked room passes false to ActiveLevelUpAction when gas covers
            // NextUpgradePrice and it is below ROOM_MAX_LEVEL, and true otherwise. Locked rooms
            // use only the piece count, without the first-unlock exceptions.
            if (globalState.currentState == GameState.LevelUp) {
                if (roomModel.IsUnlocked) {
                    if (playerModel.Detail.gas >= roomModel.NextUpgradePrice && roomModel.Level < RoomView.ROOM_MAX_LEVEL) {
                        view.ActiveLevelUpAction(false);
                    }
                    else {
                        view.ActiveLevelUpAction(true);
                    }
                }
                else if (!roomModel.IsUnlocked) {
                    if (playerModel.Detail.gas >= roomModel.UnlockCondition.Price) {
                        if (roomModel.UnlockCondition.BlueprintNumber > 0) {
                            if (roomModel.BluePrint.TotalBluePrint >= roomModel.UnlockCondition.BlueprintNumber) {
                                view.SetBuildFloorActiveState(true);
                            }
                            else {
                                view.SetBuildFloorActiveState(false);
                            }
                        }
                        else {
                            view.SetBuildFloorActiveState(true);
                        }

                    }
                    else {
                        view.SetBuildFloorActiveState(false);
                    }
                }
            }
        }

        /// <summary>
        /// t is the fraction of one cycle's RoomRevenue to add; 1 is a full cycle. Negative stored
        /// revenue is clamped to 0 first.
        /// </summary>
        public void ChangeRoomRevenue(double t=1) {
            if (roomModel.CurrentRoomRevenue < 0) roomModel.CurrentRoomRevenue = 0;
            roomModel.CurrentRoomRevenue += roomModel.RoomRevenue * t;

            // The label refreshes when it is empty, or, when not in a battle, under any of three
            // conditions: the exponent is below 3, the gain since the last shown value is larger
            // than a threshold built from 5 and the exponent minus 3, or the room is collected by
            // hand. Large totals therefore need a proportionally large gain before the label
            // changes. During a battle only an empty label forces a refresh.
            if (view.normalUI.lbGasProduction.text == string.Empty ||
               (!battleGameBridge.IsFighting && (roomModel.CurrentRoomRevenue.exponent < 3 ||
                roomModel.CurrentRoomRevenue - revenueBefore > BigDouble.create(5, roomModel.CurrentRoomRevenue.exponent - 3)
                || !roomModel.AutoCollectProduction))) {
                    revenueBefore = roomModel.CurrentRoomRevenue;
                    view.SetGasProduction(ZombieMath.ConvertToWackyString(roomModel.CurrentRoomRevenue, 2));
            }
            // During the tutorial the finished cycle is also reported, so its steps can point at
            // the room to collect.
            if (!ServiceLocator.Get<TutorialController>().IsDone) {
                roomRevenueCountdownFinishedSignal.Dispatch(this, roomModel);
            }
        }

        /// <summary>
        /// Loops until a yield break; callers stop it through the stored handle. Cycles shorter
        /// than MIN_ANIMATED_LOADING_TIME skip the bar animation and tick every 0.1 s. A manual
        /// room adds one full cycle only if nothing is waiting, then ends. An auto room adds 0.1 /
        /// TotalLoadingTime of a cycle per tick, so with TotalLoadingTime 0.5 each tick adds 0.2
        /// and one full RoomRevenue arrives every 0.5 s.
        /// </summary>
        public IEnumerator RevenueCountdown() {
            while (true) {
                view.ToggleFullRoomProgressBar(roomModel.TotalLoadingTime);
                if (roomModel.TotalLoadingTime < RoomView.MIN_ANIMATED_LOADING_TIME) {
                    roomModel.CurrentLoadingTime = roomModel.TotalLoadingTime;
                    yield return new WaitForSeconds(0.1f);
                    if (!roomModel.AutoCollectProduction) {
                        if (roomModel.CurrentRoomRevenue <= 0) {
                            ChangeRoomRevenue();
                        }
                        isFullRoom = true;
                        view.UpdatePosgressBar(1);

                        yield break;
                    } else {
                        roomModel.CurrentLoadingTime = 0;
                        ChangeRoomRevenue(0.1f / roomModel.TotalLoadingTime);
                    }
                }
                else {
                    // Longer cycles advance by 0.02 per pass, with a wait of at least 0.01 s
                    // between passes. Progress counts passes: with TotalLoadingTime 3, a cycle
                    // takes 150 passes.
                    roomModel.CurrentLoadingTime += 0.02f;
                    yield return new WaitForSeconds(0.01f);
                    // Cycle complete: the glow is switched on once and tinted yellow. A manual
                    // room adds a cycle only when nothing is waiting, so it holds at most one
                    // uncollected cycle. It then fills the bar, resets the timer, hides the
                    // particle 1 s later and ends. An auto room adds a cycle, resets the timer and
                    // keeps looping.
                    if (roomModel.CurrentLoadingTime >= roomModel.TotalLoadingTime) {

                        if (!showFullProductionEffect) {
                            showFullProductionEffect = true;
                            view.normalUI.spFullGlow.gameObject.SetActive(true);
                        }

                        view.normalUI.spFullGlow.DOColor(Color.yellow, 0.3f).SetEase(Ease.InOutQuart);

                        if (!roomModel.AutoCollectProduction) {
                            view.normalUI.spFullGlow.DOFade(1, 0.2f);

                            if (roomModel.CurrentRoomRevenue <= 0.0) {
                                isFullRoom = true;
                                view.normalUI.particle.SetActive(true);
                                ChangeRoomRevenue();
                            }
                            else {
                                isFullRoom = false;
                            }
                            view.UpdatePosgressBar(1);
                            roomModel.CurrentLoadingTime = 0;
                            Invoke("deactiveParticle", 1f);
                            yield break;
                        } else {
                            

                            view.normalUI.spFullGlow.DOFade(1, 0.1f).OnComplete(() => {
                                showFullProductionEffect = false;
                                isFullRoom = true;
                                view.normalUI.particle.SetActive(true);
                            });

                            roomModel.CurrentLoadingTime = 0;
                            ChangeRoomRevenue();
                        }
                    }
                    else {
                        // Mid-cycle, the glow shows only while more than 0.5 revenue is waiting.
                        if (roomModel.CurrentRoomRevenue > 0.5) {
                            view.normalUI.spFullGlow.gameObject.SetActive(true);
                        }

                        else {
                            view.normalUI.spFullGlow.gameObject.SetActive(false);
                        }
                        view.UpdatePosgressBar(roomModel.CurrentLoadingTime / roomModel.TotalLoadingTime);
                    }
                }
            }
        }

        void deactiveParticle() {
            view.normalUI.particle.SetActive(false);
        }

        void deactiveCollectGas() {
            view.normalUI.collectGas.SetActive(false);
        }

        private void OnClick() {
            switch (globalState.currentState) {
                case GameState.Normal:
                if (!roomModel.IsUnlocked) {
                    roomUnlockSignal.Dispatch(this, roomModel);
                }
                break;
            }
        }

        /// <summary>
        /// Dispatches the tap signal and spawns the tap effect at the touch point in world space,
        /// moved 3 up and 10 along z. The collect path runs only when at least 1 revenue is
        /// waiting.
        /// </summary>
        private void NormalState() {
            if (roomModel.IsUnlocked) {
                tapSignal.Dispatch(this, roomModel);
                RoomSoundFeedback();
                GameObject tapEffect = ObjectPool.Spawn(ResourceConfig.TapEffect);
                tapEffect.transform.position = Camera.main.ScreenToWorldPoint(view.roomUI.Touch.position) + new Vector3(0, 3, 10);

                if (roomModel.CurrentRoomRevenue >= 1) {

                    ServiceLocator.Get<ISoundEngine>().PlaySFX(SoundFxName.RoomCollect);

                    // The tap sound steps by magnitude: below 1e3 Tap1, below 1e6 Tap2, below 1e9
                    // Tap3, below 1e12 Tap4, otherwise Tap5. For example, 45000 plays Tap2.
                    SoundFxName sfx = SoundFxName.Tap5;
                    
                    BigDouble c = roomModel.CurrentRoomRevenue;
                    if (c < BigDouble.Pow(10, 3))
                    {
                        sfx = SoundFxName.Tap1;
                    }
                    else if (c < BigDouble.Pow(10, 6))
                    {
                        sfx = SoundFxName.Tap2;
                    }
                    else if (c < BigDouble.Pow(10, 9))
                    {
                        sfx = SoundFxName.Tap3;
                    }
                    else if (c < BigDouble.Pow(10, 12))
                    {
                        sfx = SoundFxName.Tap4;
                    }
                    
                    ServiceLocator.Get<ISoundEngine>().PlaySFX(sfx);
                    collecSignal.Dispatch(this, roomModel);

                    revenueBefore = 0; // Force update revenue display
                    // A manual room's countdown ended at full, so it is restarted here after the
                    // glow fades.
                    if (!roomModel.AutoCollectProduction) {
                        view.normalUI.spFullGlow.DOFade(0, 0.2f).OnComplete(() => {
                            showFullProductionEffect = false;
                        });
                        
                        revenueCountdown = RevenueCountdown();
                        routineRunner.StartCoroutine(revenueCountdown);
                    }
                }
            }
        }

        private void RoomSoundFeedback() {
        }

        private void LevelUpState() {
            if (roomModel.IsUnlocked) {
                countinousLevelUp = CountinousLevelUp();
                routineRunner.StartCoroutine(countinousLevelUp);
            }
        }

        /// <summary>
        /// Runs once per gather round, guarded by IsGathered, for unlocked rooms. The survivor is
        /// reparented to the car, scaled to half over 0.6 s and moved to a random local spot: x
        /// from 3.5 to 8, y between 0.8 and -2.
        /// </summary>
        private void GatherSurvivorState() {
            if (!roomModel.IsGathered && roomModel.IsUnlocked) {
                tk2dSpriteAnimator survivor = view.normalUI.survivorAnimation;
                roomModel.IsGathered = true;
                GameObject car = ServiceLocator.Get<RestartMovingOnElementView>().car;
                survivor.transform.SetParent(car.transform);
                survivor.Sprite.DOScale((Vector3.one / 2), 0.6f).SetEase(Ease.InOutSine);
                survivor.transform.DOLocalMove(new Vector3(UnityEngine.Random.Range(3.5f, 8.0f), UnityEngine.Random.Range(0.8f, -2f), 0), 0.4f);
                gatherSurvivorSignal.Dispatch();
            }
        }

        /// <summary>
        /// Stopping the pending release coroutine keeps it from resetting the frame or resuming the
        /// idle tween in the middle of a new press. Scale is set back to 1 because the paused idle
        /// tween can leave it stretched.
        /// </summary>
        private void PlayTapAnimation() {
            if (releaseAnimation != null) {
                routineRunner.StopCoroutine(releaseAnimation);
            }

            sequence.Pause();
            view.normalUI.survivorAnimation.Play("Tap");
            view.normalUI.survivorAnimation.transform.localScale = Vector3.one;
        }

        private IEnumerator PlayReleaseAnimation() {
            view.normalUI.survivorAnimation.Play("Release");
            yield return new WaitForSeconds(releaseAnimationTime);
            view.normalUI.survivorAnimation.Play("Tap");
            view.normalUI.survivorAnimation.StopAndResetFrame();
            sequence.Play();
        }

        /// <summary>
        /// One level-up is dispatched at once, flagged true. Each pass then waits 0.2 / count
        /// seconds (0.2, about 0.167, about 0.143, ...) and dispatches up to
        /// floor(sqrt(levelUpTimeCount)) + 1 more, flagging only the first. The counter goes 1, 3,
        /// 5, 8, 11, so batches go 2, 2, 3, 3, 4. Gas and NextUpgradePrice are re-read on every
        /// check, and the loop ends when gas falls short or release stops it.
        /// </summary>
        private IEnumerator CountinousLevelUp() {
            view.levelUpUI.arrow.Play();
            roomLeveUpSignal.Dispatch(this, roomModel, true);

            float count = 1;
            int levelUpTimeCount = 1;
            while (playerModel.Detail.gas >= roomModel.NextUpgradePrice)
            {
                yield return new WaitForSeconds(0.2f/count);
                count += 0.2f;
                int d = 0;
                int maxd = (int)Mathf.Floor(Mathf.Sqrt(levelUpTimeCount));
                while (playerModel.Detail.gas >= roomModel.NextUpgradePrice && d <= maxd) {
                    roomLeveUpSignal.Dispatch(this, roomModel, d == 0);
                    d++;
                    levelUpTimeCount++;
                }
                ServiceLocator.Get<ISoundEngine>().PlaySFX(SoundFxName.RoomClick, false, 0.45f);
                view.levelUpUI.arrow.Play();
            }
            view.levelUpUI.sprite.SetInteger("state", 0);
        }

        /// <summary>
        /// Called once a locked room becomes unlocked. It stops any level-up coroutine, registers
        /// the room with the HUD, adds the same input subscriptions as OnRegister's unlocked
        /// branch, and starts revenue from an empty label and bar with a fresh countdown.
        /// </summary>
        public void InitEventWhenUnlockRoomSuccess() {
            view.autoCollectProductionSignal.AddOnce(OnAutoCollectProduction);
            routineRunner.StopCoroutine(countinousLevelUp);
            ServiceLocator.Get<RoomHUDMediator>().AddUnlockedRoom(roomModel);
            view.btnLevelUp.OnRelease += OnLevelUpButtonRelease;
            view.btnLevelUp.OnDown += OnLevelUpButtonDown;
            view.roomUI.OnClick += OnRoomClick;
            view.roomUI.OnDown += OnRoomDown;
            view.roomUI.OnRelease += OnRoomRelease;
            view.levelUpUI.btnWeapon.OnClick += OnWeaponButtonClick;
            view.levelUpUI.btnAbility.OnClick += OnAbilityButtonClick;
            view.levelUpUI.btnInfo.OnClick += OnClickInfoButton;
            view.SetState(RoomState.NormalState);
            view.SetGasProduction(string.Empty);
            view.UpdatePosgressBar(0);
            view.UnlockRoom();
            NormalAnimation();
            revenueCountdown = RevenueCountdown();
            routineRunner.StartCoroutine(revenueCountdown);
            view.ShowCharacter(false);
            view.normalUI.lbrevenueRate.text = string.Format(ScriptLocalization.Get("TID_ROOMVIEW_REVENUERATE"), ZombieMath.ConvertToWackyString(roomModel.RoomRevenuePerSecond, 2));
        }

        public void ReCallRegister() {
            // OnRegister adds view event handlers with +=, so running it again on a mediator that
            // still holds them makes each handler fire once per registration. The gas check runs
            // 0.1 s later through RecallUpdateGas.
            OnRegister();
            routineRunner.StartCoroutine(RecallUpdateGas());
        }

        IEnumerator RecallUpdateGas() {
            yield return new WaitForSeconds(0.1f);
            OnUpdateGas();
        }

        public void ReleaseAllEvent() {
            // Exceptions from the blueprint unsubscriptions, such as a null bluePrintView, are
            // swallowed so the removals after them still run. Removing a handler that was never
            // added leaves a C# event unchanged.
            routineRunner.StopCoroutine(revenueCountdown);
            try {
                if (roomModel.Info.ID > 9) {
                    view.buildFloorWithBluePrintUI.btnBluePrint.OnClick -= OnBluePrintButtonClick;
                }
                view.normalUI.bluePrintView.GetComponent<tk2dUIItem>().OnClick -= OnSmallBluePrintClick;
            } catch (Exception e) {

            }

            view.btnLevelUp.OnRelease -= OnLevelUpButtonRelease;
            view.btnLevelUp.OnDown -= OnLevelUpButtonDown;
            view.roomUI.OnClick -= OnRoomClick;
            view.roomUI.OnDown -= OnRoomDown;
            view.roomUI.OnRelease -= OnRoomRelease;
            view.levelUpUI.btnWeapon.OnClick -= OnWeaponButtonClick;
            view.levelUpUI.btnAbility.OnClick -= OnAbilityButtonClick;
            view.levelUpUI.btnInfo.OnClick -= OnClickInfoButton;

            dispatcher.RemoveListener(GameEvent.AutoCollectProduction, OnAutoCollectProduction);
            dispatcher.RemoveListener(GameEvent.YoloBoost, YoloBoostAnimation);
            view.getOneBluePrintSignal.RemoveListener(GetOneBluePrint);
            dispatcher.RemoveListener(GameEvent.ChangeGameState, OnChangeGameState);
            dispatcher.RemoveListener(GameEvent.CloseButtonClick, OnCloseButtonClick);
            dispatcher.RemoveListener(GameEvent.ShowRevenueRate, ShowRevenueRate);
            dispatcher.RemoveListener(GameEvent.OnCardQuantityChange, OnCardQuantityChange);
            view.btnBuildFloor.OnClick -= OnBuildFloorClick;

            
        }

        private void YoloBoostAnimation(IEvent payLoad) {
            // Only rooms with RoomID below totalRoomIDUnlocked and an active GameObject react. The
            // payload must be a boxed float.
            if (view.RoomID >= playerModel.Detail.totalRoomIDUnlocked || !gameObject.activeSelf) return;
            float time = (float)payLoad.data;
            int roomNumber = view.RoomID + 2;
            // The delay grows with the room index: RoomID 0 with time 9 gives (0 + 2) × 13.5 / 9 =
            // 3 s, and RoomID 1 gives 4.5 s.
            float delay = roomNumber * 13.5f / time;
            routineRunner.StartCoroutine(YoloBoostAnimationIE(delay));
        }

        /// <summary>
        /// Waits the staggered delay, then shows the boost animation for 1 s.
        /// </summary>
        private IEnumerator YoloBoostAnimationIE(float time) {
            yield return new WaitForSeconds(time);
            view.yoloBoostAnim.SetActive(true);
            yield return new WaitForSeconds(1f);
            view.yoloBoostAnim.SetActive(false);
        }

    }
}
