/*
 * Registers this popup with the injected popup controller under GamePopup.BluePrintUnAvailable and
 * hides it. After that the controller shows and hides it through PopupController's shared
 * animations.
 */
using strange.extensions.mediation.impl;

namespace VellaDor.Zombie.UI
{
    public class BluePrintUnAvailablePopupMediator : EventMediator, IPopupView
    {
        [Inject]
        public IPopupController popupController { get; set; }

        /// <summary>
        /// Runs after injection, so popupController is already set when this is called.
        /// </summary>
        public override void OnRegister()
        {
            popupController.PopupDict.Add(GamePopup.BluePrintUnAvailable, this);
            gameObject.SetActive(false);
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
            get { return GamePopup.BluePrintUnAvailable; }
        }
    }
}
