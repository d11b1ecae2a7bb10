/*
 * Holds one record of nine values: two ints, two strings, two doubles, a PaymentType and two
 * floats, each behind a pass-through property.
 */
namespace VellaDor.Database.Google
{
    using UnityEngine;
    using VellaDor.Zombie;
	
    [System.Serializable()]
    public class RoomInfoRawData
    {

        /// <summary>
        /// Nothing here keeps id unique across records.
        /// </summary>
        [SerializeField()]
        private int id;

        [SerializeField()]
        private string displayname;

        [SerializeField()]
        private string description;

        /// <summary>
        /// baseloadingtime is an int and holds whole numbers only.
        /// </summary>
        [SerializeField()]
        private int baseloadingtime;

        /// <summary>
        /// The two prices are doubles while the per-level factor is a float; mixing them promotes
        /// the float, so 100.0 * 1.1f gives about 110.0000024 rather than 110.
        /// </summary>
        [SerializeField()]
        private double basesellingprice;

        [SerializeField()]
        private double upgradestartingprice;

        /// <summary>
        /// Stored as the enum's number by Unity; renumbering PaymentType members changes what
        /// existing records load as.
        /// </summary>
        [SerializeField()]
        private PaymentType paymenttype;

        [SerializeField()]
        private float priceupgradeincreasingperlevel;

        /// <summary>
        /// weapondamagemultiplier is a float with no range check; zero or negative values are
        /// stored unchanged.
        /// </summary>
        [SerializeField()]
        private float weapondamagemultiplier;

        /// <summary>
        /// Property names such as ID and PAYMENTTYPE differ from their fields; only the private
        /// field names matter for loading saved data.
        /// </summary>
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

        public string Displayname
        {
            get
            {
                return this.displayname;
            }
            set
            {
                this.displayname = value;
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

        public int Baseloadingtime
        {
            get
            {
                return this.baseloadingtime;
            }
            set
            {
                this.baseloadingtime = value;
            }
        }

        public double Basesellingprice
        {
            get
            {
                return this.basesellingprice;
            }
            set
            {
                this.basesellingprice = value;
            }
        }

        public double Upgradestartingprice
        {
            get
            {
                return this.upgradestartingprice;
            }
            set
            {
                this.upgradestartingprice = value;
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

        public float Priceupgradeincreasingperlevel
        {
            get
            {
                return this.priceupgradeincreasingperlevel;
            }
            set
            {
                this.priceupgradeincreasingperlevel = value;
            }
        }

        public float Weapondamagemultiplier
        {
            get
            {
                return this.weapondamagemultiplier;
            }
            set
            {
                this.weapondamagemultiplier = value;
            }
        }
    }
}
