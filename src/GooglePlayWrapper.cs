/*
 * Static wrapper over the Play Games plugin for sign-in, achievements and per-location
 * leaderboards. Initialize configures and activates the platform and stores it in mPlatform.
 * SignIn initializes on demand and reports the outcome through the OnAuthenticatedResult event.
 * Score reports and leaderboard loads look up a board ID for a WorldMap location through
 * GameManager and do nothing unless the user is signed in. A finished board load fills
 * LeaderBoardsCache and then requests profiles that fill UserProfilesCache, so both caches fill
 * asynchronously.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Multiplayer;

using System;

public class GooglePlayWrapper
{
    public static bool UserAuthenticated { get { return PlayGamesPlatform.Instance.localUser.authenticated; } }
    /// <summary>
    /// Each user property reads the local user only when authenticated; otherwise it returns a
    /// fixed fallback: the placeholder text, false or UserState.Offline.
    /// </summary>
    public static string UserName { get { if (UserAuthenticated) return PlayGamesPlatform.Instance.localUser.userName; else return "User Not Authenticated"; } }
    public static string UserID { get { if (UserAuthenticated) return PlayGamesPlatform.Instance.localUser.id; else return "User Not Authenticated"; } }
    public static bool UserIsFriend { get { if (UserAuthenticated) return PlayGamesPlatform.Instance.localUser.isFriend; else return false; } }
    public static UserState UserCurrentState { get { if (UserAuthenticated) return PlayGamesPlatform.Instance.localUser.state; else return UserState.Offline; } }
    /// <summary>
    /// Set by Initialize and null until then, which is how SignIn tells that setup is still needed.
    /// </summary>
    public static GooglePlayGames.PlayGamesPlatform mPlatform;

    /// <summary>
    /// Initialize the Google Play services.
    /// </summary>
    public static void Initialize(bool pSignInToo)
    {
        var config = new PlayGamesClientConfiguration.Builder().Build();
        // The configuration must be installed before Activate, which builds the platform instance
        // from it and makes it Unity's active Social platform.
        PlayGamesPlatform.InitializeInstance(config);
        PlayGamesPlatform.DebugLogEnabled = false;
        mPlatform = PlayGamesPlatform.Activate();

        if (pSignInToo)
            SignIn();
    }

    public delegate void OnAuthenticatedDelegate(bool success);
    public static event OnAuthenticatedDelegate OnAuthenticatedResult;

    public static void SignIn(bool pSilent = false)
    {
        if (mPlatform == null)
            Initialize(false);

        // SignInResult runs when authentication finishes; pSilent set to true asks for sign-in
        // without showing UI.
        mPlatform.Authenticate(SignInResult, pSilent);
    }

    public static void SignInResult(bool success)
    {
        if (OnAuthenticatedResult != null)
            OnAuthenticatedResult(success);
    }

    public static void InvitationReceived(Invitation invitation, bool shouldAutoAccept)
    {
    }
    public static void Match(TurnBasedMatch match, bool shouldAutoLaunch)
    {
    }

    public static void RevealAchievement(string pAchievementID, Action<bool> pResult)
    {
        // Progress 0 reveals a hidden achievement without unlocking it.
        PlayGamesPlatform.Instance.ReportProgress(pAchievementID, 0, pResult);
    }

    public static void UnlockAchievement(string pAchievementID, Action<bool> pResult)
    {
        PlayGamesPlatform.Instance.UnlockAchievement(pAchievementID, pResult);
    }

    public static void ShowAchievementsUI()
    {
        PlayGamesPlatform.Instance.ShowAchievementsUI();
    }

    /// <summary>
    /// Report completed and best lap time.
    /// </summary>
    /// <param name="pScoreSeconds"></param>
    /// <param name="pMetaData"></param>
    public static bool ReportScore(WorldMap.eLocation pLocation, float pScoreSeconds, string pMetaData, Action<bool> pResult)
    {
        if (!UserAuthenticated)
            return false;

        string theLeaderBoardID = GameManager.Instance.GetLocationLeaderBoardID(pLocation);

        if (!string.IsNullOrEmpty(theLeaderBoardID))
        {
            // Seconds become whole milliseconds, truncated toward zero: 83.4567 becomes 83456.7
            // and then 83456.
            long theSecondsToReport = (long)(pScoreSeconds * 1000f);

            PlayGamesPlatform.Instance.ReportScore(theSecondsToReport, theLeaderBoardID, pResult);

            // True means only that the report was sent; whether it succeeded arrives later through
            // pResult.
            return true;
        }

        // False when the location has no board ID, just as when the user is not signed in.
        return false;
    }


    /// <summary>
    /// All loaded data are cached to user profiles and Leaderboards cache,
    /// so the the data can be compiled at runtime.
    /// </summary>
    public static Dictionary<string, IUserProfile> UserProfilesCache = new Dictionary<string, IUserProfile>();
    public static Dictionary<WorldMap.eLocation, LeaderboardScoreData> LeaderBoardsCache = new Dictionary<WorldMap.eLocation, LeaderboardScoreData>();

	public static void LoadLeaderBoardData(WorldMap.eLocation pLocation, LeaderboardCollection pDataType)
	{
		// Loads the top cMaxLeaderBoardEntries (8) scores, with no completion callback.
		LoadLeaderBoardData(pLocation, cMaxLeaderBoardEntries, pDataType, null);
	}
		
	public static void LoadLeaderBoardData(WorldMap.eLocation pLocation, int pMaxRowCount, LeaderboardCollection pDataType, Action<LeaderboardScoreData> pAction)
    {
        if (!UserAuthenticated)
            return;

        string theLeaderBoardID = GameManager.Instance.GetLocationLeaderBoardID(pLocation);

        PlayGamesPlatform.Instance.LoadScores(theLeaderBoardID, LeaderboardStart.TopScores, pMaxRowCount, pDataType, LeaderboardTimeSpan.AllTime, (data) =>
        {
            // Removing first lets Add succeed when this location was loaded before, because Add
            // throws on an existing key.
            if (LeaderBoardsCache.ContainsKey(pLocation))
                LeaderBoardsCache.Remove(pLocation);

            LeaderBoardsCache.Add(pLocation, data);

            // Profiles are only requested here and may arrive after pAction runs, so
            // UserProfilesCache may not yet hold this board's players.
            LoadUserProfiles(data);

            if (pAction != null)
                pAction(data);
        });
    }

    /// <summary>
    /// Loads the user profiles specified by the leader
    /// board data.
    /// </summary>
    /// <param name="pScoreData">Leaderboard scoring data with associated
    /// people.</param>
    internal static void LoadUserProfiles(LeaderboardScoreData pScoreData)
    {
        // Invalid data requests no profiles, though the caller has already cached it.
        if (pScoreData.Valid == false)
            return;

        string[] theUsersToLoad = new string[pScoreData.Scores.Length];

        // Starts at -1 because it is incremented before each write, so the first ID lands in slot
        // 0 and the array keeps score order.
        int theIndex = -1;
        foreach (IScore theScore in pScoreData.Scores)
        {
            theIndex++;
            theUsersToLoad[theIndex] = theScore.userID;
        }
        
        PlayGamesPlatform.Instance.LoadUsers(theUsersToLoad, (IUserProfile[] pProfiles) =>
        {
            CacheUserProfiles(pProfiles);
        });
    }

    /// <summary>
    /// Cache user profiles to memory.
    /// </summary>
    /// <param name="pProfiles"></param>
    static void CacheUserProfiles(IUserProfile[] pProfiles)
    {
        foreach (IUserProfile theProfile in pProfiles)
        {
            // The first profile cached for an ID is kept; later loads of the same player never
            // replace it.
            if (UserProfilesCache.ContainsKey(theProfile.id) == false)
                UserProfilesCache.Add(theProfile.id, theProfile);
        }
    }
    
    public const int cMaxLeaderBoardEntries = 8;

    public static void ShowLeaderboardUI()
    {
        // Goes through Unity's Social API, which Activate points at Play Games, and names no
        // board.
        Social.ShowLeaderboardUI();
    }

    public static void ShowLeaderboardUI(WorldMap.eLocation pLocation)
    {
        string theLeaderBoardID = GameManager.Instance.GetLocationLeaderBoardID(pLocation);
        PlayGamesPlatform.Instance.ShowLeaderboardUI(theLeaderBoardID);
    }
}
