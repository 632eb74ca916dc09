using UnityEngine;

namespace Host
{
	/// <summary>The leaderboards panel shared by the leaderboards scene and the race finished screen.</summary>
	public static class LeaderboardPanel
	{
		public static GameObject Create(GameObject pParent, bool pHasRanksAndMedals)
		{
			return Build.Object("PanelLeaderBoards", pParent, typeof(RectTransform));
		}
	}
}
