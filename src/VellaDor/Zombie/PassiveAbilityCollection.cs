/*
 * Holds the player's passive ability entries and serializes them as a JSON array built from each
 * entry's ToJson, in list order.
 */
using VellaDor.Database.Google;
using VellaDor.Utils;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace VellaDor.Zombie
{
    [Serializable]
    public class PassiveAbilityCollection
    {
        public PassiveAbilityCollection()
        {
            data = new List<PassiveAbilityData>();

            // Only the first instance built is registered with the locator; later instances keep
            // their own separate list.
            if (!ServiceLocator.IsSet<PassiveAbilityCollection>())
            {
                ServiceLocator.Set<PassiveAbilityCollection>(this);
            }
        }

        public List<PassiveAbilityData> data { get; set; }

        public JSONObject ToJson()
        {
            JSONObject temp = new JSONObject();
            for (int i = 0; i < data.Count; ++i)
            {
                temp.Add(data[i].ToJson());
            }
            return temp;
        }
    }
}
