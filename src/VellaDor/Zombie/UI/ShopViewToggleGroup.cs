/*
 * Controls which shop tabs are visible and which one is selected, through the tk2d toggle button
 * group on the same object. Registering in Awake makes the group reachable through ServiceLocator,
 * for example by the diamond shop button. Buttons are indexed by ShopTabDefine value, so their
 * order in the group must follow that enum.
 */
using UnityEngine;
using VellaDor.Database.Google;
using VellaDor.Utils;

namespace VellaDor.Zombie.UI
{
    public class ShopViewToggleGroup : MonoBehaviour
    {
        private tk2dUIToggleButtonGroup _toggleGroup;
        public tk2dUIToggleButtonGroup ToggleGroup { get { return _toggleGroup; } }

        private void Awake()
        {
            _toggleGroup = GetComponent<tk2dUIToggleButtonGroup>();
            ServiceLocator.Set<ShopViewToggleGroup>(this);
        }

        private void Start()
        {
        }

        public void ShowTab(ShopTabDefine tabName, bool show = true)
        {
            _toggleGroup.ToggleBtns[tabName.GetHashCode()].gameObject.SetActive(show);
        }

        public GameObject GetTabObj(ShopTabDefine tabName)
        {
            return _toggleGroup.ToggleBtns[tabName.GetHashCode()].gameObject;
        }

        /// <summary>
        /// With show set to false, every tab hides; with show set to true, every tab shows except
        /// the ToolBox tab gated by the tutorial flag.
        /// </summary>
        public void ShowAllTabs(bool show = true)
        {

            for (int i = 0; i < _toggleGroup.ToggleBtns.Length; i++)
            {
                // The ToolBox tab is the chest shop, kept hidden while the tutorial has not reached
                // the chest shop step.
                if (i == (int)ShopTabDefine.ToolBox && !ServiceLocator.Get<IPlayerData>().Tutorial.IsShowChestShopStep && show )
                {
                    _toggleGroup.ToggleBtns[i].gameObject.SetActive(false);
                }
                else
                {
                    _toggleGroup.ToggleBtns[i].gameObject.SetActive(show);
                }
            }
        }

        public void ActiveDiamondShopView()
        {
            // Setting SelectedIndex switches the group to that tab, and each of the Active methods
            // below does the same for its own tab.
            _toggleGroup.SelectedIndex = (int)ShopTabDefine.BuyDiamond;
        }
        public void ActiveUpgradeByDiamondView()
        {
            _toggleGroup.SelectedIndex = (int)ShopTabDefine.DiamondUpgrade;
        }
        public void ActiveChestShop()
        {
            _toggleGroup.SelectedIndex = (int)ShopTabDefine.ToolBox;
        }
        public void ActiveGasView()
        {
            _toggleGroup.SelectedIndex = (int)ShopTabDefine.GasUpgrade;
        }
    }
}
