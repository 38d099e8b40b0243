// Stand-in for Unity IAP (billing): the store knows the configured products and answers unpaid; only a test may approve.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable, NonConsumable, Subscription }

	public enum PurchaseProcessingResult { Complete, Pending }

	public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

	public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }

	public interface IPurchasingModule { }

	public class StandardPurchasingModule : IPurchasingModule
	{
		static readonly StandardPurchasingModule s_Instance = new StandardPurchasingModule();

		public static StandardPurchasingModule Instance() { return s_Instance; }
	}

	public class ConfigurationBuilder
	{
		internal readonly List<ProductDefinition> m_Products = new List<ProductDefinition>();

		/// <summary>
		/// The modules are ignored here, while in Unity IAP they decide which store the
		/// configuration targets.
		/// </summary>
		public static ConfigurationBuilder Instance(IPurchasingModule a_first, params IPurchasingModule[] a_rest) { return new ConfigurationBuilder(); }

		public ConfigurationBuilder AddProduct(string a_id, ProductType a_type)
		{
			m_Products.RemoveAll(p => p.id == a_id);
			m_Products.Add(new ProductDefinition(a_id, a_id, a_type));
			return this;
		}
	}

	public class ProductDefinition
	{
		public ProductDefinition(string a_id, string a_storeSpecificId, ProductType a_type) { id = a_id; storeSpecificId = a_storeSpecificId; type = a_type; }

		public string id { get; }
		public string storeSpecificId { get; }
		public ProductType type { get; }
	}

	/// <summary>
	/// Every field stays empty or zero in this stub, while Unity IAP fills the metadata from the
	/// store's product listing.
	/// </summary>
	public class ProductMetadata
	{
		public string localizedPriceString { get; } = string.Empty;
		public string localizedTitle { get; } = string.Empty;
		public string localizedDescription { get; } = string.Empty;
		public string isoCurrencyCode { get; } = string.Empty;
		public decimal localizedPrice { get; }
	}

	public class Product
	{
		internal Product(ProductDefinition a_definition) { definition = a_definition; }

		public ProductDefinition definition { get; }
		public ProductMetadata metadata { get; } = new ProductMetadata();
		/// <summary>
		/// Always true here, while in Unity IAP the store reports whether each product can be
		/// bought.
		/// </summary>
		public bool availableToPurchase { get { return true; } }
		public string receipt { get; internal set; }
		public string transactionID { get; internal set; }
		public bool hasReceipt { get { return !string.IsNullOrEmpty(receipt); } }
	}

	public class ProductCollection
	{
		readonly Product[] m_Products;

		internal ProductCollection(IEnumerable<Product> a_products) { m_Products = a_products.ToArray(); }

		public Product[] all { get { return m_Products; } }

		public Product WithID(string a_id) { return m_Products.FirstOrDefault(p => p.definition.id == a_id); }
	}

	public class PurchaseEventArgs
	{
		internal PurchaseEventArgs(Product a_product) { purchasedProduct = a_product; }

		public Product purchasedProduct { get; }
	}

	public interface IStoreListener
	{
		void OnInitialized(IStoreController a_controller, IExtensionProvider a_extensions);
		void OnInitializeFailed(InitializationFailureReason a_error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs a_args);
		void OnPurchaseFailed(Product a_product, PurchaseFailureReason a_reason);
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(Product a_product);
		void InitiatePurchase(string a_productId);
	}

	public interface IStoreExtension { }

	public interface IAppleExtensions : IStoreExtension
	{
		void RestoreTransactions(Action<bool> a_callback);
	}

	public interface IExtensionProvider
	{
		T GetExtension<T>() where T : IStoreExtension;
	}

	public static class UnityPurchasing
	{
		/// <summary>
		/// Initialization always succeeds here and OnInitializeFailed is never called, whereas
		/// Unity IAP reports failures such as no products being available.
		/// </summary>
		public static void Initialize(IStoreListener a_listener, ConfigurationBuilder a_builder)
		{
			StandInStore store = new StandInStore(a_listener, a_builder.m_Products.Select(d => new Product(d)));
			store.Later(() => a_listener.OnInitialized(store, store));
		}
	}

	// The store behind the stand-in: it has no payment method, so every purchase is declined.
	public sealed class StandInStore : IStoreController, IExtensionProvider, IAppleExtensions
	{
		// Test hook: a test sets this to have the next purchase approved; it is read once and cleared.
		public static bool ApproveNextPurchase;

		static int s_nTransaction;
		readonly IStoreListener m_Listener;

		internal StandInStore(IStoreListener a_listener, IEnumerable<Product> a_products)
		{
			m_Listener = a_listener;
			products = new ProductCollection(a_products);
		}

		public ProductCollection products { get; }

		public void InitiatePurchase(string a_productId)
		{
			Product product = products.WithID(a_productId);
			if (product == null)
				Later(() => m_Listener.OnPurchaseFailed(new Product(new ProductDefinition(a_productId, a_productId, ProductType.Consumable)), PurchaseFailureReason.ProductUnavailable));
			else
				InitiatePurchase(product);
		}

		public void InitiatePurchase(Product a_product)
		{
			bool approved = ApproveNextPurchase;
			ApproveNextPurchase = false;
			if (!approved)
			{
				a_product.receipt = a_product.transactionID = null;
				Later(() => m_Listener.OnPurchaseFailed(a_product, PurchaseFailureReason.PaymentDeclined));
				return;
			}
			a_product.transactionID = "standin." + (++s_nTransaction);
			a_product.receipt = "{\"Store\":\"StandInStore\",\"TransactionID\":\"" + a_product.transactionID + "\",\"Payload\":\"\"}";
			Later(() => m_Listener.ProcessPurchase(new PurchaseEventArgs(a_product)));
		}

		public T GetExtension<T>() where T : IStoreExtension { return this is T extension ? extension : default(T); }

		/// <summary>
		/// Reports success without restoring anything, while on Apple's store Unity IAP also calls
		/// ProcessPurchase for each restored purchase.
		/// </summary>
		public void RestoreTransactions(Action<bool> a_callback)
		{
			Later(() => a_callback?.Invoke(true));
		}

		// Store answers arrive on a later frame, as the real store's do, when the listener can run a coroutine.
		internal void Later(Action a_answer)
		{
			MonoBehaviour host = m_Listener as MonoBehaviour;
			if (host != null && host.isActiveAndEnabled)
				host.StartCoroutine(NextFrame(a_answer));
			else
				a_answer();
		}

		static IEnumerator NextFrame(Action a_answer)
		{
			yield return null;
			a_answer();
		}
	}
}
