/*
 * Runs the coffee-time start popup, which is registered in the popup dictionary under
 * CoffeeTimeStart and offers three ways to activate coffee time: a free first use, a diamond
 * purchase or a rewarded video ad. Open refreshes the view from player data and starts a countdown
 * coroutine while coffee is not ready. If no ad is loaded, Open also starts an animated "fetching"
 * label, requests an ad through CheckAdsSignal and listens for OnFetchedAd until Close removes
 * that listener. The free and diamond routes close the popup, start the UICoffeeTimeEffect flash
 * and dispatch coffeeTimeSignal.
 */
using System.Collections;
using UnityEngine;

using VellaDor.Utils;
using VellaDor.Zombie.Common;
using DG.Tweening;
using UnityEngine.UI;
using Debugger = VellaDor.Zombie.Common.Debugger;

namespace VellaDor.Zombie.UI
{
    public class CoffeeTimeStartPopupMediator : strange.extensions.mediation.impl.EventMediator, IPopupView
    {
        [Inject]
        public CoffeeTimeStartPopupView view { get; set; }

        [Inject]
        public IPopupController popupController { get; set; }

        [Inject]
        public IPlayerData playerData { get; set; }

        [Inject]
        public Service.IAdMediation adService { get; set; }

        [Inject]
        public IRoutineRunner routineRunner { get; set; }

        [Inject]
        public CheckAdsSignal checkAdSignal { get; set; }

        [Inject]
        public Service.IAdMediation adMediation { get; set; }

        /// <summary>
        /// Rebuilt each second from makingCoffeeTimeCountDown. The countdown coroutine only reads
        /// that value and never lowers it.
        /// </summary>
        public System.TimeSpan _countDownTime;
        public bool isActivating;

        private bool mIsRunCountDown;

        public override void OnRegister()
        {
            ServiceLocator.Set(this);
            mIsRunCountDown = false;
            popupController.PopupDict.Add(GamePopup.CoffeeTimeStart, this);

            view.btnActivate.OnClick += OnClickActivateButton;
            view.btnRefillWithDiamond.OnClick += OnClickRefillWithDiamondButton;
            view.btnFreeCoffeeTime.OnClick += View_btnFreeCoffeeTime_OnClick;
            // The popup starts hidden until popupController opens it.
            gameObject.SetActive(false);
            dispatcher.AddListener(Common.GameEvent.CoffeTimeReady, OnCoffeeTimeReady);

            dispatcher.AddListener(GameEvent.LoadDataSuccess, () =>
            {
                // A countdown above 1 means coffee is not ready. For example, a value of 2 shows
                // the unavailable state, while 1 or 0 shows ready.
                if (playerData.Detail.makingCoffeeTimeCountDown > 1)
                {
                    view.ShowCoffeeTimeReady(false);
                }
                else
                {
                    view.ShowCoffeeTimeReady(true);
                }
            });
        }

        void OnCoffeeTimeReady()
        {
            view.ShowCoffeeTimeReady(true);
        }

        void View_btnFreeCoffeeTime_OnClick()
        {
            popupController.CloseCurrentPopup(true);
            ServiceLocator.Get<UICoffeeTimeEffect>().CoffeeTimeActivated();
            ServiceLocator.Get<SignalManager>().coffeeTimeSignal.Dispatch();
        }

        private void OnClickRefillWithDiamondButton()
        {
            // The 0.1 margin lets a near-equal balance pass. For example, with 49.95 diamonds and
            // a cost of 50, 50.05 >= 50 succeeds.
            if (playerData.Detail.diamond + 0.1 >= ServiceLocator.Get<Model.FFDiamondConfig>().WorkFasterDiamond)
            {
                playerData.ExtraInfoForAnalytic.CoffeeBought++;
                popupController.CloseCurrentPopup(true);
                // Diamonds are deducted by dispatching the cost as a negative change.
                ServiceLocator.Get<SignalManager>().changeDiamondSignal.Dispatch(-ServiceLocator.Get<Model.FFDiamondConfig>().WorkFasterDiamond);
                ServiceLocator.Get<UICoffeeTimeEffect>().CoffeeTimeActivated();
                ServiceLocator.Get<SignalManager>().coffeeTimeSignal.Dispatch();
                ServiceLocator.Get<ISoundEngine>().PlaySFX(SoundFxName.coffeeTimeSoundFx, false, 0.45f);
                dispatcher.Dispatch(Common.GameEvent.CoffeeTimeActivatedByDiamond, ServiceLocator.Get<Model.FFDiamondConfig>().WorkFasterDiamond);
            }
            else
            {
                // When the player has too few diamonds, the HUD buttons are hidden (gated buttons
                // are left as they are) and the shop opens on its diamond tab.
                ServiceLocator.Get<ButtonController>().OpenAllButton(false);
                ServiceLocator.Get<ShopViewToggleGroup>().ActiveDiamondShopView();
                popupController.Open(GamePopup.Shop);
            }
        }

        private void OnClickActivateButton()
        {
            // With no ad loaded the click does nothing; the button is shown faded while fetching.
            if (adService.IsVideoAdsAvaliable(Service.Zone.CoffeeTime))
            {
                popupController.CloseCurrentPopup(true);
                adService.ShowVideoAds(Service.Zone.CoffeeTime);
                dispatcher.Dispatch(Common.GameEvent.DisableUnlockRoom);
            }
        }

        public void Open()
        {
            // The free option appears only while coffee time has never been used.
            if (playerData.OtherInfo.TotalCoffeTimeUsed == 0)
            {
                view.ShowFreeCoffeeTime(true);
            }
            else
            {
                view.ShowFreeCoffeeTime(false);
            }
            // Uses the same 0.1 margin as the purchase check, so the price turns red exactly when
            // a purchase would be refused.
            if (playerData.Detail.diamond + 0.1 < ServiceLocator.Get<Model.FFDiamondConfig>().WorkFasterDiamond)
            {
                view.priceText.color = Color.red;
            }
            else
            {
                view.priceText.color = Color.white;
            }
            PopupController.OpenWithAnimate(transform);
            // The countdown coroutine is started only when the value is above 1, which matches the
            // not-ready test used at load time.
            if (playerData.Detail.makingCoffeeTimeCountDown > 1)
            {
                view.ShowCoffeeTimeReady(false);
                StartCoroutine(CoffeeTimeCountDown());
            }
            else
            {
                view.ShowCoffeeTimeReady(true);
            }

            if (adMediation.IsVideoAdsAvaliable(Service.Zone.CoffeeTime))
            {
                view.lbWatchAd.text = I2.Loc.ScriptLocalization.Get("TID_BT_COFFETIME_1");
            }
            else
            {
                view.lbWatchAd.text = I2.Loc.ScriptLocalization.Get("TID_BUTTON_FETCHING_AD");
                // Started by name so that StopCoroutine("AnimateFetchingTextRoutine") in Close and
                // OnFetchedAd can stop it.
                StartCoroutine("AnimateFetchingTextRoutine");
                view.btnActivate.transform.DoFadeIncludeChildren(0.5f, 0.3f);

                checkAdSignal.Dispatch();
            }

            // The listener is added on every Open and removed in Close, so each Open and Close
            // pair stays balanced.
            dispatcher.AddListener(GameEvent.OnFetchedAd, OnFetchedAd);
        }

        IEnumerator CoffeeTimeCountDown()
        {
            mIsRunCountDown = true;
            _countDownTime = System.TimeSpan.FromSeconds(playerData.Detail.makingCoffeeTimeCountDown);
            view.coffeeCoutnDown.text = ZombieMath.TimeSpanToString(_countDownTime);
            // Loops while the value is at least 1, then blanks the label once it drops below 1.
            while (playerData.Detail.makingCoffeeTimeCountDown >= 1)
            {
                yield return new WaitForRealSeconds(1);
                _countDownTime = System.TimeSpan.FromSeconds(playerData.Detail.makingCoffeeTimeCountDown);
                if (playerData.Detail.makingCoffeeTimeCountDown <= 0)
                {
                    view.coffeeCoutnDown.text = " ";
                }
                else
                {
                    view.coffeeCoutnDown.text = ZombieMath.TimeSpanToString(_countDownTime);
                }
            }
            mIsRunCountDown = false;
            view.coffeeCoutnDown.text = " ";
        }

        IEnumerator AnimateFetchingTextRoutine()
        {
            int length = 3;
            // Cycles once every four seconds. At i = 0, 1 and 2 a dot is appended ("...", then
            // "...."). At i = 3 the text is reset and i becomes -1, so the loop increment brings
            // it back to 0. The routine never ends on its own.
            for (int i = 0; ; i++)
            {
                yield return new WaitForSeconds(1f);
                if (i == length)
                {
                    view.lbWatchAd.text = I2.Loc.ScriptLocalization.Get("TID_BUTTON_FETCHING_AD");
                    i = -1;
                }
                else
                {
                    view.lbWatchAd.text += ".";
                }
            } 
        }

        public void Close()
        {
            // Only the fetching routine is stopped here by name; the listener removal balances the
            // one added in Open.
            PopupController.CloseWithAnimate(transform);
            StopCoroutine("AnimateFetchingTextRoutine");
            dispatcher.RemoveListener(GameEvent.OnFetchedAd, OnFetchedAd);
        }

        public GamePopup Name => GamePopup.CoffeeTimeStart;

        /// <summary>
        /// Stops the dots, restores the watch-ad label and fades the activate button back to full
        /// opacity.
        /// </summary>
        void OnFetchedAd()
        {
            StopCoroutine("AnimateFetchingTextRoutine");
            view.lbWatchAd.text = I2.Loc.ScriptLocalization.Get("TID_BT_COFFETIME_1");
            view.btnActivate.transform.DoFadeIncludeChildren(1, 0.3f);
        }
    }
}
