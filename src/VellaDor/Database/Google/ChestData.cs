/*
 * Unity asset holding the ChestDataRawData array and two hidden name strings.
 */
namespace VellaDor.Database.Google
{
    using UnityEngine;
	
	[System.Serializable()]

    public class ChestData : ScriptableObject
    {
        
		public ChestDataRawData[] dataArray;
		
		[HideInInspector]
		[SerializeField]
		public string SheetName = string.Empty;
		
		[HideInInspector]
		[SerializeField]
		public string WorksheetName = string.Empty;		

        /// <summary>
        /// A null array becomes empty on enable; an existing array is kept unchanged.
        /// </summary>
        private void OnEnable()
		{
			if (this.dataArray == null)
			{
				this.dataArray = new ChestDataRawData[0];
			}
		}
    }
}
