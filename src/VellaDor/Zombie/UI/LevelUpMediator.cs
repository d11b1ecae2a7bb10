/*
 * Toggles level-up mode from the level-up button. From the Normal state, a click puts the room HUD
 * into level-up mode, hides survivors, sets the game state to LevelUp and dispatches the matching
 * events. In any other state a click reverses this, and so does a CloseFriend event. The static
 * isActive flag records whether the toggle is on.
 */
using VellaDor.Utils;
using VellaDor.Zombie.Common;
using VellaDor.Zombie.Model;
using strange.extensions.mediation.impl;

namespace VellaDor.Zombie.UI {
	public class LevelUpMediator : EventMediator {
		[Inject] public LevelUpView view {get; set;}
		[Inject] public IGlobalGameState state {get; set;}
        /// <summary>
        /// Static, so it is shared by all instances; OnRegister resets it to false.
        /// </summary>
        public static bool isActive; 

		public override void OnRegister()
		{
			isActive = false;
			view.btnLevelUp.OnClick += OnClick;
			ServiceLocator.Set<LevelUpView> (view);
            ServiceLocator.Set<LevelUpMediator>(this);
            dispatcher.AddListener(GameEvent.CloseFriend, onChangeButtonState);
        }

        /// <summary>
        /// Runs on CloseFriend and restores Normal without checking isActive or the current state.
        /// </summary>
        void onChangeButtonState()
        {
            ServiceLocator.Get<RoomHUDMediator>().DisableLevelUpState();
            ServiceLocator.Get<RoomHUDMediator>().ShowAllSurvivor(true);
            isActive = false;
            ServiceLocator.Get<ButtonController>().CloseAllButtonExcept(view, true);
            state.currentState = GameState.Normal;
            dispatcher.Dispatch(GameEvent.RoomUINormalState);
            dispatcher.Dispatch(GameEvent.ChangeGameState, state.currentState);
            view.ChangeButtonState(false);
        }

		void Start(){
			view.clickSignal = new ButtonClickSignal ();
			ServiceLocator.Get<ButtonController> ().AddState (ButtonState.LevelUp, view);
			view.IsEnable = ServiceLocator.Get<ButtonEnableData> ().levelUpButton;
			if (view.IsEnable) {
				view.Appear (true);
			} else {
				view.Appear (false);
			}
		}

		/// <summary>
		/// The click signal is dispatched before the state check, even when the click changes
		/// nothing. Outside Normal, the mode is left only if isActive is set, so a MovingOn state
		/// entered elsewhere is not reset here.
		/// </summary>
		public void OnClick(){
			if (!view.IsEnable) {
				return;
			}
			view.clickSignal.Dispatch ();
			RoomHUDMediator hud = ServiceLocator.Get<RoomHUDMediator> ();
			switch (state.currentState) {
			case GameState.Normal:
				hud.ActiveLevelUpState ();
                hud.ShowAllSurvivor(false);
                isActive = true;
				ServiceLocator.Get<ButtonController> ().CloseAllButtonExcept (view);
				ServiceLocator.Get<ButtonController> ().OpenButton (true,ButtonState.MainMenu);
				state.currentState = GameState.LevelUp;
				dispatcher.Dispatch (GameEvent.RoomUILevelUpState);
                dispatcher.Dispatch (GameEvent.ChangeGameState, state.currentState);
                view.ChangeButtonState (true);
				break;
			case GameState.LevelUp:
			case GameState.MovingOn:
			default:
					if (isActive) {
                    hud.DisableLevelUpState();
                    hud.ShowAllSurvivor(true);
                    isActive = false;
                    ServiceLocator.Get<ButtonController>().CloseAllButtonExcept(view,true);
                    state.currentState = GameState.Normal;
                    dispatcher.Dispatch(GameEvent.RoomUINormalState);
                    dispatcher.Dispatch(GameEvent.ChangeGameState, state.currentState);
                    view.ChangeButtonState(false);
                }
			    break;
			}
		}
    }
}
