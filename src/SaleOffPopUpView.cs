/*
 * Holds the sale label and purchasable item that the sale mediator fills.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using VellaDor.Zombie;
using VellaDor.Zombie.UI;

public class SaleOffPopUpView : View
{
	public TMPro.TextMeshPro lbSaleText;
	public IAPItem item;
}
