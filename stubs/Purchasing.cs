// Stand-in for Unity IAP (UnityEngine.Purchasing), a billing stand-in: the store answers every
// purchase unpaid (OnPurchaseFailed) unless a test's own call sets StandInStore.Pays; then it
// delivers a receipt that it issued, and CrossPlatformValidator accepts only such receipts. The
// price string "$0.99" is a placeholder. GooglePlayTangle and AppleTangle hold no keys.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Purchasing.Security;

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable, NonConsumable }
	public enum PurchaseProcessingResult { Complete, Pending }
	public enum PurchaseFailureReason { PaymentDeclined }
	public enum InitializationFailureReason { PurchasingUnavailable }

	public interface IPurchasingModule { }
	public class StandardPurchasingModule : IPurchasingModule
	{
		public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
	}

	public static class AppleAppStore { public const string Name = "AppleAppStore"; }
	public static class GooglePlay { public const string Name = "GooglePlay"; }

	/// <summary>A product's id in each store.</summary>
	public class IDs : IEnumerable<KeyValuePair<string, string>>
	{
		readonly Dictionary<string, string> _ids = new Dictionary<string, string>();
		public void Add(string id, string store) { _ids[store] = id; }
		public IEnumerator<KeyValuePair<string, string>> GetEnumerator() { return _ids.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
	}

	public class ConfigurationBuilder
	{
		internal readonly List<Product> _products = new List<Product>();
		public static ConfigurationBuilder Instance(IPurchasingModule module) { return new ConfigurationBuilder(); }

		public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs = null)
		{
			_products.Add(new Product(new ProductDefinition(id, type)));
			return this;
		}
	}

	public class ProductDefinition
	{
		public string id { get; }
		/// <summary>
		/// The product type is dropped, so a definition keeps only its id; Unity's
		/// ProductDefinition also keeps its type.
		/// </summary>
		public ProductDefinition(string id, ProductType type) { this.id = id; }
	}

	public class ProductMetadata { public string localizedPriceString { get; } = "$0.99"; }

	public class Product
	{
		public Product(ProductDefinition definition, string receipt = null) { this.definition = definition; this.receipt = receipt; }
		public ProductDefinition definition { get; }
		public string receipt { get; }
		public ProductMetadata metadata { get; } = new ProductMetadata();
		/// <summary>
		/// Always true here; Unity reports whether the store can sell the product.
		/// </summary>
		public bool availableToPurchase { get { return true; } }
	}

	public class ProductCollection
	{
		readonly List<Product> _all;
		internal ProductCollection(List<Product> all) { _all = all; }
		public Product WithID(string id) { return _all.FirstOrDefault(p => p.definition.id == id); }
	}

	public class PurchaseEventArgs
	{
		public PurchaseEventArgs(Product purchasedProduct) { this.purchasedProduct = purchasedProduct; }
		public Product purchasedProduct { get; }
	}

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
		void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
	}

	public static class UnityPurchasing
	{
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			StandInStore store = new StandInStore(listener, builder._products);
			// OnInitialized is called at once and OnInitializeFailed never is; Unity initializes
			// asynchronously and can fail.
			listener.OnInitialized(store, store);
		}
	}

	/// <summary>The store: unpaid unless a test sets Pays.</summary>
	public class StandInStore : IStoreController, IExtensionProvider
	{
		public static bool Pays;
		internal static readonly HashSet<string> _issued = new HashSet<string>();
		readonly IStoreListener _listener;

		internal StandInStore(IStoreListener listener, List<Product> all) { _listener = listener; products = new ProductCollection(all); }

		public ProductCollection products { get; }
		/// <summary>
		/// Every extension comes back as default, which is null for interfaces such as
		/// IAppleExtensions; Unity returns the store's extension object.
		/// </summary>
		public T GetExtension<T>() where T : IStoreExtension { return default(T); }

		public void InitiatePurchase(Product product)
		{
			if (!Pays)
			{
				Console.WriteLine("store: " + product.definition.id + " unpaid");
				_listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
				return;
			}
			string receipt = Guid.NewGuid().ToString();
			_issued.Add(receipt);
			_listener.ProcessPurchase(new PurchaseEventArgs(new Product(product.definition, receipt)));
		}
	}
}

namespace UnityEngine.Purchasing.Security
{
	public interface IPurchaseReceipt { }
	public class GooglePlayReceipt : IPurchaseReceipt { }
	public class IAPSecurityException : Exception { }

	public class CrossPlatformValidator
	{
		/// <summary>
		/// The keys and bundle id are ignored; Unity uses them to check receipt signatures.
		/// </summary>
		public CrossPlatformValidator(byte[] googlePublicKey, byte[] appleRootCert, string appBundleId) { }

		/// <summary>Only a receipt that the stand-in store issued is valid.</summary>
		public IPurchaseReceipt[] Validate(string unityReceipt)
		{
			if (unityReceipt == null || !StandInStore._issued.Contains(unityReceipt)) throw new IAPSecurityException();
			return new IPurchaseReceipt[] { new GooglePlayReceipt() };
		}
	}

	public static class GooglePlayTangle { public static byte[] Data() { return new byte[0]; } }
	public static class AppleTangle { public static byte[] Data() { return new byte[0]; } }
}
