/*
 * Holds one record of twenty-three serialized values keyed by a ChestType: six float diamond
 * values, ints for blueprint and card counts, several float values, min and max int pairs and a
 * float array. Each public property reads or writes its private field directly, so nothing in this
 * class enforces relations between the values, such as a minimum staying at or below its maximum.
 */
namespace VellaDor.Database.Google
{
    using UnityEngine;
    
	/// <summary>
	/// Serializable so Unity can store it as an element of ChestData's dataArray.
	/// </summary>
	[System.Serializable()]
    public class ChestDataRawData
    {
        
        /// <summary>
        /// Unity stores this enum as its number; nothing here stops two records from sharing one
        /// chest type, so a lookup by type must decide which match wins.
        /// </summary>
        [SerializeField()]
        private ChestType chesttype;
        
        /// <summary>
        /// The six diamond values are separate floats rather than an array, so code picking one by
        /// number must map that number to a property itself, and a seventh would need a new field
        /// and property.
        /// </summary>
        [SerializeField()]
        private float diamonds1;
        
        [SerializeField()]
        private float diamonds2;
        
        [SerializeField()]
        private float diamonds3;
        
        [SerializeField()]
        private float diamonds4;
        
        [SerializeField()]
        private float diamonds5;
        
        [SerializeField()]
        private float diamonds6;
        
        /// <summary>
        /// minblueprint and maxblueprint are independent ints; a record with min 5 and max 3, for
        /// example, loads and reads back without complaint.
        /// </summary>
        [SerializeField()]
        private int minblueprint;
        
        /// <summary>
        /// totalitem is an int with no relation enforced to the blueprint or card counts around it.
        /// </summary>
        [SerializeField()]
        private int totalitem;
        
        [SerializeField()]
        private int maxblueprint;
        
        /// <summary>
        /// oneuniqueblueprint and the fields ending in inlastcard are floats, unlike the int counts
        /// beside them, so they can carry fractions such as 0.25.
        /// </summary>
        [SerializeField()]
        private float oneuniqueblueprint;
        
        [SerializeField()]
        private int legendarycards;
        
        [SerializeField()]
        private float legendaryinlastcard;
        
        [SerializeField()]
        private int rarecards;
        
        [SerializeField()]
        private float rareinlastcard;
        
        [SerializeField()]
        private float commoninlastcard;
        
        /// <summary>
        /// The card, rare and legendary min and max pairs follow the blueprint pair's pattern: six
        /// ints with no ordering check between partners.
        /// </summary>
        [SerializeField()]
        private int mincardtype;
        
        [SerializeField()]
        private int maxcardtype;
        
        [SerializeField()]
        private int minraretype;
        
        [SerializeField()]
        private int maxraretype;
        
        [SerializeField()]
        private int minlegendarytype;
        
        [SerializeField()]
        private int maxlegendarytype;
        
        /// <summary>
        /// Starts empty so a record built with new has no null array; its length is whatever the
        /// data supplies, with no tie to the other fields.
        /// </summary>
        [SerializeField()]
        private float[] blueprintprobability = new float[0];

        /// <summary>
        /// Named in capitals unlike its field; loading goes by the field name chesttype, so only
        /// renaming the field affects stored data.
        /// </summary>
        public ChestType CHESTTYPE
        {
            get
            {
                return this.chesttype;
            }
            set
            {
                this.chesttype = value;
            }
        }

        public float Diamonds1
        {
            get
            {
                return this.diamonds1;
            }
            set
            {
                this.diamonds1 = value;
            }
        }

        public float Diamonds2
        {
            get
            {
                return this.diamonds2;
            }
            set
            {
                this.diamonds2 = value;
            }
        }

        public float Diamonds3
        {
            get
            {
                return this.diamonds3;
            }
            set
            {
                this.diamonds3 = value;
            }
        }

        public float Diamonds4
        {
            get
            {
                return this.diamonds4;
            }
            set
            {
                this.diamonds4 = value;
            }
        }

        public float Diamonds5
        {
            get
            {
                return this.diamonds5;
            }
            set
            {
                this.diamonds5 = value;
            }
        }

        public float Diamonds6
        {
            get
            {
                return this.diamonds6;
            }
            set
            {
                this.diamonds6 = value;
            }
        }

        public int Minblueprint
        {
            get
            {
                return this.minblueprint;
            }
            set
            {
                this.minblueprint = value;
            }
        }

        public int Totalitem
        {
            get
            {
                return this.totalitem;
            }
            set
            {
                this.totalitem = value;
            }
        }

        public int Maxblueprint
        {
            get
            {
                return this.maxblueprint;
            }
            set
            {
                this.maxblueprint = value;
            }
        }

        public float Oneuniqueblueprint
        {
            get
            {
                return this.oneuniqueblueprint;
            }
            set
            {
                this.oneuniqueblueprint = value;
            }
        }

        public int Legendarycards
        {
            get
            {
                return this.legendarycards;
            }
            set
            {
                this.legendarycards = value;
            }
        }

        public float Legendaryinlastcard
        {
            get
            {
                return this.legendaryinlastcard;
            }
            set
            {
                this.legendaryinlastcard = value;
            }
        }

        public int Rarecards
        {
            get
            {
                return this.rarecards;
            }
            set
            {
                this.rarecards = value;
            }
        }

        public float Rareinlastcard
        {
            get
            {
                return this.rareinlastcard;
            }
            set
            {
                this.rareinlastcard = value;
            }
        }

        public float Commoninlastcard
        {
            get
            {
                return this.commoninlastcard;
            }
            set
            {
                this.commoninlastcard = value;
            }
        }

        public int Mincardtype
        {
            get
            {
                return this.mincardtype;
            }
            set
            {
                this.mincardtype = value;
            }
        }

        public int Maxcardtype
        {
            get
            {
                return this.maxcardtype;
            }
            set
            {
                this.maxcardtype = value;
            }
        }

        public int Minraretype
        {
            get
            {
                return this.minraretype;
            }
            set
            {
                this.minraretype = value;
            }
        }

        public int Maxraretype
        {
            get
            {
                return this.maxraretype;
            }
            set
            {
                this.maxraretype = value;
            }
        }

        public int Minlegendarytype
        {
            get
            {
                return this.minlegendarytype;
            }
            set
            {
                this.minlegendarytype = value;
            }
        }

        public int Maxlegendarytype
        {
            get
            {
                return this.maxlegendarytype;
            }
            set
            {
                this.maxlegendarytype = value;
            }
        }

        /// <summary>
        /// Returns the stored array itself, so edits to its elements change this record; assigning
        /// null through the setter makes the getter return null.
        /// </summary>
        public float[] Blueprintprobability
        {
            get
            {
                return this.blueprintprobability;
            }
            set
            {
                this.blueprintprobability = value;
            }
        }
    }
}
