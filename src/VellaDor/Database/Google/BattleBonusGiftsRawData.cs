/*
 * Pairs a BattleBonusRewardType with a float rate in one serializable record with pass-through
 * properties.
 */
namespace VellaDor.Database.Google
{
    using UnityEngine;
	
    [System.Serializable()]
    public class BattleBonusGiftsRawData
    {
        
        [SerializeField()]
        private BattleBonusRewardType battlebonusrewardtype;
        
        /// <summary>
        /// Nothing here checks that rates across records add up to any total or stay within a
        /// range.
        /// </summary>
        [SerializeField()]
        private float rate;

        public BattleBonusRewardType BATTLEBONUSREWARDTYPE
        {
            get
            {
                return this.battlebonusrewardtype;
            }
            set
            {
                this.battlebonusrewardtype = value;
            }
        }

        public float Rate
        {
            get
            {
                return this.rate;
            }
            set
            {
                this.rate = value;
            }
        }
    }
}
