using UnityEngine;

namespace Host
{
	/// <summary>One of each world object a level can hold, placed along the level layout.</summary>
	public static class WorldObjects
	{
		public static void Build()
		{
		}
	}
}
