// Stand-in for Unity IAP's Product, ProductDefinition, ProductCollection and PurchaseEventArgs (UnityEngine.Purchasing).
using System;

namespace UnityEngine.Purchasing
{
	public class ProductDefinition
	{
		internal ProductDefinition(string pId, string pStoreSpecificId, ProductType pType)
		{
			id = pId;
			storeSpecificId = pStoreSpecificId;
			type = pType;
		}

		public string id { get; private set; }
		public string storeSpecificId { get; private set; }
		public ProductType type { get; private set; }
	}

	public class Product
	{
		/// <summary>
		/// pId also serves as the store-specific id, and the product always counts as available to
		/// buy.
		/// </summary>
		public Product(string pId, ProductType pType)
			: this(new ProductDefinition(pId, pId, pType), true)
		{
		}

		internal Product(ProductDefinition pDefinition, bool pAvailableToPurchase)
		{
			definition = pDefinition;
			availableToPurchase = pAvailableToPurchase;
		}

		public ProductDefinition definition { get; private set; }
		public bool availableToPurchase { get; private set; }
	}

	public class ProductCollection
	{
		private readonly Product[] mProducts;

		internal ProductCollection(Product[] pProducts)
		{
			mProducts = pProducts ?? new Product[0];
		}

		public Product WithID(string pId)
		{
			return Array.Find(mProducts, p => p.definition.id == pId);
		}
	}

	public class PurchaseEventArgs
	{
		public PurchaseEventArgs(Product pPurchasedProduct)
		{
			purchasedProduct = pPurchasedProduct;
		}

		public Product purchasedProduct { get; private set; }
	}
}
