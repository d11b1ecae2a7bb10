/*
 * Draws one inventory card, weapon or ability, from its data. A card that isn't owned shows a
 * placeholder or a greyed, possibly locked, icon; an owned card shows its icon, level, rarity
 * border and a progress bar of cards owned against cards the level requires. It also animates the
 * card's use/info drop-down and upgrade button in and out. The static choosedItem holds the card
 * whose menu is open, which the mediator closes before opening another one.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using VellaDor.Zombie.Common;
using VellaDor.Utils;
using DG.Tweening;
using VellaDor.Zombie.Data;
using VellaDor.Database.Google;

using VellaDor.Zombie.Battle;

namespace VellaDor.Zombie.UI {

	public class InventoryItemView : View {

		public tk2dSprite icon;
        public tk2dSprite iconGreyScale;
		public tk2dSprite rarityBoder;
		public tk2dTextMesh lbLevel;
		public tk2dSprite levelBG;
		public tk2dTextMesh lbCardQuantity;
		public tk2dTextMesh lbBtnUseRemove;//text in dropdown button 
		public GameObject dropdownList;
		public tk2dUIItem btnUse;
		public tk2dUIItem btnInfo;
		public tk2dUIItem btnItem;
		public tk2dUIItem btnUpGrade;
		public IWeaponAndAbility data;
		public tk2dUIProgressBar processBar;
		public tk2dSprite equipedIcon;
		public GameObject fullBarEffect;
        public GameObject newItemNote;
        public GameObject activeAbilityBG;
        public GameObject lockStatus;

        /// <summary>
        /// True while this card's depth is raised by 9 for its open menu; DisableOption lowers it
        /// back and clears the flag.
        /// </summary>
        public bool depth = false;

		public static InventoryItemView choosedItem = null;

		public void Init(IWeaponAndAbility data){//empty data for empty slot (This method is for init items, not for scroll new item to view)
			this.data = data;
            if (equipedIcon != null && data != null)
            {
                // The equipped marker shows for any non-zero stored room, not only the room being
                // viewed.
                equipedIcon.gameObject.SetActive(data.roomIdEquip != 0);
            }

            // Unowned branch: no data, or level 0 with no cards.
            if (data == null || (data.Cards == 0 && data.Level == 0)) {

				rarityBoder.SetSprite(DatabaseEnum.raritySprite [RarityType.Default]);
                // The placeholder sprite is picked by the parent's name or the icon's name.
                if (transform.parent.name == "WeaponContent" || icon.name == "Weapon")
                {
                    icon.SetSprite("weapon_default");
                }
                else
                {
                    icon.SetSprite("ability_default");
                }
                lbLevel.transform.parent.gameObject.SetActive (false);	
				processBar.gameObject.SetActive (false);	
				lbCardQuantity.gameObject.SetActive (false);	

                // A known but unowned card shows its own sprite greyed, and its lock shows when
                // unlockAt exceeds the player's total of unlocked rooms.
                if (data != null && iconGreyScale!=null)
                {
                    iconGreyScale.SetSprite(data.Name);
                    iconGreyScale.transform.parent.gameObject.SetActive(true);
                    icon.transform.parent.gameObject.SetActive(false);

                    if (lockStatus != null)
                    {
                       
                        lockStatus.SetActive(data.unlockAt > ServiceLocator.Get<SignalManager>().playerData.Detail.totalRoomIDUnlocked);
                       
                    }

                    
                }
                else if (iconGreyScale != null)
                {
                    // An empty slot shows the placeholder, not a greyed item drawn there before.
                    iconGreyScale.transform.parent.gameObject.SetActive(false);
                    icon.transform.parent.gameObject.SetActive(true);
                }

                if (levelBG!=null && activeAbilityBG!=null)
                {
                    if (data != null && data.isActiveAbility)
                    {
                        activeAbilityBG.SetActive(true);
                        // Without owned cards, the active-ability background is tinted
                        // half-transparent black.
                        activeAbilityBG.GetComponent<tk2dSprite>().color = new Color32(0,0,0,125);
                    }
                    else
                    {
                        activeAbilityBG.SetActive(false);
                    }
                }

				return;

			}
			lbLevel.transform.parent.gameObject.SetActive (true);
			processBar.gameObject.SetActive (true);
			lbCardQuantity.gameObject.SetActive (true);
            

            if (iconGreyScale != null)
            {
                iconGreyScale.transform.parent.gameObject.SetActive(false);
            }
            icon.transform.parent.gameObject.SetActive(true);
			icon.SetSprite (data.image);
			lbLevel.text = data.Level.ToString();
			// Kept as a float so the division below gives a fraction.
			float curValue = data.Cards;

            // The level is capped at 15 in the data itself before it indexes the card-level table.
            if (data.Level > 15)
            {
                data.Level = 15;
            }

			int maxValue = ConfigReader.ReadCardLevelData () [data.rarityType][data.Level];
			// A requirement of zero means the level has no next step, so the bar and count are
			// hidden.
			if (ConfigReader.ReadCardLevelData () [data.rarityType][data.Level] == 0) {
				processBar.gameObject.SetActive (false);	
				lbCardQuantity.gameObject.SetActive (false);	

			}
			lbCardQuantity.text = curValue.ToString () + "/" + maxValue.ToString ();
			// For example, 7 cards against a requirement of 10 give the label "7/10" and a bar at
			// 0.7; 12 cards fill the bar to 1, hide the fill sprite and show the full-bar effect.
			processBar.Value = (curValue / maxValue >= 1) ? 1: (curValue / maxValue);
			if (curValue >= maxValue) {
				processBar.slicedSpriteBar.gameObject.SetActive (false);
				fullBarEffect.SetActive (true);
			} else {
				processBar.slicedSpriteBar.gameObject.SetActive (true);
				fullBarEffect.SetActive (false);
			}

			rarityBoder.SetSprite (DatabaseEnum.raritySprite [data.rarityType]);

            // Errors in setting up the level badge are logged rather than thrown, so the rest of
            // Init still runs.
            try {
                if (levelBG != null)
                {
                    if (data.isActiveAbility)
                    {
                        // Active abilities get their own badge sprite at a fixed local position
                        // and a full-colour background.
                        levelBG.SetSprite("active_ability_level");
                        levelBG.gameObject.transform.localPosition = new Vector3(-5.55f, 6.25f, 0f);
                        if (activeAbilityBG != null)
                        {
                            activeAbilityBG.SetActive(true);
                            activeAbilityBG.GetComponent<tk2dSprite>().color = new Color32(255, 255, 255, 255);
                        }
                    }
                    else
                    {
                        levelBG.SetSprite("item_level");
                        if (activeAbilityBG != null)
                        {
                            activeAbilityBG.SetActive(false);
                        }
                    }
                    newItemNote.SetActive(data.isNew);
                  
                }
            }
            catch (System.Exception ex)
            {
                Debug.Log(ex.Message);
            }

            // An owned card never shows the lock.
            if(lockStatus!=null)
               lockStatus.SetActive(false);
        }

        public void ShowUseAndInfoPopup(bool isOn = true)
		{

            if (isOn)
            {
                dropdownList.SetActive(true);
                // When opening, the button reads "remove" in red if the card is equipped in the
                // current room, and "use" in white otherwise.
                if (data.roomIdEquip == RoomView.currentRoomView.RoomID + 1)
                {
                    lbBtnUseRemove.text = "remove";
                    lbBtnUseRemove.color = Color.red;

                }
                else
                {
                    lbBtnUseRemove.text = "use";
                    lbBtnUseRemove.color = Color.white;
                }
            }else
            {
                // Closing a list that is already hidden is skipped, so no tween runs.
                if (!dropdownList.activeSelf) return;
            }

            // Scales in or out over 0.12 s and sets the active state only when the tween
            // completes, so the shrink is visible before the list is hidden.
            dropdownList.transform.DOScale(isOn ? Vector3.one : Vector3.zero, 0.12f).OnComplete(
                () => {
                    dropdownList.SetActive(isOn);
                }

            );
		}
		public void ShowUpGradeButton(bool isOn = true)
		{
			// Cards without an upgrade button ignore the call.
			if (btnUpGrade == null) {
				return;
			}
            if (isOn)
            {
                btnUpGrade.gameObject.SetActive(true);
            }
            else
            {
                // As with the drop-down, hiding a button that is already inactive is skipped.
                if (!btnUpGrade.gameObject.activeSelf) return;
            }

            btnUpGrade.transform.DOScale(isOn ? Vector3.one : Vector3.zero, 0.12f).OnComplete(
                () => {
                    btnUpGrade.gameObject.SetActive(isOn);
                }

            );
		}

		public void DisableOption()
		{
			// Undoes the depth raise only once, then hides both menus.
			if (depth) {
				transform.AdjustDepth(-9);
				depth = false;
			}
			ShowUseAndInfoPopup(false);
			ShowUpGradeButton(false);
		}
	}
}
