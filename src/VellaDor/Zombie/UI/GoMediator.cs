/*
 * Mediates the moving-on button: it listens for dispatcher events that unlock, start or discard
 * moving on, and shows or hides the GoView to match. The enabled flag lives in the shared
 * ButtonEnableData service, and each handler copies it into view.IsEnable. Clicks are handled only
 * after LoadDataSuccess attaches OnClick, and only in the Normal game state, where they close the
 * other buttons and open the moving-on preparation popup.
 */
using UnityEngine;
using strange.extensions.signal.impl;
using strange.extensions.mediation.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using VellaDor.Zombie.Common;
using VellaDor.Utils;
using VellaDor.Zombie.Model;
using static VellaDor.Zombie.Common.Debugger;

namespace VellaDor.Zombie.UI {
    public class GoMediator : EventMediator {
        [Inject]
        public GoView view { get; set; }

        [Inject]
        public IPopupController popupController { get; set; }

        [Inject]
        public RoomViewModelCollection roomViewModelList { get; set; }

        [Inject]
        public IGlobalGameState globalGameState { get; set; }

        [Inject]
        public IGlobalGameConfig globalGameConfig { get; set; }

        [Inject]
        public IPlayerData playerData { get; set; }

        public override void OnRegister () {
            dispatcher.AddListener (GameEvent.MovingOnUnlocked, OnMovingOnUnlocked);
            dispatcher.AddListener (GameEvent.MovingOnStart, OnMovingOnStart);
            dispatcher.AddListener (GameEvent.MovingOnDiscard, OnMovingOnDiscard);
            ServiceLocator.Set<GoMediator> (this);
            view.clickSignal = new ButtonClickSignal();
            this.transform.localPosition = new Vector2 (-63f, 3.5f);
            // Enables the button when any unlocked room's ID is at least RoomIDToUnlockMovingOn:
            // with that value set to 5 and rooms 1-6 unlocked, room 5 matches and the button turns
            // on.
            dispatcher.AddListener (GameEvent.LoadDataSuccess, () => {
                view.btnGO.OnClick += OnClick;
                var unlockedRooms = roomViewModelList.FindAll (e => e.model.IsUnlocked);
                var movingOnRoom = unlockedRooms.Find (e => e.model.Info.ID >= globalGameConfig.RoomIDToUnlockMovingOn);
                if (movingOnRoom != null) {
                    ServiceLocator.Get<ButtonEnableData> ().movingOnButton = true;
                    view.IsEnable = ServiceLocator.Get<ButtonEnableData> ().movingOnButton;
                } else {
                    ServiceLocator.Get<ButtonEnableData> ().movingOnButton = false;
                    view.IsEnable = ServiceLocator.Get<ButtonEnableData> ().movingOnButton;
                }
            });
            dispatcher.AddListener (GameEvent.ChangeGameState, OnChangeGameState);
        }

        void Start () {
            // Registers the view with ButtonController under MovingOn, then shows or hides it from
            // the stored flag.
            ServiceLocator.Get<ButtonController> ().AddState (ButtonState.MovingOn, view);
            view.IsEnable = ServiceLocator.Get<ButtonEnableData> ().movingOnButton;
            view.Appear (view.IsEnable);
        }

        private void OnChangeGameState (IEvent payLoad) {
            // The payload data is read as a byte and converted to GameState; only Normal does
            // anything, showing the button again if it is enabled.
            switch ((GameState)((byte)payLoad.data)) {
                case GameState.Normal:
                    view.Appear (view.IsEnable);
                    break;
                case GameState.LevelUp:
                    break;
                case GameState.MovingOn:
                    break;
                default:
                    break;
            }
        }

        private void OnMovingOnDiscard () {
            // Appear still checks IsEnable, so a disabled button stays hidden.
            view.Appear (true);
        }

        private void OnMovingOnUnlocked () {
            ServiceLocator.Get<ButtonEnableData> ().movingOnButton = true;
            view.IsEnable = ServiceLocator.Get<ButtonEnableData> ().movingOnButton;
            view.Appear (true);
        }

        private void OnMovingOnStart () {
            // Starting moving on clears the shared flag and hides the button.
            ServiceLocator.Get<ButtonEnableData> ().movingOnButton = false;
            view.IsEnable = ServiceLocator.Get<ButtonEnableData> ().movingOnButton;
            view.Appear (false);
        }

        private void OnClick () {
            // Clicks are ignored while the button is disabled or the state is LevelUp or MovingOn;
            // other states get past the switch, but only Normal reaches the popup.
            if (!view.IsEnable) {
                return;
            }
            switch (globalGameState.currentState) {
                case GameState.Normal:
                    break;
                case GameState.LevelUp:
                    return;
                case GameState.MovingOn:
                    return;
                default:
                    break;
            }
            if (globalGameState.currentState == GameState.Normal) {
                ServiceLocator.Get<ButtonController> ().CloseAllButtonExcept (view);
                view.clickSignal.Dispatch ();
                popupController.Open (GamePopup.MovingOnPreperation);
            }
        }
    }
}
