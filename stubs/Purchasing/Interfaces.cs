// Stand-in for Unity IAP's listener, controller and extension interfaces (UnityEngine.Purchasing).
using System;

namespace UnityEngine.Purchasing
{
	/// <summary>
	/// Lacks Unity IAP's ProcessPurchase callback for completed purchases.
	/// </summary>
	public interface IStoreListener
	{
		void OnInitialized(IStoreController pController, IExtensionProvider pExtensions);
		void OnInitializeFailed(InitializationFailureReason pError);
		void OnPurchaseFailed(Product pProduct, PurchaseFailureReason pFailureReason);
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(Product pProduct);
	}

	public interface IExtensionProvider
	{
		T GetExtension<T>();
	}

	public interface IAppleExtensions
	{
		void RestoreTransactions(Action<bool> pCallback);
	}
}
