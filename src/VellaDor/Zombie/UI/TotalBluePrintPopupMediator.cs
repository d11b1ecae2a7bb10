using strange.extensions.mediation.impl;

namespace VellaDor.Zombie.UI
{
    /// <summary>
    /// Shows the boxes held; its button opens the blueprint popup once the ninth room was
    /// unlocked, and before that the notice that blueprints are not there yet.
    /// </summary>
    public class TotalBluePrintPopupMediator : EventMediator, IPopupView
    {
        [Inject]
        public TotalBluePrintPopupView view { get; set; }

        [Inject]
        public IPopupController popupController { get; set; }

        [Inject]
        public IPlayerData playerData { get; set; }

        public override void OnRegister()
        {
            popupController.PopupDict.Add(GamePopup.TotalBluePrint, this);
            gameObject.SetActive(false);
            view.btnOpen.OnClick += delegate {
                popupController.Open(playerData.OtherInfo.IsUnlocked9thRoom ? GamePopup.BluePrintSystem : GamePopup.BluePrintUnAvailable);
            };
        }

        public void Open()
        {
            view.lbTotalToolBox.text = "x" + playerData.Detail.toolbox.ToString();
            view.lbTotalUniqueToolBox.text = "x" + playerData.Detail.uniqueToolBox.ToString();
            PopupController.OpenWithAnimate(transform);
        }

        public void Close()
        {
            PopupController.CloseWithAnimate(transform);
        }

        public GamePopup Name
        {
            get { return GamePopup.TotalBluePrint; }
        }
    }
}
