/*
 * Runs the tutorial that follows a player's first chest. It waits for the battle lobby, then
 * resumes from the saved FirstTimeOpenChestState: the shop story, the inventory equip steps, or
 * the first battle. The steps are chained callbacks. A story's OnEndMission handler spawns blink
 * effects on UI buttons and adds a dispatcher listener, and that listener saves the next state and
 * shows the next story. The blink GameObjects are fields shared across steps, reactivated when
 * they exist and spawned when null. The last step sets IsShowFirstTimeOpenChest through Finished
 * and dispatches FirstTimeBattle.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using VellaDor.Utils;
using VellaDor.Zombie.Common;
using VellaDor.Zombie.UI;
namespace VellaDor.Zombie.Tutorial
{
    public class FirstTimeOpenChestStep : MonoBehaviour 
    {
        IButton RoomManagermentButton;
        /// <summary>
        /// Spawned only in OnEndRoomManagermentButtonMission. OnChangeGameState and
        /// OnEquipPassiveAbility use it without a null check, and both are only reached after that
        /// handler has run.
        /// </summary>
        GameObject RoomManagermentButtonBlink;
        GameObject InventoryWeaponButtonBlink;
        GameObject UseItemButtonBlink;
        GameObject BackButtonBlink;
        GameObject battleStartButtonBlink;
        GameObject battleButtonBlink;
        GameObject roofTopBlink;
        /// <summary>
        /// Holds one blink per unlocked room, and index i belongs to roomViewController[i]. The
        /// blinks sit first on the weapon buttons and are reparented to the ability buttons after a
        /// weapon is equipped.
        /// </summary>
        List<GameObject> ItemSlotBlink = new List<GameObject>();
        IPlayerData playerdata;
        strange.extensions.dispatcher.eventdispatcher.api.IEventDispatcher dispatcher;
        /// <summary>
        /// Sets the flag that GetFirstTimeOpenChestDelay checks, so the tutorial is skipped on
        /// later runs.
        /// </summary>
        public void Finished()
        {
            ServiceLocator.Get<SignalManager>().playerData.Tutorial.IsShowFirstTimeOpenChest = true;

        }
        public void Start()
        {
            // This is cached before the coroutine starts because the switch in
            // GetFirstTimeOpenChestDelay reads playerdata.
            playerdata = ServiceLocator.Get<IPlayerData>();
            ServiceLocator.Get<RoutineRunner>().StartCoroutine(GetFirstTimeOpenChestDelay());
        }

        public TutorialStepName StepName
        {
            get { return TutorialStepName.FirstTimeOpenChest; }
        }

        /// <summary>
        /// Polls once per frame until the game is in BattleLobby, then resumes from the saved
        /// state. All three Equip states go to the same entry point, and OnOpenInventory later
        /// picks the story that matches the state. A state value not listed in the switch starts
        /// nothing.
        /// </summary>
        IEnumerator GetFirstTimeOpenChestDelay()
        {
            while(ServiceLocator.Get<GameGlobalState>().currentState!= GameState.BattleLobby)
            {
                yield return null;
            }
            if(ServiceLocator.Get<SignalManager>().playerData.Tutorial.IsShowFirstTimeOpenChest )
            {
                yield break;
            }
            switch(playerdata.Tutorial.FirstTimeOpenChestState)
            {
                case (int)FirstTimeOpenChestState.OpenChestShop:
                    GetFirstTimeOpenChestShopDelay();
                    break;
                case (int)FirstTimeOpenChestState.EquipWeapon:
                    FirstTimeOpenRoomInventory();
                    break;
                case (int)FirstTimeOpenChestState.EquipActiveAbility:
                    FirstTimeOpenRoomInventory();
                    break;
                case (int)FirstTimeOpenChestState.EquipPassiveAbility:
                    FirstTimeOpenRoomInventory();
                    break;
                case (int)FirstTimeOpenChestState.FirstBattle:
                    // FirstBattle was saved after the passive ability was equipped, so only the
                    // final wait for the lobby is left.
                    ServiceLocator.Get<RoutineRunner>().StartCoroutine( WaitToBattle());
                    break;
            }

        }

        void FirstTimeOpenRoomInventory()
        {
            // This method is also the OnFirstTimeOpenChestShopFinish listener. Removing it first
            // means a second finish event does not restart the room step.
            ServiceLocator.Get<SignalManager>().dispatcher.RemoveListener(GameEvent.OnFirstTimeOpenChestShopFinish, FirstTimeOpenRoomInventory);
            ServiceLocator.Get<RoutineRunner>().StartCoroutine( WaitToStartOpenRoomInventory());
        }
        IEnumerator WaitToStartOpenRoomInventory()
        {
            // This waits again because the chest-shop path can arrive here from outside the lobby.
            while(ServiceLocator.Get<GameGlobalState>().currentState!= GameState.BattleLobby)
            {
                yield return null;
            }
            ServiceLocator.Get<IGameStory>().ShowStory(StoryName.FirstTimeOpenRoomManagement);

            // The room-management button is only highlighted once this story's mission ends.
            ServiceLocator.Get<IGameStory>().OnEndMission += OnEndRoomManagermentButtonMission;
        }
        /// <summary>
        /// Runs on RoomUILevelUpState. For example, with totalRoomIDUnlocked = 3 it spawns three
        /// blinks and places them on rooms 0, 1 and 2. The room view collection must hold at least
        /// that many entries.
        /// </summary>
        void OnRoomManagermentButtonClick()
        {
            ServiceLocator.Get<SignalManager>().dispatcher.RemoveListener(GameEvent.RoomUILevelUpState, OnRoomManagermentButtonClick);
            // Only OpenChestShop moves on, so a resumed ability state is not sent back to weapons.
            if (playerdata.Tutorial.FirstTimeOpenChestState == (int)FirstTimeOpenChestState.OpenChestShop)
                playerdata.Tutorial.FirstTimeOpenChestState = (int)FirstTimeOpenChestState.EquipWeapon;

            RoomViewModelCollection roomViewController = ServiceLocator.Get<RoomViewModelCollection>();

            for (int i = 0; i < playerdata.Detail.totalRoomIDUnlocked; i++ )
            {
                var blink = ObjectPool.Spawn(TutorialResourceConfig.FXWeaponSlotButtonBlink);
                ItemSlotBlink.Add(blink);
                // In EquipWeapon the blinks mark the weapon slots; in later states they mark the
                // ability slots.
                if (playerdata.Tutorial.FirstTimeOpenChestState == (int)FirstTimeOpenChestState.EquipWeapon)
                {
                    blink.transform.parent = roomViewController[i].view.levelUpUI.btnWeapon.gameObject.transform;
                }
                else
                {
                    blink.transform.parent = roomViewController[i].view.levelUpUI.btnAbility.gameObject.transform;
                }
                // Assigning transform.parent keeps the world position, so the local position is
                // reset to centre the blink on its button.
                blink.transform.localPosition = Vector3.zero;
            }

            ServiceLocator.Get<SignalManager>().dispatcher.AddListener(GameEvent.OnOpenInventory, OnOpenInventory);
        }

        /// <summary>
        /// At most one branch runs, because the state matches only one value. Each branch registers
        /// the end-of-story handler that places the blinks for that state.
        /// </summary>
        void OnOpenInventory()
        {
            ServiceLocator.Get<SignalManager>().dispatcher.RemoveListener(GameEvent.OnOpenInventory, OnOpenInventory);

            if (playerdata.Tutorial.FirstTimeOpenChestState == (int)FirstTimeOpenChestState.EquipWeapon)
            {
                ServiceLocator.Get<IGameStory>().ShowStory(StoryName.FirstTimeEquipWeapon);
                // The ability tab is shown here, but it is hidden again when the weapon story
                // ends, so that only weapons are offered.
                ServiceLocator.Get<InventoryMediator>().view.inventory.abilityTab.gameObject.SetActive(true);
                ServiceLocator.Get<IGameStory>().OnEndMission += OnEndFirstTimeEquipWeaponMisson;
            }
            if (playerdata.Tutorial.FirstTimeOpenChestState == (int)FirstTimeOpenChestState.EquipActiveAbility)
            {
                ServiceLocator.Get<IGameStory>().ShowStory(StoryName.FirstTimeEquipActiveAbility);
                ServiceLocator.Get<IGameStory>().OnEndMission += OnEndFirstTimeEquipActiveAbilityMission;
            }
            if (playerdata.Tutorial.FirstTimeOpenChestState == (int)FirstTimeOpenChestState.EquipPassiveAbility)
            {
                ServiceLocator.Get<IGameStory>().ShowStory(StoryName.FirstTimeEquipPassiveAbility);
                ServiceLocator.Get<IGameStory>().OnEndMission += OnEndFirstTimeEquipPassiveAbilityMission;
            }
        }

        void OnEndFirstTimeEquipWeaponMisson(int hashCode)
        {
            ServiceLocator.Get<IGameStory>().OnEndMission -= OnEndFirstTimeEquipWeaponMisson;
            // Spawn-or-reactivate keeps exactly one instance of each blink across repeated passes.
            if (InventoryWeaponButtonBlink == null)
            {
                InventoryWeaponButtonBlink = ObjectPool.Spawn(TutorialResourceConfig.FXInvetoryWeaponButtonBlink);
            }
            else
            {
                InventoryWeaponButtonBlink.SetActive(true);
            }
            if (UseItemButtonBlink == null)
            {
                UseItemButtonBlink = ObjectPool.Spawn(TutorialResourceConfig.FXUseItemButtonBlink);
            }
            else
            {
                UseItemButtonBlink.SetActive(true);
            }
            // Forces the weapon tab before the lookup. The highlight depends on an item
            // named "AlarmClock" being in the weapon list.
            ServiceLocator.Get<InventoryMediator>().view.inventory.toggleButtonGroup.SelectedIndex = (int)InventoryDefine.Weapon;
            ServiceLocator.Get<InventoryMediator>().view.inventory.abilityTab.gameObject.SetActive(false);
            // DataItemView is used without a null check. The reparenting below needs this item to
            // be in the weapon list.
            InventoryItemView DataItemView = ServiceLocator.Get<InventoryMediator>().listWeaponItemView.Find((e) => e.data.Name == "AlarmClock");
            InventoryWeaponButtonBlink.transform.parent = DataItemView.transform;
            InventoryWeaponButtonBlink.transform.localPosition = Vector3.zero;
            UseItemButtonBlink.transform.parent = DataItemView.btnUse.transform;
            UseItemButtonBlink.transform.localPosition = Vector3.zero;
            // The weapon step completes on the next OnEquipWeapon event, whichever weapon was
            // equipped.
            ServiceLocator.Get<SignalManager>().dispatcher.AddListener(GameEvent.OnEquipWeapon, OnEquipWeaponFinish);
        }

        void OnEquipWeaponFinish(strange.extensions.dispatcher.eventdispatcher.api.IEvent PayLoad)
        {
            ServiceLocator.Get<SignalManager>().dispatcher.RemoveListener(GameEvent.OnEquipWeapon, OnEquipWeaponFinish);
            // Saving EquipActiveAbility before the next dialog means a restart resumes at the
            // active-ability step.
            playerdata.Tutorial.FirstTimeOpenChestState = (int)FirstTimeOpenChestState.EquipActiveAbility;
            InventoryWeaponButtonBlink.SetActive(false);
            UseItemButtonBlink.SetActive(false);
            ServiceLocator.Get<InventoryMediator>().view.inventory.abilityTab.gameObject.SetActive(true);
            RoomViewModelCollection roomViewController = ServiceLocator.Get<RoomViewModelCollection>();

            // ItemSlotBlink.Count comes from the loop in OnRoomManagermentButtonClick, so each
            // blink moves from its room's weapon button to the same room's ability button.
            for (int i = 0; i < ItemSlotBlink.Count; i++)
            {
                ItemSlotBlink[i].transform.parent = roomViewController[i].view.levelUpUI.btnAbility.gameObject.transform;
                ItemSlotBlink[i].transform.localPosition = Vector3.zero;
            }

            ServiceLocator.Get<IGameStory>().ShowStory(StoryName.FirstTimeEquipActiveAbility);
            ServiceLocator.Get<IGameStory>().OnEndMission += OnEndFirstTimeEquipActiveAbilityMission;

        }
        void OnEndFirstTimeEquipActiveAbilityMission (int hashCode)
        {
            // Saving the state again keeps it correct whether this story was reached from
            // OnOpenInventory or from OnEquipWeaponFinish.
            playerdata.Tutorial.FirstTimeOpenChestState = (int)FirstTimeOpenChestState.EquipActiveAbility;
            ServiceLocator.Get<IGameStory>().OnEndMission -= OnEndFirstTimeEquipActiveAbilityMission;
            // Selects the ability tab, where "Gust" is expected to be found.
            ServiceLocator.Get<InventoryMediator>().view.inventory.toggleButtonGroup.SelectedIndex = (int)InventoryDefine.Ability;

            if (InventoryWeaponButtonBlink == null)
            {
                InventoryWeaponButtonBlink = ObjectPool.Spawn(TutorialResourceConfig.FXInvetoryWeaponButtonBlink);
            }
            else
            {
                InventoryWeaponButtonBlink.SetActive(true);
            }
            if (UseItemButtonBlink == null)
            {
                UseItemButtonBlink = ObjectPool.Spawn(TutorialResourceConfig.FXUseItemButtonBlink);
            }
            else
            {
                UseItemButtonBlink.SetActive(true);
            }
            InventoryItemView DataItemView = ServiceLocator.Get<InventoryMediator>().listAbilityItemView.Find((e) => e.data.Name == "Gust");
            InventoryWeaponButtonBlink.transform.parent = DataItemView.transform;
            InventoryWeaponButtonBlink.transform.localPosition = Vector3.zero;
            UseItemButtonBlink.transform.parent = DataItemView.btnUse.transform;
            UseItemButtonBlink.transform.localPosition = Vector3.zero;
            // This listener stays registered until an active ability is equipped, so wrong picks
            // are handled by OnEquipActiveAbility.
            ServiceLocator.Get<SignalManager>().dispatcher.AddListener(GameEvent.OnEquipAbility, OnEquipActiveAbility);
        }
        /// <summary>
        /// payLoad.data holds the equipped item's name, which is used to look up the item. If a
        /// passive ability was picked, a corrective story plays and the listener stays in place, so
        /// the player can try again.
        /// </summary>
        void OnEquipActiveAbility(strange.extensions.dispatcher.eventdispatcher.api.IEvent payLoad)
        {
            UnityEngine.Debug.Log( (string)payLoad.data);
            if (!ServiceLocator.Get<WeaponAndAbilityCollection>().FindByName((string)payLoad.data).isActiveAbility) 
            {
                ServiceLocator.Get<IGameStory>().ShowStory(StoryName.EquipPassiveInstanceActiveAbility);
                ServiceLocator.Get<IGameStory>().OnEndMission += OnEndEquipPassiveInstanceActiveAbility;
                return;
            }

            ServiceLocator.Get<SignalManager>().dispatcher.RemoveListener(GameEvent.OnEquipAbility, OnEquipActiveAbility);
            InventoryWeaponButtonBlink.SetActive(false);
            UseItemButtonBlink.SetActive(false);

            // If no passive ability has a nonzero roomIdEquip, the tutorial moves on to the
            // passive step. Otherwise that step is already satisfied, and the same payload goes
            // straight to OnEquipPassiveAbility, whose check then passes.
            if (!ServiceLocator.Get<WeaponAndAbilityCollection>().passiveAbilityCollection.data.Any(e => e.roomIdEquip != 0))
            {
                playerdata.Tutorial.FirstTimeOpenChestState = (int)FirstTimeOpenChestState.EquipPassiveAbility;
                ServiceLocator.Get<IGameStory>().ShowStory(StoryName.FirstTimeEquipPassiveAbility);
                ServiceLocator.Get<IGameStory>().OnEndMission += OnEndFirstTimeEquipPassiveAbilityMission;
            }
            else
            {
                OnEquipPassiveAbility(payLoad);
            }
        }

        void OnEndEquipPassiveInstanceActiveAbility(int hashCode)
        {
            // Nudges the view to scroll by dispatching a swipe of 10.
            ServiceLocator.Get<IGameStory>().OnEndMission -= OnEndEquipPassiveInstanceActiveAbility;
            ServiceLocator.Get<SignalManager>().dispatcher.Dispatch(GameEvent.OnSwipe, 10f);
        }

        /// <summary>
        /// Mirrors the active-ability setup, but the blinks point at "MineralWater" in the ability
        /// list.
        /// </summary>
        void OnEndFirstTimeEquipPassiveAbilityMission(int hashCode)
        {
            ServiceLocator.Get<SignalManager>().dispatcher.Dispatch(GameEvent.OnSwipe, 10f);
            ServiceLocator.Get<IGameStory>().OnEndMission -= OnEndFirstTimeEquipPassiveAbilityMission;
            if (InventoryWeaponButtonBlink != null)
            {
                InventoryWeaponButtonBlink.SetActive(true);
            }
            else
            {
                InventoryWeaponButtonBlink = ObjectPool.Spawn(TutorialResourceConfig.FXInvetoryWeaponButtonBlink);
            }
            if (UseItemButtonBlink == null)
            {
                UseItemButtonBlink = ObjectPool.Spawn(TutorialResourceConfig.FXUseItemButtonBlink);
            }
            else
            {
                UseItemButtonBlink.SetActive(true);
            }
            InventoryItemView DataItemView = ServiceLocator.Get<InventoryMediator>().listAbilityItemView.Find((e) => e.data.Name == "MineralWater");
            InventoryWeaponButtonBlink.transform.parent = DataItemView.transform;
            InventoryWeaponButtonBlink.transform.localPosition = Vector3.zero;
            UseItemButtonBlink.transform.parent = DataItemView.btnUse.transform;
            UseItemButtonBlink.transform.localPosition = Vector3.zero;
            // This shares the OnEquipAbility event with the active step. OnEquipActiveAbility
            // already removed its own listener before this point, so only this handler responds.
            ServiceLocator.Get<SignalManager>().dispatcher.AddListener(GameEvent.OnEquipAbility, OnEquipPassiveAbility);

        }

        /// <summary>
        /// Ignores equip events until some passive ability has a nonzero roomIdEquip, so equipping
        /// another active ability keeps the step waiting.
        /// </summary>
        void OnEquipPassiveAbility(strange.extensions.dispatcher.eventdispatcher.api.IEvent payLoad)
        {
            if (!ServiceLocator.Get<WeaponAndAbilityCollection>().passiveAbilityCollection.data.Any(e => e.roomIdEquip != 0))
            {
                return;
            }
            // FirstBattle is saved before cleanup, so a restart skips straight to WaitToBattle.
            playerdata.Tutorial.FirstTimeOpenChestState = (int)FirstTimeOpenChestState.FirstBattle;
            ServiceLocator.Get<SignalManager>().dispatcher.RemoveListener(GameEvent.OnEquipAbility, OnEquipPassiveAbility);
            RoomManagermentButtonBlink.SetActive(false);
            // Removing this listener stops OnChangeGameState from showing the room button blink
            // again after the tutorial ends.
            ServiceLocator.Get<SignalManager>().dispatcher.RemoveListener(GameEvent.ChangeGameState, OnChangeGameState);
            for (int i = 0; i < ItemSlotBlink.Count; i++)
            {
                ItemSlotBlink[i].SetActive(false);
            }
            InventoryWeaponButtonBlink.SetActive(false);
            UseItemButtonBlink.SetActive(false);
            ServiceLocator.Get<IGameStory>().ShowStory(StoryName.EquipMoreWeapon);
            ServiceLocator.Get<IGameStory>().OnEndMission += OnEndEquipMoreWeaponMission;
            // StartCoroutine runs up to the first yield at once, so if the game is already in
            // BattleLobby the tutorial finishes inside this call.
            ServiceLocator.Get<RoutineRunner>().StartCoroutine(WaitToBattle());
        }

        /// <summary>
        /// Points the player to the inventory back button. Leaving to the lobby lets WaitToBattle
        /// finish, and WaitToBattle hides this blink.
        /// </summary>
        void OnEndEquipMoreWeaponMission(int hashCode)
        {
            ServiceLocator.Get<IGameStory>().OnEndMission -= OnEndEquipMoreWeaponMission;
            ServiceLocator.Get<InventoryMediator>().view.inventory.toggleButtonGroup.SelectedIndex = (int)InventoryDefine.Weapon;

            if (BackButtonBlink != null)
            {
                BackButtonBlink.SetActive(true);
            }
            else
            {
                BackButtonBlink = ObjectPool.Spawn(TutorialResourceConfig.FXInventoryBackButtonBlink);
            }
            var DataItemView = ServiceLocator.Get<InventoryMediator>().view.btnBack;
            BackButtonBlink.transform.parent = DataItemView.transform;
            BackButtonBlink.transform.localPosition = Vector3.zero;
        }

        IEnumerator WaitToBattle()
        {
            while(ServiceLocator.Get<GameGlobalState>().currentState!= GameState.BattleLobby)
            {
                yield return null;
            }
            // The null check covers the resume path from FirstBattle, where the back button blink
            // was never spawned.
            if(BackButtonBlink!=null)
            {
                BackButtonBlink.SetActive(false);
            }
            Finished();
            ServiceLocator.Get<SignalManager>().dispatcher.Dispatch(GameEvent.FirstTimeBattle);
        }
        void GetFirstTimeOpenChestShopDelay()
        {
            // The chest-shop story is the first step for the OpenChestShop state.
            ServiceLocator.Get<IGameStory>().ShowStory(StoryName.FirstTimeOpenChestShop);
            ServiceLocator.Get<IGameStory>().OnEndMission += OnEndFirstTimeOpenChestShopMission;
        }

        void OnEndFirstTimeOpenChestShopMission(int hashCode)
        {
            {
                ServiceLocator.Get<IGameStory>().OnEndMission -= OnEndFirstTimeOpenChestShopMission;
                // A new FirstTimeOpenChestShopStep is created and started directly. The listener
                // added next leads from its finish event into FirstTimeOpenRoomInventory.
                new FirstTimeOpenChestShopStep().Start();
                ServiceLocator.Get<SignalManager>().dispatcher.AddListener(GameEvent.OnFirstTimeOpenChestShopFinish, FirstTimeOpenRoomInventory);
            }
        }
        /// <summary>
        /// Waits for the lobby and then places the room-management blink directly, skipping the
        /// story. It passes 0 as hashCode, which the handler ignores.
        /// </summary>
        IEnumerator WaitAfterOpenChestAfterBattle()
        {
            while (ServiceLocator.Get<GameGlobalState>().currentState != GameState.BattleLobby)
            {
                yield return null;
            }
            OnEndRoomManagermentButtonMission(0);
        }
        /// <summary>
        /// Finds the LevelUp button and places a circle blink offset by (0.1, -0.1) from the
        /// button's origin. It then registers the state-change listener and the room-click
        /// listener.
        /// </summary>
        private void OnEndRoomManagermentButtonMission(int hashCode)
        {
            ServiceLocator.Get<IGameStory>().OnEndMission -= OnEndRoomManagermentButtonMission;
            RoomManagermentButton = ServiceLocator.Get<ButtonController>().GetButtonByStateName(ButtonState.LevelUp);

            RoomManagermentButtonBlink = ObjectPool.Spawn(TutorialResourceConfig.FXCircleButtonBlink);
            RoomManagermentButtonBlink.transform.SetParent(RoomManagermentButton.buttonObj.transform);
            RoomManagermentButtonBlink.transform.localPosition = new Vector3(0.1F, -0.1F, 0);
            ServiceLocator.Get<SignalManager>().dispatcher.AddListener(GameEvent.ChangeGameState, OnChangeGameState);
            ServiceLocator.Get<SignalManager>().dispatcher.AddListener(GameEvent.RoomUILevelUpState, OnRoomManagermentButtonClick);
        }
        void OnChangeGameState()
        {
            // The HasListener check prevents a second registration, since
            // OnRoomManagermentButtonClick also adds OnOpenInventory.
            if(ServiceLocator.Get<GameGlobalState>().currentState == GameState.LevelUp && !ServiceLocator.Get<SignalManager>().dispatcher.HasListener(GameEvent.OnOpenInventory, OnOpenInventory))
            {
                ServiceLocator.Get<SignalManager>().dispatcher.AddListener(GameEvent.OnOpenInventory, OnOpenInventory);
            }
            // The blink is visible only while the game is in BattleLobby and is hidden in every
            // other state.
            if (ServiceLocator.Get<GameGlobalState>().currentState == GameState.BattleLobby)
            {            
                RoomManagermentButtonBlink.SetActive(true);
            }
            else
            {
                RoomManagermentButtonBlink.SetActive(false);
            }
        }
    }
}
