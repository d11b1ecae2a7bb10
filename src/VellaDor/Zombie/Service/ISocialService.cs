/*
 * Login, logout, friend invites and profile pictures report results through callbacks instead of
 * return values, and IsLogin reads login state.
 */
namespace VellaDor.Zombie.Service
{
    using System;
    using System.Collections.Generic;

    public interface ISocialService
    {
        void Init();

        void Login(Action<bool> callback);

        void Logout(Action<bool> callback);

        bool IsLogin { get;}

        void InviteFriend(List<string> currentFriendIDs, Action<List<string>> callback);

        void GetProfilePicture(string id, Action<string> callback);
    }
}
