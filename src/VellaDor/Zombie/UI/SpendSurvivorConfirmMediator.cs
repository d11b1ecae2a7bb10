using VellaDor.Utils;
using VellaDor.Zombie.Model;
using strange.extensions.mediation.impl;

namespace VellaDor.Zombie.UI
{
	/// <summary>
	/// Confirm popup for a survivor-paid shop item that costs at least 30% of the survivors.
	/// The shop row sets itemdata before it opens the popup.
	/// </summary>
	public class SpendSurvivorConfirmMediator : EventMediator, IPopupView
	{
		[Inject]
		public SpendSurvivorConfirmView view { get; set; }

		[Inject]
		public IPopupController popupController { get; set; }

		[Inject]
		public BuyItemSignal buyItemSignal { get; set; }

		public ItemData itemdata;

		public override void OnRegister()
		{
			ServiceLocator.Set(this);
			popupController.PopupDict.Add(GamePopup.SpendSurvivorConfirm, this);
			view.btnBuy.OnClick += OnBuyClick;
			view.btnCancel.OnClick += OnCancelClick;
			gameObject.SetActive(false);
		}

		/// <summary>
		/// Buys the item as the shop row would have, then goes back to the shop.
		/// </summary>
		void OnBuyClick()
		{
			buyItemSignal.Dispatch(itemdata);
			popupController.Open(GamePopup.Shop);
		}

		void OnCancelClick()
		{
			popupController.Open(GamePopup.Shop);
		}

		public GamePopup Name
		{
			get { return GamePopup.SpendSurvivorConfirm; }
		}

		public void Open()
		{
			view.lbPrice.text = ZombieMath.ConvertToWackyString(itemdata.BigPrice, 2);
			PopupController.OpenWithAnimate(transform);
		}

		public void Close()
		{
			PopupController.CloseWithAnimate(transform);
		}
	}
}
