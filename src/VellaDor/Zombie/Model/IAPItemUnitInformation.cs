/*
 * Serializable records describing in-app purchase products by product ID, description, icon and
 * type. The collection wrapper's list starts empty rather than null.
 */
using UnityEngine;
using System.Collections.Generic;

namespace VellaDor.Zombie.Model
{
    [System.Serializable]
    public class IAPItemUnitInformation
    {
        public string productID;
        public string description;
        public string icon;
        public IAPItemType itemType;
    }

    [System.Serializable]
    public class IAPItemCollectionInformation
    {
        public List<IAPItemUnitInformation> itemCollection = new List<IAPItemUnitInformation>();
    }

}
