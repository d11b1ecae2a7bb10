/*
 * Wraps the Facebook SDK for login, profile caching, profile pictures and friend invites.
 * PostConstruct registers the instance with the service locator and starts SDK initialization.
 * Once that completes, a logged-in user with no cached ID gets their profile fetched. Login also
 * fetches the profile on success, and the profile callback stores the ID, email and names in
 * PlayerPrefs. InviteFriend logs in first when needed and then calls itself again, returning only
 * newly invited IDs.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Facebook.Unity;
using VellaDor.Utils;
using UnityEngine.UI;
using Newtonsoft.Json;
using System.Linq;
using VellaDor.Zombie.Common;
using VellaDor.Zombie.Model;
using strange.extensions.context.api;

namespace VellaDor.Zombie.Service
{
    public class FacebookService : ISocialService
    {
        #region Implement ISocialService

        public FacebookService ()
        {

        }

        public void Init ()
        {
            FB.Init (OnInitComplete);
        }

        public void OnInitComplete ()
        {
            // The profile is fetched only when no FB_ID is cached, so an existing cache is not
            // refreshed at startup.
            if (IsLogin)
            {
                if (!PlayerPrefs.HasKey ("FB_ID"))
                {
                    FetchFBProfile ();
                }
            }
        }

        [PostConstruct]
        public void PostConstruct ()
        {
            ServiceLocator.Set<FacebookService> (this);
            this.Init ();
        }

        public void Login (Action<bool> callback)
        {
            Debugger.Log ("Facebook login");
            var perms = new List<string> () { "public_profile", "email", "user_friends" };
            // The result object is not inspected; success is judged by FB.IsLoggedIn after the
            // dialog closes.
            FB.LogInWithReadPermissions (perms, delegate (ILoginResult result) {
                if (FB.IsLoggedIn)
                {
                    FetchFBProfile ();
                    // The callback fires before the profile request returns, so PlayerPrefs may
                    // not yet hold the profile.
                    callback (true);
                }
                else
                {
                    callback (false);
                }
            });
        }

        void FetchFBProfile ()
        {
            FB.API ("/me?fields=first_name,last_name,email", HttpMethod.GET, FetchProfileCallback, new Dictionary<string, string> ());
        }

        void FetchProfileCallback (IGraphResult result)
        {
            // All four fields are read before any is written, so a missing email or name leaves
            // PlayerPrefs unchanged and only logs an error.
            try
            {
                Dictionary<string, object> data = (Dictionary<string, object>)result.ResultDictionary;
                string id = (string)data["id"];
                string email = (string)data["email"];
                string firstName = (string)data ["first_name"];
                string lastName = (string)data ["last_name"];

                PlayerPrefs.SetString ("FB_ID", id);
                PlayerPrefs.SetString ("FB_EMAIL", email);
                PlayerPrefs.SetString ("FB_FIRST_NAME", firstName);
                PlayerPrefs.SetString ("FB_LAST_NAME", lastName);
            }
            catch (Exception e)
            {
                Debugger.LogError ("Facebook profile exception: " + e.Message);
            }
        }

        public void GetProfilePicture (string id, Action<string> callback)
        {
            string path = string.Format ("/{0}/picture?redirect=false&height=256&width=256", id);
            FB.API (path, HttpMethod.GET, delegate (IGraphResult result) {
                // On an error or cancel the callback is never invoked, so callers get no url at
                // all.
                if (string.IsNullOrEmpty (result.Error) && !result.Cancelled)
                {
                    IDictionary data = result.ResultDictionary ["data"] as IDictionary;
                    string url = data ["url"] as string;
                    callback (url);
                }
                else
                {
                }
            });
        }

        public void Logout (Action<bool> callback)
        {
            FB.LogOut ();
            // Success is reported immediately, without checking the SDK's state.
            callback (true);
        }

        public bool IsLogin {
            get {
                return FB.IsLoggedIn;
            }
        }

        public void InviteFriend (List<string> currentFriendIDs, Action<List<string>> callback)
        {
            if (FB.IsLoggedIn)
            {
                FB.AppRequest (AppRequestMessage, null, null, null, null, null, AppRequestTitle, delegate (IAppRequestResult result) {
                    if (result.Cancelled)
                    {
                       callback(new List<string>());
                    }
                    else
                    {
                        List<string> listUserID = new List<string> ();
                        try
                        {
                            Debug.Log ("Raw Facebook Data : " + result.RawResult);
                            var facebookInviteResult = JsonConvert.DeserializeObject<FacebookInviteData> (result.RawResult);
                            // To holds comma-separated IDs; for To "111111,222,333333" with 111111
                            // already a friend, only 333333 is kept, since 222 is not longer than
                            // three characters.
                            string[] idList = facebookInviteResult.To.Split (new char[] { ',' });

                            for (int i = 0; i < idList.Length; i++)
                            {
                                if (!currentFriendIDs.Contains (idList [i]) && idList [i].Length > 3)
                                {
                                    listUserID.Add (idList [i]);
                                }
                            }
                        }
                        catch
                        {
                            // A failure while parsing, such as a missing To field, leaves the list
                            // empty instead of raising an error.
                            Debug.Log ("Invite 0 friend");
                        }
                        callback (listUserID);
                    }
                });
            }
            else
            {
                // If login fails, the callback is never invoked; on success InviteFriend runs
                // again and takes the logged-in branch.
                Login (delegate(bool done) {
                    if (done)
                    {
                        InviteFriend (currentFriendIDs, callback);
                    }
                });
            }
        }

        #endregion

        /// <summary>
        /// These are the message and title text shown in the app request dialog.
        /// </summary>
        string AppRequestMessage = "Come play this great game!";

        string AppRequestTitle = "Select friends to increase the productivity!";
    }
}
