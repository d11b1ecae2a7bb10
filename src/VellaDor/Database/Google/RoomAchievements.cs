/*
 * Unity asset holding a RoomAchievementsRawData array and two hidden name strings.
 */
namespace VellaDor.Database.Google
{
    using UnityEngine;

	[System.Serializable()]

    public class RoomAchievements : ScriptableObject
    {
        
		public RoomAchievementsRawData[] dataArray;
		
		[HideInInspector]
		[SerializeField]
		public string SheetName = string.Empty;
		
		[HideInInspector]
		[SerializeField]
		public string WorksheetName = string.Empty;
		
        /// <summary>
        /// Swaps a null dataArray for an empty one so loops over it need no null check.
        /// </summary>
        private void OnEnable()
		{
			if (this.dataArray == null)
			{
				this.dataArray = new RoomAchievementsRawData[0];
			}
		}
    }
}
