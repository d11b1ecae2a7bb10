using System.Collections.Generic;
using VellaDor.Big;

namespace VellaDor.Zombie.Model
{
    /// <summary>
    /// One shop item, built from a row of the item sheet. Price and BigPrice hold the same price;
    /// the shop reprices some items after a purchase and keeps both in step.
    /// </summary>
    [System.Serializable]
    public class ItemData
    {
        public int ID;
        public string Description;
        public double Price;
        public BigDouble BigPrice;
        public PaymentType paymentType;
        public ItemType ItemType;
        public float ItemValue;
        public string Icon;

        /// <summary>
        /// The rooms the item belongs to; a first entry of -1 means it belongs to no single room.
        /// </summary>
        public List<int> RoomID;
    }

    /// <summary>
    /// A list of shop items, one per shop tab.
    /// </summary>
    public class ListItemData : List<ItemData>
    {
    }
}
