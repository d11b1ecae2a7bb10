/*
 * Confirms a survivor purchase. Open closes the current popup, stores the item and shows how many
 * survivors can be collected. Buy dispatches the buy signal with that item. Buy, cancel and close
 * all end in Close, which animates the popup away and opens the shop. Init has to run once to hook
 * up the buttons.
 */
using UnityEngine;
using DG.Tweening;
using VellaDor.Utils;
using VellaDor.Zombie.Model;

namespace VellaDor.Zombie.UI
{
	public class SurvivorConfirmPopup : MonoBehaviour
	{
		public ItemData survivorData;
		public tk2dUIItem btnClose, btnBuy, btnCancel;
		public tk2dTextMesh totalSurvivor;
		public void Init ()
		{
			btnCancel.OnClick += Close;
			btnBuy.OnClick += BtnBuy_OnClick;
			btnClose.OnClick += Close;
		}

		void BtnBuy_OnClick ()
		{
			ServiceLocator.Get<SignalManager> ().buyItemSignal.Dispatch (survivorData);
			Close ();
		}

		public void Open (ItemData data)
		{
			ServiceLocator.Get<PopupController> ().CloseCurrentPopup (true);
			this.survivorData = data;
			var amount = ZombieMath.NumberOfSurvivorCanBeCollected (ServiceLocator.Get<SignalManager> ().playerData);
			// An amount of 1 or less reads "Survivor", and a larger amount reads "Survivors".
			totalSurvivor.text = ZombieMath.ConvertToWackyString (amount, 2) + " " + (amount > 1 ? "Survivors" : "Survivor");
			PopupController.OpenWithAnimate (transform);
		}

		public void Close ()
		{
			PopupController.CloseWithAnimate (transform);
			ServiceLocator.Get<PopupController> ().Open (GamePopup.Shop);
		}
	}
}
