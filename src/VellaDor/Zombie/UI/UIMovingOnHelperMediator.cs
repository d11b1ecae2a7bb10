/*
 * Shows the helper object when survivors are gathered. It hides the helper when moving on starts
 * or is discarded, and when a popup closes while the previous popup is MovingOnReady. It starts
 * hidden at registration. Popup opens are listened for but change nothing.
 */
using VellaDor.Zombie.Common;
using strange.extensions.mediation.impl;
using UnityEngine;


namespace VellaDor.Zombie.UI
{
    public class UIMovingOnHelperMediator : EventMediator
    {
        #region Injects
        [Inject]
        public IPopupController popupController { get; set; }
        #endregion
        public override void OnRegister()
        {
            dispatcher.AddListener(GameEvent.InGamePopupOpen, PopupOpen);
            dispatcher.AddListener(GameEvent.InGamePopupClose, PopupClose);

            dispatcher.AddListener(GameEvent.GatherSurvivor, this.OnGartherSurvivor);
            dispatcher.AddListener(GameEvent.MovingOnDiscard, OnMovingOnDiscard);
            dispatcher.AddListener(GameEvent.MovingOnStart, OnMovingOnStart);
           

            // Hidden from registration, so the helper first appears only after a GatherSurvivor
            // event.
            gameObject.SetActive(false);
        }


        private void OnMovingOnStart()
        {
            gameObject.SetActive(false);
        }

        void OnGartherSurvivor()
        {
            gameObject.SetActive(true);
        }



        private void OnMovingOnDiscard()
        {
            gameObject.SetActive(false);
        }





        private void PopupOpen()
        {
            
        }

        private void PopupClose()
        {
            // previousPopup is checked for null before its Name is read.
            if(popupController.previousPopup != null && popupController.previousPopup.Name == GamePopup.MovingOnReady)
            {
                gameObject.SetActive(false);
            }
        }
    }
}
