/*
 * Holds one record of four ints, a level and three ints named for card rarities, with plain get
 * and set properties.
 */
namespace VellaDor.Database.Google
{
    using UnityEngine;
    
    [System.Serializable()]
    public class CardLevelDataRawData
    {
        
        /// <summary>
        /// Nothing ties the level to array position or forbids duplicates, so finding a level means
        /// searching the records.
        /// </summary>
        [SerializeField()]
        private int level;
        
        /// <summary>
        /// These counts are plain ints; zero or negative values are stored unchanged.
        /// </summary>
        [SerializeField()]
        private int commoncard;
        
        [SerializeField()]
        private int rarecard;
        
        [SerializeField()]
        private int legendarycard;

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

        public int Commoncard
        {
            get
            {
                return this.commoncard;
            }
            set
            {
                this.commoncard = value;
            }
        }

        public int Rarecard
        {
            get
            {
                return this.rarecard;
            }
            set
            {
                this.rarecard = value;
            }
        }

        public int Legendarycard
        {
            get
            {
                return this.legendarycard;
            }
            set
            {
                this.legendarycard = value;
            }
        }
    }
}
