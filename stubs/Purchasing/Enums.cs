// Stand-in for Unity IAP's enumerations (UnityEngine.Purchasing).
namespace UnityEngine.Purchasing
{
	/// <summary>
	/// Each enum here keeps a single value out of the several Unity IAP defines.
	/// </summary>
	public enum ProductType
	{
		NonConsumable
	}

	public enum PurchaseProcessingResult
	{
		Complete
	}

	public enum PurchaseFailureReason
	{
		PaymentDeclined
	}

	public enum InitializationFailureReason
	{
		NoProductsAvailable
	}
}
