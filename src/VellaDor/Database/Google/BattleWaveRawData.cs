/*
 * Holds one record with an int, a float, a ChestType and three string arrays, each behind a
 * property that reads or replaces its field directly.
 */
namespace VellaDor.Database.Google
{
    using UnityEngine;
	
    [System.Serializable()]
    public class BattleWaveRawData
    {
        
        /// <summary>
        /// battdewave is the serialization key as spelled, so renaming this field drops stored
        /// values; the property name can change freely.
        /// </summary>
        [SerializeField()]
        private int battdewave;
        
        [SerializeField()]
        private float upgradefactor;
        
        [SerializeField()]
        private ChestType chesttype;
        
        /// <summary>
        /// The three arrays start empty so a record made with new has no null arrays;
        /// deserialization replaces them with the stored arrays.
        /// </summary>
        [SerializeField()]
        private string[] subwave1 = new string[0];
        
        [SerializeField()]
        private string[] subwave2 = new string[0];
        
        [SerializeField()]
        private string[] subwave3 = new string[0];

        public int Battdewave
        {
            get
            {
                return this.battdewave;
            }
            set
            {
                this.battdewave = value;
            }
        }

        public float Upgradefactor
        {
            get
            {
                return this.upgradefactor;
            }
            set
            {
                this.upgradefactor = value;
            }
        }

        /// <summary>
        /// The getter hands out the stored array itself, so editing its elements changes this
        /// record; a null passed to the setter is returned by the getter.
        /// </summary>
        public string[] Subwave1
        {
            get
            {
                return this.subwave1;
            }
            set
            {
                this.subwave1 = value;
            }
        }

        public string[] Subwave2
        {
            get
            {
                return this.subwave2;
            }
            set
            {
                this.subwave2 = value;
            }
        }

        public string[] Subwave3
        {
            get
            {
                return this.subwave3;
            }
            set
            {
                this.subwave3 = value;
            }
        }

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
    }
}
