/*
 * One friend's avatar item: its mediator reads id to look up the picture, and Init puts the
 * downloaded sprite on facebookAva.
 */
using UnityEngine;
using VellaDor.Zombie.UI;
using VellaDor.Utils;
using VellaDor.HTTP;
using VellaDor.Zombie.Service;
using VellaDor.Zombie;
using strange.extensions.mediation.impl;

namespace VellaDor.Zombie.UI
{
    public class FriendAvaItemView : View
    {
        public SpriteRenderer facebookAva;
        public string id;

        public void Init(Sprite sprite)
        {
            facebookAva.sprite = sprite;
        }
    }
}
