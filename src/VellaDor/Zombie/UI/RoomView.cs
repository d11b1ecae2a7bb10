using System;
using UnityEngine;
using strange.extensions.signal.impl;
using strange.extensions.mediation.impl;
using DG.Tweening;
using I2.Loc;

namespace VellaDor.Zombie.UI {
    /// <summary>
    /// One floor of the shelter stack: its floor sprite, the object of each room state, the gas
    /// production, level-up and build parts, and the weapon and ability it has equipped.
    /// RoomMediator drives it; RoomPoolManager hands it out.
    /// </summary>
    public class RoomView : View {
        /// <summary>
        /// The highest level a room reaches; level-up stops there.
        /// </summary>
        public const int ROOM_MAX_LEVEL = 300;

        /// <summary>
        /// Loading times below this are not animated: the production bar is shown full.
        /// </summary>
        public const float MIN_ANIMATED_LOADING_TIME = 0.2f;

        /// <summary>
        /// The room whose weapon, ability or info button was tapped last; the inventory and the
        /// room info popup work on it.
        /// </summary>
        public static RoomView currentRoomView;

        /// <summary>
        /// The room's index in RoomViewModelCollection, so Info.ID - 1.
        /// </summary>
        public int RoomID;

        public IRoomData roomModel;
        public IWeaponAndAbility weaponModel;
        public IWeaponAndAbility abilityModel;

        [NonSerialized]
        public RoomMediator roomMediator;

        [Inject]
        public IWeaponAndAbilityCollection weaponAndAbilityCollection { get; set; }

        public tk2dUIItem roomUI;
        public tk2dSprite roomSprite;
        public GameObject roomFx;
        public GameObject yoloBoostAnim;
        /// <summary>
        /// The helper who collects the room's gas by itself.
        /// </summary>
        public GameObject character;

        /// <summary>
        /// One object per room state; SetState shows one of them.
        /// </summary>
        public GameObject normalState;
        public GameObject levelUpState;
        public GameObject facebookState;
        public GameObject bluePrintState;
        public GameObject buildFloorState;

        public tk2dUIItem btnBuildFloor;
        /// <summary>
        /// Covers the build button while the floor cannot be built yet.
        /// </summary>
        public GameObject buildFloorDisableState;
        public tk2dTextMesh lbRoomPrice;

        public NormalUI normalUI;
        public LevelUpUI levelUpUI;
        public BuildFloorWithBluePrintUI buildFloorWithBluePrintUI;

        /// <summary>
        /// The weapon and ability slots of the level-up UI, drawn as inventory cards.
        /// </summary>
        public InventoryItemView weaponUI;
        public InventoryItemView abilityUI;

        /// <summary>
        /// Per-room offset of the survivor, set by the mediator.
        /// </summary>
        public Vector3 survivorAddPos;

        /// <summary>
        /// Where the survivor sits in the room, kept so it can be put back after it rode in the
        /// moving-on car.
        /// </summary>
        public Vector3 survivorOriginalPosition;
        [NonSerialized]
        public Transform survivorOriginalParent;

        /// <summary>
        /// Fired when the room starts collecting by itself.
        /// </summary>
        public Signal autoCollectProductionSignal = new Signal();

        /// <summary>
        /// Fired with the part number when the room gets one blueprint part.
        /// </summary>
        public Signal<int> getOneBluePrintSignal = new Signal<int>();

        /// <summary>
        /// The level-up button, held to level the room up.
        /// </summary>
        public tk2dUIItem btnLevelUp {
            get {
                return levelUpUI.btnLevelUp;
            }
        }

        /// <summary>
        /// Gas production: the survivor, the produced gas, the production bar and the small
        /// blueprint strip.
        /// </summary>
        [Serializable]
        public class NormalUI {
            public tk2dSpriteAnimator survivorAnimation;
            public tk2dSprite iconGas;
            public tk2dTextMesh lbGasProduction;
            public tk2dTextMesh lbGPS;
            public tk2dTextMesh lbrevenueRate;
            public tk2dSprite spFullGlow;
            public GameObject collectGas;
            public GameObject particle;
            public tk2dUIProgressBar progressBar;
            /// <summary>
            /// Stands in for the bar when the loading time is too short to animate.
            /// </summary>
            public GameObject fullProgressBar;
            /// <summary>
            /// Made by GenerateSmallBluePrintPart; null until then.
            /// </summary>
            [NonSerialized]
            public BluePrintPartView bluePrintView;
        }

        /// <summary>
        /// Level-up state: the level-up button with its looks, and the weapon, ability and info
        /// buttons.
        /// </summary>
        [Serializable]
        public class LevelUpUI {
            public tk2dUIItem btnLevelUp;
            public tk2dUIItem btnWeapon;
            public tk2dUIItem btnAbility;
            public tk2dUIItem btnInfo;
            public tk2dSprite spSurvivor;
            public Animator sprite;
            public Animation arrow;
            public GameObject bg;
            public GameObject bgWithArrow;
            /// <summary>
            /// Covers the level-up button while the room cannot level up.
            /// </summary>
            public GameObject disableState;
            public GameObject particleProgressBar;
            /// <summary>
            /// Floating note with a tk2dTextMesh, shown over a locked weapon or ability button.
            /// </summary>
            public GameObject note;
        }

        /// <summary>
        /// Blueprint state of the rooms above the ninth: the build button and the blueprint.
        /// </summary>
        [Serializable]
        public class BuildFloorWithBluePrintUI {
            public tk2dUIItem btnBluePrint;
            /// <summary>
            /// Made by GenerateBluePrintPart; null until then.
            /// </summary>
            [NonSerialized]
            public BluePrintPartView bluePrintPart;
        }

        /// <summary>
        /// The view registers with the context in Start, not on waking: a new room wakes in the
        /// pool before its caller has stored it in RoomViewModelCollection, where
        /// RoomMediator.OnRegister looks for it.
        /// </summary>
        protected override void Awake() {
        }

        /// <summary>
        /// Takes the room's model and draws its equipped weapon and ability and its rate label.
        /// </summary>
        public void Init(IRoomData model) {
            roomModel = model;
            weaponModel = weaponAndAbilityCollection.FindByName(model.WeaponName);
            abilityModel = weaponAndAbilityCollection.FindByName(model.AbilityName);
            weaponUI.Init(weaponModel);
            abilityUI.Init(abilityModel);
            ShowRateDisPlay(model);
        }

        /// <summary>
        /// Shows the object of the given state and hides the others. UnlockedState and
        /// LockedState have no object of their own.
        /// </summary>
        public void SetState(RoomState state) {
            normalState.SetActive(state == RoomState.NormalState);
            levelUpState.SetActive(state == RoomState.LevelUpState);
            facebookState.SetActive(state == RoomState.FacebookState);
            bluePrintState.SetActive(state == RoomState.BluePrintState);
            buildFloorState.SetActive(state == RoomState.BuildFloorState);
        }

        /// <summary>
        /// Hides every state object, while survivors are gathered for moving on.
        /// </summary>
        public void HideAllState() {
            normalState.SetActive(false);
            levelUpState.SetActive(false);
            facebookState.SetActive(false);
            bluePrintState.SetActive(false);
            buildFloorState.SetActive(false);
        }

        /// <summary>
        /// The floor gets its own sprite ("floor_01" for room ID 1) and its survivor.
        /// </summary>
        public void UnlockRoom() {
            roomSprite.SetSprite("floor_" + roomModel.Info.ID.ToString("00"));
            normalUI.survivorAnimation.gameObject.SetActive(true);
        }

        public void SetGasProduction(string gas) {
            normalUI.lbGasProduction.text = gas;
        }

        public void SetRoomPrice(string price) {
            lbRoomPrice.text = price;
        }

        /// <summary>
        /// true when the floor can be built now, false greys the build button out.
        /// </summary>
        public void SetBuildFloorActiveState(bool isActive) {
            buildFloorDisableState.SetActive(!isActive);
        }

        /// <summary>
        /// true greys the level-up button out (gas short of the next price, or the room at max
        /// level); false gives its ready look.
        /// </summary>
        public void ActiveLevelUpAction(bool isDisable) {
            levelUpUI.disableState.SetActive(isDisable);
        }

        /// <summary>
        /// value is the share of the loading time gone, 0 to 1.
        /// </summary>
        public void UpdatePosgressBar(float value) {
            normalUI.progressBar.Value = value;
        }

        /// <summary>
        /// A loading time too short to animate shows the full bar in place of the moving one.
        /// </summary>
        public void ToggleFullRoomProgressBar(float totalLoadingTime) {
            bool isFull = totalLoadingTime < MIN_ANIMATED_LOADING_TIME;
            normalUI.fullProgressBar.SetActive(isFull);
            normalUI.progressBar.gameObject.SetActive(!isFull);
        }

        /// <summary>
        /// A short punch of the floor on each press and release; a running punch is completed
        /// first so the floor always returns to its size.
        /// </summary>
        public void SetClickFeedback() {
            roomSprite.transform.DOKill(true);
            roomSprite.transform.DOPunchScale(Vector3.one * 0.02f, 0.2f, 1, 0.5f);
        }

        /// <summary>
        /// The helper is shown while the room collects its gas by itself.
        /// </summary>
        public void ShowCharacter(bool isShow) {
            character.SetActive(isShow);
        }

        /// <summary>
        /// The revenue rate label shows while the model's RateDisplay is on.
        /// </summary>
        public void ShowRateDisPlay(IRoomData model) {
            normalUI.lbrevenueRate.gameObject.SetActive(model.RateDisplay);
            OnChangeRevenueRate(model);
        }

        public void OnChangeRevenueRate(IRoomData model) {
            normalUI.lbrevenueRate.text = string.Format(ScriptLocalization.Get("TID_ROOMVIEW_REVENUERATE"), ZombieMath.ConvertToWackyString(model.RoomRevenuePerSecond, 2));
        }

        /// <summary>
        /// Puts the blueprint of a locked room on its blueprint state, once, from the prefab
        /// for its part count ("BluePrint/BluePrint4"), and opens the parts it holds: all of
        /// them when it may be built with the blueprint or was built before.
        /// </summary>
        public void GenerateBluePrintPart(IRoomData model) {
            if (buildFloorWithBluePrintUI.bluePrintPart == null) {
                GameObject template = Resources.Load<GameObject>("BluePrint/BluePrint" + model.UnlockCondition.BlueprintNumber);
                GameObject bluePrint = Instantiate(template, bluePrintState.transform);
                buildFloorWithBluePrintUI.bluePrintPart = bluePrint.GetComponent<BluePrintPartView>();
            }
            BluePrintPartView bluePrintPart = buildFloorWithBluePrintUI.bluePrintPart;
            bluePrintPart.SetMainPart(model.Info.ID);
            if (model.IsAbleToBuildWithBluePrint || !model.IsFirstTimeUnlocked) {
                for (int part = 1; part <= model.UnlockCondition.BlueprintNumber; part++) {
                    bluePrintPart.OpenPart(part, model.Info.ID, true);
                }
            } else {
                for (int i = 0; i < model.BluePrint.TotalBluePrint; i++) {
                    bluePrintPart.OpenPart(model.BluePrint.Data[i], model.Info.ID, true);
                }
            }
        }

        /// <summary>
        /// Puts the small blueprint strip on the room, once, and shows the parts the room holds;
        /// a full set (3 parts up to the ninth room) shows the full image. The strip prefab is
        /// named by the part count, as ResourceConfig.SmallBluePrint3.
        /// </summary>
        public void GenerateSmallBluePrintPart(IRoomData model) {
            int partCount = model.Info.ID <= 9 ? 3 : model.UnlockCondition.BlueprintNumber;
            if (normalUI.bluePrintView == null) {
                GameObject template = Resources.Load<GameObject>(model.Info.ID <= 9 ? ResourceConfig.SmallBluePrint3 : "BluePrint/SmallBluePrint" + partCount);
                GameObject bluePrint = Instantiate(template, normalState.transform);
                normalUI.bluePrintView = bluePrint.GetComponent<BluePrintPartView>();
            }
            if (model.BluePrint.TotalBluePrint == partCount) {
                normalUI.bluePrintView.HideAllPart();
                normalUI.bluePrintView.fullPart.gameObject.SetActive(true);
            } else {
                for (int i = 0; i < model.BluePrint.TotalBluePrint; i++) {
                    normalUI.bluePrintView.OpenPart(model.BluePrint.Data[i], model.Info.ID, false);
                }
            }
        }

        /// <summary>
        /// Empties the small blueprint strip after its parts were spent.
        /// </summary>
        public void ResetSmallBluePrint() {
            normalUI.bluePrintView.HideAllPart();
        }

        /// <summary>
        /// Equips the weapon in this room: the view, the room model's WeaponName and the weapon
        /// slot.
        /// </summary>
        public void EquipWeapon(IWeaponAndAbility weapon) {
            weaponModel = weapon;
            roomModel.WeaponName = weapon.Name;
            weaponUI.Init(weapon);
        }

        public void EquipAbility(IWeaponAndAbility ability) {
            abilityModel = ability;
            roomModel.AbilityName = ability.Name;
            abilityUI.Init(ability);
        }

        /// <summary>
        /// Takes the weapon out of this room: it is no longer equipped anywhere, the room model's
        /// WeaponName goes back to "empty" and the slot is drawn empty.
        /// </summary>
        public void RemoveWeapon() {
            weaponModel.roomIdEquip = 0;
            weaponModel = null;
            roomModel.WeaponName = "empty";
            weaponUI.Init(null);
        }

        public void RemoveAbility() {
            abilityModel.roomIdEquip = 0;
            abilityModel = null;
            roomModel.AbilityName = "empty";
            abilityUI.Init(null);
        }
    }
}
