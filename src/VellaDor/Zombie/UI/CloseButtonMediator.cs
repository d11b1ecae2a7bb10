/*
 * Drives the shared close button, whose view registers with ButtonController as ButtonState.Close.
 * A click closes the current popup and, unless a level-up or add-friend popup is active, reopens
 * the HUD buttons and returns the game to the Normal state through dispatched events. The
 * CloseLuckyOverView event runs the same restore sequence without closing a popup. Both paths play
 * the close sound and dispatch MovingOnDiscard when the previous popup was a moving-on ready or
 * preparation popup. The static isActive records whether the button is meant to be showing.
 */
using VellaDor.Utils;
using VellaDor.Zombie.Common;
using DG.Tweening;
using strange.extensions.dispatcher;
using strange.extensions.mediation.impl;
using Debugger = VellaDor.Zombie.Common.Debugger;

namespace VellaDor.Zombie.UI
{
    public class CloseButtonMediator : EventMediator
    {
        [Inject]
        public IPopupController popupControler { get; set; }

        [Inject]
        public CloseButtonView view { get; set; }

        [Inject]
        public IGlobalGameState gameState { get; set; }

        /// <summary>
        /// Static so other classes can read it without a reference to the mediator; only Open sets
        /// it to true.
        /// </summary>
        public static bool isActive;

        public override void OnRegister()
        {
            view.closeItem.OnClick += OnBtnCloseClick;
            isActive = false;
            dispatcher.AddListener(GameEvent.CloseLuckyOverView, OnCloseLuckyOverView);
            // Each registration gives the view a fresh signal instance.
            view.clickSignal = new ButtonClickSignal();
            ServiceLocator.Get<ButtonController>().AddState(ButtonState.Close, view);
        }

        void OnCloseLuckyOverView()
        {
            isActive = false;
            ServiceLocator.Get<ButtonController>().OpenAllButton(true);
            dispatcher.Dispatch(GameEvent.CloseButtonClick);
            // The state is set before RoomUINormalState and ChangeGameState are dispatched, so
            // listeners see GameState.Normal.
            gameState.currentState = GameState.Normal;
            dispatcher.Dispatch(GameEvent.RoomUINormalState);
            dispatcher.Dispatch(GameEvent.ChangeGameState, gameState.currentState);
            ServiceLocator.Get<ISoundEngine>().PlaySFX(SoundFxName.closeButon, false, 1f);
            if (popupControler.previousPopup.Name == GamePopup.MovingOnReady
            || popupControler.previousPopup.Name == GamePopup.MovingOnPreperation)
            {
                dispatcher.Dispatch(GameEvent.MovingOnDiscard);
            }
        }

        void OnEnable()
        {
        }

        void OnDisable()
        {
        }

        public void OnBtnCloseClick()
        {
            if (popupControler.currentPopup != null)
            {
                // While a lucky spin or a battle bonus gift spin is running, or while the gift's
                // diamonCost is 0, the click is ignored entirely and isActive is left unchanged.
                if (ServiceLocator.Get<LuckySpinStartMediator>().isSpinning || ServiceLocator.Get<BattleBonusGiftPopupMediator>().isSpinning || ServiceLocator.Get<BattleBonusGiftPopupMediator>().diamonCost == 0)
                {
                    return;
                }

                isActive = false;
                //Level Up shouldn't open any popup when button close is clicked
                if (LevelUpMediator.isActive)
                {
                    //Do nothing
                }
                else if(AddFriendMediator.isActive)
                {
                    //Do nothing
                }
                else
                {
                    ServiceLocator.Get<ButtonController>().OpenAllButton(true);
                    dispatcher.Dispatch(GameEvent.CloseButtonClick);
                    gameState.currentState = GameState.Normal;
                    dispatcher.Dispatch(GameEvent.RoomUINormalState);
                    dispatcher.Dispatch(GameEvent.ChangeGameState, gameState.currentState);
                }
                // Runs on every path that passed the spinning check, including the level-up and
                // add-friend cases.
                popupControler.CloseCurrentPopup(true);
                ServiceLocator.Get<ISoundEngine>().PlaySFX(SoundFxName.closeButon, false, 1f);
                if (popupControler.previousPopup.Name == GamePopup.MovingOnReady
                    || popupControler.previousPopup.Name == GamePopup.MovingOnPreperation)
                {
                    dispatcher.Dispatch(GameEvent.MovingOnDiscard);
                }
            }
        }

        void Open()
        {
            // Over the finish popups for moving on, fog away and coffee time, the close button is
            // not shown.
            if (popupControler.currentPopup.Name == GamePopup.MovingOnFinish || popupControler.currentPopup.Name == GamePopup.FogAwayFinish
                || popupControler.currentPopup.Name == GamePopup.CoffeeTimeFinish)
            {
                return;
            }
            isActive = true;
            gameObject.SetActive(true);
        }

        void Close()
        {
            isActive = false;
            // Pops the button to 1.12 times its size over 0.1 seconds, then deactivates it and
            // resets the scale so the next appearance starts at normal size.
            transform.DOScale(UnityEngine.Vector3.one * 1.12f, 0.1f).OnComplete(() => {
                gameObject.SetActive(false);
                transform.localScale = UnityEngine.Vector3.one;
            });

        }
    }
}
