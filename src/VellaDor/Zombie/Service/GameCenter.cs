using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using strange.extensions.context.api;
using VellaDor.Utils;
using VellaDor.Zombie.Common;
using VellaDor.Zombie.Service;
using VellaDor.Zombie.Model;
using VellaDor.Zombie.UI;

namespace VellaDor.Zombie.Service
{
    public class GameCenter : IGamePlaySocialService
    {
        #region ISocialService Implement

        [Inject(ContextKeys.CONTEXT_DISPATCHER)]
        public strange.extensions.dispatcher.eventdispatcher.api.IEventDispatcher dispatcher {
            get;
            set;
        }

        public GameCenter ()
        {

        }

        public void Init ()
        {

        }

        public void Login (Action<bool> callback)
        {
            UnityEngine.SocialPlatforms.GameCenter.GameCenterPlatform.ShowDefaultAchievementCompletionBanner (true);
            #if !UNITY_EDITOR
            if (!IsLogin)
            {
                Social.localUser.Authenticate (delegate(bool success) {
                    if (success)
                    {
                        //Get last game player game center id
                        ServiceLocator.Get<SignalManager> ().dispatcher.Dispatch (GameEvent.LoginToGameService);
                        if (PlayerPrefs.HasKey ("game_center_id"))
                        {
                            if (PlayerPrefs.GetString ("game_center_id") != Social.localUser.id)
                            {
                                PlayerPrefs.SetString ("game_center_id", Social.localUser.id);
                                ServiceLocator.Get<SignalManager> ().dispatcher.Dispatch (GameEvent.NewLoginToGameService, Social.localUser.id);
                            }
                        }
                        else
                        {
                            PlayerPrefs.SetString ("game_center_id", Social.localUser.id);
                            ServiceLocator.Get<SignalManager> ().dispatcher.Dispatch (GameEvent.NewLoginToGameService, Social.localUser.id);
                        }
                    }
                    if (callback != null)
                    {
                        callback (success);
                    }
                });
            }
            else if (callback != null)
            {
                callback (true);
            }
            #endif
        }

        public void Logout (Action<bool> callback)
        {
            
        }

        [PostConstruct]
        public void PostConstruct ()
        {
            if (!ServiceLocator.IsSet<ISocialService> ())
            {
                ServiceLocator.Set<ISocialService> (this);
                ServiceLocator.Set<IGamePlaySocialService> (this);
            }
        }

        public void InviteFriend (List<string> currentFriendIDs, Action<List<string>> callback)
        {
            
        }

        public void GetProfilePicture (string id, Action<string> callback)
        {
            
        }

        public bool IsLogin {
            get {
                return Social.localUser.authenticated;
            }
        }

        #endregion

        #region IGamePlaySocialService Implement

        public void ShowAchievement ()
        {
            if (IsLogin)
            {
                Social.ShowAchievementsUI ();
            }
            else
            {
                Login (delegate(bool success) {
                    if (success)
                    {
                        Social.ShowAchievementsUI ();
                    }
                });
            }
        }

        public void ShowLeaderboad ()
        {
        }

        public void UnlockAchievement (string achievementID)
        {
            #if UNITY_EDITOR
            return;
            #endif
            Social.LoadAchievements (delegate(IAchievement[] listAchievement) {
                // The list holds only the achievements with progress; one not in it is reported too.
                bool found = false;
                for (int a = 0; a < listAchievement.Length; a++)
                {
                    if (listAchievement [a].id == achievementID)
                    {
                        found = true;
                        if (!listAchievement [a].completed)
                        {
                            Social.ReportProgress (achievementID, 100f, delegate(bool success) {

                            });
                        }
                    }
                }
                if (!found)
                {
                    Social.ReportProgress (achievementID, 100f, delegate(bool success) {

                    });
                }
            });
        }

        public void IncrementAchievement (string achievemntID, int nextStep)
        {

        }

        #endregion
    }

    public class GoogleAchievementHandler
    {
        public GoogleAchievementHandler ()
        {
        }

        [Inject(SocialServiceProvider.GooglePlay)]
        public IGamePlaySocialService gamePlaySocialService {
            get;
            set;
        }

        [Inject(ContextKeys.CONTEXT_DISPATCHER)]
        public strange.extensions.dispatcher.eventdispatcher.api.IEventDispatcher dispatcher {
            get;
            set;
        }

        [Inject]
        public IPlayerData playerData {
            get;
            set;
        }

        [Inject]
        public SignalManager signalManager {
            get;
            set;
        }

        [Inject]
        public RoomUnlockSuccessSignal unlockedRoomSignal {
            get;
            set;
        }

        [PostConstruct]
        public void Postconstruct ()
        {
            ServiceLocator.Set<GoogleAchievementHandler> (this);
        }

        public void Init ()
        {
            #if UNITY_EDITOR
            return;
            #endif
            dispatcher.AddListener (GameEvent.KilledZombie, OnKillZombie);
            unlockedRoomSignal.AddListener (OnUnlockRoomSucceed);
            dispatcher.AddListener (GameEvent.AddFriendFinished, OnAddFriendFinished);
            dispatcher.AddListener (GameEvent.VideoAdsFinished, OnWatchAds);
            signalManager.fogAwayActiveSignal.AddListener (OnFogAwayActive);
            dispatcher.AddListener (GameEvent.PlayerLevelUp, OnPlayerLevelUp);
        }

        void OnUnlockRoomSucceed (RoomMediator roomMediator, IRoomData roomData)
        {
            if (roomData.Info.ID == AchievementValue.MAX_ROOM)
            {
                gamePlaySocialService.UnlockAchievement ("YOUR_ACHIEVEMENT_ID_FBERO");
                gamePlaySocialService.UnlockAchievement ("YOUR_ACHIEVEMENT_ID_ONEPERCENTER");
            }
        }

        void OnPlayerLevelUp ()
        {
            if (playerData.Detail.level >= AchievementValue.REACHING_LEVEL_1)
            {
                gamePlaySocialService.UnlockAchievement ("YOUR_ACHIEVEMENT_ID_LV10");
            }
            if (playerData.Detail.level >= AchievementValue.REACHING_LEVEL_2)
            {
                gamePlaySocialService.UnlockAchievement ("YOUR_ACHIEVEMENT_ID_LV25");
            }
            if (playerData.Detail.level >= AchievementValue.REACHING_LEVEL_3)
            {
                gamePlaySocialService.UnlockAchievement ("YOUR_ACHIEVEMENT_ID_LV50");
            }
            if (playerData.Detail.level >= AchievementValue.REACHING_LEVEL_4)
            {
                gamePlaySocialService.UnlockAchievement ("YOUR_ACHIEVEMENT_ID_LV80");
            }
            if (playerData.Detail.level >= AchievementValue.REACHING_LEVEL_5)
            {
                gamePlaySocialService.UnlockAchievement ("YOUR_ACHIEVEMENT_ID_MAXLV");
            }
        }

        void OnFogAwayActive (bool started, int time)
        {
            if (playerData.OtherInfo.TotalYoloBoostUsed >= AchievementValue.TOTAL_YOLO_BOOST_USED)
            {
                gamePlaySocialService.UnlockAchievement ("YOUR_ACHIEVEMENT_ID_RADIO_GO_BOOM");
            }
        }

        void OnWatchAds ()
        {
            if (playerData.OtherInfo.WatchingAdsTimes >= AchievementValue.WATCHING_ADS_TIMES_1)
            {
                gamePlaySocialService.UnlockAchievement ("YOUR_ACHIEVEMENT_ID_ON_THE_RADIO");
            }
            if (playerData.OtherInfo.WatchingAdsTimes >= AchievementValue.WATCHING_ADS_TIMES_2)
            {
                gamePlaySocialService.UnlockAchievement ("YOUR_ACHIEVEMENT_ID_RADIO_DJ");
            }
        }

        void OnAddFriendFinished ()
        {
            if (playerData.OtherInfo.TotalInvitedFriends >= AchievementValue.TOTAL_INVITED_FRIENDS_1)
            {
                gamePlaySocialService.UnlockAchievement ("YOUR_ACHIEVEMENT_ID_ROAD_DOG");
            }
            if (playerData.OtherInfo.TotalInvitedFriends >= AchievementValue.TOTAL_INVITED_FRIENDS_2)
            {
                gamePlaySocialService.UnlockAchievement ("YOUR_ACHIEVEMENT_ID_ROAD_DOGPRO");
            }
        }

        void OnKillZombie ()
        {
            if (playerData.OtherInfo.LifeTimeZombiesKilled >= AchievementValue.LIFE_TIME_ZOMBIES_KILLED_1)
            {
                gamePlaySocialService.UnlockAchievement ("YOUR_ACHIEVEMENT_ID_ZOMBIE_IN_YOUR_ZONE");
            }
            if (playerData.OtherInfo.LifeTimeZombiesKilled >= AchievementValue.LIFE_TIME_ZOMBIES_KILLED_2)
            {
                gamePlaySocialService.UnlockAchievement ("YOUR_ACHIEVEMENT_ID_SEEING_STARS");
            }
        }
    }
}
