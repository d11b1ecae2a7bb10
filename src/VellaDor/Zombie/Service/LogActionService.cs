/*
 * Collects diamond and item spending as LogActionData entries and uploads them to the server in
 * small batches. PostInit loads any entries left from the last session, hooks the five spending
 * events and the quit signal, and starts the SendingLog coroutine. Each event handler appends one
 * entry, and the coroutine drains the list ten at a time through LogActionRequest. The list is the
 * only state shared by the handlers, the coroutine and OnQuitTheGame, which saves whatever is
 * still unsent so it is loaded and sent on the next start.
 */
using VellaDor.Zombie.Common;
using VellaDor.Zombie.Model;
using VellaDor.Zombie.Service.Server;
using VellaDor.Utils;
using Newtonsoft.Json;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.dispatcher.eventdispatcher.impl;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace VellaDor.Zombie.Service
{
    public class LogActionService
    {
        /// <summary>
        /// Name of the SaveGame entry that holds unsent entries between sessions; PostInit reads it
        /// and OnQuitTheGame writes it.
        /// </summary>
        public const string LOG_FILE = "alley_log.bin";

        public const string YOLO_BOOST_DES = "Active YoloBoost by diamond";
        public const string LUCKY_WHEEL_AFTER_BATTLE_DES = "Spin lucky wheel after battle by diamond";
        public const string LUCKY_WHEEL_DES = "Spin lucky wheel in main screen by diamond";
        public const string COFFEE_TIME_DES = "Active coffee tiem by diamond";


        /// <summary>
        /// Prefixed to a payment type name to form eventCatergory; for example, "Spent_" plus
        /// PaymentType.Diamond gives "Spent_Diamond".
        /// </summary>
        public const string SPEND_TYPE = "Spent_";

        /// <summary>
        /// These three values are written to eventType for chest purchases, and
        /// MinorFixedForBuyChest picks which one.
        /// </summary>
        public const string COMMON_CHEST = "CommonChest";
        public const string RARE_CHEST = "RareChest";
        public const string LEGENDARY_CHEST = "LegendaryChest";
        public LogActionService()
        {
        }

        [Inject]
        public IRoutineRunner routineRunner { get; set; }

        [Inject(ContextKeys.CONTEXT_DISPATCHER)]
        public IEventDispatcher dispatcher { get; set; }

        /// <summary>
        /// Pending entries in the order they were logged; SendNewLogToServer always takes from the
        /// front, so older entries are sent first.
        /// </summary>
        public List<LogActionData> logActionCollection { get; set; }

        [Inject]
        public QuitGameSignal onQuitGameSignal { get; set; }

        [Inject]
        public IPlayerData playerData { get; set; }

        [PostConstruct]
        public void PostInit()
        {
            // Starting the coroutine before the list is loaded works because SendingLog waits two
            // seconds before it first touches logActionCollection.
            this.routineRunner.StartCoroutine(SendingLog());

            if (SaveGame.Instance.Exists(LOG_FILE))
            {
                logActionCollection = SaveGame.Instance.Load<List<LogActionData>>(LOG_FILE);
            }
            else
            {
                logActionCollection = new List<LogActionData>();
            }
            this.onQuitGameSignal.AddListener(OnQuitTheGame);


            dispatcher.AddListener(GameEvent.BuyAnItemSuccess, OnBuyItemSuccess);
            dispatcher.AddListener(GameEvent.YoloBoostByDiamond, OnYoloBoost);
            dispatcher.AddListener(GameEvent.LuckyWheelAfterBattleByDiamond, OnLuckySpinAfterBattle);
            dispatcher.AddListener(GameEvent.LuckyWheelDiamond, OnLuckyWheel);
            dispatcher.AddListener(GameEvent.CoffeeTimeActivatedByDiamond, OnCoffeeTime);

        }

        public void OnQuitTheGame()
        {
            // An emptied log is saved too, so the entries already sent are not loaded again.
            SaveGame.Instance.Save<List<LogActionData>>(logActionCollection, LOG_FILE);

        }

        /// <summary>
        /// Handles a diamond spend on YoloBoost, and the event data must be a boxed int holding the
        /// diamonds spent or the cast throws. The three handlers below work the same way and differ
        /// only in eventDescription; none of the four sets eventType.
        /// </summary>
        public void OnYoloBoost(IEvent payLoad)
        {
            int numSpent = (int)payLoad.data;

            LogActionData logAction = new LogActionData();
            logAction.eventDescription = YOLO_BOOST_DES;
            logAction.timestamp = AlleyDateTime.NowTicks();
            logAction.eventValue = numSpent.ToString();
            logAction.eventCatergory = SPEND_TYPE + PaymentType.Diamond.ToString();
            logAction.userID = playerData.OtherInfo.PlayerID;
            logAction.deviceID = SystemInfo.deviceUniqueIdentifier;
            logActionCollection.Add(logAction);
        }

        public void OnLuckySpinAfterBattle(IEvent payLoad)
        {
            int numSpent = (int)payLoad.data;

            LogActionData logAction = new LogActionData();
            logAction.eventDescription = LUCKY_WHEEL_AFTER_BATTLE_DES;
            logAction.timestamp = AlleyDateTime.NowTicks();
            logAction.eventValue = numSpent.ToString();
            logAction.eventCatergory = SPEND_TYPE + PaymentType.Diamond.ToString();
            logAction.userID = playerData.OtherInfo.PlayerID;
            logAction.deviceID = SystemInfo.deviceUniqueIdentifier;
            logActionCollection.Add(logAction);
        }

        public void OnLuckyWheel(IEvent payLoad)
        {
            int numSpent = (int)payLoad.data;

            LogActionData logAction = new LogActionData();
            logAction.eventDescription = LUCKY_WHEEL_DES;
            logAction.timestamp = AlleyDateTime.NowTicks();
            logAction.eventValue = numSpent.ToString();
            logAction.eventCatergory = SPEND_TYPE + PaymentType.Diamond.ToString();
            logAction.userID = playerData.OtherInfo.PlayerID;
            logAction.deviceID = SystemInfo.deviceUniqueIdentifier;
            logActionCollection.Add(logAction);
        }

        public void OnCoffeeTime(IEvent payLoad)
        {
            int numSpent = (int)payLoad.data;

            LogActionData logAction = new LogActionData();
            logAction.eventDescription = COFFEE_TIME_DES;
            logAction.timestamp = AlleyDateTime.NowTicks();
            logAction.eventValue = numSpent.ToString();
            logAction.eventCatergory = SPEND_TYPE + PaymentType.Diamond.ToString();
            logAction.userID = playerData.OtherInfo.PlayerID;
            logAction.deviceID = SystemInfo.deviceUniqueIdentifier;
            logActionCollection.Add(logAction);
        }


        /// <summary>
        /// Logs a purchase with the item's own description, price and payment type; a chest gets
        /// its tier name as eventType, and any other item gets its ItemType name.
        /// </summary>
        public void OnBuyItemSuccess(IEvent payLoad)
        {
            ItemData itemData = (ItemData)payLoad.data;

            // Items with PaymentType.None leave no entry in the log.
            if (itemData.paymentType == PaymentType.None) return;

            LogActionData logAction = new LogActionData();
            logAction.eventDescription = itemData.Description;
            logAction.timestamp = AlleyDateTime.NowTicks();
            logAction.eventValue = itemData.Price.ToString();
            logAction.eventCatergory = SPEND_TYPE + itemData.paymentType.ToString();
            logAction.userID = playerData.OtherInfo.PlayerID;
            logAction.deviceID = SystemInfo.deviceUniqueIdentifier;
            if (itemData.ItemType == ItemType.Chest)
            {
                logAction.eventType = MinorFixedForBuyChest(itemData);
            }
            else
            {
                logAction.eventType = itemData.ItemType.ToString();
            }
            logActionCollection.Add(logAction);
        }

        /// <summary>
        /// Maps a chest's ItemValue to a tier: 1 gives CommonChest, 2 gives RareChest, and every
        /// other value, such as 3 or 0, gives LegendaryChest.
        /// </summary>
        public string MinorFixedForBuyChest(ItemData itemData)
        {
            return itemData.ItemValue == 1f ? COMMON_CHEST : itemData.ItemValue == 2f ? RARE_CHEST : LEGENDARY_CHEST;
        }

        /// <summary>
        /// Loops for as long as the routine runner keeps it alive. Every two seconds it sends one
        /// batch if the internet is reachable; otherwise it waits three more seconds, so offline
        /// checks come about every five seconds.
        /// </summary>
        public IEnumerator SendingLog()
        {
            yield return new WaitForSeconds(2f);
            while (true)
            {
                yield return new WaitForSeconds(2f);

                if (HTTP.HTTPRequestManager.IsInternetAvailable())
                {
                    SendNewLogToServer();
                }
                else
                {
                    yield return new WaitForSeconds(3.0f);
                }

            }
        }

        /// <summary>
        /// Sends at most ten entries per call as one JSON array, so 25 pending entries go out as
        /// 10, 10 and 5 over three ticks. The batch is removed from the list as soon as Send
        /// returns, without waiting for the response.
        /// </summary>
        private void SendNewLogToServer()
        {
            if(logActionCollection.Count > 0)
            {
                // Caps the batch size at ten: a count of 4 gives 4, and a count of 12 gives 10.
                int countingRange = logActionCollection.Count > 10 ? 10 : logActionCollection.Count;
                List<LogActionData> logActionDataNeed = logActionCollection.GetRange(0, countingRange);
                LogActionRequest request = new LogActionRequest(JsonConvert.SerializeObject(logActionDataNeed));
                request.Send();
                logActionCollection.RemoveRange(0, countingRange);
            }
        }
    }
}
