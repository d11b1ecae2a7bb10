using VellaDor.Utils;
using strange.extensions.mediation.impl;

namespace VellaDor.Zombie.UI
{
    /// <summary>
    /// Tells what the rooms made during the coffee time that just ended; the shared close buttons
    /// leave it open, only its own button closes it.
    /// </summary>
    public class CoffeeTimeFinishPopupMediator : EventMediator, IPopupView
    {
        [Inject]
        public CoffeeTimeFinishPopupView view { get; set; }

        [Inject]
        public IPopupController popupController { get; set; }

        [Inject]
        public IPlayerData playerData { get; set; }

        public override void OnRegister()
        {
            popupController.PopupDict.Add(GamePopup.CoffeeTimeFinish, this);
            view.btnAwesome.OnClick += () => popupController.CloseCurrentPopup(true);
            gameObject.SetActive(false);
        }

        /// <summary>
        /// Opened as the boost ends, before the gas it counted is cleared.
        /// </summary>
        public void Open()
        {
            view.lbGasProduced.text = ZombieMath.ConvertToWackyString(playerData.Bonus.CoffeeTimeGasProduced, 2);
            gameObject.SetActive(true);
            PopupController.OpenWithAnimate(transform);
        }

        public void Close()
        {
            // Brings back the bottom buttons that coffee time put away.
            ServiceLocator.Get<ButtonController>().OpenAllButton(true);
            PopupController.CloseWithAnimate(transform);
        }

        public GamePopup Name => GamePopup.CoffeeTimeFinish;
    }
}
