// Stand-in for Unity's Resources: assets and prefab builders the host registers by path.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Resources
	{
		private static readonly Dictionary<string, Object> sAssets = new Dictionary<string, Object>();
		private static readonly Dictionary<string, Object[]> sAssetGroups = new Dictionary<string, Object[]>();

		public static void RegisterPrefab(string pPath, Func<GameObject> pBuilder)
		{
			string lName = pPath.Substring(pPath.LastIndexOf('/') + 1);
			sAssets[pPath] = GameObject.CreatePrefabAsset(lName, pBuilder);
		}

		public static void Register(string pPath, Object pAsset)
		{
			sAssets[pPath] = pAsset;
		}

		public static void RegisterAll(string pPath, Object[] pAssets)
		{
			sAssetGroups[pPath] = pAssets;
		}

		public static void Clear()
		{
			sAssets.Clear();
			sAssetGroups.Clear();
		}

		public static Object Load(string pPath)
		{
			Object lAsset;
			return sAssets.TryGetValue(pPath, out lAsset) ? lAsset : null;
		}

		public static T Load<T>(string pPath) where T : Object
		{
			return Load(pPath) as T;
		}

		/// <summary>
		/// Only a RegisterAll group or a single asset registered at this path is found; Unity reads
		/// what the path holds in a Resources folder.
		/// </summary>
		public static T[] LoadAll<T>(string pPath) where T : Object
		{
			List<T> lResult = new List<T>();
			Object[] lGroup;
			if (sAssetGroups.TryGetValue(pPath, out lGroup))
			{
				foreach (Object lAsset in lGroup)
				{
					if (lAsset is T)
					{
						lResult.Add((T)lAsset);
					}
				}
			}
			else if (Load(pPath) is T)
			{
				lResult.Add((T)Load(pPath));
			}
			return lResult.ToArray();
		}
	}
}
