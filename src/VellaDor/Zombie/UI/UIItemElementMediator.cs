/*
 * Drives one shop item tile. The buy button either opens a confirmation popup or sends the item
 * straight to the buy signal, and the info button opens the chest info panel. For the tile
 * described exactly as "Common chest", InitFreeChest compares the current time with the player's
 * last free-chest timestamp. It then either makes the chest free or charges a fixed diamond price
 * and starts a once-per-second countdown coroutine that makes the chest free when it ends. The
 * coroutine and the pause handler share the remaining time through one field, and the listeners
 * added in OnRegister are removed in OnRemove.
 */
using System.Collections;
using System;
using VellaDor.Zombie.Model;
using Facebook.Unity;
using UnityEngine;
using I2.Loc;
using VellaDor.Utils;
using VellaDor.Zombie.Common;
using TMPro;
using VellaDor.Big;
using strange.extensions.mediation.impl;

using UnityEngine.UI;
using VellaDor.Database.Google;

namespace VellaDor.Zombie.UI
{
    public class UIItemElementMediator : EventMediator
    {
        /// <summary>
        /// Diamond price of the common chest while its free cooldown is still running;
        /// InitFreeChest also compares the player's diamonds against it.
        /// </summary>
        private const int COMMON_CHEST_PRICE = 50;
        private const int COMMON_CHEST_FREE_PRICE = 0;
        [Inject]
        public UIItemElementView view { get; set; }

        [Inject]
        public BuyItemSignal buyItemSignal { get; set; }

        [Inject]
        public IPlayerData playerModel { get; set; }

        [Inject]
        public IPopupController popupController { get; set; }

        [Inject]
        public IGlobalGameState gameState { get; set; }

        [Inject]
        public IRoutineRunner routineRunner { get; set; }

        /// <summary>
        /// Remaining cooldown until the common chest is free again; FreeChestCoolDown counts it
        /// down and OnApplicationPause resets it.
        /// </summary>
        TimeSpan _countDownTime;

        public override void OnRegister()
        {
            base.OnRegister();
            view.btnBuyItem.OnClick += OnClick;
            view.btnInfo.OnClick += OnBtnInfoClick;
            CurrentMultiplier();
            // Runs once now so the multiplier label is correct before any bonus change, and again
            // whenever the permanent profit bonus changes.
            ServiceLocator.Get<SignalManager>().dispatcher.AddListener(GameEvent.PermamentProfitBonus, CurrentMultiplier);
            dispatcher.AddListener(GameEvent.OnGetFreeChest, InitFreeChest);
        }

        public override void OnRemove()
        {
            ServiceLocator.Get<SignalManager>().dispatcher.RemoveListener(GameEvent.PermamentProfitBonus, CurrentMultiplier);
            dispatcher.RemoveListener(GameEvent.OnGetFreeChest, InitFreeChest);
        }

        public void InitFreeChest()
        {
            // The match is exact and case-sensitive, so every other item, including other chests,
            // leaves this method at once.
            if (view.itemData.Description != "Common chest")
            {
                return;
            }
            // Ticks elapsed since the last free chest was taken, measured with the same clock
            // source that stored the timestamp.
            long timeCounter = AlleyDateTime.NowTicks() - playerModel.Detail.lastTimeGetFreeChest;
            
            // Once the full cooldown has passed, the chest costs zero, which SetPrice shows as the
            // localized free text, and the cooldown label's parent is hidden.
            if (TimeSpan.FromTicks(timeCounter).TotalSeconds >= ZombieGameConstant.FreeNormalChest)
            {
                view.itemData.BigPrice = BigDouble.Zero;
                view.itemData.Price = COMMON_CHEST_FREE_PRICE;
                view.SetPrice(COMMON_CHEST_FREE_PRICE.ToString("D"), PaymentType.Diamond);
                view.lbFreeChestCoolDown.transform.parent.gameObject.SetActive(false);
                ServiceLocator.Get<UIShopMediator>().view.OnFreeChest(true);
            }
            else
            {
                view.lbFreeChestCoolDown.transform.parent.gameObject.SetActive(true);
                ServiceLocator.Get<UIShopMediator>().view.OnFreeChest(false);
                view.itemData.BigPrice = COMMON_CHEST_PRICE;
                view.itemData.Price = COMMON_CHEST_PRICE;
                view.SetPrice(COMMON_CHEST_PRICE.ToString("D"), PaymentType.Diamond);


                // Only the red price is applied here because the item pays in diamonds; the tile
                // is not otherwise blocked.
                if (playerModel.Detail.diamond < COMMON_CHEST_PRICE)
                {
                    view.SetDisableState();
                }
                // Remaining seconds are the cooldown length minus the elapsed seconds. For
                // example, if the constant were 3600 and 600 seconds had passed, the countdown
                // would start at 3000 seconds and show 00:50:00.
                _countDownTime = TimeSpan.FromSeconds(ZombieGameConstant.FreeNormalChest - TimeSpan.FromTicks(timeCounter).TotalSeconds);
                routineRunner.StartCoroutine(FreeChestCoolDown());
            }



        }

        /// <summary>
        /// Unity sends this message when the app pauses or resumes; recomputing from the stored
        /// timestamp keeps the countdown in line with real time instead of only the seconds the
        /// coroutine ticked.
        /// </summary>
        private void OnApplicationPause(bool pauseStatus)
        {
            long timeCounter = AlleyDateTime.NowTicks() - playerModel.Detail.lastTimeGetFreeChest;
            _countDownTime = TimeSpan.FromSeconds(ZombieGameConstant.FreeNormalChest - TimeSpan.FromTicks(timeCounter).TotalSeconds);
        }

        /// <summary>
        /// Shows the time as hours, minutes and seconds, subtracts one second per wait until less
        /// than one second is left, then applies the same free-chest state as InitFreeChest.
        /// </summary>
        private IEnumerator FreeChestCoolDown()
        {
            view.lbFreeChestCoolDown.text = string.Format("{0}:{1}:{2}", _countDownTime.Hours.ToString("D2"), _countDownTime.Minutes.ToString("D2"), _countDownTime.Seconds.ToString("D2"));
            while (_countDownTime.TotalSeconds >= 1)
            {
                yield return new WaitForSeconds(1);
                _countDownTime = TimeSpan.FromSeconds(_countDownTime.TotalSeconds - 1);
                view.lbFreeChestCoolDown.text = string.Format("{0}:{1}:{2}", _countDownTime.Hours.ToString("D2"), _countDownTime.Minutes.ToString("D2"), _countDownTime.Seconds.ToString("D2"));
            }
            view.itemData.BigPrice = BigDouble.Zero;
            view.itemData.Price = COMMON_CHEST_FREE_PRICE;
            view.SetPrice("0", PaymentType.Diamond);
            view.lbFreeChestCoolDown.transform.parent.gameObject.SetActive(false);
            ServiceLocator.Get<UIShopMediator>().view.OnFreeChest(true);
        }

        void OnBtnInfoClick()
        {
            var chestInfoView = ServiceLocator.Get<ChestInfoView>();
            ChestType chestType;
            // The description is checked for "Common" first and then for "Rare"; any other
            // description, chest or not, opens the Legendary info.
            if (view.itemData.Description.Contains("Common"))
            {
                chestType = ChestType.Common;
            }
            else if (view.itemData.Description.Contains("Rare"))
            {
                chestType = ChestType.Rare;
            }
            else
            {
                chestType = ChestType.Legendary;
            }
            // openOther records whether the info panel was already showing when this button was
            // pressed.
            if (chestInfoView.apear)
            {
                chestInfoView.openOther = true;
            }
            else
            {
                chestInfoView.openOther = false;
            }
            if (!chestInfoView.running)
            {
                // The info button's collider is switched off only when the panel is not already
                // running.
                view.btnInfo.GetComponent<BoxCollider>().enabled = false;
            }
            chestInfoView.Apear(true, chestType);
           


        }

        void OnClick()
        {
            // Survivor items that skip the restart always go through the shop's survivor
            // confirmation, whatever their price.
            if (view.itemData.ItemType == ItemType.CollectSurvivorWithoutRestart)
            {
                ServiceLocator.Get<UIShopMediator>().view.survivorConfirm.Open(view.itemData);
            }
            else if (view.itemData.paymentType == PaymentType.Survivor && view.itemData.BigPrice >= playerModel.Detail.survivor * 0.3f)
            {

                // Reached for survivor-priced items that cost at least 30% of the player's
                // survivors. With 1000 survivors, a price of 300 or more lands here, while 299
                // goes straight to the buy signal.
                ServiceLocator.Get<SpendSurvivorConfirmMediator>().itemdata = view.itemData;
                popupController.Open(GamePopup.SpendSurvivorConfirm);
            }
            else
            {
                Debug.Log("On Click Buy");
                buyItemSignal.Dispatch(view.itemData);
            }

        }

        public void CurrentMultiplier()
        {
			// Tiles without a multiplier label are left alone.
			if (view.lbCurrentMultiplier == null) {
				return;
			}

            // Only the item described exactly as "Permanent profit x3" shows the label, filled
            // with the current permanent profit bonus through a localized format string; every
            // other tile hides it.
            if (view.itemData.Description == "Permanent profit x3")
            {
                view.lbCurrentMultiplier.gameObject.SetActive(true);
				view.lbCurrentMultiplier.text = string.Format(ScriptLocalization.Get("TID_UPGRADEITEM_MULTIPLIE"), ServiceLocator.Get<SignalManager>().playerData.Bonus.PermamentProfitBonus);
            }
            else
            {
                view.lbCurrentMultiplier.gameObject.SetActive(false);
            }
        }
    }



}
