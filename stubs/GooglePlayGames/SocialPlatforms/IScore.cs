// Stand-in for Unity's IScore (UnityEngine.SocialPlatforms).
using System;

namespace UnityEngine.SocialPlatforms
{
	public interface IScore
	{
		string userID { get; }
		long value { get; }
		DateTime date { get; }
		int rank { get; }
	}
}
