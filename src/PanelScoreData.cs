/*
 * Displays one leaderboard row. SetData fills the rank, time, name and date from a score and
 * colours the row green for the player and white otherwise, while ClearData blanks it. Both rely
 * on Awake having found the four Text children by name.
 */
using UnityEngine;
using UnityEngine.UI;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;

public class PanelScoreData : MonoBehaviour
{
	private Text mTextRank;
	private Text mTextUserName;
	private Text mTextScore;
	private Text mTextDate;

	public void SetData(IScore score, bool pIsPlayerScore )
	{
		mTextRank.text = score.rank.ToString();

		// Score values are milliseconds, so 61200 becomes 61.2 seconds before TimingStage formats
		// it.
		float lScoreGetTimeFloat = score.value / 1000.0f;
		string lScoreGetTimeString = TimingStage.GetTimeStr (lScoreGetTimeFloat);
		mTextScore.text = lScoreGetTimeString;

		string lUserName = score.userID;
		// The raw user ID is shown unless the profile cache already holds a name for it.
		if (GooglePlayWrapper.UserProfilesCache.ContainsKey(score.userID))
		{
			lUserName = GooglePlayWrapper.UserProfilesCache [score.userID].userName;
		}
		mTextUserName.text = lUserName;

		mTextDate.text = score.date.ToShortDateString ();

		Color lColor = Color.white;
		if (pIsPlayerScore)
		{
			lColor = Color.green;
		}
		mTextRank.color = lColor;
		mTextUserName.color = lColor;
		mTextScore.color = lColor;
		mTextDate.color = lColor;
	}

	public void ClearData()
	{
		mTextRank.text = string.Empty;
		mTextScore.text = string.Empty;
		mTextUserName.text = string.Empty;
		mTextDate.text = string.Empty;

		// The colour is reset as well, so a row that held the player's score does not stay green.
		Color lColor = Color.white;
		mTextRank.color = lColor;
		mTextUserName.color = lColor;
		mTextScore.color = lColor;
		mTextDate.color = lColor;
	}

	void Awake()
	{
		mTextRank =  transform.Find ("TextRank").GetComponent<Text> ();
		mTextUserName = transform.Find ("TextUserName").GetComponent<Text> ();
		mTextScore = transform.Find ("TextTime").GetComponent<Text> ();
		mTextDate = transform.Find ("TextDate").GetComponent<Text> ();
	}

	// Update is called once per frame
	void Update()
	{
	}
}
