// Stands in for Unity IAP (billing). The store knows the products the game configures and
// nothing else: no prices, and every purchase is answered failed (unpaid).
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	public enum ProductType
	{
		Consumable
	}

	public enum PurchaseFailureReason
	{
		PaymentDeclined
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
		/// <summary>
		/// Always true here, whatever the store would report; in Unity IAP the value comes from the
		/// store's answer for the product.
		/// </summary>
		public bool availableToPurchase { get { return true; } }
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

		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			Store store = new Store { listener = listener, products = new ProductCollection(builder.products) };
			// The listener hears OnInitialized at once, before Initialize returns; Unity IAP calls
			// it later, once the store has answered.
			listener.OnInitialized(store, store);
		}
	}
}
