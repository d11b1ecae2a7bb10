/*
 * Opens the shop popup on its diamond tab when this item is clicked, but only when no popup is
 * already open and the tutorial is done.
 */
using VellaDor.Database.Google;
using VellaDor.Utils;
using UnityEngine;

namespace VellaDor.Zombie.UI
{
    public class OpenDiamondShop : MonoBehaviour
    {
        private tk2dUIItem item;

        private void Start()
        {
            item = GetComponent<tk2dUIItem>();
            if (item != null)
            {
                item.OnClick += Item_OnClick;
            }
        }

        private void Item_OnClick()
        {
            if (ServiceLocator.Get<PopupController>().currentPopup != null)
                return;

            if (ServiceLocator.Get<TutorialController>().IsDone)
            {
                // The tab is selected before the popup opens, so the shop appears already on the
                // diamond tab.
                ServiceLocator.Get<ButtonController>().OpenAllButton(false);
                ServiceLocator.Get<ShopViewToggleGroup>().ActiveDiamondShopView();
                ServiceLocator.Get<PopupController>().Open(GamePopup.Shop);
            }
        }
    }
}
