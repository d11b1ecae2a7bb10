/*
 * Holds one record with an int id, a description, a double price, PaymentType and ItemType enums,
 * a float value, an icon string and an int array, each behind a pass-through property.
 */
namespace VellaDor.Database.Google
{
    using UnityEngine;
    using VellaDor.Zombie;
	using VellaDor.Zombie.Model;

    [System.Serializable()]
    public class ItemRawData
    {

        /// <summary>
        /// Nothing here keeps id unique across records.
        /// </summary>
        [SerializeField()]
        private int id;

        [SerializeField()]
        private string description;

        /// <summary>
        /// price is a double while itemvalue is a float, so they round differently; 0.1 stored in
        /// each reads back as slightly different numbers.
        /// </summary>
        [SerializeField()]
        private double price;

        /// <summary>
        /// Both enum fields are stored by Unity as numbers, so renumbering PaymentType or ItemType
        /// changes what existing data loads as.
        /// </summary>
        [SerializeField()]
        private PaymentType paymenttype;

        [SerializeField()]
        private ItemType itemtype;

        [SerializeField()]
        private float itemvalue;

        [SerializeField()]
        private string icon;

        /// <summary>
        /// roomid starts empty so a record made with new has no null array; the getter returns that
        /// array itself, so element edits change this record.
        /// </summary>
        [SerializeField()]
        private int[] roomid = new int[0];

        public int ID
        {
            get
            {
                return this.id;
            }
            set
            {
                this.id = value;
            }
        }

        public string Description
        {
            get
            {
                return this.description;
            }
            set
            {
                this.description = value;
            }
        }

        public double Price
        {
            get
            {
                return this.price;
            }
            set
            {
                this.price = value;
            }
        }

        public PaymentType PAYMENTTYPE
        {
            get
            {
                return this.paymenttype;
            }
            set
            {
                this.paymenttype = value;
            }
        }

        public ItemType ITEMTYPE
        {
            get
            {
                return this.itemtype;
            }
            set
            {
                this.itemtype = value;
            }
        }

        public float Itemvalue
        {
            get
            {
                return this.itemvalue;
            }
            set
            {
                this.itemvalue = value;
            }
        }

        public string Icon
        {
            get
            {
                return this.icon;
            }
            set
            {
                this.icon = value;
            }
        }

        public int[] Roomid
        {
            get
            {
                return this.roomid;
            }
            set
            {
                this.roomid = value;
            }
        }
    }
}
