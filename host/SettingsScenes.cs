using UnityEngine;

namespace Host
{
	/// <summary>Builders of the options and leaderboards scenes.</summary>
	public static class SettingsScenes
	{
		public static void Options()
		{
		}

		public static void LeaderBoards()
		{
		}
	}
}
