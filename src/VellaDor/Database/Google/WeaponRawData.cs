/*
 * Holds one record of fifteen serialized values, five strings, two ints, four doubles, three
 * floats and a RarityType, each behind a property that reads or writes its field with no checks.
 */
namespace VellaDor.Database.Google
{
    using UnityEngine;

    /// <summary>
    /// Serializable so Unity can store it as an element of Weapon's dataArray.
    /// </summary>
    [System.Serializable()]
    public class WeaponRawData
    {

        /// <summary>
        /// Unity loads saved data into private fields by name, so renaming any field here drops its
        /// stored value while property names can change freely.
        /// </summary>
        [SerializeField()]
        private string name;

        [SerializeField()]
        private string displayname;

        [SerializeField()]
        private string description;

        /// <summary>
        /// defaultroom is an int and defaultroomname a string, kept as two separate fields; nothing
        /// here keeps them consistent with each other or with any room record.
        /// </summary>
        [SerializeField()]
        private int defaultroom;

        [SerializeField()]
        private int unlockat;

        /// <summary>
        /// The damage fields are doubles while attackspeed, criticalrate and baseattackrange are
        /// floats; 0.15f widens to about 0.15000000596 when combined with a double.
        /// </summary>
        [SerializeField()]
        private double basedamage;

        [SerializeField()]
        private float attackspeed;

        /// <summary>
        /// criticalrate has no range check, so values outside zero to one are stored as given.
        /// </summary>
        [SerializeField()]
        private float criticalrate;

        [SerializeField()]
        private float baseattackrange;

        /// <summary>
        /// Stored by Unity as the enum's number, so renumbering RarityType changes what existing
        /// records load as; DatabaseEnum.raritySprite is keyed by the same enum.
        /// </summary>
        [SerializeField()]
        private RarityType raritytype;

        [SerializeField()]
        private double baseareadamage;

        [SerializeField()]
        private double upgradedamage;

        [SerializeField()]
        private double upgradeareadamage;

		/// <summary>
		/// image and defaultroomname are serialized like the fields above; a record created with
		/// new holds null for both until set.
		/// </summary>
		[SerializeField]
		private string image;
		
		[SerializeField]
		private string defaultroomname;

        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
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

        public int Defaultroom
        {
            get
            {
                return this.defaultroom;
            }
            set
            {
                this.defaultroom = value;
            }
        }

        public int Unlockat
        {
            get
            {
                return this.unlockat;
            }
            set
            {
                this.unlockat = value;
            }
        }

        public double Basedamage
        {
            get
            {
                return this.basedamage;
            }
            set
            {
                this.basedamage = value;
            }
        }

        public float Attackspeed
        {
            get
            {
                return this.attackspeed;
            }
            set
            {
                this.attackspeed = value;
            }
        }

        public float Criticalrate
        {
            get
            {
                return this.criticalrate;
            }
            set
            {
                this.criticalrate = value;
            }
        }

        public float Baseattackrange
        {
            get
            {
                return this.baseattackrange;
            }
            set
            {
                this.baseattackrange = value;
            }
        }

        public RarityType RARITYTYPE
        {
            get
            {
                return this.raritytype;
            }
            set
            {
                this.raritytype = value;
            }
        }

        public double Baseareadamage
        {
            get
            {
                return this.baseareadamage;
            }
            set
            {
                this.baseareadamage = value;
            }
        }

        public double Upgradedamage
        {
            get
            {
                return this.upgradedamage;
            }
            set
            {
                this.upgradedamage = value;
            }
        }

        public double Upgradeareadamage
        {
            get
            {
                return this.upgradeareadamage;
            }
            set
            {
                this.upgradeareadamage = value;
            }
        }
		
		public string Image
		{
			get
			{
				return this.image;
			}
			set
			{
				this.image = value;
			}
		}
		
		public string Defaultroomname
		{
			get
			{
				return this.defaultroomname;
			}
			set
			{
				this.defaultroomname = value;
			}
		}
    }
}
