/*
 * Holds the scene references FacebookFriendListMediator drives: the time-left and bonus labels,
 * the avatar prefab it clones, and the add-friend button.
 */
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
    public class FacebookFriendListView : View
    {
        public tk2dTextMesh lbTimeLeft;
        public tk2dTextMesh lbBonusValue;
        public GameObject itemTemplate;
        public GameObject btnAddFriend;
    }
}
