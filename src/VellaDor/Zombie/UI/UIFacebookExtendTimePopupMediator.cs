/*
 * Runs the payday popup that follows a Facebook friends bonus. It registers itself under
 * FacebookExtendTime and hides itself. It opens in a started or finished state depending on which
 * game event arrived. The CountDown coroutine decrements the player's FacebookTimeRemain once per
 * real second and deactivates the bonus at the end. The countdown resumes after a data load when
 * the bonus is still active, and it also starts on the first successful friend add. The button
 * shows a video ad only in the started state, and it always closes the popup.
 */
using System;
using System.Collections;
using VellaDor.Utils;
using VellaDor.Zombie.Common;
using VellaDor.Zombie.Service;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace VellaDor.Zombie.UI
{
    public class UIFacebookExtendTimePopupMediator : EventMediator, IPopupView
    {
        [Inject]
        public UIFacebookExtendTimePopupView view { get; set; }

        [Inject]
        public IPopupController popupController { get; set; }

        [Inject]
        public IPlayerData playerData { get; set; }

        [Inject]
        public IAdMediation adMediation { get; set; }

        [Inject]
        public IRoutineRunner routineRunner { get; set; }

        public override void OnRegister()
        {
            popupController.PopupDict.Add(GamePopup.FacebookExtendTime, this);

            // Both events set isStarted before opening, and Open reads the flag to pick which
            // texts to show.
            dispatcher.AddListener(GameEvent.FacebookExtendTimeStarted, OnFacebookExtendTimeStarted);

            dispatcher.AddListener(GameEvent.FacebookExtendTimeFinished, OnFacebookExtendTimeFinished);

            view.btnAwesome.OnClick += OnAwesomeButtonClick;

            this.gameObject.SetActive(false);

            dispatcher.AddListener(GameEvent.LoadDataSuccess, ()=>{
                if(playerData.Bonus.IsFacebookFriendsActivated){
                    routineRunner.StartCoroutine(CountDown());
                }
            });

            dispatcher.AddListener(GameEvent.FirstTimeAddFriendSuccess, OnFirstTimeAddFriendSuccess);
        }

        private void OnFirstTimeAddFriendSuccess()
        {
            routineRunner.StartCoroutine(CountDown());
        }

        /// <summary>
        /// True after the started event and false after the finished event, so it picks both the
        /// popup texts and whether the button plays an ad.
        /// </summary>
        bool isStarted = false;

        /// <summary>
        /// Counts the remaining payday time down, a second each real second; once less than one
        /// second remains, the label is cleared and payday ends.
        /// </summary>
        IEnumerator CountDown(){
            // If the bonus is not active, the coroutine ends at once and changes nothing.
            if(playerData.Bonus.IsFacebookFriendsActivated){
                while(playerData.Bonus.FacebookTimeRemain >= 1){
                    // after 1 second
    				yield return new WaitForRealSeconds(1);
                    playerData.Bonus.FacebookTimeRemain--;
                    _countDownTime = TimeSpan.FromSeconds(playerData.Bonus.FacebookTimeRemain);
                    view.lbCountDown.text = ZombieMath.TimeSpanToString(_countDownTime);
    			}
                view.lbCountDown.text = string.Empty;
                playerData.Bonus.IsFacebookFriendsActivated = false;
            }
        }

        void OnAwesomeButtonClick(){
            if(isStarted){
                adMediation.ShowVideoAds(Service.Zone.FacebookExtendTime);
            }
            popupController.CloseCurrentPopup(true);
        }

        private void OnFacebookExtendTimeFinished()
        {
            isStarted = false;
            popupController.Open(this);
        }

        private void OnFacebookExtendTimeStarted()
        {
            isStarted = true;
            popupController.Open(this);
        }

        private TimeSpan _countDownTime;

        public void Open()
        {
            // The time shown on opening is read once. The popup's label is then updated only by
            // CountDown ticks.
            _countDownTime = TimeSpan.FromSeconds(playerData.Bonus.FacebookTimeRemain);

            if(isStarted){
                view.SetInfo(I2.Loc.ScriptLocalization.Get("TID_PAYDAY_1"),
                             I2.Loc.ScriptLocalization.Get("TID_TEXT_CLICKTWADS"),
                             ZombieMath.TimeSpanToString(_countDownTime), 
                             I2.Loc.ScriptLocalization.Get("TID_PAYDAY_2"));
            }
            else {
                view.SetInfo(I2.Loc.ScriptLocalization.Get("TID_PAYDAY_4"),
                             I2.Loc.ScriptLocalization.Get("TID_TEXT_AWESOME"),
                             ZombieMath.TimeSpanToString(_countDownTime), 
                             I2.Loc.ScriptLocalization.Get("TID_PAYDAY_5"));
            }
            view.gameObject.SetActive(true);
        }

        public void Close()
        {
            // Open and Close toggle the view directly, without the animated open and close helpers
            // used by the other popups.
            view.gameObject.SetActive(false);
        }

        public GamePopup Name
        {
            get { return GamePopup.FacebookExtendTime; }
        }
    }
}
