// Stand-in for Unity IAP's configuration types: ConfigurationBuilder, StandardPurchasingModule, IDs, GooglePlay.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	public static class GooglePlay
	{
		public const string Name = "GooglePlay";
	}

	public class StandardPurchasingModule
	{
		private static readonly StandardPurchasingModule mInstance = new StandardPurchasingModule();

		private StandardPurchasingModule()
		{
		}

		public static StandardPurchasingModule Instance()
		{
			return mInstance;
		}
	}

	public class IDs : IEnumerable<KeyValuePair<string, string>>
	{
		private readonly Dictionary<string, string> mIdByStore = new Dictionary<string, string>();

		public void Add(string pId, params string[] pStores)
		{
			foreach (string lStore in pStores)
				mIdByStore[lStore] = pId;
		}

		internal string IdForStore(string pStore)
		{
			string lId;
			return mIdByStore.TryGetValue(pStore, out lId) ? lId : null;
		}

		public IEnumerator<KeyValuePair<string, string>> GetEnumerator()
		{
			return mIdByStore.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}

	public class ConfigurationBuilder
	{
		private readonly List<ProductDefinition> mProducts = new List<ProductDefinition>();

		private ConfigurationBuilder()
		{
		}

		/// <summary>
		/// pModule is ignored, and each call gives a new empty builder, where Unity IAP uses the
		/// module to set up its stores.
		/// </summary>
		public static ConfigurationBuilder Instance(StandardPurchasingModule pModule)
		{
			return new ConfigurationBuilder();
		}

		internal IList<ProductDefinition> products
		{
			get { return mProducts.AsReadOnly(); }
		}

		/// <summary>
		/// Keeps only the Google Play id from pStoreIDs, falling back to pId, and drops the ids for
		/// other stores.
		/// </summary>
		public ConfigurationBuilder AddProduct(string pId, ProductType pType, IDs pStoreIDs)
		{
			string lStoreSpecificId = pStoreIDs == null ? null : pStoreIDs.IdForStore(GooglePlay.Name);
			mProducts.RemoveAll(d => d.id == pId);
			mProducts.Add(new ProductDefinition(pId, lStoreSpecificId ?? pId, pType));
			return this;
		}
	}
}
