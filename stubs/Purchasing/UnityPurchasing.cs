// Stand-in for Unity IAP's UnityPurchasing: a billing stand-in that offers the products and always answers unpaid.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	public static class UnityPurchasing
	{
		/// <summary>
		/// Calls the listener before returning, where Unity IAP answers later.
		/// </summary>
		public static void Initialize(IStoreListener pListener, ConfigurationBuilder pBuilder)
		{
			if (pListener == null)
				throw new ArgumentNullException("pListener");
			if (pBuilder == null)
				throw new ArgumentNullException("pBuilder");

			if (pBuilder.products.Count == 0)
			{
				pListener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
				return;
			}

			List<Product> lProducts = new List<Product>();
			foreach (ProductDefinition lDefinition in pBuilder.products)
				lProducts.Add(new Product(lDefinition, true));

			StandInStore lStore = new StandInStore(pListener, new ProductCollection(lProducts.ToArray()));
			pListener.OnInitialized(lStore, new StandInExtensions());
		}

		private class StandInStore : IStoreController
		{
			private readonly IStoreListener mListener;
			private readonly ProductCollection mProducts;

			public StandInStore(IStoreListener pListener, ProductCollection pProducts)
			{
				mListener = pListener;
				mProducts = pProducts;
			}

			public ProductCollection products
			{
				get { return mProducts; }
			}

			/// <summary>
			/// Every purchase fails with PaymentDeclined before this returns, and no store is
			/// asked.
			/// </summary>
			public void InitiatePurchase(Product pProduct)
			{
				if (pProduct == null)
					throw new ArgumentNullException("pProduct");
				Console.WriteLine("Purchase of " + pProduct.definition.id + ": declined (billing stand-in)");
				mListener.OnPurchaseFailed(pProduct, PurchaseFailureReason.PaymentDeclined);
			}
		}

		private class StandInExtensions : IExtensionProvider, IAppleExtensions
		{
			public T GetExtension<T>()
			{
				if (this is T)
					return (T)(object)this;
				return default(T);
			}

			/// <summary>
			/// Always reports false without asking any store.
			/// </summary>
			public void RestoreTransactions(Action<bool> pCallback)
			{
				Console.WriteLine("Restore purchases: nothing to restore (billing stand-in)");
				if (pCallback != null)
					pCallback(false);
			}
		}
	}
}
