/*
 * Opens the ready popup when survivor gathering finishes, showing how many survivors the move can
 * collect, and starts the move from its Go Now button. The popup is registered with the controller
 * and hidden at registration. Close always puts the game back in the Normal state before animating
 * out.
 */
using System;
using VellaDor.Zombie.Common;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace VellaDor.Zombie.UI
{
    public class MovingOnReadyPopupMediator : EventMediator, IPopupView
    {
        [Inject]
        public MovingOnReadyPopupView view { get; set; }

        [Inject]
        public IPopupController popupController { get; set; }

        [Inject]
        public IGlobalGameState gameGlobalState { get; set; }

        [Inject]
        public IRoutineRunner routineRunner { get; set; }

        [Inject]
        public IPlayerData playerModel { get; set; }

        [Inject]
        public MovingOnStartSignal movingOnStartSignal { get; set; }

        TimeSpan _countDownTime;

        public override void OnRegister()
        {
            base.OnRegister();

            popupController.PopupDict.Add(GamePopup.MovingOnReady, this);
            dispatcher.AddListener(GameEvent.GatherSurvivorFinished, OnGatherSurvivorsFinished);
            view.btnGoNow.OnClick += OnGoNowButtonClick;
            gameObject.SetActive(false);
        }

        private void OnGoNowButtonClick()
        {
            // Closes with false, then starts the move in the MovingOnStart state, as the other
            // starts do; Close() sets the Normal state first.
            popupController.CloseCurrentPopup(false);
            gameGlobalState.currentState = GameState.MovingOnStart;
            dispatcher.Dispatch(GameEvent.ChangeGameState, gameGlobalState.currentState);
            dispatcher.Dispatch(GameEvent.MovingOnStart);
            movingOnStartSignal.Dispatch();
        }

        private void OnGatherSurvivorsFinished()
        {
            // Runs on every GatherSurvivorFinished event while this mediator is registered.
            popupController.Open(this);
        }

        public GamePopup Name
        {
            get
            {
                return GamePopup.MovingOnReady;
            }
        }

        /// <summary>
        /// The Normal state is dispatched before the close animation starts, so listeners see the
        /// change at once.
        /// </summary>
        public void Close()
        {
            gameGlobalState.currentState = GameState.Normal;
            dispatcher.Dispatch(GameEvent.ChangeGameState, gameGlobalState.currentState);
            PopupController.CloseWithAnimate(transform);
        }

        public void Open()
        {
            gameObject.SetActive(true);
            PopupController.OpenWithAnimate(transform);
            // The count is shown without RoundSmall, unlike the preparation popup's count.
            view.lbTotalSurvivorGathered.text = ZombieMath.NumberOfSurvivorCanBeCollected(playerModel).ConvertToWackyString(2);
        }
    }
}
