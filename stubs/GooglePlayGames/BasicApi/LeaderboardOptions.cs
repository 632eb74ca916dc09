// Stand-in for the Google Play Games plugin's LeaderboardCollection, LeaderboardStart and LeaderboardTimeSpan (GooglePlayGames.BasicApi).
namespace GooglePlayGames.BasicApi
{
	public enum LeaderboardCollection
	{
		Public,
		Social
	}

	public enum LeaderboardStart
	{
		TopScores
	}

	public enum LeaderboardTimeSpan
	{
		AllTime
	}
}
