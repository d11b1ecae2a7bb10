/*
 * Turns taps on one weapon or ability card in the inventory into equip, unequip, info,
 * unlock-notice and upgrade requests, sent as signals and dispatcher events. Tapping the card
 * first closes whichever card's menu is open, then opens either the upgrade button or the use/info
 * drop-down, whose buttons then act on the view's data. The static currentItem lets the popups
 * opened by those events find the card that raised them. Room ids are stored offset by one, so a
 * stored value below one means unequipped.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using VellaDor.Zombie.Common;
using VellaDor.Database.Google;
using VellaDor.Zombie.Battle;
using VellaDor.Utils;
using DG.Tweening;
using VellaDor.Zombie.Data;

namespace VellaDor.Zombie.UI{

	public class InventoryItemMediator : EventMediator {
        
		[Inject] public  InventoryItemView view { get; set; }
		[Inject] public RoomViewModelCollection roomModelCollection { get; set; }
		[Inject] public EquipWeaponAndAbilitySignal equipWeaponAndAbilitySignal { get; set; }
		[Inject] public ChangeQuantityWeaponCardQuantitySignal changeCardSignal { get; set; }

        /// <summary>
        /// Set just before dispatching a confirm, info popup or upgrade, so the handlers of those
        /// events can reach this card.
        /// </summary>
        public static InventoryItemMediator currentItem;
        private const float MIN_Y_TO_VIEW_DROP_DOWN = -19.1f;
        /// <summary>
        /// Tick count taken when the card is pressed and compared when it is released.
        /// </summary>
        long holdItemTime = 0;
		
		public override void OnRegister(){
			view.btnUse.OnClick += OnButtonUseOrRemoveClick;
			view.btnInfo.OnClick += OnButtonInfoClick;
			view.btnItem.OnClick += OnButtonItemClick;
			if(view.btnUpGrade!=null){
				view.btnUpGrade.OnClick += OnButtonUpGradeClick;
			}

			// Press-and-hold handlers are only hooked up when cheats are allowed.
			if (GlobalSettings.allowCheat)
			{
				view.btnItem.OnDown += OnBtnItemDown;
				view.btnItem.OnUp += OnBtnItemUp;

			}

		}
        private void OnBtnItemDown()
        {
            holdItemTime = AlleyDateTime.NowTicks();
        }

        private void OnBtnItemUp()
        {
            // A hold longer than one reported second adds cards: 1 for a level-0 card, otherwise
            // the count the table requires for the card's rarity and current level.
            if (AlleyDateTime.GetLastSeconds(holdItemTime) > 1)
            {
                changeCardSignal.Dispatch(view.data.Name, (view.data.Level == 0) ? 1 : ConfigReader.ReadCardLevelData()[view.data.rarityType][view.data.Level]);

            }
        }

		public void OnButtonUseOrRemoveClick()
        {
            // The button toggles: it removes when this card is equipped in the room being viewed,
            // and uses otherwise.
            if (view.data.roomIdEquip == RoomView.currentRoomView.RoomID + 1)
            {
                OnButtonRemoveClick();
            }
            else
            {
                OnButtonUseClick();
            }
        }

		public void OnButtonUseClick(){
			// Equips at once when the card is free (stored room below one) or already in this
			// room; if it sits in another room, it asks for confirmation first and leaves this
			// card in currentItem for the confirm handler.
			if (view.data.roomIdEquip < 1 || view.data.roomIdEquip == RoomView.currentRoomView.RoomID+1)
            {
                UseItem();
			}
			else {
                currentItem = this;
                dispatcher.Dispatch(GameEvent.ShowEquipWeaponAndAbilityConfirm);
			}

            view.DisableOption();
        }
	
        public void OnButtonRemoveClick() 
        {
            dispatcher.Dispatch(GameEvent.RemoveWeaponOrAbility, view.data);

            // Abilities raise an extra OnRemoveAbility event, and both kinds then report a
            // quantity change, send a null UseWeaponAndAbility and close the drop-down.
            if (view.data.isWeapon)
            {
                RoomView.currentRoomView.RemoveWeapon();
            }
            else
            {
                RoomView.currentRoomView.RemoveAbility();
                dispatcher.Dispatch(GameEvent.OnRemoveAbility);
            }

            dispatcher.Dispatch(GameEvent.OnCardQuantityChange, view.data.Name);
            dispatcher.Dispatch(GameEvent.UseWeaponAndAbility, null);
            view.ShowUseAndInfoPopup(false);
        }

        public void UseItem()
        {
            // The signal carries the room id plus one, matching how roomIdEquip is stored.
            equipWeaponAndAbilitySignal.Dispatch(view.data.Name, RoomView.currentRoomView.RoomID + 1);
            if (!view.data.isWeapon)
            {
                dispatcher.Dispatch(GameEvent.OnEquipAbility, view.data.Name);
            }
            else
            {
                dispatcher.Dispatch(GameEvent.OnEquipWeapon, view.data.Name);
            }
        }

		public void OnButtonInfoClick(){

            currentItem = this;
            dispatcher.Dispatch(GameEvent.ShowWeaponAndAbilityInfoPopup, view.data);
			view.DisableOption();
		}

		public void OnButtonItemClick(){

			//Close current menu
			if (InventoryItemView.choosedItem != null) {
				InventoryItemView.choosedItem.DisableOption ();
				InventoryItemView.choosedItem = null;
			}

			// A card with no data, or with no cards at level 0, is locked: only one that has data
			// reports the click, and none of them gets a menu.
			if (view.data == null || (view.data.Cards == 0 && view.data.Level == 0)) {
				if (view.data != null) {
					dispatcher.Dispatch (GameEvent.OnClickOnLockItem, view.data);
				}
				return;
			}
            if (view.data.isNew)
            {
                view.data.isNew = false;
                view.newItemNote.SetActive(false);
            }
            ShowDropDown();

            // Scrolls the parent so the card rises to the limit, leaving room for the menu below
            // it; for a card at y = -21 the parent moves up 1.9 over 0.5 s.
            if (transform.position.y < MIN_Y_TO_VIEW_DROP_DOWN)
            {
                transform.parent.DOMoveY(transform.parent.position.y + MIN_Y_TO_VIEW_DROP_DOWN - transform.position.y, 0.5f).SetEase(Ease.OutBack);
            }

        }

        public void ShowDropDown()
        {
            InventoryItemView.choosedItem = view;
            InventoryItemView.choosedItem.transform.AdjustDepth(9);
            InventoryItemView.choosedItem.depth = true;

            // The upgrade button shows when owned cards reach the table's requirement for the
            // current level and that requirement is non-zero, since zero marks a level with no
            // further upgrade.
            if (view.data.Cards >= ConfigReader.ReadCardLevelData()[view.data.rarityType][view.data.Level] && ConfigReader.ReadCardLevelData()[view.data.rarityType][view.data.Level]!=0)
            {
                view.ShowUpGradeButton();
            }
            else
            {
                view.ShowUseAndInfoPopup(true);
            }
        }
		public void OnButtonUpGradeClick(){
           
            currentItem = this;

			// Spends the required cards and raises the level; if the next level requires zero
			// cards, the bar and count are hidden. Init then redraws the card from the changed
			// data.
			view.data.Cards -= ConfigReader.ReadCardLevelData () [view.data.rarityType][view.data.Level];
			view.data.Level ++;
			if (ConfigReader.ReadCardLevelData () [view.data.rarityType][view.data.Level] == 0) {
				view.processBar.gameObject.SetActive (false);	
				view.lbCardQuantity.gameObject.SetActive (false);	

			}
			view.ShowUpGradeButton (false);
			view.Init (view.data);
			dispatcher.Dispatch (GameEvent.OnCardQuantityChange, view.data.Name);
			dispatcher.Dispatch (GameEvent.OnUpgradeItem);

		}

	}
}
