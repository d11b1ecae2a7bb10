using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using VellaDor.Utils;
using VellaDor.Zombie.Common;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;

namespace VellaDor.Zombie.UI
{
	/// <summary>
	/// Inventory popup of the current room: a slot for every weapon in the weapon tab and for
	/// every active, then passive, ability in the ability tab. The slots are made once the saved
	/// cards are loaded, drawn again on every open and whenever their item's cards or room change.
	/// Over them, the info panel of an item and the confirm before moving an item from another room.
	/// </summary>
	public class InventoryMediator : EventMediator, IPopupView
	{
		[Inject]
		public InventoryView view { get; set; }

		[Inject]
		public IPopupController popupController { get; set; }

		[Inject]
		public IWeaponAndAbilityCollection weaponAndAbilityCollection { get; set; }

		private const string ItemTemplate = "Prefabs/InventoryItem";

		public List<InventoryItemView> listWeaponItemView = new List<InventoryItemView>();
		public List<InventoryItemView> listAbilityItemView = new List<InventoryItemView>();

		public override void OnRegister()
		{
			ServiceLocator.Set(this);
			popupController.PopupDict.Add(GamePopup.Inventory, this);
			view.btnBack.OnClick += OnBackButtonClick;
			view.inventory.toggleButtonGroup.OnChange += OnTabChange;
			dispatcher.AddListener(GameEvent.LoadDataSuccess, OnLoadDataSuccess);
			dispatcher.AddListener(GameEvent.OnCardQuantityChange, OnCardQuantityChange);
			dispatcher.AddListener(GameEvent.ShowWeaponAndAbilityInfoPopup, OnShowInfo);
			dispatcher.AddListener(GameEvent.ShowEquipWeaponAndAbilityConfirm, OnShowEquipConfirm);
			view.itemInfo.btnClose.OnClick += () => view.itemInfo.gameObject.SetActive(false);
			view.equipConfirm.btnYes.OnClick += OnEquipConfirmed;
			view.equipConfirm.btnNo.OnClick += () => view.equipConfirm.gameObject.SetActive(false);
			view.itemInfo.gameObject.SetActive(false);
			view.equipConfirm.gameObject.SetActive(false);
			gameObject.SetActive(false);
		}

		private void OnLoadDataSuccess()
		{
			GameObject template = Resources.Load<GameObject>(ItemTemplate);
			CreateItems(template, weaponAndAbilityCollection.weaponCollection.data, view.inventory.WeaponContent, listWeaponItemView);
			CreateItems(template, weaponAndAbilityCollection.activeAbilityCollection.data, view.inventory.AbilityContent, listAbilityItemView);
			CreateItems(template, weaponAndAbilityCollection.passiveAbilityCollection.data, view.inventory.AbilityContent, listAbilityItemView);
		}

		private void CreateItems(GameObject template, IEnumerable<IWeaponAndAbility> items, Transform content, List<InventoryItemView> list)
		{
			foreach (IWeaponAndAbility data in items)
			{
				GameObject item = GameObject.Instantiate(template);
				item.transform.SetParent(content, false);
				InventoryItemView itemView = item.GetComponent<InventoryItemView>();
				itemView.Init(data);
				list.Add(itemView);
			}
		}

		private void OnCardQuantityChange(IEvent payLoad)
		{
			foreach (InventoryItemView item in listWeaponItemView.Concat(listAbilityItemView).Where(e => e.data.Name == (string)payLoad.data))
			{
				item.Init(item.data);
			}
		}

		private void OnShowInfo(IEvent payLoad)
		{
			IWeaponAndAbility data = (IWeaponAndAbility)payLoad.data;
			view.itemInfo.lbName.text = data.DisplayName;
			view.itemInfo.lbLevel.text = data.Level.ToString();
			view.itemInfo.lbDescription.text = data.Description;
			view.itemInfo.gameObject.SetActive(true);
		}

		private void OnShowEquipConfirm()
		{
			view.equipConfirm.lbMessage.text = InventoryItemMediator.currentItem.view.data.DisplayName + " is used in another room. Move it here?";
			view.equipConfirm.gameObject.SetActive(true);
		}

		/// <summary>
		/// The slot that asked for the confirm equips its item here, which takes it out of the
		/// other room.
		/// </summary>
		private void OnEquipConfirmed()
		{
			view.equipConfirm.gameObject.SetActive(false);
			InventoryItemMediator.currentItem.UseItem();
		}

		private void OnTabChange(tk2dUIToggleButtonGroup group)
		{
			ShowTab((InventoryDefine)group.SelectedIndex);
		}

		private void ShowTab(InventoryDefine tab)
		{
			view.inventory.WeaponContent.gameObject.SetActive(tab == InventoryDefine.Weapon);
			view.inventory.AbilityContent.gameObject.SetActive(tab == InventoryDefine.Ability);
		}

		public void OnBackButtonClick()
		{
			popupController.CloseCurrentPopup(true);
		}

		public GamePopup Name
		{
			get { return GamePopup.Inventory; }
		}

		/// <summary>
		/// Draws every slot from its current cards and equip state, then reports the open, which
		/// the first-chest tutorial waits for.
		/// </summary>
		public void Open()
		{
			foreach (InventoryItemView item in listWeaponItemView)
			{
				item.Init(item.data);
			}
			foreach (InventoryItemView item in listAbilityItemView)
			{
				item.Init(item.data);
			}
			ShowTab((InventoryDefine)view.inventory.toggleButtonGroup.SelectedIndex);
			PopupController.OpenWithAnimate(transform);
			dispatcher.Dispatch(GameEvent.OnOpenInventory);
		}

		public void Close()
		{
			PopupController.CloseWithAnimate(transform);
		}
	}
}
