/*
 * Fills a leaderboard panel with two lists of score rows, one for the current track and one for
 * the championship, and shows the player's rank and medal for each when HasRanksAndMedals is set.
 * Callers set the location, call LoadStarted while fetching, then pass the results to
 * RefreshLeaderBoard or to its track and championship parts. Missing or invalid data swaps the
 * rows for a message. Track refreshes also report the player's rank, medals and achievements
 * through UserProgress.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;

public class PanelLeaderboards : MonoBehaviour
{
	private Text mTextCurrentEvent;
	private Text mTextChampionship;

	private Text mRankText;
	private LeaderboardMedalScript mMedal;
	private Image mNewPersonalRecord;

	private Text mRankTextChampionship;
	private LeaderboardMedalScript mMedalChampionship;
	private Text mRankTextChampionshipNoData;

	[HideInInspector]
	public Image mTrackLogo;

	private WorldMap.eLocation mCurLocation;

	public bool HasRanksAndMedals = true;

	private List<PanelScoreData> mScoresCurrentTrack = new List<PanelScoreData> ();
	private List<PanelScoreData> mScoresChampionship = new List<PanelScoreData> ();

	// Use this for initialization
	void Awake()
	{
		mTrackLogo = transform.Find ("TrackLogo").GetComponent<Image> ();

		mTextCurrentEvent = transform.Find ("TextCurrentEvent").GetComponent<Text> ();
		mTextChampionship = transform.Find ("TextChampionship").GetComponent<Text> ();

		Transform currentTrackPanel = transform.Find ("PanelCurrentTrack");

		mScoresCurrentTrack.Clear ();
		// Every direct child of PanelCurrentTrack is taken as one score row, in hierarchy order,
		// so the row count caps how many scores are shown.
		foreach (Transform curTrans in currentTrackPanel)
		{
			mScoresCurrentTrack.Add (curTrans.GetComponent<PanelScoreData> ());
		}

		Transform championshipPanel = transform.Find ("PanelChampionship");

		mScoresChampionship.Clear ();
		foreach (Transform curTrans in championshipPanel)
		{
			mScoresChampionship.Add (curTrans.GetComponent<PanelScoreData> ());
		}


		// HasRanksAndMedals is read here, so the rank and medal references exist only if it was
		// set before Awake; panels without them use only the score lists.
		if(HasRanksAndMedals)
		{
			mRankText = transform.Find ("TextRank").GetComponent<Text> ();
			mMedal = transform.Find ("Medal").GetComponent<LeaderboardMedalScript> ();
			mNewPersonalRecord = transform.Find ("NewPersonalRecord").GetComponent<Image> ();

			mRankTextChampionship = transform.Find ("TextRankChampionship").GetComponent<Text> ();
			mMedalChampionship = transform.Find ("MedalChampionship").GetComponent<LeaderboardMedalScript> ();
			mRankTextChampionshipNoData = transform.Find ("TextYourRankChampionshipNoData").GetComponent<Text> ();
		}
	}

	void Start()
	{
		// Starts with no rank, medal or record badge, and the championship "no data" text stays
		// visible until a refresh finds the player.
		if (HasRanksAndMedals)
		{
			mMedal.gameObject.SetActive (false);
			mNewPersonalRecord.gameObject.SetActive (false);
			mRankText.text = string.Empty;
			mRankTextChampionship.gameObject.SetActive (false);
			mRankTextChampionship.text = string.Empty;
			mMedalChampionship.gameObject.SetActive (false);
			mRankTextChampionshipNoData.gameObject.SetActive (true);
		}
	}

	public void SetLocation(WorldMap.eLocation pLocation, Sprite pTrackLogo)
	{
		mCurLocation = pLocation;
		mTrackLogo.sprite = pTrackLogo;
	}

	private void EnableScorePanelsCurrentTrack(bool pEnable)
	{
		foreach (PanelScoreData curData in mScoresCurrentTrack)
		{
			curData.gameObject.SetActive (pEnable);
		}
	}

	private void EnableScorePanelsChampionship(bool pEnable)
	{
		foreach (PanelScoreData curData in mScoresChampionship)
		{
			curData.gameObject.SetActive (pEnable);
		}
	}

	public void ShowUserNotAuthenticatedMessage()
	{
        ShowErrorMessage("User not logged in. A valid user must be\nauthenticated in order to get leaderboard results...");
    }

    /// <summary>
    /// Hides both row lists, puts the message in the current event text and clears the championship
    /// text.
    /// </summary>
    public void ShowErrorMessage(string pMsg)
	{
		mTextCurrentEvent.gameObject.SetActive (true);
		mTextChampionship.gameObject.SetActive (true);

		EnableScorePanelsCurrentTrack (false);
		EnableScorePanelsChampionship (false);

		mTextCurrentEvent.text = pMsg;
		mTextChampionship.text = string.Empty;
	}

	/// <summary>
	/// Passing false for pChampionshipToo leaves the championship list as it is, for refreshes of
	/// the track alone.
	/// </summary>
	public void LoadStarted(bool pChampionshipToo)
	{
		LoadStartedTrack ();
		if (pChampionshipToo)
		{
			LoadStartedChampionShip ();
		}
	}

	public void LoadStartedTrack()
	{
		mTextCurrentEvent.gameObject.SetActive (true);
		mTextCurrentEvent.text = "Loading...";

		EnableScorePanelsCurrentTrack (false);
	}

	public void LoadStartedChampionShip()
	{
		mTextChampionship.gameObject.SetActive (true);
		mTextChampionship.text = "Loading...";

		EnableScorePanelsChampionship (false);
	}

	/// <summary>
	/// The track part runs first. If its data is rejected, its error message also hides the
	/// championship rows, which the championship part shows again when its own data is accepted.
	/// </summary>
	public void RefreshLeaderBoard(LeaderboardScoreData data, LeaderboardScoreData championshipData, float? pUserBestScoreInCurrentTrack, bool pDiscardInvalidData = true)
	{
		RefreshLeaderBoardTrack (data, pUserBestScoreInCurrentTrack, pDiscardInvalidData);
		RefreshLeaderBoardChampionship (championshipData, pDiscardInvalidData);
	}

	public void RefreshLeaderBoardTrack (IScore[] scores, float? pUserBestScoreInCurrentTrack)
	{               
       
        foreach (PanelScoreData curData in mScoresCurrentTrack)
		{
			curData.ClearData ();
		}

		EnableScorePanelsCurrentTrack (true);
		mTextCurrentEvent.gameObject.SetActive (false);

        // -1 marks a rank that has not been found yet.
        int playerCurrentRank = -1;
        int playerBestScoreRank = -1;
        // Only as many scores as there are rows are shown and searched, and the scores are walked
        // in array order.
        for (int i = 0; i < Mathf.Min(scores.Length, mScoresCurrentTrack.Count); i++)
        {
            IScore curScore = scores[i];

            // Score values are milliseconds, so 61200 becomes 61.2 seconds.
            float lScoreGetTimeFloat = curScore.value / 1000.0f;

            bool isPlayerScore = curScore.userID == GooglePlayWrapper.UserID;

            if (isPlayerScore)
            {
                playerCurrentRank = curScore.rank;

                // The player's listed time counts as the best when it is within 0.1 s of it, so a
                // listed 61.15 against a best of 61.2 gives that entry's rank.
                if (pUserBestScoreInCurrentTrack != null)
                {
                    float lScoreDifference = lScoreGetTimeFloat - pUserBestScoreInCurrentTrack.Value;
                    if (Mathf.Abs(lScoreDifference) < 0.1f) //round decimal issues, considered equals
                        playerBestScoreRank = curScore.rank;
                }
            }

            // Otherwise the first listed time slower than the best gives the rank the best would
            // hold. With a best of 61.2 and listed times of 58.0, 60.5 and 63.0 at ranks 1 to 3,
            // the best is ranked 3rd.
            if (playerBestScoreRank == -1)
            {
                if (pUserBestScoreInCurrentTrack != null && lScoreGetTimeFloat > pUserBestScoreInCurrentTrack)
                    playerBestScoreRank = curScore.rank;
            }

            mScoresCurrentTrack[i].SetData(curScore, isPlayerScore);
        }

        // If no slower time is listed the best is placed after the last listed score, and with no
        // scores it is 0, which shows no medal.
        if (playerBestScoreRank == -1)
            playerBestScoreRank = scores.Length > 0 ? scores.Length + 1 : 0; //not in the board

        if (HasRanksAndMedals)
        {
            // The rank is reported even when it comes from the fallback above, including 0 for an
            // empty board.
            UserProgress.ReportLeaderboardRank(mCurLocation, playerBestScoreRank);

            // The badge shows when the player has no listed entry, or when the listed entry holds
            // the same rank as the best time.
            bool isNewPersonalRecord = playerCurrentRank == -1 || playerBestScoreRank == playerCurrentRank;
            if (isNewPersonalRecord)
                mNewPersonalRecord.gameObject.SetActive(true);
            else
                mNewPersonalRecord.gameObject.SetActive(false);

            mRankText.text = playerBestScoreRank.ToOrdinalString();
            // Ranks 1 to 3 report the first-medal achievement and a per-location medal, and show
            // the matching medal; any other rank, including 0, hides the medal.
            switch (playerBestScoreRank)
            {
                case 1:
                    UserProgress.ReportAchievement(UserProgress.eDefaultAchievements.FirstMedal);
                    UserProgress.ReportAchievementMedal(mCurLocation, LeaderboardMedalScript.eMedalType._1st);
                    mMedal.MedalType = LeaderboardMedalScript.eMedalType._1st;
                    mMedal.gameObject.SetActive(true);
                    break;
                case 2:
                    UserProgress.ReportAchievement(UserProgress.eDefaultAchievements.FirstMedal);
                    UserProgress.ReportAchievementMedal(mCurLocation, LeaderboardMedalScript.eMedalType._2nd);
                    mMedal.MedalType = LeaderboardMedalScript.eMedalType._2nd;
                    mMedal.gameObject.SetActive(true);
                    break;
                case 3:
                    UserProgress.ReportAchievement(UserProgress.eDefaultAchievements.FirstMedal);
                    UserProgress.ReportAchievementMedal(mCurLocation, LeaderboardMedalScript.eMedalType._3rd);
                    mMedal.MedalType = LeaderboardMedalScript.eMedalType._3rd;
                    mMedal.gameObject.SetActive(true);
                    break;
                default:
                    mMedal.MedalType = LeaderboardMedalScript.eMedalType.None;
                    mMedal.gameObject.SetActive(false);
                    break;
            }
        }
    }

    public void RefreshLeaderBoardTrack (LeaderboardScoreData data, float? pUserBestScoreInCurrentTrack, bool pDiscardInvalidData = true)
	{
		// With pDiscardInvalidData false, data marked invalid is still shown; only null data
		// always falls back to the message.
		if (data != null && (!pDiscardInvalidData || data.Valid))
		{
			RefreshLeaderBoardTrack (data.Scores, pUserBestScoreInCurrentTrack);
		}
		else
		{
			ShowErrorMessage ("No data available...");
		}
	}

	public void RefreshLeaderBoardChampionship (LeaderboardScoreData championshipData, bool pDiscardInvalidData = true)
	{
		// The rows are cleared even when the data is rejected; in that case the panel visibility
		// and the championship text stay as they were, such as a "Loading..." message.
		foreach (PanelScoreData curData in mScoresChampionship)
		{
			curData.ClearData ();
		}

		if (championshipData != null && (!pDiscardInvalidData || championshipData.Valid))
		{
			EnableScorePanelsChampionship (true);
			mTextChampionship.gameObject.SetActive (false);

			int playerChampionshipRank = -1;

			for (int i = 0; i < Mathf.Min(championshipData.Scores.Length, mScoresChampionship.Count); i++)
			{
				IScore curScore = championshipData.Scores [i];

				bool isPlayerScore = curScore.userID == GooglePlayWrapper.UserID;
				if (isPlayerScore)
				{
					// If the player appears more than once, the rank of the last listed entry is
					// kept.
					playerChampionshipRank = curScore.rank;
				}	

				mScoresChampionship [i].SetData (curScore, isPlayerScore);
			}

			//championShip medal/rank
			if (HasRanksAndMedals)
			{
				// When the player has no listed entry, the "no data" text replaces the
				// championship rank and medal.
				if (playerChampionshipRank == -1)
				{
					mRankTextChampionshipNoData.gameObject.SetActive (true);
					mMedalChampionship.gameObject.SetActive (false);

					mRankTextChampionship.gameObject.SetActive (false);
				}
				else
				{
					mRankTextChampionshipNoData.gameObject.SetActive (false);
					mRankTextChampionship.gameObject.SetActive (true);
					mRankTextChampionship.text = playerChampionshipRank.ToOrdinalString ();
					// Championship ranks 1 to 3 report their own achievement and show the medal;
					// unlike the track, no per-location medal is reported here.
					switch (playerChampionshipRank)
					{
						case 1:
							UserProgress.ReportAchievement (UserProgress.eDefaultAchievements.ChampionShipMedal_1st);
							mMedalChampionship.MedalType = LeaderboardMedalScript.eMedalType._1st;
							mMedalChampionship.gameObject.SetActive (true);
							break;
						case 2:
							UserProgress.ReportAchievement (UserProgress.eDefaultAchievements.ChampionShipMedal_2nd);
							mMedalChampionship.MedalType = LeaderboardMedalScript.eMedalType._2nd;
							mMedalChampionship.gameObject.SetActive (true);
							break;
						case 3:
							UserProgress.ReportAchievement (UserProgress.eDefaultAchievements.ChampionShipMedal_3rd);
							mMedalChampionship.MedalType = LeaderboardMedalScript.eMedalType._3rd;
							mMedalChampionship.gameObject.SetActive (true);
							break;
						default:
							mMedalChampionship.MedalType = LeaderboardMedalScript.eMedalType.None;
							mMedalChampionship.gameObject.SetActive (false);
							break;
					}
				}
			}
		}
	}
}
