using System;
using System.Collections.Generic;
using VellaDor.Zombie.Service;
using VellaDor.Zombie;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Extension;
using UnityEngine.Purchasing.Security;
using VellaDor.HTTP;
using VellaDor.Utils;
using Facebook.Unity;
using VellaDor.Zombie.Service.Server;
using System.Collections;
using Newtonsoft.Json;
using VellaDor.Zombie.Common;


namespace VellaDor.Service
{
    /// <summary>
    /// Unity IAP store listener. It registers itself with the ServiceLocator, and its events are
    /// static, so listeners subscribe without a reference to this instance.
    /// </summary>
    public class IAPService : MonoBehaviour,IStoreListener
    {
        public delegate void PurchaseSucceed(IAPProduct product);                // Delegate for Purchase Succeed Hook
        public static event PurchaseSucceed OnPurchaseSucceed;                          // Purchase Event

        public delegate void PurchaseDiscard(string reason);                     // Delegate for Purchase Discarded Hook
        public static event PurchaseDiscard OnPurchaseDiscard;                          // Purchase Discarded Event

        public delegate void InitializationFinished(bool isSucceed);             // Delegate for Unity Initialization Hook
        public static event InitializationFinished OnInitializationFinished;            // Unity Initialization Event
        
        /// <summary>
        /// Static, so it outlives this component. Awake skips a second initialization once it is
        /// set.
        /// </summary>
        private static IStoreController m_StoreController;                          // Reference to the Purchasing system.
        private static IExtensionProvider m_StoreExtensionProvider;                 // Reference to store-specific Purchasing subsystems.

        public IAPConfiguration IAPConfiguration;
        private static string DiamondShop = "Diamond Shop";                 
        public bool isProcessing = false;
        public IStoreController StoreController
        {
            get {return m_StoreController;}
        }

        /// <summary>
        /// Registration happens before Start, so other components can find this service from their
        /// own Start.
        /// </summary>
        void Awake()
        {
            ServiceLocator.Set<IAPService>(this);
            // If we haven't set up the Unity Purchasing reference
            if (m_StoreController == null)
            {
                // Begin to configure our connection to Purchasing
                InitializePurchasing();
            }
        }

        void Start()
        {
            ServiceLocator.Get<GoogleAchievementHandler>().Init();
        }

        /// <summary>
        /// The callback runs right after initialization is requested. Success or failure arrives
        /// later through OnInitializationFinished.
        /// </summary>
        public void InitializePurchasing(Action callback = null)
        {
            // If we have already connected to Purchasing ...
            if (IsInitialized())
            {
                // ... we are done here.
                return;
            }

            // Create a builder, first passing in a suite of Unity provided stores.
            var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

            // Products come from the bundled Resources asset "IAPConfig". Each product's
            // storeCollection maps one store to that store's product ID.
            IAPConfiguration = JsonUtility.FromJson<IAPConfiguration>(Resources.Load<TextAsset>("IAPConfig").text);
            foreach (var product in IAPConfiguration.products)
            {
                IDs iDs = new IDs();
                for (int i = 0; i < product.storeCollection.Count; i++)
                {
                    // Each store-specific ID is tagged with its store name. A product with two
                    // storeCollection entries registers two IDs under one productID.
                    iDs.Add(product.storeCollection[i].productID, new string[] { product.storeCollection[i].store.ToString() });
                }
                builder.AddProduct(product.productID, product.productType,iDs);
            }

            // Kick off the remainder of the set-up with an asynchrounous call, passing the configuration 
            UnityPurchasing.Initialize (this, builder);

            if(callback != null)
            {
                callback();
            }
        }


        /// <summary>
        /// Both references are assigned only in OnInitialized, so this stays false after a failed
        /// initialization.
        /// </summary>
        private bool IsInitialized()
        {
            // Only say we are initialized if both the Purchasing references are set.
            return m_StoreController != null && m_StoreExtensionProvider != null;
        }


        public void BuyProductID(string productId)
        {
            try 
            {
                // isProcessing allows one purchase at a time. It clears right away only when the
                // product is missing or unavailable, and otherwise three seconds after
                // ProcessPurchase or OnPurchaseFailed.
                if (IsInitialized() && isProcessing == false)
                {
                    // If the stores throw an unexpected exception, use try..catch to protect my logic here.
                    isProcessing = true;

                    // find product to prevent unavailable product
                    Product product = m_StoreController.products.WithID(productId);

                    // If the look up found a product for this device's store and that product is ready to be sold ... 
                    if (product != null && product.availableToPurchase)
                    {
                        Debugger.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                        // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed 
                        // asynchronously.
                        m_StoreController.InitiatePurchase(product);
                    }
                    // Otherwise ...
                    else
                    {
                        isProcessing = false;
                        // ... report the product look-up failure situation  
                        Debugger.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
                    }
                }
                // Otherwise ...
                else
                {
                    // ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or 
                    // retrying initiailization.
                    Debugger.Log("BuyProductID FAIL. Not initialized.");
                }
            }
            catch (Exception e) 
            { 
            }
        }

        public void RestorePurchases()
        {
            // If Purchasing has not yet been set up ...
            if (!IsInitialized())
            {
                return;
            }
        }
            
        /// <summary>
        /// This will be called when Unity IAP has finished initialising.
        /// </summary>
        public void OnInitialized (IStoreController controller, IExtensionProvider extensions)
        {
            // Purchasing has succeeded initializing. Collect our Purchasing references.
            m_StoreController = controller;
            m_StoreExtensionProvider = extensions;

            // OnInitializeDelegateHook
            if(OnInitializationFinished != null)
            {  
                OnInitializationFinished(true);
            }
        }


        /// <summary>
        /// This will be called when Unity IAP fails to initialise.
        /// </summary>
        public void OnInitializeFailed (InitializationFailureReason error)
        {
            // Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
            if(OnInitializationFinished != null)
            {
                OnInitializationFinished(false);
            }
            Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
        }

        /// <summary>
        /// This will be called when a purchase completes.
        /// </summary>
        public PurchaseProcessingResult ProcessPurchase (PurchaseEventArgs args)
        {
            // Find returns null when the store ID is not in the configuration, and that null is
            // passed on to the logging request and OnPurchaseSucceed.
            IAPProduct product = IAPConfiguration.products.Find(e => e.productID == args.purchasedProduct.definition.id);
            try 
            {
                var receipt = args.purchasedProduct.receipt;

                // The receipt's Payload is itself a JSON string, holding the signed purchase json
                // and its signature that the server checks.
                var purchaseReceipt = JsonConvert.DeserializeObject<ReceiptData>(receipt);
                VerifyIAPRequest verifyIAPRequest = null;
                var payload = JsonConvert.DeserializeObject<JsonData>(purchaseReceipt.Payload);
                verifyIAPRequest = new VerifyIAPRequest(payload.json,payload.signature);
                    
                // Send is asynchronous. This callback runs when the server answers, after
                // ProcessPurchase has already returned.
                verifyIAPRequest.Send()
                    .Success((VerifyIAPResponse response) => 
                        {
                            if(response.isValid)
                            {
                                // Transactions are logged and reported to analytics only after the
                                // server accepts the receipt.
                                LogTransactionRequest logTransactionRequest = new LogTransactionRequest(
                                                    args.purchasedProduct.metadata.localizedTitle,
                                                    product,
                                                    args.purchasedProduct.definition.storeSpecificId,
                                                    args.purchasedProduct.receipt,
                                                    ServiceLocator.Get<SignalManager>().playerData.OtherInfo.PlayerID,
                                                    args.purchasedProduct.transactionID,
                                                    args.purchasedProduct.metadata.localizedPriceString);
                                logTransactionRequest.Send();
                                // localizedPrice is a decimal and is converted to double for both
                                // analytics services.
                                ServiceLocator.Get<FacebookAnalyticsService>().SendLogTransaction(
                                                args.purchasedProduct.transactionID,
                                                DiamondShop,
                                                Convert.ToDouble(args.purchasedProduct.metadata.localizedPrice),
                                                args.purchasedProduct.metadata.isoCurrencyCode);
                                ServiceLocator.Get<GoogleAnalyticsService>().SendLogTransaction(
                                                args.purchasedProduct.transactionID,
                                                DiamondShop,
                                                Convert.ToDouble(args.purchasedProduct.metadata.localizedPrice),
                                                args.purchasedProduct.metadata.isoCurrencyCode);

                                if(OnPurchaseSucceed != null)
                                {
                                    OnPurchaseSucceed(product);
                                }
                            }
                            else
                            {
                                if(OnPurchaseDiscard != null)
                                {
                                    OnPurchaseDiscard("Are you trying to hack our game!");
                                }
                            }
                        });
            }
            catch(IAPSecurityException ex)
            {
                if(OnPurchaseDiscard != null)
                {
                    OnPurchaseDiscard("Are you trying to hack our game!");
                }
            }
            // The cooldown starts whatever the verification outcome. isProcessing clears after
            // three seconds, not when the server replies.
            StartCoroutine(ProcessingRoutine());

            // Indicate we have handled this purchase, we will not be informed of it again.
            return PurchaseProcessingResult.Complete;
        }

        /// <summary>
        /// This will be called is an attempted purchase fails.
        /// </summary>
        public void OnPurchaseFailed (Product product, PurchaseFailureReason failureReason)
        {
            if(OnPurchaseDiscard != null)
            {
                OnPurchaseDiscard(failureReason.ToString());
            }
            // The same three-second cooldown applies after a failed purchase before BuyProductID
            // accepts another one.
            StartCoroutine(ProcessingRoutine());
            Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}",
                product.definition.storeSpecificId, failureReason));
        }

        /// <summary>
        /// Resets the purchase lock after a fixed three-second delay.
        /// </summary>
        private IEnumerator ProcessingRoutine()
        {
            yield return new WaitForSeconds(3f);
            isProcessing = false;
        }
    }
}
