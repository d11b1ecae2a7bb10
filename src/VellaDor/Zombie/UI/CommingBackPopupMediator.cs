/*
 * Shows a welcome-back popup once data has loaded. The popup displays the summed current revenue
 * of the unlocked rooms and can offer a daily-double video ad. After LoadDataSuccess, Wait pauses
 * two seconds and then polls every frame until no popup is open and the game is in the Normal
 * state. It then opens the popup if the total exceeds 10000, and otherwise just re-dispatches the
 * normal-state events. Open chooses between the ad offer and a plain collect button and stores the
 * choice in isDailyDouble, which the click handler reads.
 */
using System;
using System.Collections;
using UnityEngine;

using VellaDor.Big;
using VellaDor.Utils;
using VellaDor.Zombie.Common;
using strange.extensions.dispatcher;
using strange.extensions.mediation.impl;
using Debugger = VellaDor.Zombie.Common.Debugger;

namespace VellaDor.Zombie.UI
{
    public class CommingBackPopupMediator : EventMediator, IPopupView
    {
        [Inject]
        public CommingBackPopupView view { get; set; }

        [Inject]
        public RoomViewModelCollection roomViewModelCollection { get; set; }

        /// <summary>
        /// Set in Wait just before popupController.Open(this), and handed to the view when Open
        /// runs.
        /// </summary>
        private string totalGasString { get; set; }

        [Inject]
        public IPopupController popupController { get; set; }

        [Inject]
        public IPlayerData playerData { get; set; }

        [Inject]
        public IRoutineRunner routineRunner { get; set; }

        [Inject]
        public IGlobalGameState gameState { get; set; }

        public override void OnRegister()
        {
            popupController.PopupDict.Add(GamePopup.CommingBack, this);

            dispatcher.AddListener(GameEvent.LoadDataSuccess, () =>
            {
                // The coroutine runs on the injected routine runner rather than on this component.
                routineRunner.StartCoroutine(Wait());
            });

            view.btnCollectNow.OnClick += View_btnCollectNow_OnClick;

        }

        void View_btnCollectNow_OnClick()
        {
            // The game is returned to the Normal state before either the ad or the close happens.
            dispatcher.Dispatch(GameEvent.RoomUINormalState);
            gameState.currentState = GameState.Normal;
            dispatcher.Dispatch(GameEvent.ChangeGameState, gameState.currentState);
            if(isDailyDouble)
            {
                // Ad availability is checked again at click time. If no ad is loaded, NoInternet
                // opens without this popup being closed first.
                if (ServiceLocator.Get<Service.AdMediation>().IsVideoAdsAvaliable(Service.Zone.DailyDouble))
                {
                    ServiceLocator.Get<Service.AdMediation>().ShowVideoAds(Service.Zone.DailyDouble);
                    popupController.CloseCurrentPopup(true);
                }
                else
                {
                    popupController.Open(GamePopup.NoInternet);
                }
            }
            else
            {
                popupController.CloseCurrentPopup(true);
            }
        }

        private IEnumerator Wait()
        {
            yield return new WaitForSeconds(2);
            // Waits while any popup is open or the game state is not Normal, checking once per
            // frame.
            while(ServiceLocator.Get<PopupController>().currentPopup != null
                || (gameState.currentState) != GameState.Normal)
            {
                yield return null;
            }

            var totalGas = new BigDouble(0);
            // Only unlocked rooms count. For example, unlocked revenues of 6000 and 5000 give
            // 11000, which opens the popup; a total of 9000 skips it.
            for(int i = 0; i < roomViewModelCollection.Count; i++)
            {
                if (roomViewModelCollection[i].model.IsUnlocked)
                {
                    totalGas += roomViewModelCollection[i].model.CurrentRoomRevenue;
                }
            }
            if (totalGas > 10000)
            {
                totalGasString = BigString.ToString(totalGas, 2);
                popupController.Open(this);
            }
            else
            {
                dispatcher.Dispatch(GameEvent.RoomUINormalState);
                gameState.currentState = GameState.Normal;
                dispatcher.Dispatch(GameEvent.ChangeGameState, gameState.currentState);
            }
        }

        /// <summary>
        /// Set on every branch of Open and read by the collect-button handler.
        /// </summary>
        bool isDailyDouble;
        public void Open()
        {
            gameObject.SetActive(true);
            view.Init(totalGasString);
            if (ServiceLocator.Get<Service.AdMediation>().IsVideoAdsAvaliable(Service.Zone.DailyDouble))
            {
                // Compares whole day counts from tick values, so the double is offered once per
                // calendar day count rather than per 24 hours since it was last used.
                if(TimeSpan.FromTicks(playerData.OtherInfo.LastTimeUseDailyDouble).Days != TimeSpan.FromTicks(AlleyDateTime.NowTicks()).Days)
                {
                    isDailyDouble = true;
                    view.spDoneIcon.SetSprite(Model.IconName.Video);
                    view.lbCollectNow.text = I2.Loc.ScriptLocalization.Get("TID_BT_DAILYDOUBLE_1");
                }
                else
                {
                    // When the daily double was already used on the same day, the popup shows the
                    // plain collect label with a green tick.
                    isDailyDouble = false;
                    view.spDoneIcon.SetSprite(Model.IconName.GreenTick);
                    view.lbCollectNow.text = I2.Loc.ScriptLocalization.Get("TID_BT_DAILYDOUBLE_2");
                }
            }
            else
            {
                // With no ad loaded, the plain collect variant is shown, just as it is after a
                // same-day use.
                isDailyDouble = false;
                view.spDoneIcon.SetSprite(Model.IconName.GreenTick);
                view.lbCollectNow.text = I2.Loc.ScriptLocalization.Get("TID_BT_DAILYDOUBLE_2");
            }
            PopupController.OpenWithAnimate(transform);
        }

        public void Close()
        {
            PopupController.CloseWithAnimate(transform);
        }

        public GamePopup Name => GamePopup.CommingBack;
    }
}
