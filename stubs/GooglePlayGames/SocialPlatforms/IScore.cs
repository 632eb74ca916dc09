// Stand-in for Unity's IScore (UnityEngine.SocialPlatforms).
using System;

namespace UnityEngine.SocialPlatforms
{
	public interface IScore
	{
		string leaderboardID { get; }
		string userID { get; }
		long value { get; }
		string formattedValue { get; }
		DateTime date { get; }
		int rank { get; }
	}
}
