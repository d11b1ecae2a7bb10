/*
 * Holds the player's weapon entries and serializes them as a JSON array built from each entry's
 * ToJson, in list order.
 */
using VellaDor.Database.Google;
using VellaDor.Utils;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace VellaDor.Zombie
{
    [Serializable]
    public class WeaponCollection
    {
        public WeaponCollection()
        {
            data = new List<WeaponData>();

            // Only the first instance built is registered; later instances keep their own list,
            // which the locator does not return.
            if (!ServiceLocator.IsSet<WeaponCollection>())
            {
                ServiceLocator.Set<WeaponCollection>(this);
            }
        }

        public List<WeaponData> data { get; set; }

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
