// Stand-in for Unity's Social (UnityEngine), backed by the Play Games stand-in.
using GooglePlayGames;

namespace UnityEngine
{
	public static class Social
	{
		public static void ShowLeaderboardUI()
		{
			PlayGamesPlatform.Instance.ShowLeaderboardUI();
		}
	}
}
