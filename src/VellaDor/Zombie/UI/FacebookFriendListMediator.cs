/*
 * Drives a Facebook friends panel. It reacts to data-load and add-friend events by cloning one
 * avatar item per stored friend ID, and shows a bonus worth two per friend. While the bonus is
 * active, a countdown runs for ZombieGameConstant.FacebookFriendsCountDownDays from when friends
 * were activated. When that time is spent or no friends remain, ResetTime clears the friend data
 * in player data, destroys the items and shows the add-friend button. Coroutines run on the
 * injected routineRunner, and isCounting keeps a second Count from starting while one runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using VellaDor.HTTP;
using VellaDor.Utils;
using VellaDor.Zombie;
using VellaDor.Zombie.Common;
using VellaDor.Zombie.Service;
using VellaDor.Zombie.UI;
using I2.Loc;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace VellaDor.Zombie.UI
{
    public class FacebookFriendListMediator : EventMediator
    {
        const float FRIEND_AVA_SPACE = 8f;
        const float BTN_SPACE = 10f;
        /// <summary>
        /// Local position of the first avatar; each later avatar is shifted FRIEND_AVA_SPACE along
        /// x.
        /// </summary>
        Vector3 START_POSITION = new Vector3(4.2f, 0, 0);
        private GameObject content;
        private Texture2D profilePic;
        private double totalSeconds;
        private bool isCounting;
        private Color normalColor;

        public List<GameObject> listItem = new List<GameObject>();
        [Inject]
        public FacebookFriendListView view { get; set; }
        [Inject]
        public IPlayerData playerData { get; set; }
        [Inject]
        public IRoutineRunner routineRunner { get; set; }

        public override void OnRegister()
        {
            dispatcher.AddListener(GameEvent.LoadDataSuccess, OnLoadDataSuccess);
            content = gameObject.GetComponent<tk2dUIScrollableArea>().contentContainer;
            dispatcher.AddListener(GameEvent.AddFriendFinished, OnAddFriendFinished);
            // The time label's starting color is saved and later applied to the bonus label,
            // restoring it after ResetTime turns it white.
            normalColor = view.lbTimeLeft.color;
        }

        /// <summary>
        /// Endless poll every 3 seconds: the add-friend button is shown only while internet is
        /// available and the player has no friends, and hidden otherwise.
        /// </summary>
        public IEnumerator CheckAddFriendsWhenInternetIsNotAvailable()
        {
            while (true)
            {
                yield return new WaitForSeconds(3f);
                if (HTTPRequestManager.IsInternetAvailable() && playerData.Detail.totalFriends <= 0)
                {
                    if (!view.btnAddFriend.activeSelf)
                    {
                        view.btnAddFriend.SetActive(true);
                    }
                }
                else
                {
                    if (view.btnAddFriend.activeSelf)
                    {
                        view.btnAddFriend.SetActive(false);
                    }
                }
            }
        }

        void OnLoadDataSuccess()
        {
            if (playerData.Detail.totalFriends > 0)
            {
                GenerateFriendList();
            }
            else
            {
                ResetTime();
            }
        }

        void SetTimeLeft()
        {
            // Remaining seconds are the countdown length in ticks minus the ticks elapsed since
            // activation. With 3 days and 1 day elapsed this gives 172800 s; zero or less goes to
            // ResetTime.
            totalSeconds = TimeSpan.FromTicks(TimeSpan.FromDays(ZombieGameConstant.FacebookFriendsCountDownDays).Ticks - (AlleyDateTime.NowTicks() - playerData.Detail.firstTimeFacebookFriendsActivated)).TotalSeconds;
            if (totalSeconds > 0)
            {
                view.btnAddFriend.SetActive(false);
                // A Count already running goes on from the recomputed totalSeconds, so only one
                // counter decrements it.
                if (!isCounting)
                {
                    routineRunner.StartCoroutine(Count());
                }
            }
            else
            {
                ResetTime();
            }
        }

        IEnumerator Count()
        {
            // Set before the loop so SetTimeLeft calls during the countdown don't start another
            // routine.
            isCounting = true;
            view.lbTimeLeft.gameObject.SetActive(true);
            SetTimeText(totalSeconds);
            while (totalSeconds > 0)
            {
                yield return new WaitForSeconds(1f);
                // Decrements by one per real-time second; OnApplicationPause recomputes the value
                // from the clock to make up for time not counted.
                totalSeconds--;
                SetTimeText(totalSeconds);
            }
            // Cleared before ResetTime so a later SetTimeLeft can start a new countdown.
            isCounting = false;
            ResetTime();
        }

        void SetTimeText(double seconds)
        {
            TimeSpan t = TimeSpan.FromSeconds(seconds);
            // Seconds are dropped: 90061 s shows "1D 1H 1MIN Left".
            view.lbTimeLeft.text = t.Days.ToString("D") + "D " + t.Hours.ToString("D") + "H " + t.Minutes.ToString("D") + "MIN Left";
        }

        void ResetTime()
        {
            // Wipes the friend list in player data as well as the UI, so later checks see zero
            // friends.
            playerData.Detail.friendIDs = new string[0];
            playerData.Detail.totalFriends = 0;
            view.lbTimeLeft.gameObject.SetActive(false);
            view.lbBonusValue.text = ScriptLocalization.Get("TID_ROOM_MANAGERMENT_FACEBOOK_BONUS_DEFAULT");
            view.lbBonusValue.color = Color.white;
            // Every cloned avatar is destroyed and the list emptied, so GenerateFriendList starts
            // from an empty row.
            if (listItem.Count > 0)
            {
                for (int i = 0; i < listItem.Count; i++)
                {
                    GameObject.Destroy(listItem[i]);
                }
                listItem.Clear();
            }
            view.btnAddFriend.SetActive(true);
        }

        /// <summary>
        /// Unity calls this on both pause and resume; each call recomputes the remaining time from
        /// the clock.
        /// </summary>
        void OnApplicationPause(bool pauseStatus)
        {
            SetTimeLeft();
        }

        void ResetListFriend()
        {
        }

        void OnEnable()
        {
            // The whole panel stays hidden until the tutorial's chest-shop flag is set and
            // internet is available; the countdown is not touched then.
            if (!playerData.Tutorial.IsShowChestShopStep || !HTTPRequestManager.IsInternetAvailable())
            {
                view.btnAddFriend.SetActive(false);
                view.lbBonusValue.gameObject.SetActive(false);
                view.lbTimeLeft.gameObject.SetActive(false);
                return;
            }
            if (playerData.Detail.totalFriends > 0)
            {
                SetTimeLeft();
            }
        }

        public void OnAddFriendFinished()
        {
            if (playerData.Detail.totalFriends > 0)
            {
                // Adding friends restarts the window: the activation time becomes now, so
                // SetTimeLeft gets the full duration.
                playerData.Detail.firstTimeFacebookFriendsActivated = AlleyDateTime.NowTicks();
                GenerateFriendList();
                SetTimeLeft();
            }
            else
            {
                ResetTime();
            }
        }

        /// <summary>
        /// Avatars go in a row under the scroll content at y 0.7: index 2 lands at x 4.2 + 16 =
        /// 20.2. The bonus text gets totalFriends * 2, so 3 friends give 6.
        /// </summary>
        public void GenerateFriendList()
        {
            for (int i = 0; i < playerData.Detail.friendIDs.Length; i++)
            {
                GameObject childOb = GameObject.Instantiate(view.itemTemplate);
                // Parenting to the scroll area's content container makes the avatars scroll with
                // it.
                childOb.transform.parent = content.transform;
                childOb.transform.localPosition = START_POSITION + new Vector3(i * FRIEND_AVA_SPACE, 0.7f, 0);
                childOb.GetComponent<FriendAvaItemView>().id = playerData.Detail.friendIDs[i];
                listItem.Add(childOb);
            }
            view.btnAddFriend.gameObject.SetActive(false);
            view.lbBonusValue.text = string.Format(ScriptLocalization.Get("TID_ROOM_MANAGERMENT_FACEBOOK_BONUS"), playerData.Detail.totalFriends * 2);
            view.lbBonusValue.color = normalColor;
        }
    }
}
