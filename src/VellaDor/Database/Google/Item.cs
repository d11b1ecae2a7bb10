/*
 * Unity asset holding the ItemRawData array and two name strings hidden from the inspector.
 */
namespace VellaDor.Database.Google
{
    using UnityEngine;

    [System.Serializable()]

    public class Item : ScriptableObject
    {

		public ItemRawData[] dataArray;

		[HideInInspector]
		[SerializeField]
		public string SheetName = string.Empty;

		[SerializeField]
		[HideInInspector]
		public string WorksheetName = string.Empty;


        /// <summary>
        /// Replaces only a null array; an array already loaded from the asset is left untouched.
        /// </summary>
        private void OnEnable()
        {
            if (this.dataArray == null)
            {
                this.dataArray = new ItemRawData[0];
            }
        }
    }
}
