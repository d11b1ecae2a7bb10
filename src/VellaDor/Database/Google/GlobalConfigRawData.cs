/*
 * Holds one record of six numbers: two floats plus an int and a float for each of Android and iOS,
 * all behind pass-through properties.
 */
namespace VellaDor.Database.Google
{
    using UnityEngine;
    
	[System.Serializable()]
	
    public class GlobalConfigRawData
    {
        
        /// <summary>
        /// zombiespawntime and criticalratefactor are floats with no range check; zero and negative
        /// values are stored as given.
        /// </summary>
        [SerializeField()]
        private float zombiespawntime;
        
        [SerializeField()]
        private float criticalratefactor;
        
        /// <summary>
        /// The bundle codes are ints, so they compare exactly, while the two version fields are
        /// floats.
        /// </summary>
        [SerializeField()]
        private int androidbundlecode;
        
        /// <summary>
        /// As floats, 1.10 and 1.1 are the same value and a three-part version cannot be held, so
        /// comparing two versions here is a plain number comparison.
        /// </summary>
        [SerializeField()]
        private float androidversion;
        
        [SerializeField()]
        private int iosbundlecode;
        
        [SerializeField()]
        private float iosversion;

        public float Zombiespawntime
        {
            get
            {
                return this.zombiespawntime;
            }
            set
            {
                this.zombiespawntime = value;
            }
        }

        public float Criticalratefactor
        {
            get
            {
                return this.criticalratefactor;
            }
            set
            {
                this.criticalratefactor = value;
            }
        }

        public int Androidbundlecode
        {
            get
            {
                return this.androidbundlecode;
            }
            set
            {
                this.androidbundlecode = value;
            }
        }

        public float Androidversion
        {
            get
            {
                return this.androidversion;
            }
            set
            {
                this.androidversion = value;
            }
        }

        public int Iosbundlecode
        {
            get
            {
                return this.iosbundlecode;
            }
            set
            {
                this.iosbundlecode = value;
            }
        }

        public float Iosversion
        {
            get
            {
                return this.iosversion;
            }
            set
            {
                this.iosversion = value;
            }
        }
    }
}
