/*
 * Builds the leaderboards panel as a tree of named children: a track logo, two titles and two
 * lists of score rows. When pHasRanksAndMedals is set, it also adds the rank labels, medals,
 * record image and no-data message. PanelLeaderboards is added last, after every child exists, and
 * gets the same flag.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	/// <summary>The leaderboards panel shared by the leaderboards scene and the race finished screen.</summary>
	public static class LeaderboardPanel
	{
		public static GameObject Create(GameObject pParent, bool pHasRanksAndMedals)
		{
			GameObject lPanel = Build.Object("PanelLeaderBoards", pParent, typeof(RectTransform));
			Build.Image(lPanel, "TrackLogo");
			Build.Label(lPanel, "TextCurrentEvent", "");
			Build.Label(lPanel, "TextChampionship", "");
			Rows(lPanel, "PanelCurrentTrack");
			Rows(lPanel, "PanelChampionship");
			if (pHasRanksAndMedals)
			{
				Build.Label(lPanel, "TextRank", "");
				Medal(lPanel, "Medal");
				Build.Image(lPanel, "NewPersonalRecord");
				Build.Label(lPanel, "TextRankChampionship", "");
				Medal(lPanel, "MedalChampionship");
				// The no-data message is the only piece in this panel that has a localized string
				// ID.
				Build.Label(lPanel, "TextYourRankChampionshipNoData", "Please complete all events in the calendar to see your championship results...", LocalizedStringCollection.eStringID.ID_MSG_PLEASE_COMPLETE_ALL_EVENTS_CHAMPIONSHIP);
			}
			lPanel.AddComponent<PanelLeaderboards>().HasRanksAndMedals = pHasRanksAndMedals;
			return lPanel;
		}

		private static void Rows(GameObject pPanel, string pName)
		{
			GameObject lRows = Build.Object(pName, pPanel, typeof(RectTransform));
			// There is one row per possible leaderboard entry, numbered from 1: PanelScoreData1,
			// PanelScoreData2 and so on up to cMaxLeaderBoardEntries.
			for (int i = 0; i < GooglePlayWrapper.cMaxLeaderBoardEntries; i++)
			{
				GameObject lRow = Build.Object("PanelScoreData" + (i + 1), lRows, typeof(RectTransform));
				Build.Label(lRow, "TextRank", "");
				Build.Label(lRow, "TextUserName", "");
				Build.Label(lRow, "TextTime", "");
				Build.Label(lRow, "TextDate", "");
				lRow.AddComponent<PanelScoreData>();
			}
		}

		private static void Medal(GameObject pPanel, string pName)
		{
			// The medal is an Image whose script holds three placeholder sprites, one for each
			// podium place.
			GameObject lMedal = Build.Image(pPanel, pName).gameObject;
			LeaderboardMedalScript lScript = lMedal.AddComponent<LeaderboardMedalScript>();
			lScript.Medal1st = Sprite.CreatePlaceholder("Medal1st");
			lScript.Medal2nd = Sprite.CreatePlaceholder("Medal2nd");
			lScript.Medal3rd = Sprite.CreatePlaceholder("Medal3rd");
		}
	}
}
