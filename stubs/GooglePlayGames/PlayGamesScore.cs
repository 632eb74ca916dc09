// Stand-in for the Google Play Games plugin's PlayGamesScore (GooglePlayGames).
using System;
using System.Globalization;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesScore : IScore
	{
		public PlayGamesScore(string pLeaderboardId, string pUserId, long pValue, DateTime pDate, int pRank)
		{
			leaderboardID = pLeaderboardId;
			userID = pUserId;
			value = pValue;
			date = pDate;
			rank = pRank;
		}

		public string leaderboardID { get; private set; }
		public string userID { get; private set; }
		public long value { get; private set; }
		public DateTime date { get; private set; }
		public int rank { get; private set; }

		public string formattedValue
		{
			get { return value.ToString(CultureInfo.InvariantCulture); }
		}

		internal PlayGamesScore WithRank(int pRank)
		{
			return new PlayGamesScore(leaderboardID, userID, value, date, pRank);
		}
	}
}
