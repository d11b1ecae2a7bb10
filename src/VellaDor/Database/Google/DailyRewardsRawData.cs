/*
 * Holds one record of a day number, a DailyRewardType and an int quantity, exposed through
 * pass-through properties.
 */
namespace VellaDor.Database.Google
{
    using UnityEngine;
    
	[System.Serializable()]

	public class DailyRewardsRawData
    {

        /// <summary>
        /// Day is a plain int; nothing checks that it is positive or unique across records.
        /// </summary>
        [SerializeField()]
        private int day;

        /// <summary>
        /// Unity stores this enum by its number.
        /// </summary>
        [SerializeField()]
        private DailyRewardType rewardtype;

        /// <summary>
        /// Quantity accepts zero and negative values unchanged.
        /// </summary>
        [SerializeField()]
        private int quantity;

        public int Day
        {
            get
            {
                return this.day;
            }
            set
            {
                this.day = value;
            }
        }

        public DailyRewardType REWARDTYPE
        {
            get
            {
                return this.rewardtype;
            }
            set
            {
                this.rewardtype = value;
            }
        }

		public int Quantity
		{
			get
			{
				return this.quantity;
			}
			set
			{
				this.quantity = value;
			}
		}
	}
}
