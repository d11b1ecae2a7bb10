/*
 * Shows the pre-move popup with the survivors that can be collected, the next reward chest, and
 * either a countdown until moving is allowed again or a minimum-gas notice. Open works out the
 * remaining wait from the last move time and starts the CountDown coroutine by name. OnDisabled,
 * the ad button and the next-state button stop that coroutine by the same name. Both buttons can
 * start the move by setting the MovingOnStart state, then firing the ChangeGameState event, the
 * MovingOnStart event and movingOnStartSignal, in that order.
 */
using System;
using System.Collections;
using VellaDor.Utils;
using VellaDor.Zombie.Common;
using VellaDor.Zombie.Service;
using I2.Loc;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace VellaDor.Zombie.UI
{
    public class MovingOnPreparationPopupMediator : EventMediator, IPopupView
    {
        [Inject]
        public MovingOnPreperationPopupView view { get; set; }

        [Inject]
        public IPopupController popupController { get; set; }

        [Inject]
        public IGlobalGameState gameGlobalState { get; set; }

        [Inject]
        public IPlayerData playerModel { get; set; }

        [Inject]
        public AlleyDateTime alleyDateTime { get; set; }

        [Inject]
        public MovingOnStartSignal movingOnStartSignal { get; set; }

        /// <summary>
        /// Remaining wait before the next move; CountDown decrements it and OnApplicationPause
        /// recomputes it from the clock.
        /// </summary>
        private TimeSpan _countDownTime;


        public override void OnRegister()
        {
            popupController.PopupDict.Add(GamePopup.MovingOnPreperation, this);

            view.lbLetGoBtn.text = ScriptLocalization.Get("TID_BT_LETGO");
            view.btnWatchAd.OnClick += OnWatchAdClick;
            view.BtnGoToNextState.OnClick += OnNextStateButtonClick;
        }

        public override void OnDisabled()
        {
            // Stopping by name works because Open starts the coroutine with the string overload; a
            // coroutine started from an IEnumerator would not stop this way.
            StopCoroutine("CountDown");
            base.OnDisabled();
        }

        private void OnApplicationPause(bool pauseStatus)
        {
            if (!pauseStatus)
            {
                // Recomputes the countdown after resume, because WaitForRealSeconds stops while
                // paused.
                _countDownTime = TimeSpan.FromSeconds(ZombieGameConstant.MovingOnSecond).Subtract(TimeSpan.FromTicks(alleyDateTime.Now().Ticks - playerModel.Detail.lastTimeUsedMovingOn));
            }
        }

        private void OnWatchAdClick()
        {
            // With an ad available, the countdown stops and the ad is shown, and nothing here
            // starts the move. Without one, the popup closes and the move starts at once.
            if (ServiceLocator.Get<AdMediation>().IsVideoAdsAvaliable(Zone.MovingOn))
            {
                StopCoroutine("CountDown");
                ServiceLocator.Get<AdMediation>().ShowVideoAds(Zone.MovingOn);
                popupController.CloseCurrentPopup(false);
            }
            else
            {
                popupController.CloseCurrentPopup(false);
                gameGlobalState.currentState = GameState.MovingOnStart;
                dispatcher.Dispatch(GameEvent.ChangeGameState, gameGlobalState.currentState);
                dispatcher.Dispatch(GameEvent.MovingOnStart);
                movingOnStartSignal.Dispatch();
            }
        }

        private void OnNextStateButtonClick()
        {
            // With survivors to collect, the move starts and then the popup closes; otherwise the
            // game returns to the Normal state and OpenAllButton is called.
            if (ZombieMath.NumberOfSurvivorCanBeCollected(playerModel) > 0)
            {
                StopCoroutine("CountDown");
                gameGlobalState.currentState = GameState.MovingOnStart;
                dispatcher.Dispatch(GameEvent.ChangeGameState, gameGlobalState.currentState);
                dispatcher.Dispatch(GameEvent.MovingOnStart);
                movingOnStartSignal.Dispatch();
                popupController.CloseCurrentPopup();
            }
            else
            {
                popupController.CloseCurrentPopup();
                gameGlobalState.currentState = GameState.Normal;
                dispatcher.Dispatch(GameEvent.ChangeGameState, gameGlobalState.currentState);
                ServiceLocator.Get<ButtonController>().OpenAllButton();
            }
        }

        public GamePopup Name
        {
            get
            {
                return GamePopup.MovingOnPreperation;
            }
        }

        public void Close()
        {
            PopupController.CloseWithAnimate(transform);
        }

        /// <summary>
        /// Writes the start value, then on each WaitForRealSeconds(1) subtracts a second and
        /// redraws, stopping once under a second remains. A start of 3.4 s is drawn as 3.4, 2.4,
        /// 1.4 and 0.4, then the loop ends.
        /// </summary>
        private IEnumerator CountDown()
        {
            view.lbGoNowCountDown.text = ZombieMath.TimeSpanToString(_countDownTime);
            while (_countDownTime.TotalSeconds >= 1f)
            {
                yield return new WaitForRealSeconds(1);
                _countDownTime = _countDownTime.Subtract(TimeSpan.FromSeconds(1));
                view.lbGoNowCountDown.text = ZombieMath.TimeSpanToString(_countDownTime);
            }
        }

        public void Open()
        {
            // lastTimeUsedMovingOn is compared in ticks, so the wait is the constant's length
            // minus the time since the last move. With a 600-second constant and 450 s elapsed,
            // 150 s remain; once the elapsed time passes the constant, the result is zero or
            // negative and no countdown starts.
            _countDownTime = TimeSpan.FromSeconds(ZombieGameConstant.MovingOnSecond).Subtract(TimeSpan.FromTicks(alleyDateTime.Now().Ticks - playerModel.Detail.lastTimeUsedMovingOn));
            // Counts of one or more get a '+' prefix; smaller counts are shown bare.
            if (ZombieMath.NumberOfSurvivorCanBeCollected(playerModel) < 1)
            {
                view.SetTotalSurvivorAndRewadChest(ZombieMath.NumberOfSurvivorCanBeCollected(playerModel).RoundSmall().ConvertToWackyString(2), playerModel.Detail.nextMovingRewardChest);
            }
            else
            {
                view.SetTotalSurvivorAndRewadChest('+' + ZombieMath.NumberOfSurvivorCanBeCollected(playerModel).RoundSmall().ConvertToWackyString(2), playerModel.Detail.nextMovingRewardChest);
            }
            PopupController.OpenWithAnimate(transform);
            if (ZombieMath.NumberOfSurvivorCanBeCollected(playerModel) >= 1)
            {
                view.SetMinimumGas(ScriptLocalization.Get("TID_POPUP_MOVING_ON_READY"));
                view.moveContent.SetActive(true);
                view.notMoveContent.SetActive(false);
                view.lbLetGoBtn.text = ScriptLocalization.Get("TID_BT_LETGO");
                view.lbTextDescription.text = ScriptLocalization.Get("TID_MOVINGON_2");
                view.lbTextHeader.text = ScriptLocalization.Get("TID_MOVINGON_1");
                // The wait group replaces the Let Go group only while at least one whole second
                // remains.
                if(_countDownTime.TotalSeconds >= 1)
                {
                    view.ActiveWait(true);
                    StartCoroutine("CountDown");
                }
                else
                {
                    view.ActiveWait(false);
                }
            }
            else
            {
                view.SetMinimumGas(string.Format(ScriptLocalization.Get("TID_POPUP_MOVING_ON_MINIMUM_GAS"), ZombieMath.MinimumGas(playerModel).ConvertToWackyString(2)));
                view.moveContent.SetActive(false);
                view.notMoveContent.SetActive(true);
                view.ActiveWait(false);
                // The button label is set in both branches because this branch swaps the Let Go
                // text from registration for OK.
                view.lbLetGoBtn.text = ScriptLocalization.Get("TID_BTN_OK");
                view.lbTextDescription.text = ScriptLocalization.Get("TID_MOVINGON_9");
                view.lbTextHeader.text = ScriptLocalization.Get("TID_MOVINGON_10");
            }
        }
    }
}
