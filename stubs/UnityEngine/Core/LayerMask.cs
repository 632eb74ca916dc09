// Stand-in for Unity's LayerMask: each layer name gets its own bit.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct LayerMask
	{
		private static readonly Dictionary<string, int> sLayers = new Dictionary<string, int> { { "Default", 0 }, { "UI", 5 } };

		public static int NameToLayer(string pName)
		{
			int lLayer;
			if (!sLayers.TryGetValue(pName, out lLayer))
			{
				// Unknown names get a new layer here; Unity returns -1.
				lLayer = 8 + sLayers.Count - 2;
				sLayers[pName] = lLayer;
			}
			return lLayer;
		}

		public static int GetMask(params string[] pNames)
		{
			int lMask = 0;
			foreach (string lName in pNames)
			{
				lMask |= 1 << NameToLayer(lName);
			}
			return lMask;
		}
	}
}
