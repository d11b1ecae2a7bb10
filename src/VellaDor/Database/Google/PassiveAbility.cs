/*
 * Unity asset holding a PassiveAbilityRawData array and two hidden name strings.
 */
namespace VellaDor.Database.Google
{
    using UnityEngine;

	[System.Serializable()]

    public class PassiveAbility : ScriptableObject
    {
        
		public PassiveAbilityRawData[] dataArray;
		
		[SerializeField]
		[HideInInspector]
		public string SheetName = string.Empty;
		
		[HideInInspector]
		[SerializeField]
		public string WorksheetName = string.Empty;

        /// <summary>
        /// On enable a null dataArray becomes empty; anything already loaded is kept.
        /// </summary>
        private void OnEnable()
		{
			if (this.dataArray == null)
			{
				this.dataArray = new PassiveAbilityRawData[0];
			}
		}
    }
}
