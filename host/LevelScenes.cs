using UnityEngine;

namespace Host
{
	/// <summary>Builders of the world map, the rider and bike setup scene and the level layout every round uses.</summary>
	public static class LevelScenes
	{
		public static void WorldMap()
		{
		}

		public static void PlayerSetup()
		{
		}

		public static void Round()
		{
		}
	}
}
