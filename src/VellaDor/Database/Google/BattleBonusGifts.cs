/*
 * A Unity asset holding a BattleBonusGiftsRawData array and two name strings hidden from the
 * inspector.
 */
namespace VellaDor.Database.Google
{
    using UnityEngine;
	
	[System.Serializable()]

    public class BattleBonusGifts : ScriptableObject
    {
        
		public BattleBonusGiftsRawData[] dataArray;
		
		[HideInInspector]
		[SerializeField]
		public string SheetName = string.Empty;
		
		[HideInInspector]
        
		[SerializeField]
		public string WorksheetName = string.Empty;
		
        /// <summary>
        /// Only a null array is replaced; null elements inside an existing array stay.
        /// </summary>
        private void OnEnable()
		{
			if (this.dataArray == null)
			{
				this.dataArray = new BattleBonusGiftsRawData[0];
			}
		}
    }
}
