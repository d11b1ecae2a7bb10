/*
 * Sends gameplay analytics to Google Analytics through a GoogleAnalyticsV4 component created from
 * a prefab. Init must run before any other method, because it creates the component the others
 * call into. Init also registers this instance in the service locator and subscribes to game
 * signals and dispatcher events. Each handler turns a game event into one or two SendEvent calls
 * with prefixed action and label strings, often paired with the player's current level. Swapping
 * between battle and normal play logs a screen view.
 */
using System;
using VellaDor.Utils;
using UnityEngine;
using VellaDor.Zombie;
using VellaDor.Zombie.Model;
using VellaDor.Zombie.Common;
using VellaDor.Zombie.Service;
using VellaDor.Big;
using UnityEngine.Purchasing;

namespace VellaDor.Service
{
    public class GoogleAnalyticsService : IGameAnalyticsService
    {
        /// <summary>
        /// Assigned only in Init; every logging method dereferences it, so calling one before Init
        /// throws a NullReferenceException.
        /// </summary>
        private GoogleAnalyticsV4 GA;

        public GoogleAnalyticsService ()
        {
        }

        #region IGameAnalyticsService Implement

        public void Init (string trackingCode, bool production)
        {
            ServiceLocator.Set<GoogleAnalyticsService> (this);
            // Loads the prefab named GAV4 from Resources and instantiates a copy; the cast assumes
            // the asset is a GameObject carrying a GoogleAnalyticsV4 component.
            GameObject gameObject = (GameObject)Resources.Load ("GAV4");
            GA = GameObject.Instantiate (gameObject).GetComponent<GoogleAnalyticsV4> ();
            // The same code is assigned for every platform.
            GA.androidTrackingCode = trackingCode;
            GA.IOSTrackingCode = trackingCode;
            GA.otherTrackingCode = trackingCode;
            GA.enableAdId = true;

            // If the native platform cannot supply the app version, a fixed fallback string is
            // used so initialization still continues.
            try
            {
                GA.bundleVersion = NativePlatform.Instance.GetAppVersion ();
            }
            catch (Exception e)
            {
                GA.bundleVersion = "1.2";
            }

            // Tracking starts only after the codes, ad ID flag and version are set, since they are
            // configured before this call.
            GA.InitTracking ();

			ServiceLocator.Get<SignalManager> ().dispatcher.AddListener (GameEvent.KilledFlyingZombie, delegate() {
				SendEvent ("Kill Zombie", "Flying Zombie", "FZ", 1);
			});

			ServiceLocator.Get<SignalManager> ().dispatcher.AddListener (GameEvent.TripleRewardsFinished, delegate() {
				FeatureUse ("Triple Rewards");
			});

			// AddOnce means only the first diamond change after Init logs Daily Double; later
			// changes log nothing.
			ServiceLocator.Get<SignalManager> ().changeDiamondSignal.AddOnce (delegate(BigDouble _) {
				FeatureUse ("Daily Double");
			});

			ServiceLocator.Get<SignalManager> ().viewVideoFinishedSignal.AddListener (OnViewVideoFinished);

			// The coffee time, payday, lucky wheel and radio handlers each log twice: once
			// labelled with the player's level when the signal fires, and once as a plain feature
			// count.
			ServiceLocator.Get<SignalManager> ().coffeeTimeSignal.AddListener (delegate() {
				FeatureUseByLevel ("CoffeeTime", ServiceLocator.Get<SignalManager> ().playerData.Detail.level);
				FeatureUse ("CoffeeTime");
			});

			ServiceLocator.Get<SignalManager> ().facebookExtendTimeSignal.AddListener (delegate() {
				FeatureUseByLevel ("Extend Payday", ServiceLocator.Get<SignalManager> ().playerData.Detail.level);
				FeatureUse ("Extend Payday");
			});

			ServiceLocator.Get<SignalManager> ().dispatcher.AddListener (GameEvent.UseLuckySpin, delegate() {
				FeatureUseByLevel ("Lucky Wheel", ServiceLocator.Get<SignalManager> ().playerData.Detail.level);
				FeatureUse ("Lucky Wheel");
			});

			ServiceLocator.Get<SignalManager> ().fogAwayActiveSignal.AddListener (delegate(bool startActive, int time) {
				FeatureUseByLevel ("RadioActivate", ServiceLocator.Get<SignalManager> ().playerData.Detail.level);
				FeatureUse ("RadioActivate");
			});

            ServiceLocator.Get<SignalManager> ().dispatcher.AddListener (GameEvent.MovingOnStart, delegate() {
				// The first-use event is sent only while the lifetime finished count is still
				// zero; for example, at level 12 it sends action and label UMOL-Level-12.
				if (ServiceLocator.Get<SignalManager> ().playerData.OtherInfo.LifeTimeMovingOnFinished == 0)
				{
					UseMovingOnLevel (ServiceLocator.Get<SignalManager> ().playerData.Detail.level);
				}

				FeatureUseByLevel ("MovingOn", ServiceLocator.Get<SignalManager> ().playerData.Detail.level);
				FeatureUse ("MovingOn");
			});

			ServiceLocator.Get<SignalManager> ().dispatcher.AddListener (GameEvent.AddFriendFinished, delegate(strange.extensions.dispatcher.eventdispatcher.api.IEvent payLoad) {
				// The payload data is cast straight to int; nothing is logged when zero friends
				// were added.
				int friendCount = (int)payLoad.data;
				if (friendCount>0)
				{
					FeatureUseByLevel ("Add Friend To Room", ServiceLocator.Get<SignalManager> ().playerData.Detail.level);
					FeatureUse ("Add Friend To Room");
				}
			});
			ServiceLocator.Get<SignalManager> ().dispatcher.AddListener (GameEvent.BuyAnItemSuccess, delegate(strange.extensions.dispatcher.eventdispatcher.api.IEvent payLoad) {
				// Items are logged by Description rather than by an ID, once as a plain expense
				// and once with the level as the label.
				ItemData itemData = (ItemData)payLoad.data;
				ItemExpense (itemData.Description);
				ItemExpenseByLevel (itemData.Description, ServiceLocator.Get<SignalManager> ().playerData.Detail.level);
			});


			//Start screen
			StartScreen ("Normal");
			// Normal is logged right away, and each later swap logs a screen view; the payload is
			// unboxed as a byte before the GameState cast, and any state other than Battle counts
			// as Normal.
			ServiceLocator.Get<SignalManager> ().dispatcher.AddListener (GameEvent.SwapBattleAndNormal, delegate(strange.extensions.dispatcher.eventdispatcher.api.IEvent payLoad) {
				GameState gameState = (GameState)(byte)payLoad.data;
				if (gameState == GameState.Battle)
				{
					StartScreen ("Battle");
				}
				else
				{
					StartScreen ("Normal");
				}
			});
        }

        /// <summary>
        /// The finished ad service is ignored; only the ad view by the player's current level is
        /// logged.
        /// </summary>
        void OnViewVideoFinished (IAdService adService)
        {
            AdsViewByLevel(ServiceLocator.Get<SignalManager>().playerData.Detail.level);
        }

        #endregion

        public void StartSession ()
        {
            GA.StartSession ();
        }

        public void EndSession ()
        {
            GA.StopSession ();
        }

        public void StartScreen (string screenName)
        {
            GA.LogScreen (new AppViewHitBuilder ().SetScreenName (screenName));
        }

        void FeatureUse (string feature)
        {
            // Example: FeatureUse("CoffeeTime") sends category Feature Use, with action and label
            // both FU-CoffeeTime and value 1.
            this.SendEvent ("Feature Use", "FU-" + feature, "FU-" + feature, 1);
        }

        void FeatureUseByLevel (string feature, int playerLevel)
        {
            // The action names the feature and the label names the level; Lucky Wheel at level 7
            // gives FUBL-Lucky Wheel and FUBL-Level-7.
            this.SendEvent ("Feature Use By Level", "FUBL-" + feature, "FUBL-Level-" + playerLevel, 1);
        }

        void AdsViewByLevel (int playerLevel)
        {
            this.SendEvent ("Ads View By Level", "AVBL-Level-" + playerLevel, "AVBL-Level-" + playerLevel, 1);
        }

        void UseMovingOnLevel (int level)
        {
            this.SendEvent ("Use Moving On Level", "UMOL-Level-" + level, "UMOL-Level-" + level, 1);
        }

        void ItemExpense (string itemName)
        {
            this.SendEvent ("Item Expense", "IE-" + itemName, "IE-" + itemName, 1);
        }

        void ItemExpenseByLevel (string itemName, int playerLevel)
        {
            // This mirrors FeatureUseByLevel: the action holds the item name and the label holds
            // the level.
            this.SendEvent ("Item Expense By Level", "IEBL-" + itemName, "IEBL-Level-" + playerLevel, 1);
        }

        public void SendEvent (string catergory, string action, string label, long value)
        {
            // All helper events pass through here to GA.LogEvent; screen views use StartScreen
            // instead.
            GA.LogEvent (catergory, action, label, value);
        }

        public void SendLogTransaction (string transID, string store, double revenue, string currencyCode)
        {
            // The store is passed as the affiliation, with tax and shipping both sent as 0.
            GA.LogTransaction (transID, store, revenue, 0, 0, currencyCode);
        }
    }
}
