/*
 * Runs the lucky wheel overview popup. It registers itself with the service locator and the popup
 * controller, then reacts to button taps, dispatcher events and the offer and cooldown timer
 * events raised by UIButtonLuckyWheelMediator. The player gets a spin from a count already held,
 * by buying one with diamonds, or by watching a video ad while the sale-man offer runs; when
 * GetLuckySpinFinished arrives, the use-spin button replaces the buy button. Open rebuilds the
 * buttons and labels from player data and starts a fetching-text coroutine when no ad is ready,
 * and Close stops that coroutine and removes the fetched-ad listener. The clickShowVideoAds flag
 * blocks repeat ad requests until an ad is skipped or a timer ends.
 */
using System;
using System.Collections;
using UnityEngine;
using DG.Tweening;
using strange.extensions.mediation.impl;
using VellaDor.Zombie.Common;
using I2.Loc;
using VellaDor.Zombie.Model;
using VellaDor.Zombie.Service;
using VellaDor.Utils;
using VellaDor.Big;

namespace VellaDor.Zombie.UI
{
    public class LuckyWheelOverviewMediator : EventMediator, IPopupView
    {
        /// <summary>
        /// Remaining cooldown, rebuilt from luckySpinOfferTimeRemain seconds on each start and
        /// tick; it is only used to format the not-ready label.
        /// </summary>
        public TimeSpan _countDownTime;

        /// <summary>
        /// Fetching-text coroutine on the watch-ad label. Open starts it when no ad is ready, and
        /// OnFetchedAd or Close stops it; the reference is not set back to null after stopping.
        /// </summary>
        IEnumerator buttonTextIE;
        /// <summary>
        /// Fetching-text coroutine on the offer-ready label. OnSaleManStarted starts it only while
        /// it is null, and it is set back to null once an ad becomes available.
        /// </summary>
        IEnumerator popupLbCountdownTextIE;
        [Inject] public IPlayerData playerData { get; set; }
        [Inject] public LuckyWheelOverviewView view { get; set; }
        [Inject] public IPopupController popupController { get; set; }
        [Inject] public CheckAdsSignal checkAdSignal { get; set; }
        [Inject] public IRoutineRunner routineRunner { get; set; }
        [Inject] public IAdMediation adMediation { get; set; }

        /// <summary>
        /// Set when an ad is requested so further taps are ignored; cleared when the ad is skipped
        /// or when either timer finishes.
        /// </summary>
        bool clickShowVideoAds = false;


        /// <summary>
        /// Set before the spin popup opens so Close uses the slide-left exit that lasts 0.8
        /// seconds.
        /// </summary>
        public bool clickedOnUseSpin { get; set; }

        public override void OnRegister()
        {
            ServiceLocator.Set<LuckyWheelOverviewMediator>(this);

            popupController.PopupDict.Add(GamePopup.LuckSpinOverview, this);

            view.btnBuyWithDiamonds.OnClick += View_btnBuyWithDiamonds_OnClick;
            // Dims the get-one icon to 20% alpha; Init raises it back to full when the player has
            // no spins.
            view.btnGetOneLucky.transform.FindChild("IconMove").GetComponent<tk2dSprite>().color = new UnityEngine.Color(1, 1, 1, 0.2f);

            // A granted spin swaps the buy button for the use-spin button, even while the popup is
            // open.
            dispatcher.AddListener(GameEvent.GetLuckySpinFinished, OnGetLuckySpinFinished);

            // A skipped ad lets the get-one button request an ad again.
            dispatcher.AddListener(GameEvent.VideoAdsSkipped, () =>
            {
                clickShowVideoAds = false;
            });

        }
        /// <summary>
        /// Charges the configured diamond price and grants one spin, then goes straight to the spin
        /// popup. For example, with 50 diamonds and a price of 30, luckySpinRemain rises by one and
        /// -30 is dispatched. With fewer diamonds than the price, it opens the shop on the diamond
        /// tab instead.
        /// </summary>
        private void View_btnBuyWithDiamonds_OnClick()
        {
            ServiceLocator.Get<ISoundEngine>().PlaySFX(SoundFxName.Click, false);
            if (playerData.Detail.diamond >= ServiceLocator.Get<FFDiamondConfig>().LuckyWheelDiamond)
            {
                playerData.ExtraInfoForAnalytic.LuckyWheelBought++;
                playerData.Detail.luckySpinRemain++;
                // The balance is not edited here; the negative price is sent as a change through
                // the diamond signal.
                ServiceLocator.Get<SignalManager>().changeDiamondSignal.Dispatch(-ServiceLocator.Get<FFDiamondConfig>().LuckyWheelDiamond);
                clickedOnUseSpin = true;
                popupController.CloseCurrentPopup();
                popupController.Open(GamePopup.LuckySpinStart);
                dispatcher.Dispatch(GameEvent.LuckyWheelDiamond, ServiceLocator.Get<FFDiamondConfig>().LuckyWheelDiamond);
            }
            else
            {
                ServiceLocator.Get<ButtonController>().OpenAllButton(false);
                ServiceLocator.Get<ShopViewToggleGroup>().ActiveDiamondShopView();
                popupController.Open(GamePopup.Shop);
            }
        }

        /// <summary>
        /// Subscribes to six timer events on the lucky wheel button mediator: start, per-second
        /// tick and finish for the sale-man offer and for the cooldown.
        /// </summary>
        void Start()
        {
            ServiceLocator.Get<UIButtonLuckyWheelMediator>().SaleManOfferStarted += OnSaleManStarted;
            ServiceLocator.Get<UIButtonLuckyWheelMediator>().SaleManUpdatePerSecond += OnSaleManUpdatePerSecond;
            ServiceLocator.Get<UIButtonLuckyWheelMediator>().SaleManOfferFinished += OnSaleManFinished;

            ServiceLocator.Get<UIButtonLuckyWheelMediator>().LuckyTimeCountDownStarted += OnLuckyTimeCountDownStarted;
            ServiceLocator.Get<UIButtonLuckyWheelMediator>().LuckyTimeCountDownUpdatePerSecond += OnLuckyTimeCountDownUpdatePerSecond;
            ServiceLocator.Get<UIButtonLuckyWheelMediator>().LuckyTimeCountDownFinished += OnLuckyTimeCountDownFinished;
        }

        /// <summary>
        /// Runs when a spin is granted. It detaches the ad tap so the get-one button stops
        /// responding, shows the new count and brings in the use-spin button at full opacity.
        /// Removing the handler before adding it keeps the use-spin handler from being attached
        /// twice.
        /// </summary>
        void OnGetLuckySpinFinished()
        {
            view.btnGetOneLucky.OnClick -= View_btnGetOneLucky_OnClick;
            view.lbSpineRemain.text = "X" + playerData.Detail.luckySpinRemain;
            view.btnUseSpin.OnClick -= View_btnUseSpin_OnClick;
            view.btnUseSpin.OnClick += View_btnUseSpin_OnClick;
            view.btnUseSpin.gameObject.SetActive(true);
            view.btnBuyWithDiamonds.gameObject.SetActive(false);

            view.btnUseSpin.transform.DoFadeIncludeChildren(1, 0.2f);
        }

        void View_btnUseSpin_OnClick()
        {
            clickedOnUseSpin = true;
            popupController.CloseCurrentPopup();
            popupController.Open(GamePopup.LuckySpinStart);
        }

        /// <summary>
        /// Requests a lucky-spin video ad only while the sale-man offer runs (saleManOfferTime at
        /// least 1), the cooldown is at most 1 second and no ad is already pending. For example, an
        /// offer time of 0 returns at once, and so does a cooldown of 5. When no ad is available
        /// nothing happens and the flag stays clear.
        /// </summary>
        void View_btnGetOneLucky_OnClick()
        {
            if (playerData.Detail.saleManOfferTime < 1 || playerData.Detail.luckySpinOfferTimeRemain > 1 || clickShowVideoAds)
            {
                return;
            }
            if (ServiceLocator.Get<AdMediation>().IsVideoAdsAvaliable(Zone.LuckySpin))
            {
                // Set before showing the ad so a second tap cannot request another one.
                clickShowVideoAds = true;
                ServiceLocator.Get<AdMediation>().ShowVideoAds(Zone.LuckySpin);
            }

        }

        /// <summary>
        /// Rebuilds the popup each time it opens. It picks the use-spin or buy button, colours the
        /// price, replays any running timers and sets up the watch-ad label.
        /// </summary>
        public void Open()
        {
            if (playerData.Detail.luckySpinRemain > 0)
            {
                view.btnUseSpin.OnClick -= View_btnUseSpin_OnClick;
                view.btnUseSpin.OnClick += View_btnUseSpin_OnClick;
                view.btnUseSpin.gameObject.SetActive(true);
                view.btnBuyWithDiamonds.gameObject.SetActive(false);
            }
            else
            {
                view.btnUseSpin.gameObject.SetActive(false);
                view.btnBuyWithDiamonds.gameObject.SetActive(true);
                // For example, 20 diamonds against a price of 30 shows the price in red; 30 or
                // more shows it in white.
                if (playerData.Detail.diamond < ServiceLocator.Get<FFDiamondConfig>().LuckyWheelDiamond)
                {
                    view.priceText.color = Color.red;
                }
                else
                {
                    view.priceText.color = Color.white;
                }
            }

            gameObject.transform.localPosition = Vector3.zero;
            gameObject.SetActive(true);

            // Replays the start handlers, because a timer may have started before the popup
            // opened. If both timers are running, the cooldown handler runs second and its
            // not-ready panel wins.
            if (playerData.Detail.saleManOfferTime > 0)
            {
                OnSaleManStarted();
            }

            if (playerData.Detail.luckySpinOfferTimeRemain > 0)
            {
                OnLuckyTimeCountDownStarted();
            }


            // Init runs after the timer handlers and can reset the get-one icon colour that
            // OnRegister set.
            view.Init(playerData);

            if (playerData.Detail.luckySpinRemain > 0)
            {
                view.btnUseSpin.transform.DoFadeIncludeChildren(1, 0.2f);
            }
            else
            {
                view.btnUseSpin.transform.DoFadeIncludeChildren(.5f, 0.2f);
            }
            PopupController.OpenWithAnimate(transform);

            // With no ad ready, the label animates, the button dims and the check signal asks for
            // an ad; OnFetchedAd restores the text.
            if (adMediation.IsVideoAdsAvaliable(Zone.LuckySpin))
            {
                view.lbWatchAd.text = ScriptLocalization.Get("TID_BT_LUCKYWHEEL_1");               
            } else
            {
                view.lbWatchAd.text = ScriptLocalization.Get("TID_BUTTON_FETCHING_AD");
                buttonTextIE = AnimateFetchingTextRoutine(view.lbWatchAd);
                StartCoroutine(buttonTextIE);
                view.btnGetOneLucky.transform.DoFadeIncludeChildren(.5f, 0.2f);
                checkAdSignal.Dispatch();
            }

            // Added on every open and removed in Close, so the two calls must stay paired to avoid
            // stacking listeners.
            dispatcher.AddListener(GameEvent.OnFetchedAd, OnFetchedAd);

        }

        /// <summary>
        /// Loops until it is stopped. Each second it appends a dot, and on the fourth tick it
        /// resets to the base text, so the label cycles through base, base., base.., base... and
        /// back to base.
        /// </summary>
        IEnumerator AnimateFetchingTextRoutine(tk2dTextMesh lbText)
        {
            int i = 0;
            lbText.text = ScriptLocalization.Get("TID_BUTTON_FETCHING_AD");

            while (true)
            {
                yield return new WaitForSeconds(1);
                if (i == 3)
                {
                    lbText.text = ScriptLocalization.Get("TID_BUTTON_FETCHING_AD");
                    // Set to -1 so the increment below brings the counter back to 0.
                    i = -1;
                }
                else
                {
                    lbText.text += ".";
                }
                i++;
            }
        }



        /// <summary>
        /// Shows the offer-ready panel and enables the ad tap. When an ad is available, it writes
        /// the remaining offer count with a plural or singular suffix: a count of 3 takes
        /// TID_LUCKYWHEEL_18 and a count of 1 takes TID_LUCKYWHEEL_19. Otherwise it stops the
        /// existing fetching coroutine, or starts one if none exists.
        /// </summary>
        void OnSaleManStarted()
        {
            // Removed again in OnSaleManFinished and OnGetLuckySpinFinished.
            view.btnGetOneLucky.OnClick += View_btnGetOneLucky_OnClick;
            if (adMediation.IsVideoAdsAvaliable(Zone.LuckySpin))
            {
                view.btnGetOneLucky.transform.DoFadeIncludeChildren(1, 0.2f);
            }

            view.offerReadyObj.SetActive(true);
            view.offerNotReadyObj.SetActive(false);


            if (ServiceLocator.Get<AdMediation>().IsVideoAdsAvaliable(Zone.LuckySpin))
            {
                if (popupLbCountdownTextIE != null)
                {
                    StopCoroutine(popupLbCountdownTextIE);
                    popupLbCountdownTextIE = null;
                }
                view.lbOfferReadyCountDown.text = string.Format(ScriptLocalization.Get("TID_LUCKYWHEEL_6"), playerData.Detail.saleManOfferTime) + (playerData.Detail.saleManOfferTime > 1 ? ScriptLocalization.Get("TID_LUCKYWHEEL_18") : ScriptLocalization.Get("TID_LUCKYWHEEL_19"));
            }
            else if (popupLbCountdownTextIE != null)
            {
                StopCoroutine(popupLbCountdownTextIE);
            }
            else
            {
                popupLbCountdownTextIE = AnimateFetchingTextRoutine(view.lbOfferReadyCountDown);
                StartCoroutine(popupLbCountdownTextIE);
            }
        }

        /// <summary>
        /// Ticks each second but refreshes the label only while an ad is available, stopping any
        /// fetching animation first; otherwise the label keeps animating.
        /// </summary>
        void OnSaleManUpdatePerSecond()
        {
            if (ServiceLocator.Get<AdMediation>().IsVideoAdsAvaliable(Zone.LuckySpin))
            {
                if (popupLbCountdownTextIE != null)
                {
                    StopCoroutine(popupLbCountdownTextIE);
                    popupLbCountdownTextIE = null;
                }
                view.lbOfferReadyCountDown.text = string.Format(ScriptLocalization.Get("TID_LUCKYWHEEL_6"), playerData.Detail.saleManOfferTime) + (playerData.Detail.saleManOfferTime > 1 ? ScriptLocalization.Get("TID_LUCKYWHEEL_18") : ScriptLocalization.Get("TID_LUCKYWHEEL_19"));
            }
        }

        /// <summary>
        /// When the offer ends, clears the pending-ad flag, dims the button and detaches the ad tap
        /// handler.
        /// </summary>
        void OnSaleManFinished()
        {
            clickShowVideoAds = false;
            view.btnGetOneLucky.transform.DoFadeIncludeChildren(.5f, 0.2f);
            view.btnGetOneLucky.OnClick -= View_btnGetOneLucky_OnClick;

        }

        /// <summary>
        /// Shows the not-ready panel, dims the button and formats the remaining seconds. For
        /// example, 90 seconds becomes a 1:30 TimeSpan passed to ZombieMath.TimeSpanToString.
        /// </summary>
        void OnLuckyTimeCountDownStarted()
        {
            view.offerNotReadyObj.SetActive(true);
            view.offerReadyObj.SetActive(false);
            view.btnGetOneLucky.transform.DoFadeIncludeChildren(.5f, 0.2f);
            _countDownTime = TimeSpan.FromSeconds(playerData.Detail.luckySpinOfferTimeRemain);
            view.lbOfferNotReadyCountDown.text = string.Format(ScriptLocalization.Get("TID_LUCKYWHEEL_3"), ZombieMath.TimeSpanToString(_countDownTime));
        }

        /// <summary>
        /// Rebuilt from the stored seconds on each tick rather than counted down locally, so the
        /// label follows the player data.
        /// </summary>
        void OnLuckyTimeCountDownUpdatePerSecond()
        {
            _countDownTime = TimeSpan.FromSeconds(playerData.Detail.luckySpinOfferTimeRemain);
            view.lbOfferNotReadyCountDown.text = string.Format(ScriptLocalization.Get("TID_LUCKYWHEEL_3"), ZombieMath.TimeSpanToString(_countDownTime));
        }

        /// <summary>
        /// Clears the pending-ad flag and blanks the label; panel visibility is not changed here.
        /// </summary>
        void OnLuckyTimeCountDownFinished()
        {
            clickShowVideoAds = false;
            view.lbOfferNotReadyCountDown.text = string.Empty;
        }


        /// <summary>
        /// Stops the watch-ad coroutine and removes the fetched-ad listener. After a spin was
        /// chosen, the popup slides 70 units left over 0.8 seconds; otherwise it uses the default
        /// close.
        /// </summary>
        public void Close()
        {
            if (buttonTextIE != null)
            {
                StopCoroutine(buttonTextIE);
            }

            if (clickedOnUseSpin)
            {
                PopupController.CloseWithAnimate(this.transform, Vector3.left * 70, time: .8f);
            }
            else
            {
                PopupController.CloseWithAnimate(this.transform);
            }
            dispatcher.RemoveListener(GameEvent.OnFetchedAd, OnFetchedAd);
        }

        public GamePopup Name
        {
            get
            {
                return GamePopup.LuckSpinOverview;
            }
        }

        /// <summary>
        /// Stops the fetching animation and restores the label. It brightens the button only under
        /// the same offer, cooldown and pending-ad conditions that View_btnGetOneLucky_OnClick
        /// checks.
        /// </summary>
        void OnFetchedAd()
        {
            if (buttonTextIE != null)
            {
                StopCoroutine(buttonTextIE);
            }

            view.lbWatchAd.text = ScriptLocalization.Get("TID_BT_LUCKYWHEEL_1");
            if (playerData.Detail.saleManOfferTime < 1 || playerData.Detail.luckySpinOfferTimeRemain > 1 || clickShowVideoAds)
            {
                return;
            }
            view.btnGetOneLucky.transform.DoFadeIncludeChildren(1, 0.3f);
        }
    }
}
