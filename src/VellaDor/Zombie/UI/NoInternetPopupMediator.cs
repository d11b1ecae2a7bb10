/*
 * Registers the no-internet popup with the popup controller, keeps it hidden until opened, and
 * closes it from its Got It button.
 */
using VellaDor.Utils;
using VellaDor.Zombie.Common;
using DG.Tweening;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace VellaDor.Zombie.UI
{
    public class NoInternetPopupMediator : EventMediator, IPopupView
    {
        [Inject]
        public NoInternetPopupView view { get; set; }

        [Inject]
        public IGlobalGameState gameState { get; set; }

        [Inject]
        public IPopupController popupController { get; set; }

        public override void OnRegister()
        {
            popupController.PopupDict.Add(GamePopup.NoInternet, this);
            gameObject.SetActive(false);
            view.gotItButton.OnClick += View_gotItButton_OnClick;
        }

        void View_gotItButton_OnClick()
        {
            // In the AddFriend state the state stays as it is and OpenAllButton is not called; any
            // other state becomes Normal with the buttons re-enabled. ChangeGameState is
            // dispatched either way, before the popup closes.
            if (gameState.currentState != GameState.AddFriend)
            {
                gameState.currentState = GameState.Normal;
                ServiceLocator.Get<ButtonController>().OpenAllButton();
            }

            dispatcher.Dispatch(GameEvent.ChangeGameState, gameState.currentState);
            popupController.CloseCurrentPopup();
        }

        public void Open()
        {
            PopupController.OpenWithAnimate(transform);
        }

        public void Close()
        {
            PopupController.CloseWithAnimate(transform);
        }

        public GamePopup Name
        {
            get
            {
                return GamePopup.NoInternet;
            }
        }
    }
}
