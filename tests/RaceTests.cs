/*
 * Drives whole races through a Session, using text commands that move the bike to a point, press a
 * key or click a named button, together with timed waits. Each test then checks timing digits, UI
 * text, records saved through ZPlayerPrefs or scores held by PlayGamesPlatform, and every test
 * ends by asserting that Engine.Exceptions is empty. Most tests share Ride, and they allow a wait
 * of 5.1 seconds after the last checkpoint before the race finished screen shows.
 */
using System;
using System.Globalization;
using System.IO;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using Host;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	/// <summary>A round raced to the finish: checkpoints and records, the tally, the race finished screen, pause, crash and recovery.</summary>
	public class RaceTests : GameTest
	{
		/// <summary>
		/// This is the colour of one digit sprite on checkpoint pStage's display. The tests expect
		/// white before the checkpoint is reached, green for a new or faster time, and red for a
		/// slower one.
		/// </summary>
		private static Color DigitColor(int pStage, string pDigit = "UpperPanel/Secs_0")
		{
			return Session.Find("TimingStage_" + pStage).transform.Find(pDigit).GetComponent<SpriteRenderer>().color;
		}

		private static void AssertBikeAt(float pX, float pY)
		{
			Vector3 lPosition = GameManager.Instance.Bike.transform.position;
			Assert.True(Vector3.Distance(new Vector3(pX, pY, 0f), lPosition) < 0.01f, "the bike is at " + lPosition);
		}

		private static bool RaceFinishedScreenShown()
		{
			return GameManager.Instance.RaceFinishedCanvasGameObject.activeInHierarchy;
		}

		/// <summary>Carries the player through the checkpoints at x = 40, 80 and 120 (the finish), waiting the given seconds before each.</summary>
		private static void Ride(Session pSession, float pSecondsBetween = 0f)
		{
			foreach (float lX in LevelScenes.StageX)
			{
				// Without a wait, every checkpoint is passed in one burst.
				// CheckpointRecordsAreKeptWhereNotBeaten relies on this to beat the later records.
				if (pSecondsBetween > 0f)
				{
					pSession.Wait(pSecondsBetween);
				}
				pSession.Execute("move " + lX.ToString(CultureInfo.InvariantCulture) + " 0.2");
			}
		}

		private static float[] SavedRecords(string pScene)
		{
			// Each scene keeps one space-separated string with one time per checkpoint, so "11 12
			// 13" gives {11, 12, 13}. With nothing saved the string is empty, Split yields one
			// empty item and float.Parse throws, so call this only after a finished round.
			return Array.ConvertAll(ZPlayerPrefs.GetString(pScene + "_RecordTimes").Split(' '), pTime => float.Parse(pTime, CultureInfo.InvariantCulture));
		}

		private static void BuyThePass()
		{
			Purchaser lPurchaser = new GameObject("Shop").AddComponent<Purchaser>();
			lPurchaser.ResultHandler = lPurchaser;
			lPurchaser.ProcessPurchase(new PurchaseEventArgs(new Product("enduro_legends_pass", ProductType.NonConsumable)));
		}

		[Fact]
		public void RoundIsRacedThroughItsCheckpointsAndSaved()
		{
			Session lSession = StartRound();
			Assert.Equal(Color.white, DigitColor(0));
			for (int i = 0; i < LevelScenes.StageX.Length; i++)
			{
				lSession.Execute("move " + LevelScenes.StageX[i].ToString(CultureInfo.InvariantCulture) + " 0.2");
				Assert.Equal(Color.green, DigitColor(i));
			}
			float lRaceTime = GameManager.Instance.mRaceTimeSeconds;

			lSession.Wait(5.1f);
			Assert.True(RaceFinishedScreenShown());
			Assert.Equal(TimingStage.GetTimeStr(lRaceTime), TextOf("TextRaceTime"));
			Assert.Equal(UserProgress.mCurrentSceneTimingStages.ConvertAll(pStage => pStage.mRegisteredTime.Value).ToArray(), SavedRecords("08_Iguazu_0"));
			Assert.Contains("ACHIEVEMENT_ID_TUTORIAL_COMPLETE_1", PlayGamesPlatform.UnlockedAchievements);
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void FallingBelowTheGroundRecoversAtTheLastCheckpoint()
		{
			Session lSession = StartRound();
			lSession.Execute("move 40 0.2");
			lSession.Execute("move 60 -5");
			// The countdown shows "3" after 0.5 s, "2" after 1.5 s and "1" after 2.5 s. By 3.1 s
			// the counter is gone, and the bike is back at the first checkpoint's x = 40, one unit
			// up, with one try counted.
			lSession.Wait(0.5f);
			Assert.Equal("3", Session.Find("PlayerResetCounter").GetComponentInChildren<Text>().text);
			lSession.Wait(1f);
			Assert.Equal("2", Session.Find("PlayerResetCounter").GetComponentInChildren<Text>().text);
			lSession.Wait(1f);
			Assert.Equal("1", Session.Find("PlayerResetCounter").GetComponentInChildren<Text>().text);

			lSession.Wait(0.6f);
			Assert.Null(Session.Find("PlayerResetCounter"));
			AssertBikeAt(40f, 1f);
			Assert.Equal(1, GameManager.Instance.mCurrentRaceNumTries);
			Assert.Equal("1", TextOf("TextRecoverCount"));
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void PauseMenuFreezesTheRaceAndSkipsARound()
		{
			Session lSession = StartRound();
			lSession.Execute("move 40 0.2");
			lSession.Execute("key Escape");
			float lRaceTime = GameManager.Instance.mRaceTimeSeconds;
			Assert.Equal("ROUND 1 / 3", TextOf("TextRoundCount"));
			// While paused, a full second of waiting must leave the race time unchanged.
			lSession.Wait(1f);
			Assert.Equal(lRaceTime, GameManager.Instance.mRaceTimeSeconds);
			lSession.Execute("click ButtonPauseMenuContinue");
			lSession.Wait(0.5f);
			// After Continue, 0.5 s of waiting must add more than 0.4 s, which leaves 0.1 s of
			// slack.
			Assert.True(GameManager.Instance.mRaceTimeSeconds > lRaceTime + 0.4f);

			lSession.Execute("key Escape");
			lRaceTime = GameManager.Instance.mRaceTimeSeconds;
			// Restart only asks for confirmation. Cancel must return to the pause menu with the
			// time and the green first checkpoint untouched.
			lSession.Execute("click ButtonPauseMenuReStartRace");
			Assert.StartsWith("All race progress will be lost", TextOf("MainText"));
			lSession.Execute("click ButtonPauseMenuMBCancel");
			Assert.NotNull(Session.Find("ButtonPauseMenuContinue"));
			Assert.Equal(lRaceTime, GameManager.Instance.mRaceTimeSeconds);
			Assert.Equal(Color.green, DigitColor(0));

			lSession.Execute("click ButtonPauseMenuTakePicture");
			// The file name is the message text after its fixed prefix. The picture may be in the
			// data folder or in the device screenshot folder, and either location passes.
			string lFileName = TextOf("MainText").Substring("Picture saved to: \n".Length);
			string lSaved = Path.Combine(mDataPath, lFileName);
			string lMoved = "/sdcard/Pictures/Screenshots/" + lFileName;
			Assert.True(File.Exists(lSaved) || File.Exists(lMoved));
			File.Delete(lMoved);
			lSession.Execute("click ButtonPauseMenuMBOk");

			// Next followed by OK loads round 1 of the event, and index 0 of the event times then
			// holds 1140.
			lSession.Execute("click ButtonPauseMenuNextRace");
			lSession.Execute("click ButtonPauseMenuMBOk");
			Assert.Equal("08_Iguazu_1", SceneManager.GetActiveScene().name);
			Assert.Equal(1140f, UserProgress.mCurrentEventTimesSeconds[0]);
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void RaceFinishedScreenCountsUpTheRoundAndShowsTheBoards()
		{
			Session lSession = StartRound();
			Ride(lSession, 1f);
			float lRaceTime = GameManager.Instance.mRaceTimeSeconds;
			lSession.Wait(5.1f);
			Assert.Equal("ROUND 1 / 3", TextOf("TextRoundCount"));
			Assert.Equal("NEXT ROUND", Session.Find("ButtonPauseMenuNextRace").GetComponentInChildren<Text>().text);

			// One second into the screen the round value is still counting: it is neither zero nor
			// the final time, and the event total is not shown yet. At 2.5 s both reach the race
			// time.
			lSession.Wait(1f);
			Assert.NotEqual("00:00:00", TextOf("TextRound1Value"));
			Assert.NotEqual(TimingStage.GetTimeStr(lRaceTime), TextOf("TextRound1Value"));
			Assert.Equal("No data available...", TextOf("TextCurrentEvent"));
			lSession.Wait(1.5f);
			Assert.Equal(TimingStage.GetTimeStr(lRaceTime), TextOf("TextRound1Value"));
			Assert.Equal(TimingStage.GetTimeStr(lRaceTime), TextOf("TextEventTimeValue"));

			lSession.Execute("click ButtonPauseMenuExitRace");
			lSession.Execute("click ButtonPauseMenuMBOk");
			lSession.Wait(0.5f);
			Assert.Equal("000_MainMenuFinal", SceneManager.GetActiveScene().name);
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void CheckpointRecordsAreKeptWhereNotBeaten()
		{
			Session lSession = StartRound();
			Ride(lSession, 1f);
			lSession.Wait(5.1f);
			float[] lFirst = SavedRecords("08_Iguazu_0");

			// OK is clicked directly on the Button rather than through a command, and the loading
			// screen must already be showing.
			lSession.Execute("click ButtonPauseMenuReStartRace");
			Session.Find("ButtonPauseMenuMBOk").GetComponent<Button>().Click();
			Assert.True(GameManager.Instance.LoadingCanvasGameObject.activeSelf);
			lSession.Wait(5f);
			// The first checkpoint half a second slower than its record, the next two faster than theirs.
			lSession.Wait(lFirst[0] + 0.5f - GameManager.Instance.mRaceTimeSeconds);
			// With first records of 11, 12 and 13 s, the wait ends at 11.5 s. Checkpoint 0 is then
			// 0.5 s over its record (red, Plus), while checkpoints 1 and 2 are passed at once,
			// below theirs (green, Minus).
			Ride(lSession);
			Assert.Equal(Color.red, DigitColor(0));
			Assert.Equal(Color.red, DigitColor(0, "LowerPanel/Plus"));
			Assert.Equal(Color.green, DigitColor(1));
			Assert.Equal(Color.green, DigitColor(2, "LowerPanel/Minus"));

			lSession.Wait(5.1f);
			float[] lSecond = SavedRecords("08_Iguazu_0");
			// Only beaten records are replaced: record 0 stays, records 1 and 2 drop, and the last
			// one equals the finishing race time.
			Assert.Equal(lFirst[0], lSecond[0]);
			Assert.True(lSecond[1] < lFirst[1] && lSecond[2] < lFirst[2]);
			Assert.Equal(GameManager.Instance.mRaceTimeSeconds, lSecond[2]);
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void TallyWaitsHalfASecondMorePerTryAndAddsASecondPerTry()
		{
			Session lSession = StartRound();
			lSession.Execute("key R");
			lSession.Execute("key R");
			Ride(lSession);
			float lRaceTime = GameManager.Instance.mRaceTimeSeconds;

			// With no tries the screen shows by 5.1 s. Two tries add 2 × 0.5 s, so the screen must
			// still be hidden at 5.9 s and shown by 6.1 s, while the race time has already grown
			// by 2 × 1 s.
			lSession.Wait(5.9f);
			Assert.False(RaceFinishedScreenShown());
			Assert.Equal(lRaceTime + 2f, GameManager.Instance.mRaceTimeSeconds, 3);
			lSession.Wait(0.2f);
			Assert.True(RaceFinishedScreenShown());
			Assert.Equal(TimingStage.GetTimeStr(lRaceTime + 2f), TextOf("TextRaceTime"));
			Assert.Empty(Engine.Exceptions);
		}

		private static long PlayersScore(WorldMap.eLocation pBoard)
		{
			// A result of -1 means the player has no score. It is also what comes back if the
			// callback has not run by the time LoadScores returns.
			long lScore = -1;
			PlayGamesPlatform.Instance.LoadScores(GameManager.Instance.GetLocationLeaderBoardID(pBoard), LeaderboardStart.TopScores, 8, LeaderboardCollection.Public, LeaderboardTimeSpan.AllTime,
				pData => lScore = pData.PlayerScore == null ? -1 : pData.PlayerScore.value);
			return lScore;
		}

		[Fact]
		public void EventTotalComesFromThreeRoundsAndCompletesTheChampionship()
		{
			Session lSession = StartRound();
			// Each location from Australia to China gets a best score of 100 s, so the
			// championship board is built from known parts.
			for (WorldMap.eLocation lLocation = WorldMap.eLocation.Australia; lLocation <= WorldMap.eLocation.China; lLocation++)
			{
				UserProgress.SaveBestScore(lLocation, 100f);
			}
			float lTotal = 0f;
			for (int lRound = 0; lRound < 3; lRound++)
			{
				if (lRound > 0)
				{
					lSession.Execute("click ButtonPauseMenuNextRace");
					lSession.Wait(5f);
				}
				Assert.Null(UserProgress.GetBestScore(WorldMap.eLocation.Iguazu));
				Assert.Equal(-1, PlayersScore(WorldMap.eLocation.None));
				Ride(lSession, 0.5f);
				lTotal += GameManager.Instance.mRaceTimeSeconds;
				lSession.Wait(5.1f);
			}
			lSession.Execute("click ButtonPauseMenuNextRace");

			Assert.Equal(lTotal, UserProgress.GetBestScore(WorldMap.eLocation.Iguazu).Value, 3);
			// Boards hold whole milliseconds. Round times of 20, 21 and 22 s give 63 s and a score
			// of 63000, and the championship adds 100 s per saved location before the same
			// scaling.
			Assert.Equal((long)(lTotal * 1000f), PlayersScore(WorldMap.eLocation.Iguazu));
			float lChampionship = lTotal;
			for (WorldMap.eLocation lLocation = WorldMap.eLocation.Australia; lLocation <= WorldMap.eLocation.China; lLocation++)
			{
				lChampionship += 100f;
			}
			Assert.Equal((long)(lChampionship * 1000f), PlayersScore(WorldMap.eLocation.None));
			Assert.Equal("000_MenuWorldMap", SceneManager.GetActiveScene().name);
			Assert.Equal(WorldMap.eLocation.Australia, GameManager.Instance.CurrentWorldMapLocation);
			Assert.Empty(Engine.Exceptions);
		}

		/// <summary>
		/// Loads the round, pauses and tries Next; with pFinish, then finishes the round and tries Next on the race finished
		/// screen (leaving by Exit where it cannot). Gives whether each Next could be clicked.
		/// </summary>
		private static bool[] NextCanBeClicked(Session pSession, string pScene, bool pFinish)
		{
			GameManager.Instance.LoadScene(pScene);
			pSession.Wait(5f);
			pSession.Execute("key Escape");
			pSession.Execute("click ButtonPauseMenuNextRace");
			// A message box after Next means Next was accepted and is asking for confirmation;
			// Cancel keeps the current round.
			bool lPauseMenu = Session.Find("BackgroundMessageBox") != null;
			if (lPauseMenu)
			{
				pSession.Execute("click ButtonPauseMenuMBCancel");
			}
			pSession.Execute("click ButtonPauseMenuContinue");
			if (!pFinish)
			{
				return new[] { lPauseMenu };
			}

			Ride(pSession);
			pSession.Wait(5.1f);
			pSession.Execute("click ButtonPauseMenuNextRace");
			// On the finished screen, success is judged by the scene changing. Otherwise the round
			// is left through Exit and OK.
			bool lRaceFinished = SceneManager.GetActiveScene().name != pScene;
			if (!lRaceFinished)
			{
				pSession.Execute("click ButtonPauseMenuExitRace");
				pSession.Execute("click ButtonPauseMenuMBOk");
			}
			return new[] { lPauseMenu, lRaceFinished };
		}

		[Fact]
		public void NextEventIsGreyedOutWhereNoEventIsOpenNext()
		{
			Session lSession = StartGame();
			lSession.Wait(4f);
			// The calls share one session and run in order. 09_Cancun_2 is blocked both times
			// before BuyThePass and open both times after it, while 02_ChinaWall_2 stays blocked
			// even with the pass.
			Assert.Equal(new[] { true }, NextCanBeClicked(lSession, "06_GoldenGate_2", false));
			Assert.Equal(new[] { false, true }, NextCanBeClicked(lSession, "03_Irati_2", true));
			Assert.Equal(new[] { false, false }, NextCanBeClicked(lSession, "09_Cancun_2", true));
			Assert.Equal(new[] { true }, NextCanBeClicked(lSession, "08_Iguazu_1", false));

			BuyThePass();
			Assert.Equal(new[] { true, true }, NextCanBeClicked(lSession, "09_Cancun_2", true));
			Assert.Equal(new[] { false, false }, NextCanBeClicked(lSession, "02_ChinaWall_2", true));
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void DeathZoneBeforeAnyCheckpointRecoversAtTheStart()
		{
			Session lSession = StartRound();
			// Moving straight to x = 155, y = -1 passes no checkpoint. After the same 3.1 s as the
			// fall test, recovery puts the bike at the start, (0, 1).
			lSession.Execute("move 155 -1");
			lSession.Wait(3.1f);
			AssertBikeAt(0f, 1f);
			Assert.Equal(1, GameManager.Instance.mCurrentRaceNumTries);
			Assert.Empty(Engine.Exceptions);
		}
	}
}
