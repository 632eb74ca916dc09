using UnityEngine;

namespace Host
{
	/// <summary>The player prefab, the particle prefabs and the placeholder art the scripts load by path.</summary>
	public static class PlayerPrefab
	{
		public static void Register()
		{
		}
	}
}
