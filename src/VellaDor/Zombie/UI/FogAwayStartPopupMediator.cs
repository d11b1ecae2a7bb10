/*
 * Sells the fog-away boost in two ways. A click on the video button hands over to a rewarded video
 * in the RadioActivate zone. A click on the diamond button either charges the price and starts the
 * boost at once, or sends a player who is short of diamonds to the shop. The price is read from
 * FFDiamondConfig through the ServiceLocator when the popup opens and again at the click, so both
 * use the current value.
 */
using UnityEngine;
using VellaDor.Utils;
using VellaDor.Zombie.Common;
using VellaDor.Zombie.Model;
using VellaDor.Zombie.Service;
using strange.extensions.mediation.impl;

namespace VellaDor.Zombie.UI
{
	/// <summary>
	/// Offers the fog-away boost for a rewarded video or for diamonds; opened by the fog-away
	/// button, which has put the other buttons away.
	/// </summary>
	public class FogAwayStartPopupMediator : EventMediator, IPopupView
	{
		// ---------------- Injection ----------------------
		[Inject]
		public FogAwayStartPopupView view { get; set; }
		[Inject]
		public IPopupController popupController { get; set; }
		[Inject]
		public IPlayerData playerData { get; set; }
		[Inject]
		public IAdMediation adMediation { get; set; }
		[Inject]
		public FogAwayActiveSignal fogAwaySignal { get; set; }
		[Inject]
		public ChangeDiamondSignal changeDiamondSignal { get; set; }

		public override void OnRegister ()
		{
			popupController.PopupDict.Add(GamePopup.FogAwayStart, this);
			view.btnWatchAd.OnClick += OnClickWatchAd;
			view.btnBuyWithDiamond.OnClick += OnClickBuyWithDiamond;
			gameObject.SetActive (false);
		}

		// The boost comes when the video has finished (ViewVideoAdFinishedCommand).
		private void OnClickWatchAd ()
		{
			// When no video is ready in that zone, the click does nothing and the popup stays
			// open.
			if (adMediation.IsVideoAdsAvaliable(Zone.RadioActivate))
			{
				popupController.CloseCurrentPopup(true);
				adMediation.ShowVideoAds(Zone.RadioActivate);
			}
		}

		private void OnClickBuyWithDiamond ()
		{
			int price = ServiceLocator.Get<FFDiamondConfig>().RadioActiveYoloBoostDiamond;
			// Having exactly the price is enough: with 50 diamonds and a price of 50, the purchase
			// goes through and leaves 0.
			if (playerData.Detail.diamond >= price)
			{
				playerData.ExtraInfoForAnalytic.YoloBought++;
				popupController.CloseCurrentPopup(true);
				// The signal carries a change, not a total, so a price of 50 is sent as -50.
				changeDiamondSignal.Dispatch(-price);
				fogAwaySignal.Dispatch(false, ZombieGameConstant.FogAwaySecond);
				dispatcher.Dispatch(GameEvent.YoloBoostByDiamond, price);
			}
			else
			{
				// Short of diamonds, the diamond tab of the shop opens instead.
				ServiceLocator.Get<ButtonController>().OpenAllButton(false);
				ServiceLocator.Get<ShopViewToggleGroup>().ActiveDiamondShopView();
				popupController.Open(GamePopup.Shop);
			}
		}

		#region IPopupView implementation

		public void Open ()
		{
			int price = ServiceLocator.Get<FFDiamondConfig>().RadioActiveYoloBoostDiamond;
			view.priceText.text = price.ToString();
			// The colour is set only here, so it is not updated if the balance changes while the
			// popup is open.
			view.priceText.color = playerData.Detail.diamond >= price ? Color.white : Color.red;
			gameObject.SetActive (true);
			PopupController.OpenWithAnimate (this.transform);
		}

		public void Close ()
		{
			PopupController.CloseWithAnimate (this.transform);
		}

		public GamePopup Name {
			get { return GamePopup.FogAwayStart; }
		}
		#endregion
	}
}
