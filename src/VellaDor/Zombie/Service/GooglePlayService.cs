using UnityEngine;
using System;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using strange.extensions.context.api;
using VellaDor.Utils;
using VellaDor.Zombie.Common;
using VellaDor.Zombie.Service;
using VellaDor.Zombie.Model;

namespace VellaDor.Zombie.Service
{
    public class GooglePlayService : IGamePlaySocialService
    {
        #region ISocialService Implement

        [Inject(ContextKeys.CONTEXT_DISPATCHER)]
        public strange.extensions.dispatcher.eventdispatcher.api.IEventDispatcher dispatcher {
            get;
            set;
        }

        public GooglePlayService ()
        {
        }

        public void Init ()
        {
            #if UNITY_EDITOR
            return;
            #endif
            PlayGamesPlatform.InitializeInstance (PlayGamesClientConfiguration.DefaultConfiguration);
            PlayGamesPlatform.Activate ();
        }

        public void Login (Action<bool> callback)
        {
            #if UNITY_EDITOR
            return;
            #endif
            if (!IsLogin)
            {
                Social.localUser.Authenticate (delegate(bool success) {
                    if (success)
                    {
                        try
                        {
                            ServiceLocator.Get<SignalManager> ().dispatcher.Dispatch (GameEvent.LoginToGameService);
                            //Get last game player game center id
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
                        catch (Exception e)
                        {
                            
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
        }

        public void Logout (Action<bool> callback)
        {
            #if UNITY_EDITOR
            return;
            #endif
            PlayGamesPlatform.Instance.SignOut ();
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

        public void InviteFriend (System.Collections.Generic.List<string> currentFriendIDs, Action<System.Collections.Generic.List<string>> callback)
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
            Social.ShowLeaderboardUI ();
        }

        public void UnlockAchievement (string achievementID)
        {
            #if UNITY_EDITOR
            #else
            Social.ReportProgress (achievementID, 100f, delegate(bool success) {

            });
            #endif
        }

        public void IncrementAchievement (string achievemntID, int nextStep)
        {
            #if UNITY_EDITOR
            #else
            PlayGamesPlatform.Instance.IncrementAchievement (achievemntID, nextStep, delegate(bool success) {

            });
            #endif
        }

        #endregion
    }
}
