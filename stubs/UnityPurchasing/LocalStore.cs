// Stand-in for Unity IAP: the store, on this machine, where nothing can be paid; its answers come on a later frame.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	public static class UnityPurchasing
	{
		/// <summary>
		/// OnInitialized comes on a later frame, with a controller holding the configured products.
		/// </summary>
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			List<Product> products = new List<Product>();
			foreach (ProductDefinition definition in builder.products)
			{
				ProductMetadata metadata = new ProductMetadata { localizedTitle = definition.id, localizedPrice = 0m, localizedPriceString = "0", isoCurrencyCode = "USD" };
				products.Add(new Product { definition = definition, metadata = metadata, availableToPurchase = true });
			}
			LocalStore store = new GameObject("UnityPurchasing").AddComponent<LocalStore>();
			Object.DontDestroyOnLoad(store.gameObject);
			store.listener = listener;
			store.products = new ProductCollection(products.ToArray());
			LocalStore.current = store;
			store.Later(() => listener.OnInitialized(store, store));
		}
	}

	/// <summary>
	/// Nothing can be paid here: every purchase is answered as declined. Only TestStore.Pay, called
	/// by a test, runs ProcessPurchase.
	/// </summary>
	internal class LocalStore : MonoBehaviour, IStoreController, IExtensionProvider
	{
		/// <summary>
		/// The store whose product IDs are used (the game is built for Android).
		/// </summary>
		internal const string StoreName = "GooglePlay";

		internal static LocalStore current;
		internal IStoreListener listener;
		readonly List<KeyValuePair<int, Action>> answers = new List<KeyValuePair<int, Action>>();

		public ProductCollection products { get; internal set; }

		public void InitiatePurchase(Product product)
		{
			Debug.Log("Store: purchase of " + product.definition.storeSpecificId + " asked; nothing can be paid here");
			PurchaseFailureReason reason = product.availableToPurchase ? PurchaseFailureReason.PaymentDeclined : PurchaseFailureReason.ProductUnavailable;
			Later(() => listener.OnPurchaseFailed(product, reason));
		}

		internal void Later(Action answer)
		{
			answers.Add(new KeyValuePair<int, Action>(Time.frameCount, answer));
		}

		void Update()
		{
			List<KeyValuePair<int, Action>> due = answers.FindAll(a => a.Key < Time.frameCount);
			answers.RemoveAll(a => a.Key < Time.frameCount);
			foreach (KeyValuePair<int, Action> answer in due)
			{
				answer.Value();
			}
		}
	}

	/// <summary>
	/// For tests only: no start path or setting reaches this.
	/// </summary>
	public static class TestStore
	{
		/// <summary>
		/// Marks one purchase of the product paid: gives it a Google Play receipt (unsigned) and a
		/// new transaction ID, and runs the listener's ProcessPurchase with it, once.
		/// </summary>
		public static PurchaseProcessingResult Pay(string productId)
		{
			LocalStore store = LocalStore.current;
			Product product = store.products.WithID(productId);
			product.transactionID = "LOCAL." + Guid.NewGuid().ToString("N");
			var purchase = new Dictionary<string, object>
			{
				{ "orderId", product.transactionID },
				{ "productId", product.definition.storeSpecificId },
				{ "purchaseTime", DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() },
				{ "purchaseState", 0 },
				{ "purchaseToken", Guid.NewGuid().ToString("N") },
			};
			var payload = new Dictionary<string, string>
			{
				{ "json", System.Text.Json.JsonSerializer.Serialize(purchase) },
				{ "signature", "" },
			};
			var receipt = new Dictionary<string, string>
			{
				{ "Store", LocalStore.StoreName },
				{ "TransactionID", product.transactionID },
				{ "Payload", System.Text.Json.JsonSerializer.Serialize(payload) },
			};
			product.receipt = System.Text.Json.JsonSerializer.Serialize(receipt);
			return store.listener.ProcessPurchase(new PurchaseEventArgs(product));
		}
	}
}
