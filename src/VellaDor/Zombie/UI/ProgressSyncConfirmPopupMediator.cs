using strange.extensions.mediation.impl;

namespace VellaDor.Zombie.UI
{
	/// <summary>
	/// Asks the player to confirm the copy picked in the sync popup: OK goes on to the success
	/// popup, which keeps the choice; cancel goes back to the sync popup to pick again.
	/// </summary>
	public class ProgressSyncConfirmPopupMediator : EventMediator, IPopupView
	{
		[Inject]
		public ProgressSyncConfirmPopupView view { get; set; }

		[Inject]
		public IPopupController popupController { get; set; }

		public override void OnRegister()
		{
			popupController.PopupDict.Add(GamePopup.ProgressSyncConfirm, this);
			gameObject.SetActive(false);
			view.btnOK.OnClick += delegate {
				popupController.Open(GamePopup.ProgressSyncSuccess);
			};
			view.btnCancel.OnClick += delegate {
				popupController.Open(GamePopup.ProgressSync);
			};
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
			get { return GamePopup.ProgressSyncConfirm; }
		}
	}
}
