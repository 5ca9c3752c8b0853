// Stand-in for Unity IAP (the store's billing): the products and the purchase events.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	/// <summary>
	/// Only NonConsumable is defined in this stub, unlike Unity, which also has Consumable and
	/// Subscription.
	/// </summary>
	public enum ProductType
	{
		NonConsumable
	}

	public class ProductDefinition
	{
		public string id { get; private set; }
		/// <summary>
		/// storeSpecificId always equals id in this stub, unlike Unity, where it can hold a store's
		/// own identifier.
		/// </summary>
		public string storeSpecificId { get; private set; }

		internal ProductDefinition(string id)
		{
			this.id = id;
			storeSpecificId = id;
		}
	}

	public class Product
	{
		internal Product(ProductDefinition definition)
		{
			this.definition = definition;
		}

		public ProductDefinition definition { get; private set; }

		// The store lists every product it was asked for.
		public bool availableToPurchase
		{
			get { return true; }
		}

		/// <summary>
		/// True only once UnityPurchasing.MarkBoughtForTest has added this id, not from a receipt a
		/// store returned.
		/// </summary>
		public bool hasReceipt
		{
			get { return UnityPurchasing.IsBought(definition.id); }
		}
	}

	public class ProductCollection
	{
		internal readonly List<Product> all;

		internal ProductCollection(List<Product> all)
		{
			this.all = all;
		}

		public Product WithID(string id)
		{
			return all.Find(p => p.definition.id == id);
		}
	}

	public class PurchaseEventArgs
	{
		internal PurchaseEventArgs(Product purchasedProduct)
		{
			this.purchasedProduct = purchasedProduct;
		}

		public Product purchasedProduct { get; private set; }
	}

	public enum PurchaseProcessingResult
	{
		Complete,
		Pending
	}

	public enum PurchaseFailureReason
	{
		UserCancelled
	}

	public enum InitializationFailureReason
	{
		PurchasingUnavailable
	}
}
