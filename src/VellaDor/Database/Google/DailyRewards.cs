/*
 * Unity asset holding a DailyRewardsRawData array and two hidden name strings.
 */
namespace VellaDor.Database.Google
{
    using UnityEngine;
	
	[System.Serializable()]

    public class DailyRewards : ScriptableObject
    {
        
		public DailyRewardsRawData[] dataArray;
		
		[HideInInspector]
		[SerializeField]
		public string SheetName = string.Empty;
		
		[SerializeField]
		[HideInInspector]
		public string WorksheetName = string.Empty;

		
        /// <summary>
        /// Ensures readers of dataArray see an empty array rather than null once enabled.
        /// </summary>
        private void OnEnable()
		{
			if (this.dataArray == null)
			{
				this.dataArray = new DailyRewardsRawData[0];
			}
		}
    }
}
