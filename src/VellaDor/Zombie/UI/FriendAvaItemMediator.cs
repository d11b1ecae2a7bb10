/*
 * On registration, asks the Facebook social service for the profile picture URL of the view's
 * friend ID. It then downloads the image with WWW, scales the avatar and hands the view a sprite
 * built from the texture.
 */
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
    public class FriendAvaItemMediator : EventMediator
    {
        [Inject]
        public FriendAvaItemView view { get; set; }

        [Inject(SocialServiceProvider.Facebook)]
        public ISocialService socialService { get; set; }

        public override void OnRegister()
        {
            Init();
        }

        public void Init()
        {
            socialService.GetProfilePicture(view.id, GetProfilePictureCallback);
        }

        void GetProfilePictureCallback(string url)
        {
            // The download runs as a coroutine on this mediator's own GameObject.
            StartCoroutine(fetchProfilePic(url));
        }

        IEnumerator fetchProfilePic(string url)
        {
            WWW www = new WWW(url);

            yield return www;

            Texture2D texture = www.texture;

            // The scale makes any texture width map to 748.8 units at scale 1: a 256-pixel-wide
            // texture gives 2.925 on x and y.
            float scaleNum = 748.8f / texture.width;

            view.facebookAva.gameObject.transform.localScale = new Vector3(scaleNum, scaleNum, 1);

            // The sprite covers the full texture with a centered pivot.
            view.Init(Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f)));
        }
    }
}
