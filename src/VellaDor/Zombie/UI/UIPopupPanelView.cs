/*
 * Holds the popup panel's sprites and builds the in-app purchase shop. Awake activates every
 * listed popup object and builds one shop item per product not marked saleoff, laid out in a row.
 * It then subscribes to store initialisation, which swaps the default prices for the store's
 * localised ones, matched by product ID through IAPItemCollection. The IAP dim background fades in
 * on CallIAP, and it fades out and deactivates when a purchase succeeds or is discarded, through
 * handlers subscribed in Start.
 */
using VellaDor.Utils;
using VellaDor.Zombie.Common;
using VellaDor.Zombie.Model;
using DG.Tweening;
using Newtonsoft.Json.Linq;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using System;
using System.Collections.Generic;
using UnityEngine;


namespace VellaDor.Zombie.UI
{
    public class UIPopupPanelView : View
    {
        [SerializeField]
        private List<GameObject> uiPopup;

        public tk2dSprite fadeBG;

        #region IAP
        public tk2dSprite iAPfadeBG;
        public tk2dUIScrollableArea iapContent;
        /// <summary>
        /// Filled by GernerateIAPPack and null before it runs, which OnInitializationFinished
        /// guards against.
        /// </summary>
        private List<IAPItem> IAPItemCollection;
        #endregion

        #region Override Method
        protected override void Awake()
        {
            for (int i = 0; i < uiPopup.Count; i++)
            {
                uiPopup[i].SetActive(true);
            }

            this.GernerateIAPPack();

            // Subscribed after the items are built, so the price update has items to find.
            VellaDor.Service.IAPService.OnInitializationFinished += this.OnInitializationFinished;

        }

        protected override void Start()
        {
            // Static service events are subscribed in Start.
            VellaDor.Service.IAPService.OnPurchaseSucceed += this.IAPService_OnPurchaseSucceed;
            VellaDor.Service.IAPService.OnPurchaseDiscard += IAPService_OnPurchaseDiscard;
        }
        #endregion
        #region Custom Method
        public void CallIAP()
        {
            // The background is activated before fading because a fade-out's OnComplete
            // deactivates it. DOKill stops such a pending fade-out so it cannot hide the
            // background mid fade-in.
            iAPfadeBG.gameObject.SetActive(true);
            iAPfadeBG.DOKill();
            iAPfadeBG.DOFade(1f, 0.6f);

		}
	
        void IAPService_OnPurchaseDiscard(string reason)
        {
            iAPfadeBG.DOFade(0f, 0.6f).OnComplete(() =>
            {
                iAPfadeBG.gameObject.SetActive(false);
            });
        }

        void IAPService_OnPurchaseSucceed(VellaDor.Service.IAPProduct product)
        {
            iAPfadeBG.DOFade(0f, 0.6f).OnComplete(() =>
            {
                iAPfadeBG.gameObject.SetActive(false);
            });
        }

        #region IAP
        public void GernerateIAPPack()
        {
            // Starts a fresh list of items for this build.
            IAPItemCollection = new List<IAPItem>();

            // Item descriptions and icons come from one bundled JSON file. Product IDs, saleoff
            // flags and default prices come from the "IAPConfig" JSON. The template is loaded once
            // and instantiated per product.
            var itemPackInformation = JsonUtility.FromJson<IAPItemCollectionInformation>(Resources.Load<TextAsset>(ResourceConfig.IAPItemInformation).text);
            var config = JsonUtility.FromJson<VellaDor.Service.IAPConfiguration>(Resources.Load<TextAsset>("IAPConfig").text);
            var resData = Resources.Load(ResourceConfig.IAPTemplate);
            var parentIapContent = iapContent.transform.FindChild("Content");

            tk2dUILayout firstItemLayout = null;
            tk2dUILayout lastItemLayout = null;

            for (int i = 0; i < config.products.Count; i++)
            {
                // Products marked saleoff get no shop item at all.
                if (config.products[i].saleoff)
                {
                    continue;
                }

                var product = config.products[i];
                var newIAPItem = Instantiate(resData, Vector3.zero, Quaternion.identity) as GameObject;
                newIAPItem.transform.SetParent(parentIapContent);
                // Spacing counts the entries already made, so a skipped product leaves no gap: the
                // products at indexes 0, 1 and 3 sit at x 0, 18 and 36.
                var itemPosition = new Vector3(IAPItemCollection.Count * 18, -3.5f, 0);
                newIAPItem.transform.localPosition = itemPosition;

                var iapItem = newIAPItem.GetComponent<IAPItem>();
                // Each configured product needs a matching entry in the item information file;
                // otherwise jsonData is null and reading its fields throws.
                var jsonData = itemPackInformation.itemCollection.Find(p => p.productID == config.products[i].productID);
                
                 // The price starts as the configured default until the store reports a localised
                 // one.
                 var unitData = new IAPData() {
                    description = jsonData.description,
                    productID = jsonData.productID,
                    icon = jsonData.icon,
                    price = config.products[i].defaultPrice,
                 };

                 iapItem.SetData(unitData);
                 iapItem.spIAPIcon.SetSprite(jsonData.icon);

                 // Tags are chosen by ID substring in the same order the mediator counts
                 // purchases; a product with neither tag hides its tag object.
                 if(iapItem.data.productID.Contains("bestvalue") )
                 {
                    Debugger.Log("Best Value");
                    iapItem.tagValue.SetSprite("tag_bestValue");
                 }
                 else  if(iapItem.data.productID.Contains("popular"))
                 {
                    iapItem.tagValue.SetSprite("tag_popular");
                 }
                 else
                 {
                    iapItem.tagValue.gameObject.SetActive(false);
                 }




                 // Only the first and last layouts are kept, to measure the row's total extent.
                 if (firstItemLayout == null)
                 {
                     firstItemLayout = newIAPItem.GetComponent<tk2dUILayout>();
                 }

                 lastItemLayout = newIAPItem.GetComponent<tk2dUILayout>();

                 IAPItemCollection.Add(iapItem);

            }

            if (firstItemLayout != null && lastItemLayout != null)
            {
                // For example, a first item spanning x -8 to 8 and a last one spanning 28 to 44
                // give a content length of 52. If no items were built, the length is left as it
                // was.
                iapContent.ContentLength = lastItemLayout.GetMaxBounds().x - firstItemLayout.GetMinBounds().x;
            }


        }


        void OnInitializationFinished(bool success)
        {
            try
            {
                if (IAPItemCollection == null)
                {
                    return;
                }

                var service = ServiceLocator.Get<VellaDor.Service.IAPService>();

                if (service.StoreController == null)
                {
                    return;
                }

                // Store products without a built item, such as saleoff ones, give a null item. The
                // inner catch swallows the resulting error so the other prices still update.
                foreach (var product in service.StoreController.products.all)
                {
                    var tIAPItem = IAPItemCollection.Find(e => e.data.productID == product.definition.id);
                    try
                    {
                        // The price is formatted with up to two decimals and the ISO code appended
                        // with no space, so 2.50 in USD shows as "2.5USD".
                        tIAPItem.data.price = product.metadata.localizedPrice.ToString("0.##") + product.metadata.isoCurrencyCode.ToString();
                        tIAPItem.SetPrice(tIAPItem.data.price);
                    }
                    catch (Exception)
                    {
                    }

                }

            }
            catch (Exception e)
            {
                // The outer catch logs any other failure instead of throwing from the store
                // callback.
                Debugger.Log("IAP Exception : " + e.Message);
            }
        }
        #endregion
        #endregion
    }

}
