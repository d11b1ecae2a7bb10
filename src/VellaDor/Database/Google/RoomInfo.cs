/*
 * Unity asset holding a RoomInfoRawData array and two name strings hidden from the inspector.
 */
namespace VellaDor.Database.Google
{
    using UnityEngine;

	[System.Serializable()]

    public class RoomInfo : ScriptableObject
    {

		public RoomInfoRawData[] dataArray;
		
		[SerializeField]
		[HideInInspector]
		public string SheetName = string.Empty;

		[HideInInspector]
		[SerializeField]
		public string WorksheetName = string.Empty;
        

        /// <summary>
        /// A null dataArray becomes empty on enable; a loaded array is left as is.
        /// </summary>
        private void OnEnable()
        {
            if (this.dataArray == null)
            {
                this.dataArray = new RoomInfoRawData[0];
            }
        }
    }
}
