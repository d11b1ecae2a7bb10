/*
 * Holds one record of five serialized values, an int level, two strings, a BonusType and a float,
 * exposed through plain get and set properties.
 */
namespace VellaDor.Database.Google
{
    using UnityEngine;
    using VellaDor.Zombie.Model;
	
    [System.Serializable()]
    public class AllRoomAchievementsRawData
    {
        
        /// <summary>
        /// The level is an int with no range check; zero, negative and repeated levels across
        /// records are all accepted.
        /// </summary>
        [SerializeField()]
        private int level;
        
        [SerializeField()]
        private string description;
        
        [SerializeField()]
        private string displayname;
        
        /// <summary>
        /// Unity stores this as the enum's number, so renumbering BonusType changes what existing
        /// data loads as.
        /// </summary>
        [SerializeField()]
        private BonusType bonustype;
        
        /// <summary>
        /// Single precision float; the setter stores any value, including negative ones or NaN.
        /// </summary>
        [SerializeField()]
        private float bonusvalue;

        public int Level
        {
            get
            {
                return this.level;
            }
            set
            {
                this.level = value;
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

        public BonusType BONUSTYPE
        {
            get
            {
                return this.bonustype;
            }
            set
            {
                this.bonustype = value;
            }
        }

        public float Bonusvalue
        {
            get
            {
                return this.bonusvalue;
            }
            set
            {
                this.bonusvalue = value;
            }
        }
    }
}
