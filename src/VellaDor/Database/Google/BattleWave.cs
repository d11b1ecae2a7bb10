/*
 * Unity asset storing a BattleWaveRawData array and two hidden, still serialized, name strings.
 */
namespace VellaDor.Database.Google
{
    using UnityEngine;

	[System.Serializable()]

    public class BattleWave : ScriptableObject
    {
        
		public BattleWaveRawData[] dataArray;

		[SerializeField]
		[HideInInspector]
		public string SheetName = string.Empty;
		
		[HideInInspector]
		[SerializeField]
		public string WorksheetName = string.Empty;

        /// <summary>
        /// Guarantees dataArray is non-null after enabling, with length zero when nothing was
        /// stored.
        /// </summary>
        private void OnEnable()
		{
			if (this.dataArray == null)
			{
				this.dataArray = new BattleWaveRawData[0];
			}
		}
    }
}
