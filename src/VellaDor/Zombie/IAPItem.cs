/*
 * Shows one in-app purchase offer from an IAPData record and buys its product ID through the IAP
 * service when its button is clicked. SetData replaces the whole record and refreshes price,
 * description and icon, while SetPrice changes only the price label. A price of exactly "0" shows
 * the localized free text instead.
 */
using UnityEngine;
using VellaDor.Service;
using VellaDor.Utils;
namespace VellaDor.Zombie{
[System.Serializable]
public class IAPData
{
	public string productID;
	public string price;
	public string icon;
	public string description;
}
public class IAPItem : MonoBehaviour
{
	public tk2dTextMesh lbPrice;
	public tk2dTextMesh lbDescription;
	public tk2dSprite spIAPIcon;
	public IAPData data;
	public tk2dSprite tagValue;
	public tk2dUIItem btnItem;
	public void SetData(IAPData data){
		this.data = data;
			lbPrice.text = data.price.Equals("0")?I2.Loc.ScriptLocalization.Get("TID_TEXT_FREE") : data.price;
		lbDescription.text = I2.Loc.ScriptLocalization.Get (data.description);
		spIAPIcon.SetSprite (data.icon);

	}
	void Awake(){
		btnItem.OnClick += OnClick;
	}

	public void SetPrice(string price){
		lbPrice.text = price.Equals("0")?I2.Loc.ScriptLocalization.Get("TID_TEXT_FREE") : price;
	}
	void OnClick(){
		ServiceLocator.Get<IAPService> ().BuyProductID (data.productID);
	}
}
}
