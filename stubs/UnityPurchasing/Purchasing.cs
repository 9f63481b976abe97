// Stand-in for Unity IAP (UnityEngine.Purchasing): the store initialises at once with the products
// added to the builder, and answers every purchase as not paid (OnPurchaseFailed, PaymentDeclined).
// Only a test's own `StandardPurchasingModule.payNextPurchase = true` makes the next purchase pay:
// then ProcessPurchase is called.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable }
	public enum PurchaseProcessingResult { Complete }
	public enum InitializationFailureReason { }
	public enum PurchaseFailureReason { PaymentDeclined }

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
	}
	public interface IExtensionProvider { }
	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
	}

	public class ProductDefinition
	{
		public string id;
	}
	public class Product
	{
		public ProductDefinition definition;
		public bool availableToPurchase = true;
	}
	public class ProductCollection
	{
		internal readonly List<Product> m_list = new List<Product>();
		public Product WithID(string id) { return m_list.Find(p => p.definition.id == id); }
	}
	public class PurchaseEventArgs
	{
		public Product purchasedProduct;
	}

	public class StandardPurchasingModule
	{
		/// <summary>Test hook: the next purchase is paid (then it goes back to false).</summary>
		public static bool payNextPurchase;
		/// <summary>The product ids of every purchase started, for a test to read.</summary>
		public static readonly List<string> purchases = new List<string>();
		public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
	}

	public class ConfigurationBuilder
	{
		internal readonly ProductCollection m_products = new ProductCollection();
		public static ConfigurationBuilder Instance(StandardPurchasingModule module) { return new ConfigurationBuilder(); }
		public ConfigurationBuilder AddProduct(string id, ProductType type)
		{
			if (m_products.WithID(id) == null) m_products.m_list.Add(new Product { definition = new ProductDefinition { id = id } });
			return this;
		}
	}

	public static class UnityPurchasing
	{
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			StoreController store = new StoreController { m_listener = listener, m_products = builder.m_products };
			listener.OnInitialized(store, store);
		}

		class StoreController : IStoreController, IExtensionProvider
		{
			internal IStoreListener m_listener;
			internal ProductCollection m_products;
			public ProductCollection products { get { return m_products; } }
			public void InitiatePurchase(Product product)
			{
				StandardPurchasingModule.purchases.Add(product.definition.id);
				UnityEngine.StandInLog.output("Unity IAP: purchase '" + product.definition.id + "' answered " + (StandardPurchasingModule.payNextPurchase ? "paid" : "unpaid"));
				if (!StandardPurchasingModule.payNextPurchase)
				{
					m_listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
					return;
				}
				StandardPurchasingModule.payNextPurchase = false;
				m_listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
			}
		}
	}
}
