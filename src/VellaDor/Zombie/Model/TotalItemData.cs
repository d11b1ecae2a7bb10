using System.Collections.Generic;
using UnityEngine;
using VellaDor.Database.Google;

namespace VellaDor.Zombie.Model
{
    /// <summary>
    /// Every shop item from the item sheet, sorted into the shop's lists. The shop edits the
    /// working lists; the "Orginal" lists keep every item so they can be restored after a move-on.
    /// Both hold the same ItemData objects.
    /// </summary>
    public class TotalItemData
    {
        private const string ITEM_DATA = "Data/Item";

        public ListItemData GasItemCollection { get; private set; }
        public ListItemData SurvivorItemCollection { get; private set; }
        public ListItemData DiamondItemCollection { get; private set; }
        public ListItemData ChestItemCollection { get; private set; }

        public ListItemData GasOrginalItemCollection { get; private set; }
        public ListItemData SurvivorOrginalItemCollection { get; private set; }
        public ListItemData DiamondOrginalItemCollection { get; private set; }

        /// <summary>
        /// The car upgrades in sheet order, lowest distance bonus first.
        /// </summary>
        public ListItemData CarUpgradeItemCollection { get; private set; }

        public TotalItemData()
        {
            GasItemCollection = new ListItemData();
            SurvivorItemCollection = new ListItemData();
            DiamondItemCollection = new ListItemData();
            ChestItemCollection = new ListItemData();
            GasOrginalItemCollection = new ListItemData();
            SurvivorOrginalItemCollection = new ListItemData();
            DiamondOrginalItemCollection = new ListItemData();
            CarUpgradeItemCollection = new ListItemData();

            foreach (ItemRawData row in Resources.Load<Item>(ITEM_DATA).dataArray)
            {
                ItemData item = new ItemData();
                item.ID = row.ID;
                item.Description = row.Description;
                item.Price = row.Price;
                item.BigPrice = row.Price;
                item.paymentType = row.PAYMENTTYPE;
                item.ItemType = row.ITEMTYPE;
                item.ItemValue = row.Itemvalue;
                item.Icon = row.Icon;
                item.RoomID = new List<int>(row.Roomid);

                // Chests have their own tab even though they are paid with diamonds.
                if (item.ItemType == ItemType.Chest)
                {
                    ChestItemCollection.Add(item);
                    continue;
                }
                if (item.ItemType == ItemType.CarUpgrade)
                {
                    CarUpgradeItemCollection.Add(item);
                }
                switch (item.paymentType)
                {
                    case PaymentType.Gas:
                        GasItemCollection.Add(item);
                        GasOrginalItemCollection.Add(item);
                        break;
                    case PaymentType.Survivor:
                        SurvivorItemCollection.Add(item);
                        SurvivorOrginalItemCollection.Add(item);
                        break;
                    case PaymentType.Diamond:
                        DiamondItemCollection.Add(item);
                        DiamondOrginalItemCollection.Add(item);
                        break;
                }
            }
        }
    }
}
