// Stand-in for the Google Play Games plugin's LeaderboardScoreData (GooglePlayGames.BasicApi).
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
	public class LeaderboardScoreData
	{
		public LeaderboardScoreData(string pId)
		{
			Id = pId;
			Scores = new IScore[0];
		}

		public string Id { get; internal set; }
		public bool Valid { get; internal set; }
		public IScore[] Scores { get; internal set; }
		public IScore PlayerScore { get; internal set; }
		public ulong ApproximateCount { get; internal set; }
	}
}
