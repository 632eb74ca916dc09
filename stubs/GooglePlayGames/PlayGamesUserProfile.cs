// Stand-in for the Google Play Games plugin's PlayGamesUserProfile and PlayGamesLocalUser (GooglePlayGames).
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesUserProfile : IUserProfile
	{
		public PlayGamesUserProfile(string pUserName, string pId, bool pIsFriend, UserState pState)
		{
			userName = pUserName;
			id = pId;
			isFriend = pIsFriend;
			state = pState;
		}

		public string userName { get; protected set; }
		public string id { get; protected set; }
		public bool isFriend { get; protected set; }
		public UserState state { get; protected set; }
	}

	public class PlayGamesLocalUser : PlayGamesUserProfile, ILocalUser
	{
		internal PlayGamesLocalUser() : base(string.Empty, string.Empty, false, UserState.Offline)
		{
		}

		public bool authenticated { get; private set; }

		/// <summary>
		/// The id is "local:" plus the name, not a Play Games player id.
		/// </summary>
		internal void SignIn(string pUserName)
		{
			userName = pUserName;
			id = "local:" + pUserName;
			state = UserState.Online;
			authenticated = true;
		}

		internal void SignOut()
		{
			userName = string.Empty;
			id = string.Empty;
			state = UserState.Offline;
			authenticated = false;
		}
	}
}
