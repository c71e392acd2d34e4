// Stands in for Unity IAP (billing). The store knows the products the game configures and
// nothing else: no prices, and every purchase is answered failed (unpaid). Only a test's own call
// to UnityPurchasing.TestCompletePurchase hands a purchase to the game as paid.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	public enum ProductType
	{
		Consumable,
		NonConsumable
	}

	public enum PurchaseProcessingResult
	{
		Complete,
		Pending
	}

	public enum PurchaseFailureReason
	{
		PurchasingUnavailable,
		ExistingPurchasePending,
		ProductUnavailable,
		SignatureInvalid,
		UserCancelled,
		PaymentDeclined,
		DuplicateTransaction,
		Unknown
	}

	public enum InitializationFailureReason
	{
		PurchasingUnavailable,
		NoProductsAvailable,
		AppNotKnown
	}

	public class StandardPurchasingModule
	{
		public static StandardPurchasingModule Instance()
		{
			return new StandardPurchasingModule();
		}
	}

	public class ConfigurationBuilder
	{
		internal readonly List<Product> products = new List<Product>();

		public static ConfigurationBuilder Instance(StandardPurchasingModule module)
		{
			return new ConfigurationBuilder();
		}

		public ConfigurationBuilder AddProduct(string id, ProductType type)
		{
			products.Add(new Product(id, type));
			return this;
		}
	}

	public class ProductDefinition
	{
		public string id { get; internal set; }
		public ProductType type { get; internal set; }
	}

	public class ProductMetadata
	{
		public string localizedPriceString { get; internal set; }
		public string isoCurrencyCode { get; internal set; }
	}

	public class Product
	{
		internal Product(string id, ProductType type)
		{
			definition = new ProductDefinition { id = id, type = type };
			metadata = new ProductMetadata { localizedPriceString = string.Empty, isoCurrencyCode = string.Empty };
		}

		public ProductDefinition definition { get; private set; }
		public ProductMetadata metadata { get; private set; }
		public bool availableToPurchase { get { return true; } }
		public string transactionID { get; internal set; }
	}

	public class ProductCollection
	{
		internal readonly List<Product> list;

		internal ProductCollection(List<Product> list)
		{
			this.list = list;
		}

		public Product WithID(string id)
		{
			return list.Find(p => p.definition.id == id);
		}
	}

	public class PurchaseEventArgs
	{
		internal PurchaseEventArgs(Product product)
		{
			purchasedProduct = product;
		}

		public Product purchasedProduct { get; private set; }
	}

	public interface IExtensionProvider
	{
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
		void InitiatePurchase(string productId);
	}

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
	}

	public static class UnityPurchasing
	{
		class Store : IStoreController, IExtensionProvider
		{
			public IStoreListener listener;
			public ProductCollection products { get; set; }

			public void InitiatePurchase(Product product)
			{
				listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
			}

			public void InitiatePurchase(string productId)
			{
				InitiatePurchase(products.WithID(productId));
			}
		}

		static Store store;

		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			store = new Store { listener = listener, products = new ProductCollection(builder.products) };
			listener.OnInitialized(store, store);
		}

		/// <summary>
		/// For tests only: hands the game a paid purchase of the product, as the store would after
		/// a payment. Returns what the game answered, or null when the store or product is unknown.
		/// </summary>
		public static PurchaseProcessingResult? TestCompletePurchase(string productId)
		{
			Product product = store == null ? null : store.products.WithID(productId);
			if (product == null)
				return null;
			product.transactionID = "test-" + productId;
			return store.listener.ProcessPurchase(new PurchaseEventArgs(product));
		}
	}
}
