using System;
using System.Collections.Generic;
using UnityEngine.Purchasing;

namespace VellaDor.Service
{
    /// <summary>
    /// The store products of the game, read from the "IAPConfig" resource.
    /// </summary>
    [Serializable]
    public class IAPConfiguration
    {
        public List<IAPProduct> products;
    }

    /// <summary>
    /// One product: its id, its diamonds, whether it is a sale-off offer and the price shown
    /// before the store answers, with its id in each store.
    /// </summary>
    [Serializable]
    public class IAPProduct
    {
        public string productID;
        public ProductType productType;
        public List<IAPStoreProduct> storeCollection;
        public int coin;
        public bool saleoff;
        public string defaultPrice;
    }

    /// <summary>
    /// The product's id in one store, and that store's name.
    /// </summary>
    [Serializable]
    public class IAPStoreProduct
    {
        public string productID;
        public string store;
    }

    /// <summary>
    /// A store receipt; Payload holds the store's own receipt as JSON.
    /// </summary>
    public class ReceiptData
    {
        public string Payload;
    }

    /// <summary>
    /// A Google Play receipt: the signed purchase data and its signature.
    /// </summary>
    public class JsonData
    {
        public string json;
        public string signature;
    }
}
