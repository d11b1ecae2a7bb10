/*
 * Visual side of one shop item tile: it holds the sprites, labels and buttons that the mediator
 * drives. Init stores the item data, then sets the price, icon, description and info-button
 * visibility, and starts the free-chest logic for the common chest. The other methods set the
 * price label and the payment-type artwork, and switch between a disabled look and a normal look.
 */
using System;
using I2.Loc;
using VellaDor.Zombie.Model;
using UnityEngine;
using strange.extensions.mediation.impl;

namespace VellaDor.Zombie.UI
{
    public class UIItemElementView : View
    {
        /// <summary>
        /// Copied from the item data during Init.
        /// </summary>
        public int itemID;

        [SerializeField]
        public tk2dTextMesh lbDescription;

        [SerializeField]
        public tk2dTextMesh lbPrice;

        public TMPro.TextMeshPro lbCurrentMultiplier;

        /// <summary>
        /// Assigned in Init before the common-chest logic runs, because InitFreeChest reads it
        /// through the view.
        /// </summary>
        public ItemData itemData;

        private BoxCollider2D box;

        public tk2dUIItem btnBuyItem;

        public tk2dSprite itemIcon;

        public tk2dSprite spBackground;

        public tk2dSprite paymentTypeIcon;

        public GameObject disableState;

        public tk2dUIItem btnInfo;

        public tk2dTextMesh lbFreeChestCoolDown;

        internal void Init(ItemData itemData)
        {

            this.itemData = itemData;
            // The price is formatted from BigPrice to two decimals; for the common chest,
            // InitFreeChest overwrites it straight away.
            SetPrice(ZombieMath.ConvertToWackyString(itemData.BigPrice, 2), itemData.paymentType);
            // This check is case-sensitive, so only descriptions containing lowercase "chest" keep
            // their prefab icon and description text.
            if (!itemData.Description.Contains("chest"))
            {
                SetIcon(itemData.Icon);
                SetDescription(itemData.Description);
            }
            if (itemData.Description == "Common chest")
            {
                GetComponent<UIItemElementMediator>().InitFreeChest();
            }


            itemID = itemData.ID;

            // The info button is shown only on chest items.
            btnInfo.gameObject.SetActive(itemData.Description.Contains("chest"));
        }

        internal void SetIcon(string iconName)
        {
            itemIcon.SetSprite(iconName.Trim());
        }

        internal void SetPrice(string price, PaymentType payment = PaymentType.Gas)
        {

            // A price that is exactly "0" is shown as the localized free text instead of the
            // digit.
            lbPrice.text = price.Equals("0") ? ScriptLocalization.Get("TID_TEXT_FREE") : price;
            switch (payment)
            {
                case PaymentType.Gas:
                    paymentTypeIcon.SetSprite("icon_gas");
                    spBackground.SetSprite("upgradeIcon_gas_background");

                    break;
                case PaymentType.Survivor:
                    paymentTypeIcon.SetSprite("icon_worker");
                    spBackground.SetSprite("upgradeIcon_survivor_background");

                    break;
                case PaymentType.Diamond:
                    paymentTypeIcon.SetSprite("icon_diamond");
                    // Only the diamond branch checks the background for null, so diamond tiles can
                    // have no background sprite.
                    if (spBackground != null)
                    {
                        spBackground.SetSprite("upgradeIcon_diamond_background");
                    }

                    break;
                default:
                    break;
            }
        }

        internal void SetDescription(string description)
        {
            lbDescription.text = description;
        }

        /// <summary>
        /// Diamond items only turn their price red; other payment types show the disabled overlay.
        /// </summary>
        internal void SetDisableState()
        {
            if (itemData.paymentType == PaymentType.Diamond)
            {
                lbPrice.color = Color.red;
            }
            else if (!disableState.activeSelf)
            {
                disableState.SetActive(true);
            }
        }


        /// <summary>
        /// Returns true when the overlay is hidden, so diamond items, which never use the overlay,
        /// stay enabled here even with a red price.
        /// </summary>
        internal bool GetState()
        {
            return !disableState.activeSelf;
        }
        /// <summary>
        /// Mirrors SetDisableState: diamond items get a white price, and other items hide the
        /// overlay if it is active.
        /// </summary>
        internal void SetEnableState()
        {
            if (itemData.paymentType == PaymentType.Diamond)
            {
                lbPrice.color = Color.white;
            }
            else if (disableState.activeSelf)
            {
                disableState.SetActive(false);
            }
        }
    }
}
