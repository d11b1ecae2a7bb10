/*
 * Unity asset holding a ZombieRawData array and two name strings hidden from the inspector.
 */
namespace VellaDor.Database.Google
{
    using UnityEngine;

    [System.Serializable()]

    public class Zombie : ScriptableObject
    {

        public ZombieRawData[] dataArray;

		[HideInInspector]
		[SerializeField]
		public string SheetName = string.Empty;

		[HideInInspector]
		[SerializeField]
		public string WorksheetName = string.Empty;

        /// <summary>
        /// A null dataArray becomes empty on enable so readers can loop without checking.
        /// </summary>
        private void OnEnable()
        {
            if (this.dataArray == null)
            {
                this.dataArray = new ZombieRawData[0];
            }
        }
    }
}
