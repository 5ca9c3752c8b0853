// Stand-in for Unity IAP (the store's billing): plain, in this process. Every product is unpaid (no receipt,
// a purchase fails) unless a test's own call marks it bought.
using System.Collections.Generic;
using UnityEngine.Purchasing.Extension;

namespace UnityEngine.Purchasing
{
	public static class UnityPurchasing
	{
		// The products the store's account owns: only MarkBoughtForTest adds to it.
		static readonly HashSet<string> bought = new HashSet<string>();

		// The store answers at once with a controller holding the products asked for.
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			StoreController controller = new StoreController(listener, builder.products);
			listener.OnInitialized(controller, new ExtensionProvider(controller));
		}

		internal static bool IsBought(string productId)
		{
			return bought.Contains(productId);
		}

		// --- The test's side.

		// The account has paid for this product: from now on it has a receipt and a purchase of it goes through.
		public static void MarkBoughtForTest(string productId)
		{
			bought.Add(productId);
		}

		// Between tests: nothing bought.
		public static void ResetForTest()
		{
			bought.Clear();
		}
	}

	public class StandardPurchasingModule : IPurchasingModule
	{
		static readonly StandardPurchasingModule instance = new StandardPurchasingModule();

		public static StandardPurchasingModule Instance()
		{
			return instance;
		}
	}

	public class ConfigurationBuilder
	{
		internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

		public static ConfigurationBuilder Instance(StandardPurchasingModule module)
		{
			return new ConfigurationBuilder();
		}

		public ConfigurationBuilder AddProduct(string id, ProductType type)
		{
			products.Add(new ProductDefinition(id));
			return this;
		}
	}

	internal class StoreController : IStoreController
	{
		readonly IStoreListener listener;

		internal StoreController(IStoreListener listener, List<ProductDefinition> definitions)
		{
			this.listener = listener;
			List<Product> all = new List<Product>();
			foreach (ProductDefinition definition in definitions)
			{
				all.Add(new Product(definition));
			}
			products = new ProductCollection(all);
		}

		public ProductCollection products { get; private set; }

		// Goes through ProcessPurchase when the product is bought, else ends in OnPurchaseFailed.
		public void InitiatePurchase(Product product)
		{
			if (product.hasReceipt)
			{
				listener.ProcessPurchase(new PurchaseEventArgs(product));
			}
			else
			{
				listener.OnPurchaseFailed(product, PurchaseFailureReason.UserCancelled);
			}
		}

		// Restoring purchases hands every bought product to ProcessPurchase again.
		internal void Restore()
		{
			foreach (Product product in products.all)
			{
				if (product.hasReceipt) listener.ProcessPurchase(new PurchaseEventArgs(product));
			}
		}
	}

	internal class ExtensionProvider : IExtensionProvider, IAppleExtensions
	{
		readonly StoreController controller;

		internal ExtensionProvider(StoreController controller)
		{
			this.controller = controller;
		}

		public T GetExtension<T>() where T : IStoreExtension
		{
			return this is T ? (T)(object)this : default(T);
		}

		public void RestoreTransactions(System.Action<bool> callback)
		{
			controller.Restore();
			callback(true);
		}
	}
}
