/*
 * Unity asset holding GlobalConfigRawData records in dataArray, plus two hidden name strings.
 */
namespace VellaDor.Database.Google
{
    using UnityEngine;

	[System.Serializable()]

    public class GlobalConfig : ScriptableObject
    {
        
		public GlobalConfigRawData[] dataArray;
		
		[HideInInspector]
		[SerializeField]
		public string SheetName = string.Empty;
		
		[HideInInspector]
		[SerializeField]
		public string WorksheetName = string.Empty;
        
        /// <summary>
        /// A null dataArray becomes empty, so reading element zero of an empty asset throws
        /// IndexOutOfRangeException.
        /// </summary>
        private void OnEnable()
		{
			if (this.dataArray == null)
			{
				this.dataArray = new GlobalConfigRawData[0];
			}
		}
    }
}
