/*
 * Holds the coffee-time start popup's widgets and two display toggles. ShowCoffeeTimeReady swaps
 * the ready and unavailable objects. ShowFreeCoffeeTime swaps the free and diamond buttons, and
 * while the free offer is shown it also fades the ad button and turns it off.
 */
using strange.extensions.mediation.impl;
using UnityEngine;
using DG.Tweening;
using Debugger = VellaDor.Zombie.Common.Debugger;

namespace VellaDor.Zombie.UI
{
    public class CoffeeTimeStartPopupView : View
    {
        public tk2dUIItem btnActivate;
        public tk2dUIItem btnRefillWithDiamond;
        public tk2dTextMesh priceText;
        public tk2dUIItem btnFreeCoffeeTime;
        public tk2dTextMesh coffeeCoutnDown;
        public GameObject coffeeTimeUnavailable;
        public GameObject coffeeTimeReady;
        public tk2dTextMesh lbHeader;
        public tk2dTextMesh lbWatchAd;

        /// <summary>
        /// The two objects are always set to opposite states, so exactly one of them is active.
        /// </summary>
        public void ShowCoffeeTimeReady(bool isReady = true)
        {
            coffeeTimeReady.SetActive(isReady);
            coffeeTimeUnavailable.SetActive(!isReady);
        }

        public void ShowFreeCoffeeTime(bool isFree)
        {
            if (isFree)
            {
                btnFreeCoffeeTime.gameObject.SetActive(true);
                btnRefillWithDiamond.gameObject.SetActive(false);
                btnActivate.transform.DoFadeIncludeChildren(0.5f, 0.1f);
                // Disabling the BoxCollider stops the half-faded ad button from receiving clicks
                // while the free offer is shown; the else branch turns it back on.
                btnActivate.transform.GetComponent<BoxCollider>().enabled = false;
            }
            else
            {
                btnFreeCoffeeTime.gameObject.SetActive(false);
                btnRefillWithDiamond.gameObject.SetActive(true);
                btnActivate.transform.DoFadeIncludeChildren(1, 0.1f);
                btnActivate.transform.GetComponent<BoxCollider>().enabled = true;
            }
        }
    }
}
