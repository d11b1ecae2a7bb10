using System;
using System.Collections;
using UnityEngine;
using VellaDor.Utils;
using VellaDor.Zombie.Common;
using VellaDor.Zombie.Model;
using strange.extensions.mediation.impl;

namespace VellaDor.Zombie.UI
{
    /// <summary>
    /// The bottom-bar coffee time button: opens the start popup, counts the coffee still being
    /// made, and keeps the game in coffee time while the boost runs.
    /// </summary>
    public class CoffeeTimeMediator : EventMediator
    {
        [Inject]
        public CoffeeTimeView view { get; set; }

        [Inject]
        public IPopupController popupController { get; set; }

        [Inject]
        public IPlayerData playerData { get; set; }

        [Inject]
        public IGlobalGameState gameState { get; set; }

        [Inject]
        public IRoutineRunner routineRunner { get; set; }

        [Inject]
        public CoffeeTimeActiveSignal coffeeTimeSignal { get; set; }

        public override void OnRegister()
        {
            view.clickSignal = new ButtonClickSignal();
            view.btnViewAd.OnClick += OnClickCoffeeTime;
            dispatcher.AddListener(GameEvent.LoadDataSuccess, OnLoadDataSuccess);
            dispatcher.AddListener(GameEvent.CoffeeTimeActivated, OnCoffeeTimeActivated);
            dispatcher.AddListener(GameEvent.CoffeeTimeFinished, OnCoffeeTimeFinished);
        }

        void Start()
        {
            ServiceLocator.Get<ButtonController>().AddState(ButtonState.WorkFaster, view);
            view.IsEnable = ServiceLocator.Get<ButtonEnableData>().coffeeTimeButton;
            view.Appear(true);
        }

        void OnLoadDataSuccess()
        {
            // A boost saved while it ran goes on for the time it had left.
            if (playerData.Bonus.IsCoffeeTimeActivated)
            {
                coffeeTimeSignal.Dispatch();
            }
            routineRunner.StartCoroutine(MakingCoffeeCountDown());
        }

        void OnClickCoffeeTime()
        {
            // Like the other bottom buttons, it opens its popup only when enabled and in normal play.
            if (!view.IsEnable || gameState.currentState != GameState.Normal)
            {
                return;
            }
            ServiceLocator.Get<ButtonController>().CloseAllButtonExcept(view, false);
            view.clickSignal.Dispatch();
            popupController.Open(GamePopup.CoffeeTimeStart);
        }

        /// <summary>
        /// Counts down, once a real second, the coffee still being made, then tells the start popup
        /// that coffee time is ready.
        /// </summary>
        IEnumerator MakingCoffeeCountDown()
        {
            view.SetCoffeeTimeAvailable(playerData.Detail.makingCoffeeTimeCountDown < 1);
            while (playerData.Detail.makingCoffeeTimeCountDown >= 1)
            {
                view.lbCountDown.text = ZombieMath.ShortTime(TimeSpan.FromSeconds(playerData.Detail.makingCoffeeTimeCountDown));
                yield return new WaitForRealSeconds(1);
                playerData.Detail.makingCoffeeTimeCountDown--;
            }
            view.lbCountDown.text = string.Empty;
            view.SetCoffeeTimeAvailable(true);
            dispatcher.Dispatch(GameEvent.CoffeTimeReady);
        }

        /// <summary>
        /// However the boost was started, the game is in coffee time while it runs: the bottom
        /// buttons are away and no floor can be built.
        /// </summary>
        void OnCoffeeTimeActivated()
        {
            gameState.currentState = GameState.CoffeTime;
            dispatcher.Dispatch(GameEvent.ChangeGameState, gameState.currentState);
            ServiceLocator.Get<ButtonController>().OpenAllButton(false);
            dispatcher.Dispatch(GameEvent.DisableUnlockRoom);
        }

        void OnCoffeeTimeFinished()
        {
            ServiceLocator.Get<UICoffeeTimeEffect>().CoffeeTimeFinished();
            gameState.currentState = GameState.Normal;
            dispatcher.Dispatch(GameEvent.ChangeGameState, gameState.currentState);
            dispatcher.Dispatch(GameEvent.EnableUnlockRoom);
            popupController.Open(GamePopup.CoffeeTimeFinish);
        }
    }
}
