/*
 * Runs a sale popup that offers one diamond pack and buys it through the in-app purchase service.
 * At registration the mediator adds itself to the popup controller and the service locator and
 * starts hidden. SetData fills the item from two parallel arrays and then tries to show the
 * store's localized price. The same price update runs whenever the store finishes initializing.
 * Open listens for the IAP service event so that a purchase closes the popup and returns the game
 * to the normal state. Close removes that listener and dispatches BuySaleOff.
 */
using System;
using UnityEngine;
using Facebook.Unity;
using DG.Tweening;
using strange.extensions.mediation.impl;
using VellaDor.Service;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using I2.Loc;
using UnityEngine.UI;
using VellaDor.Zombie;
using VellaDor.Zombie.Model;
using VellaDor.Zombie.UI;
using VellaDor.Utils;




public class SaleOffPopUpMediator : EventMediator,IPopupView
{
	[Inject]
	public SaleOffPopUpView view {set;get;}
	[Inject]
	public IPopupController popupController { set; get; }
	[Inject]
	public IPlayerData playerData{ get; set; }
	[Inject]
	public IGlobalGameState gameState { set; get; }


	private int salePercent;
	private bool bestValue;
	private int pack;
	/// <summary>
	/// iapID and price are parallel arrays indexed by pack: the first three entries are best-value
	/// packs and the last three are popular ones. The price strings stay on screen until the store
	/// supplies a localized price.
	/// </summary>
	private string[] iapID = new string[] {
		"com.vellador.finalfortress.diamond.saleoff50.bestvalue",
		"com.vellador.finalfortress.diamond.saleoff30.bestvalue",
		"com.vellador.finalfortress.diamond.saleoff20.bestvalue",
		"com.vellador.finalfortress.diamond.saleoff50.popular",
		"com.vellador.finalfortress.diamond.saleoff30.popular",
		"com.vellador.finalfortress.diamond.saleoff20.popular",
	};
	private string[] price=new string[]{"9.99$","13.99$","15.99$","4.99$","6.99$","7.99$"};

	public override void OnRegister ()
	{
		popupController.PopupDict.Add (GamePopup.SaleOff, this);
		ServiceLocator.Set (this);
		gameObject.SetActive (false);
		// This subscription stays for the mediator's lifetime, so a store that finishes
		// initializing after SetData still replaces the fallback price.
		IAPService.OnInitializationFinished += OnInitializationFinished;
	}

	void OnBuySuccess(){
		popupController.CloseCurrentPopup(true);
		ServiceLocator.Get<ButtonController> ().OpenAllButton (true);
		gameState.currentState = GameState.Normal;
		dispatcher.Dispatch (VellaDor.Zombie.Common.GameEvent.ChangeGameState, gameState.currentState);
	}
	public void Close(){
		PopupController.CloseWithAnimate (transform);
		dispatcher.Dispatch (VellaDor.Zombie.Common.GameEvent.BuySaleOff);
		dispatcher.RemoveListener (VellaDor.Zombie.Common.GameEvent.IAPService, OnBuySuccess);
	}

	public void Open(){
		gameObject.SetActive (true);
		PopupController.OpenWithAnimate (transform);
		dispatcher.AddListener (VellaDor.Zombie.Common.GameEvent.IAPService, OnBuySuccess);
	}

	public GamePopup Name {get{ return GamePopup.SaleOff; }}

	/// <summary>
	/// pack must be 0 to 5 because it indexes both arrays. bestValue separately picks the icon,
	/// description and tag, so it is not derived from pack.
	/// </summary>
	public void SetData(int salePercent, bool bestValue,int pack){
		this.salePercent = salePercent;
		this.bestValue = bestValue;
		this.pack = pack;
		view.lbSaleText.text = string.Format (ScriptLocalization.Get ("TID_POPUP_SALEOFF_PERCENT"), salePercent);
		view.item.data.productID = iapID [pack];
		view.item.data.price = price[pack];
		view.item.data.icon = bestValue ? "upgradeIcon_IAP_6000diamonds" : "upgradeIcon_IAP_1500diamonds";
		view.item.data.description = bestValue ? "TID_IAP_4000" : "TID_IAP_1500";
		view.item.SetData (view.item.data);
		view.item.tagValue.SetSprite (bestValue ? "tag_bestValue" : "tag_popular");
		// A store that finished initializing earlier gives its localized price now.
		OnInitializationFinished (true);
	}

	void OnInitializationFinished(bool success)
	{
		// If the store is not ready or initialization failed, the fallback price from the array
		// stays.
		if (ServiceLocator.Get<IAPService> ().StoreController == null || !success) {
			return;
		}

		Product product =  ServiceLocator.Get<IAPService> ().StoreController.products.WithStoreSpecificID (view.item.data.productID);
		// An ID the store doesn't know makes the lookup fail inside the try, and the fallback
		// price is kept. For example, 4.99 with USD becomes "4.99USD" and 5.00 becomes "5USD",
		// because "0.##" drops trailing zeros.
		try {
			view.item.data.price = product.metadata.localizedPrice.ToString ("0.##")+product.metadata.isoCurrencyCode.ToString ();
			view.item.SetPrice (view.item.data.price);
		} catch (System.Exception) {}
	}
}
