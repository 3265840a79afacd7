// Stand-in for Unity IAP (UnityEngine.Purchasing): a store that answers unpaid. No product has a receipt and every
// purchase fails, unless a test's own call (UnityPurchasing.MarkPaidForTest) marks a product as paid.
using System;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace UnityEngine.Purchasing
{
	public interface IPurchasingModule { }
	public interface IStoreExtension { }
	public interface IAppleExtensions : IStoreExtension { void RestoreTransactions(Action<bool> callback); }
	public interface IExtensionProvider { T GetExtension<T>() where T : IStoreExtension; }
	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
	}
	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product i, PurchaseFailureReason p);
	}

	public enum ProductType { NonConsumable }
	public enum InitializationFailureReason { }
	public enum PurchaseFailureReason { PaymentDeclined }
	public enum PurchaseProcessingResult { Complete }

	public class StandardPurchasingModule : IPurchasingModule
	{
		public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
	}

	public class IDs : IEnumerable<KeyValuePair<string, string>>
	{
		readonly List<KeyValuePair<string, string>> ids = new List<KeyValuePair<string, string>>();
		public void Add(string id, params string[] stores) { foreach (string s in stores) ids.Add(new KeyValuePair<string, string>(s, id)); }
		public IEnumerator<KeyValuePair<string, string>> GetEnumerator() { return ids.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
	}

	public class ConfigurationBuilder
	{
		internal readonly List<ProductDefinition> products = new List<ProductDefinition>();
		public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) { return new ConfigurationBuilder(); }
		public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
		{
			string storeId = id;
			// Only the GooglePlay entry is used, as on Android; Unity IAP takes the id for
			// whichever store the build targets.
			foreach (var pair in storeIDs) if (pair.Key == "GooglePlay") storeId = pair.Value;
			products.Add(new ProductDefinition(id, storeId));
			return this;
		}
	}

	public class ProductDefinition
	{
		public ProductDefinition(string id, string storeSpecificId) { this.id = id; this.storeSpecificId = storeSpecificId; }
		public string id { get; private set; }
		public string storeSpecificId { get; private set; }
	}

	public class Product
	{
		internal Product(ProductDefinition d) { definition = d; }
		public ProductDefinition definition { get; private set; }
		/// <summary>
		/// Always true here; in Unity IAP it is false for a product the store did not return.
		/// </summary>
		public bool availableToPurchase { get { return true; } }
		public string receipt { get; internal set; }
		public bool hasReceipt { get { return receipt != null; } }
	}

	public class ProductCollection
	{
		internal readonly List<Product> all = new List<Product>();
		public Product WithID(string id) { return all.Find(p => p.definition.id == id); }
	}

	public class PurchaseEventArgs
	{
		internal PurchaseEventArgs(Product p) { purchasedProduct = p; }
		public Product purchasedProduct { get; private set; }
	}

	public static class UnityPurchasing
	{
		static readonly HashSet<string> paid = new HashSet<string>();

		/// <summary>For tests only: the store will treat this product as bought.</summary>
		public static void MarkPaidForTest(string productId) { paid.Add(productId); }
		public static void ClearPaidForTest() { paid.Clear(); }

		internal static string ReceiptFor(ProductDefinition d)
		{
			if (!paid.Contains(d.id)) return null;
			return JsonConvert.SerializeObject(new Dictionary<string, string> {
				{ "Store", "GooglePlay" }, { "TransactionID", "test-" + d.id },
				{ "Payload", JsonConvert.SerializeObject(new Dictionary<string, string> { { "packageName", Application.bundleIdentifier }, { "productId", d.storeSpecificId } }) } });
		}

		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			var store = new Store(listener);
			foreach (ProductDefinition d in builder.products) store.products.all.Add(new Product(d) { receipt = ReceiptFor(d) });
			Console.WriteLine("[store] set up, " + store.products.all.FindAll(p => p.hasReceipt).Count + " receipts");
			// Called before Initialize returns; Unity IAP reports initialization later,
			// asynchronously.
			listener.OnInitialized(store, store);
		}

		class Store : IStoreController, IExtensionProvider, IAppleExtensions
		{
			readonly IStoreListener listener;
			public Store(IStoreListener l) { listener = l; }
			public ProductCollection products { get; } = new ProductCollection();
			public void InitiatePurchase(Product product)
			{
				product.receipt = ReceiptFor(product.definition);
				if (product.receipt == null)
				{
					Console.WriteLine("[store] purchase of " + product.definition.id + " failed: not paid");
					listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
					return;
				}
				Console.WriteLine("[store] purchase of " + product.definition.id + " paid");
				listener.ProcessPurchase(new PurchaseEventArgs(product));
			}
			public T GetExtension<T>() where T : IStoreExtension { return (T)(object)this; }
			/// <summary>
			/// Always reports failure and replays nothing; the real Apple restore reports success
			/// and sends owned products through ProcessPurchase.
			/// </summary>
			public void RestoreTransactions(Action<bool> callback) { callback(false); }
		}
	}
}

namespace UnityEngine.Purchasing.Security
{
	public interface IPurchaseReceipt { }

	public class IAPSecurityException : Exception
	{
		public IAPSecurityException(string message) : base(message) { }
	}

	/// <summary>No key is made: the tangles are empty.</summary>
	public static class GooglePlayTangle { public static byte[] Data() { return new byte[0]; } }
	public static class AppleTangle { public static byte[] Data() { return new byte[0]; } }

	/// <summary>Checks that a receipt is well formed and names the bundle id it was built with.</summary>
	public class CrossPlatformValidator
	{
		readonly string bundleId;
		/// <summary>
		/// Both keys are ignored, so no signature is checked; Unity IAP verifies the receipt
		/// against them. Here only the store name and package name are compared.
		/// </summary>
		public CrossPlatformValidator(byte[] googlePublicKey, byte[] appleRootCert, string appBundleId) { bundleId = appBundleId; }

		class Receipt : IPurchaseReceipt { }

		public IPurchaseReceipt[] Validate(string unityIAPReceipt)
		{
			try
			{
				var outer = JsonConvert.DeserializeObject<Dictionary<string, string>>(unityIAPReceipt);
				var payload = JsonConvert.DeserializeObject<Dictionary<string, string>>(outer["Payload"]);
				if (outer["Store"] != "GooglePlay" || payload["packageName"] != bundleId)
					throw new IAPSecurityException("Receipt is not for " + bundleId);
				return new IPurchaseReceipt[] { new Receipt() };
			}
			catch (IAPSecurityException) { throw; }
			catch (Exception e) { throw new IAPSecurityException("Malformed receipt: " + e.Message); }
		}
	}
}
