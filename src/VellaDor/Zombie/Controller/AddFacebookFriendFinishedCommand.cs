using System;
using System.Collections.Generic;
using System.Linq;
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using VellaDor.Zombie.Common;

namespace VellaDor.Zombie.Controller
{
    /// <summary>
    /// The friends who joined from an invite: they are added to the player's friends and counted,
    /// and AddFriendFinished is sent with how many joined. The first friend starts payday.
    /// </summary>
    public class AddFacebookFriendFinishedCommand : Command
    {
        [Inject(ContextKeys.CONTEXT_DISPATCHER)]
        public IEventDispatcher dispatcher { get; set; }

        [Inject]
        public List<string> friendIDs { get; set; }

        [Inject]
        public IPlayerData playerData { get; set; }

        public override void Execute()
        {
            playerData.Detail.friendIDs = playerData.Detail.friendIDs.Concat(friendIDs).ToArray();
            playerData.Detail.totalFriends = playerData.Detail.friendIDs.Length;
            playerData.OtherInfo.TotalInvitedFriends += friendIDs.Count;
            dispatcher.Dispatch(GameEvent.AddFriendFinished, friendIDs.Count);

            if (playerData.Detail.totalFriends > 0 && !playerData.Bonus.IsFacebookFriendsActivated)
            {
                playerData.Bonus.IsFacebookFriendsActivated = true;
                playerData.Bonus.FacebookTimeRemain = Convert.ToInt64(TimeSpan.FromHours(ZombieGameConstant.FacebookExtendTimeHours).TotalSeconds);
                dispatcher.Dispatch(GameEvent.FirstTimeAddFriendSuccess);
                dispatcher.Dispatch(GameEvent.FacebookExtendTimeStarted);
            }
        }
    }
}
