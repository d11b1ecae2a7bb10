/*
 * Holds one record of eleven values: three strings, two ints, a PassiveBonusType, a RarityType and
 * four floats, each behind a property that reads or writes its field without checks.
 */
namespace VellaDor.Database.Google
{
    using UnityEngine;
	
    /// <summary>
    /// Serializable so Unity can store it as an element of PassiveAbility's dataArray.
    /// </summary>
    [System.Serializable()]
    public class PassiveAbilityRawData
    {
        
        /// <summary>
        /// Unity matches saved data to private fields by name, so renaming any field here loses its
        /// stored value, while renaming a property does not.
        /// </summary>
        [SerializeField()]
        private string name;
        
        [SerializeField()]
        private string displayname;
        
        [SerializeField()]
        private string description;
        
        /// <summary>
        /// unlockat and maxlevel are ints with no range or ordering check between them; a maxlevel
        /// of zero is stored like any other.
        /// </summary>
        [SerializeField()]
        private int unlockat;
        
        /// <summary>
        /// Both enum fields are stored as numbers, so renumbering PassiveBonusType or RarityType
        /// members changes how existing records read back.
        /// </summary>
        [SerializeField()]
        private PassiveBonusType passivebonustype;
        
        [SerializeField()]
        private RarityType raritytype;
        
        /// <summary>
        /// The four bonus floats are independent; nothing links the upgrade values to the base
        /// values, so each may be zero or negative.
        /// </summary>
        [SerializeField()]
        private float firstbonus;
        
        [SerializeField()]
        private float secondbonus;
        
        [SerializeField()]
        private float firstupgradebonus;
        
        [SerializeField()]
        private float secondupgradebonus;
        
        [SerializeField()]
        private int maxlevel;

        /// <summary>
        /// Returns the stored string as is; a record made with new and never filled returns null
        /// here, as do the other string properties.
        /// </summary>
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

        public PassiveBonusType PASSIVEBONUSTYPE
        {
            get
            {
                return this.passivebonustype;
            }
            set
            {
                this.passivebonustype = value;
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

        public float Firstbonus
        {
            get
            {
                return this.firstbonus;
            }
            set
            {
                this.firstbonus = value;
            }
        }

        public float Secondbonus
        {
            get
            {
                return this.secondbonus;
            }
            set
            {
                this.secondbonus = value;
            }
        }

        public float Firstupgradebonus
        {
            get
            {
                return this.firstupgradebonus;
            }
            set
            {
                this.firstupgradebonus = value;
            }
        }

        public float Secondupgradebonus
        {
            get
            {
                return this.secondupgradebonus;
            }
            set
            {
                this.secondupgradebonus = value;
            }
        }

        public int Maxlevel
        {
            get
            {
                return this.maxlevel;
            }
            set
            {
                this.maxlevel = value;
            }
        }
    }
}
