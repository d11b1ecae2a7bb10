/*
 * Holds the player's active ability entries and serializes them as a JSON array, built from each
 * entry's own ToJson in list order.
 */
using VellaDor.Database.Google;
using VellaDor.Utils;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace VellaDor.Zombie
{
    [Serializable]
    public class ActiveAbilityCollection
    {
        public ActiveAbilityCollection()
        {
            data = new List<ActiveAbilityData>();

            // Only the first instance built is registered; later instances keep their own list,
            // and the locator does not return them.
            if (!ServiceLocator.IsSet<ActiveAbilityCollection>())
            {
                ServiceLocator.Set<ActiveAbilityCollection>(this);
            }
        }

        public List<ActiveAbilityData> data { get; set; }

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
