// Stand-in for the Google Play Games plugin's PlayGamesPlatform (GooglePlayGames): local sign-in, in-memory leaderboards and achievements.
using System;
using System.Collections.Generic;
using System.Globalization;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		/// <summary>
		/// Set to false by the host or a test to make every Authenticate fail.
		/// </summary>
		public static bool SignInEnabled = true;
		public static bool DebugLogEnabled;

		private static PlayGamesPlatform mInstance;
		private static PlayGamesLocalUser mLocalUser = new PlayGamesLocalUser();
		private static Dictionary<string, Dictionary<string, PlayGamesScore>> mBoards = new Dictionary<string, Dictionary<string, PlayGamesScore>>();
		private static HashSet<string> mUnlockedAchievements = new HashSet<string>();
		private static HashSet<string> mRevealedAchievements = new HashSet<string>();

		private PlayGamesPlatform()
		{
		}

		public static PlayGamesPlatform Instance
		{
			get
			{
				if (mInstance == null)
					mInstance = new PlayGamesPlatform();
				return mInstance;
			}
		}

		public static IReadOnlySet<string> UnlockedAchievements { get { return mUnlockedAchievements; } }

		public ILocalUser localUser { get { return mLocalUser; } }

		public static void InitializeInstance(PlayGamesClientConfiguration pConfiguration)
		{
			if (mInstance == null)
				mInstance = new PlayGamesPlatform();
		}

		public static PlayGamesPlatform Activate()
		{
			return Instance;
		}

		/// <summary>
		/// Clears the instance, the signed-in user, all scores and achievements, and enables sign-in again.
		/// </summary>
		public static void Reset()
		{
			mInstance = null;
			mLocalUser = new PlayGamesLocalUser();
			mBoards.Clear();
			mUnlockedAchievements.Clear();
			mRevealedAchievements.Clear();
			SignInEnabled = true;
			DebugLogEnabled = false;
		}

		/// <summary>
		/// How other players' scores reach the stand-in in tests: puts pScore on the board for pUserId, kept if it is
		/// that player's best (lowest), as ReportScore does for the local player.
		/// </summary>
		public static void AddScore(string pLeaderboardId, string pUserId, long pScore)
		{
			Dictionary<string, PlayGamesScore> lBoard;
			if (!mBoards.TryGetValue(pLeaderboardId, out lBoard))
			{
				lBoard = new Dictionary<string, PlayGamesScore>();
				mBoards.Add(pLeaderboardId, lBoard);
			}

			PlayGamesScore lBest;
			if (!lBoard.TryGetValue(pUserId, out lBest) || pScore < lBest.value)
				lBoard[pUserId] = new PlayGamesScore(pLeaderboardId, pUserId, pScore, DateTime.Now, 0);
		}

		/// <summary>
		/// Signs in at once as the operating system's user name, or "Player" when that is empty,
		/// and ignores pSilent. The callback runs before this returns, where the plugin signs in a
		/// Google account and answers later.
		/// </summary>
		public void Authenticate(Action<bool> pCallback, bool pSilent)
		{
			if (SignInEnabled)
			{
				string lName = Environment.UserName;
				mLocalUser.SignIn(string.IsNullOrEmpty(lName) ? "Player" : lName);
			}
			else
			{
				mLocalUser.SignOut();
			}
			Log("Authenticate: " + (mLocalUser.authenticated ? "signed in as " + mLocalUser.userName : "failed"));

			if (pCallback != null)
				pCallback(mLocalUser.authenticated);
		}

		/// <summary>
		/// Scores stay in memory, and a new score replaces a player's entry only when it is lower,
		/// whatever order the plugin's leaderboard is set to.
		/// </summary>
		public void ReportScore(long pScore, string pLeaderboardId, Action<bool> pCallback)
		{
			bool lSuccess = false;
			if (mLocalUser.authenticated && !string.IsNullOrEmpty(pLeaderboardId))
			{
				AddScore(pLeaderboardId, mLocalUser.id, pScore);
				lSuccess = true;
			}
			Log("ReportScore " + pScore + " to " + pLeaderboardId + ": " + lSuccess);

			if (pCallback != null)
				pCallback(lSuccess);
		}

		/// <summary>
		/// pStart and pTimeSpan are ignored here. The Social collection gives only the local
		/// player's own entry, where the plugin's social collection covers the player's friends.
		/// </summary>
		public void LoadScores(string pLeaderboardId, LeaderboardStart pStart, int pRowCount, LeaderboardCollection pCollection, LeaderboardTimeSpan pTimeSpan, Action<LeaderboardScoreData> pCallback)
		{
			LeaderboardScoreData lData = new LeaderboardScoreData(pLeaderboardId);
			if (mLocalUser.authenticated && !string.IsNullOrEmpty(pLeaderboardId))
			{
				List<PlayGamesScore> lRanked = RankedScores(pLeaderboardId, pCollection == LeaderboardCollection.Social);
				int lRows = Math.Max(0, Math.Min(pRowCount, lRanked.Count));
				IScore[] lScores = new IScore[lRows];
				for (int i = 0; i < lRows; i++)
					lScores[i] = lRanked[i];

				lData.Valid = true;
				lData.Scores = lScores;
				lData.ApproximateCount = (ulong)lRanked.Count;
				lData.PlayerScore = lRanked.Find(s => s.userID == mLocalUser.id);
			}

			if (pCallback != null)
				pCallback(lData);
		}

		/// <summary>
		/// Profiles are built without any server call. Every id other than the signed-in player's
		/// becomes an offline profile named by its own id.
		/// </summary>
		public void LoadUsers(string[] pUserIds, Action<IUserProfile[]> pCallback)
		{
			IUserProfile[] lProfiles = new IUserProfile[pUserIds == null ? 0 : pUserIds.Length];
			for (int i = 0; i < lProfiles.Length; i++)
			{
				string lId = pUserIds[i] ?? string.Empty;
				if (mLocalUser.authenticated && lId == mLocalUser.id)
					lProfiles[i] = new PlayGamesUserProfile(mLocalUser.userName, lId, false, UserState.Online);
				else
					lProfiles[i] = new PlayGamesUserProfile(lId, lId, false, UserState.Offline);
			}

			if (pCallback != null)
				pCallback(lProfiles);
		}

		public void UnlockAchievement(string pAchievementId, Action<bool> pCallback)
		{
			ReportProgress(pAchievementId, 100.0, pCallback);
		}

		/// <summary>
		/// Progress 100 or more unlocks the achievement; anything less only reveals it.
		/// </summary>
		public void ReportProgress(string pAchievementId, double pProgress, Action<bool> pCallback)
		{
			bool lSuccess = mLocalUser.authenticated && !string.IsNullOrEmpty(pAchievementId);
			if (lSuccess)
			{
				mRevealedAchievements.Add(pAchievementId);
				if (pProgress >= 100.0)
					mUnlockedAchievements.Add(pAchievementId);
			}
			Log("ReportProgress " + pAchievementId + " " + pProgress + ": " + lSuccess);

			if (pCallback != null)
				pCallback(lSuccess);
		}

		/// <summary>
		/// Prints the sorted unlocked ids to the console instead of opening the plugin's
		/// achievements screen.
		/// </summary>
		public void ShowAchievementsUI()
		{
			List<string> lIds = new List<string>(mUnlockedAchievements);
			lIds.Sort(StringComparer.Ordinal);
			Console.WriteLine("[Play Games] Achievements unlocked: " + lIds.Count);
			foreach (string lId in lIds)
				Console.WriteLine("  " + lId);
		}

		public void ShowLeaderboardUI()
		{
			List<string> lIds = new List<string>(mBoards.Keys);
			lIds.Sort(StringComparer.Ordinal);
			Console.WriteLine("[Play Games] Leaderboards: " + lIds.Count);
			foreach (string lId in lIds)
				ShowLeaderboardUI(lId);
		}

		public void ShowLeaderboardUI(string pLeaderboardId)
		{
			List<PlayGamesScore> lRanked = RankedScores(pLeaderboardId, false);
			Console.WriteLine("[Play Games] Leaderboard " + pLeaderboardId + ": " + lRanked.Count + " score(s)");
			foreach (PlayGamesScore lScore in lRanked)
				Console.WriteLine("  " + lScore.rank + ". " + lScore.userID + " " + lScore.formattedValue + " " + lScore.date.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));
		}

		private static List<PlayGamesScore> RankedScores(string pLeaderboardId, bool pOwnOnly)
		{
			List<PlayGamesScore> lEntries = new List<PlayGamesScore>();
			Dictionary<string, PlayGamesScore> lBoard;
			if (pLeaderboardId != null && mBoards.TryGetValue(pLeaderboardId, out lBoard))
			{
				foreach (PlayGamesScore lScore in lBoard.Values)
				{
					if (!pOwnOnly || lScore.userID == mLocalUser.id)
						lEntries.Add(lScore);
				}
			}

			lEntries.Sort(delegate(PlayGamesScore a, PlayGamesScore b)
			{
				int lOrder = a.value.CompareTo(b.value);
				if (lOrder == 0)
					lOrder = a.date.CompareTo(b.date);
				if (lOrder == 0)
					lOrder = string.CompareOrdinal(a.userID, b.userID);
				return lOrder;
			});

			for (int i = 0; i < lEntries.Count; i++)
				lEntries[i] = lEntries[i].WithRank(i + 1);
			return lEntries;
		}

		private static void Log(string pMessage)
		{
			if (DebugLogEnabled)
				Console.WriteLine("[Play Games] " + pMessage);
		}
	}
}
