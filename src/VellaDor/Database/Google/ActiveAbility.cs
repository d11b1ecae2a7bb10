namespace VellaDor.Database.Google
{
    using UnityEngine;

    /// <summary>
    /// Asset holding the active ability rows.
    /// </summary>
    [System.Serializable()]

    public class ActiveAbility : ScriptableObject
    {

        public ActiveAbilityRawData[] dataArray;

        /// <summary>
        /// Replaces a null array with an empty one so callers can loop without a null check.
        /// </summary>
        private void OnEnable()
        {
            if (this.dataArray == null)
            {
                this.dataArray = new ActiveAbilityRawData[0];
            }
        }
    }
}
