/*
 * Holds one record of thirteen values, four strings, two ints, six floats and a RarityType, each
 * behind a property that reads or writes its private field with no checks.
 */
namespace VellaDor.Database.Google
{
    using UnityEngine;
    
    /// <summary>
    /// Serializable so Unity can store instances inside another serialized object.
    /// </summary>
    [System.Serializable()]
    public class ActiveAbilityRawData
    {
        
        /// <summary>
        /// Unity loads saved data into private SerializeField fields by name, so renaming any field
        /// here drops its stored value; property names can change freely.
        /// </summary>
        [SerializeField()]
        private string name;
        
        [SerializeField()]
        private string displayname;
        
        [SerializeField()]
        private string description;
        
        [SerializeField()]
        private int unlockat;
        
        /// <summary>
        /// The six float fields hold single precision, so a value like 0.1 reads back as about
        /// 0.100000001.
        /// </summary>
        [SerializeField()]
        private float baseability;
        
        [SerializeField()]
        private float activetime;
        
        [SerializeField()]
        private float cooldown;
        
        /// <summary>
        /// Unity stores this enum as its number, so renumbering RarityType members changes what
        /// existing records load as.
        /// </summary>
        [SerializeField()]
        private RarityType raritytype;
        
        [SerializeField()]
        private float upgradeability;
        
        /// <summary>
        /// These two field names are serialization keys as spelled, so changing their spelling
        /// would leave existing values unloaded.
        /// </summary>
        [SerializeField()]
        private float upradeactivetime;
        
        [SerializeField()]
        private float upradecooldown;
        
        /// <summary>
        /// No numeric field here is range checked: zero and negative values are stored and returned
        /// unchanged.
        /// </summary>
        [SerializeField()]
        private int maxlevel;
        
        [SerializeField()]
        private string abilityname;

        /// <summary>
        /// Returns the stored string as is; a record made with new and never filled returns null,
        /// as do the other string properties.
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

        public float Baseability
        {
            get
            {
                return this.baseability;
            }
            set
            {
                this.baseability = value;
            }
        }

        public float Activetime
        {
            get
            {
                return this.activetime;
            }
            set
            {
                this.activetime = value;
            }
        }

        public float Cooldown
        {
            get
            {
                return this.cooldown;
            }
            set
            {
                this.cooldown = value;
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

        public float Upgradeability
        {
            get
            {
                return this.upgradeability;
            }
            set
            {
                this.upgradeability = value;
            }
        }

        public float Upradeactivetime
        {
            get
            {
                return this.upradeactivetime;
            }
            set
            {
                this.upradeactivetime = value;
            }
        }

        public float Upradecooldown
        {
            get
            {
                return this.upradecooldown;
            }
            set
            {
                this.upradecooldown = value;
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

        /// <summary>
        /// abilityname is a separate field from name; nothing here keeps the two in step.
        /// </summary>
        public string Abilityname
        {
            get
            {
                return this.abilityname;
            }
            set
            {
                this.abilityname = value;
            }
        }
    }
}
