/*
 * Holds one record of an int level, two strings, a BonusType and a float, behind plain get and set
 * properties.
 */
namespace VellaDor.Database.Google
{
    using UnityEngine;
    using VellaDor.Zombie.Model;
	
    /// <summary>
    /// Has the same five fields and types as AllRoomAchievementsRawData, but the two are separate
    /// types and one cannot be assigned to the other.
    /// </summary>
    [System.Serializable()]
    public class RoomAchievementsRawData
    {
        
        /// <summary>
        /// No range or uniqueness check on level; repeated or negative levels load as given.
        /// </summary>
        [SerializeField()]
        private int level;

        [SerializeField()]
        private string description;
        
        [SerializeField()]
        private string displayname;

        /// <summary>
        /// Unity stores BonusType as its number, so renumbering the enum changes what existing
        /// records load as.
        /// </summary>
        [SerializeField()]
        private BonusType bonustype;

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
