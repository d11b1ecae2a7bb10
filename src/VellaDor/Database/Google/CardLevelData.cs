/*
 * Unity asset whose dataArray holds CardLevelDataRawData records, with two name strings hidden in
 * the inspector.
 */
namespace VellaDor.Database.Google
{
    using UnityEngine;

	[System.Serializable()]

	public class CardLevelData : ScriptableObject
    {

        public CardLevelDataRawData[] dataArray;

		[HideInInspector]
		[SerializeField]
		public string SheetName = string.Empty;

		[SerializeField]
		[HideInInspector]
		public string WorksheetName = string.Empty;

        /// <summary>
        /// Turns a null dataArray into an empty one, so Length reads zero.
        /// </summary>
        private void OnEnable()
        {
            if (this.dataArray == null)
            {
                this.dataArray = new CardLevelDataRawData[0];
            }
        }
    }
}
