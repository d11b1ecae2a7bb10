/*
 * Runs the player info popup. On registration it hides the popup, registers it with the popup
 * controller under PlayerInfo, and wires the privacy and terms buttons to open their pages through
 * Application.OpenURL. Open shows the object, animates it in and fills the stats from player data;
 * Close only plays the close animation.
 */
using VellaDor.Zombie.Model;
using UnityEngine;
using strange.extensions.mediation.impl;
using VellaDor.Utils;

namespace VellaDor.Zombie.UI
{
    public class PlayerInfoPopupMediator : EventMediator, IPopupView
    {
        [Inject]
        public PlayerInfoPopupView view { get; set; }

        [Inject]
        public IPlayerData playerModel { get; set; }

        [Inject]
        public IPopupController popupController { get; set; }

        

        public override void OnRegister()
        {
            // Hidden at registration so it appears only when the controller calls Open.
            gameObject.SetActive(false);
            popupController.PopupDict.Add(GamePopup.PlayerInfo, this);
            
            view.stats.btnPravicy.OnClick += OnButtonPrivacyClick;
            view.stats.btnTos.OnClick += OnButtonTosClick;
        }

       

        void OnButtonPrivacyClick()
        {
            Application.OpenURL("http://www.gamestudio.example/privacypolicy");
        }

        void OnButtonTosClick()
        {
            Application.OpenURL("http://www.gamestudio.example/termsofservice");
        }

        public void Open()
        {
            gameObject.SetActive(true);
            PopupController.OpenWithAnimate(transform);
            // Stats are filled on every open, so values that changed since the last view are
            // shown.
            view.SetStatsView(playerModel);
        }


        public void Close()
        {
            PopupController.CloseWithAnimate(transform);
        }

        public GamePopup Name
        {
            get
            {
                return GamePopup.PlayerInfo;
            }
        }
    }
}
