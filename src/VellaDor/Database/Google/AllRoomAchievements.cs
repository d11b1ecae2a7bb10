/*
 * A Unity asset holding an AllRoomAchievementsRawData array and two hidden name strings.
 */
namespace VellaDor.Database.Google
{
    using UnityEngine;

	[System.Serializable()]
	
    public class AllRoomAchievements : ScriptableObject
    {
        
		public AllRoomAchievementsRawData[] dataArray;
		
		[HideInInspector]
		[SerializeField]
		public string SheetName = string.Empty;
		
		[HideInInspector]
		[SerializeField]
		public string WorksheetName = string.Empty;
		
        /// <summary>
        /// Replaces a null array on load so readers can loop without a null check.
        /// </summary>
        private void OnEnable()
		{
			if (this.dataArray == null)
			{
				this.dataArray = new AllRoomAchievementsRawData[0];
			}
		}
    }
}
