/*
 * Checks flips and stunts in a running round, the leaderboards screen and the ranks on the race
 * finished screen, the options menu and the localised texts. The stunt helpers place the bike
 * directly with the host's move command: Lift puts it in the air, Turn rotates it in steps, Land
 * sets it upright on the ground, and CrossTheFinish moves it through each stage x of the level.
 * What each move earned is read back from the stunt time label and from the achievements unlocked
 * on the PlayGamesPlatform. Tests that change the UI culture or the language put them back in
 * finally blocks.
 */
using System;
using System.Globalization;
using GooglePlayGames;
using Host;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Language = LocalizedStringCollection.eLanguage;
using Location = WorldMap.eLocation;

namespace Tests
{
	/// <summary>Flips and stunts, the leaderboards screen and the race finished ranks, the options and the localised texts.</summary>
	public class StuntsAndMenusTests : GameTest
	{
		/// <summary>
		/// Rival IDs are this name with an index added, so several rivals can go on one board.
		/// </summary>
		private const string Rival = "rival";

		private static string StuntTime()
		{
			return TextOf("LabelStuntTimeCounter");
		}

		private static bool Unlocked(string pAchievement)
		{
			// Achievements are checked by this prefix joined to the given name.
			return PlayGamesPlatform.UnlockedAchievements.Contains("ACHIEVEMENT_ID_" + pAchievement);
		}

		private static float BikeAngle()
		{
			return GameManager.Instance.Bike.GetComponent<Rigidbody2D>().rotation;
		}

		/// <summary>Turns the bike in the air by pDegrees (counter-clockwise when positive) in steps of 60, a frame each.</summary>
		private static void Turn(Session pSession, float pDegrees)
		{
			// The target is the current rigidbody rotation plus pDegrees; at most 60 degrees per
			// move, a 300 turn takes five moves and -1380 takes 23.
			float lAngle = BikeAngle();
			float lTarget = lAngle + pDegrees;
			while (Math.Abs(lTarget - lAngle) > 0.01f)
			{
				// The last step takes only the remainder, so the angle ends on the target and the
				// loop stops.
				lAngle += Math.Sign(pDegrees) * Math.Min(60f, Math.Abs(lTarget - lAngle));
				// InvariantCulture keeps a decimal point in the command whatever the current
				// culture.
				pSession.Execute(string.Format(CultureInfo.InvariantCulture, "move 5 10 {0}", lAngle));
			}
			pSession.Wait(0.05f);
		}

		private static void Lift(Session pSession)
		{
			// Height 10 puts the bike in the air; Land and Wheelie use height 1.
			pSession.Execute("move 5 10");
			pSession.Wait(0.05f);
		}

		/// <summary>Puts the bike back on its wheels on the ground, upright at the next whole turn.</summary>
		private static void Land(Session pSession)
		{
			// Rounds to the nearest multiple of 360: 300 gives 360 and -1380 gives -1440.
			float lUpright = (float)Math.Round(BikeAngle() / 360f) * 360f;
			pSession.Execute(string.Format(CultureInfo.InvariantCulture, "move 5 1 {0}", lUpright));
			pSession.Wait(0.05f);
		}

		private static void CrossTheFinish(Session pSession)
		{
			// Moves along each stage x in order at height 1, waiting 0.1 s at each.
			foreach (float lX in LevelScenes.StageX)
			{
				pSession.Execute(string.Format(CultureInfo.InvariantCulture, "move {0} 1", lX));
				pSession.Wait(0.1f);
			}
		}

		/// <summary>Starts the game, makes the given clicks in the options screen and goes back to the main menu.</summary>
		private Session StartWithOptions(params string[] pClicks)
		{
			Session lSession = StartGame();
			lSession.Wait(4f);
			lSession.Execute("click ButtonOptions");
			foreach (string lClick in pClicks)
			{
				lSession.Execute("click " + lClick);
			}
			lSession.Execute("click ButtonMainMenu");
			return lSession;
		}

		private static void Ride(Session pSession)
		{
			// Loads the round directly and waits 5 s, past the light's green at 4.4 to 4.8 s, so
			// input is live.
			GameManager.Instance.LoadScene("08_Iguazu_0");
			pSession.Wait(5f);
		}

		[Fact]
		public void FlipsShowTheirDisplayAndPayABonus()
		{
			Session lSession = StartRound();
			Lift(lSession);
			// A 300 degree turn counts as a first backflip: the display appears with no multiplier
			// text.
			Turn(lSession, 300f);
			Assert.NotNull(Session.Find("FlipDisplay"));
			Assert.Equal("", TextOf("TextMultiplier"));
			Assert.True(Unlocked("FIRST_BACKFLIP"));
			// The display hides after 3 s while the stunt time still reads 0.0 s; 1.6 s later the
			// 5 s bonus shows.
			lSession.Wait(3f);
			Assert.Null(Session.Find("FlipDisplay"));
			Assert.Equal("0.0 s", StuntTime());
			lSession.Wait(1.6f);
			Assert.Equal("5.0 s", StuntTime());

			// Another 360 degrees in the same jump is a second flip, shown as 2x, and it brings
			// the total to 15 s.
			Turn(lSession, 360f);
			Assert.Equal("2x", TextOf("TextMultiplier"));
			Assert.True(Unlocked("BACKFLIP_2X"));
			lSession.Wait(4.6f);
			Assert.Equal("15.0 s", StuntTime());
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void AComboShownBeforeTheFlipDisplayWokeUpPlaysItsSound()
		{
			// The display is built by hand and left inactive; AddComponent on an inactive object
			// holds back Awake, so Show runs before the display has woken up.
			GameObject lFlip = new GameObject("FlipDisplay", typeof(RectTransform), typeof(Image));
			lFlip.SetActive(false);
			Text lMultiplier = new GameObject("TextMultiplier", typeof(RectTransform), typeof(Text)).GetComponent<Text>();
			lMultiplier.transform.SetParent(lFlip.transform, false);
			FlipDisplay lDisplay = lFlip.AddComponent<FlipDisplay>();
			lDisplay.mMultiplierAudioClip = new AudioClip("FlipMultiplier", 0.5f);

			// Show must still activate the object, write 2x and play the combo clip.
			lDisplay.Show(true, 2);
			Assert.True(lFlip.activeSelf);
			Assert.Equal("2x", lMultiplier.text);
			Assert.True(lFlip.GetComponent<AudioSource>().isPlaying);
		}

		[Fact]
		public void StuntsInTheAirAddTimeThatComesOffTheClock()
		{
			Session lSession = StartRound();
			lSession.Wait(2f);
			Lift(lSession);
			lSession.Execute("press ButtonStuntSuperman");
			lSession.Wait(2f);
			Assert.NotNull(Session.Find("SupermanDisplay"));
			// While the stunt is held its display shows and no applause plays; releasing hides it,
			// starts the applause and adds the 2 s held.
			Assert.False(GameManager.Instance.mCanvasGameplay.mApplauseAudio.IsPlaying);
			lSession.Execute("release ButtonStuntSuperman");
			lSession.Wait(0.05f);
			Assert.Null(Session.Find("SupermanDisplay"));
			Assert.True(GameManager.Instance.mCanvasGameplay.mApplauseAudio.IsPlaying);
			Assert.Equal("2.0 s", StuntTime());
			float lStunt = GameManager.Instance.mCanvasGameplay.mTimeInStuntTotal;

			CrossTheFinish(lSession);
			// The race time at the finish, read before the 6 s wait.
			float lFinish = GameManager.Instance.mRaceTimeSeconds;
			lSession.Wait(6f);
			Assert.Equal(0f, GameManager.Instance.mCanvasGameplay.mTimeInStuntTotal);
			// After the wait the stunt total is cleared and a tenth of it comes off the race time,
			// so 2 s of stunts takes 0.2 s off.
			Assert.Equal(lFinish - 0.1f * lStunt, GameManager.Instance.mRaceTimeSeconds, 0.01f);
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void FrontFlipsCountDoubleAndEachFlipCountsAtMostThree()
		{
			Session lSession = StartRound();
			Lift(lSession);
			// -3 * 360 - 300 gives -1380 degrees, a clockwise turn in one jump; it shows 4x,
			// unlocks both front flip achievements and brings the stunt time to 90 s.
			Turn(lSession, -3 * 360f - 300f);
			Assert.Equal("4x", TextOf("TextMultiplier"));
			Assert.True(Unlocked("FIRST_FRONTFLIP"));
			Assert.True(Unlocked("FRONTFLIP_2X"));
			lSession.Wait(4.6f);
			Assert.Equal("90.0 s", StuntTime());
		}

		[Fact]
		public void TouchingGroundDropsTheFlipCount()
		{
			Session lSession = StartRound();
			Lift(lSession);
			Turn(lSession, 300f);
			lSession.Wait(3.1f);

			// Landing between turns resets the count: a 240 turn is not a flip yet and shows no
			// display, and completing it to 300 counts as a single flip again, adding 5 s for 10 s
			// in all.
			Land(lSession);
			Lift(lSession);
			Turn(lSession, 240f);
			Assert.Null(Session.Find("FlipDisplay"));
			Turn(lSession, 60f);
			Assert.Equal("", TextOf("TextMultiplier"));
			Assert.False(Unlocked("BACKFLIP_2X"));
			lSession.Wait(4.6f);
			Assert.Equal("10.0 s", StuntTime());
		}

		[Fact]
		public void NoStuntOnTheGroundOrBeforeGreen()
		{
			// Gamepad input is chosen, so the stunt here comes from a gamepad button.
			Session lSession = StartWithOptions("PanelGamepad");
			GameManager.Instance.LoadScene("08_Iguazu_0");
			// One second after loading the light is not green yet, so the held stunt button earns
			// nothing.
			lSession.Wait(1f);
			Lift(lSession);
			lSession.Execute("button StuntSupermanXBox down");
			lSession.Wait(1f);
			Assert.Equal("0.0 s", StuntTime());

			// After landing and waiting past green, input is on, but the button held on the ground
			// still adds nothing and unlocks no first stunt.
			Land(lSession);
			lSession.Wait(4f);
			Assert.True(BikeScript.BikeInputEnabled);
			Assert.Equal("0.0 s", StuntTime());
			Assert.False(Unlocked("FIRST_STUNT"));

			// Lifting the bike with the button still held starts the stunt.
			Lift(lSession);
			lSession.Wait(1f);
			Assert.NotEqual("0.0 s", StuntTime());
		}

		[Fact]
		public void LeaderboardsShowBothBoardsWithThePlayersRowAndBrowseTheTracks()
		{
			Session lSession = StartGame();
			lSession.Wait(4f);
			string lPlayer = PlayGamesPlatform.Instance.localUser.id;
			string lIguazu = GameManager.Instance.GetLocationLeaderBoardID(Location.Iguazu);
			string lChampionship = GameManager.Instance.GetLocationLeaderBoardID(Location.None);
			// The player is second on the Iguazu board but first on the championship board with
			// 900000 against the rival's 950000, so the lower score ranks higher.
			PlayGamesPlatform.AddScore(lIguazu, Rival, 70000);
			PlayGamesPlatform.AddScore(lIguazu, lPlayer, 80000);
			PlayGamesPlatform.AddScore(lChampionship, lPlayer, 900000);
			PlayGamesPlatform.AddScore(lChampionship, Rival, 950000);

			lSession.Execute("click ButtonLeaderBoards");
			Assert.Equal("000_LeaderBoards", SceneManager.GetActiveScene().name);
			Text lTrackRow = Row("PanelCurrentTrack", 2, "TextUserName");
			Assert.Equal(PlayGamesPlatform.Instance.localUser.userName, lTrackRow.text);
			// The player's own row is drawn green and other rows white.
			Assert.Equal(Color.green, lTrackRow.color);
			Assert.Equal("2", Row("PanelCurrentTrack", 2, "TextRank").text);
			Assert.Equal(Color.white, Row("PanelCurrentTrack", 1, "TextUserName").color);
			Assert.Equal("1", Row("PanelChampionship", 1, "TextRank").text);
			Assert.Equal(Color.green, Row("PanelChampionship", 1, "TextTime").color);

			// Previous from Iguazu shows China, whose board has no rows, and Next returns to
			// Iguazu.
			lSession.Execute("click ButtonPrevTrack");
			Assert.Equal("LogoChina", TrackLogo());
			Assert.Equal("", Row("PanelCurrentTrack", 1, "TextUserName").text);
			lSession.Execute("click ButtonNextTrack");
			Assert.Equal("LogoIguazu", TrackLogo());

			// The social toggle leaves only the player's rows: the rival's entries disappear from
			// both boards.
			lSession.Execute("toggle SocialToggle on");
			Assert.Equal(PlayGamesPlatform.Instance.localUser.userName, Row("PanelCurrentTrack", 1, "TextUserName").text);
			Assert.Equal("", Row("PanelCurrentTrack", 2, "TextUserName").text);
			Assert.Equal("", Row("PanelChampionship", 2, "TextUserName").text);
			Assert.Empty(Engine.Exceptions);
		}

		private static Text Row(string pBoard, int pRow, string pField)
		{
			// Rows are numbered from 1 under each board panel, and each holds name, rank and time
			// texts.
			return Session.Find(pBoard).transform.Find("PanelScoreData" + pRow + "/" + pField).GetComponent<Text>();
		}

		private static string TrackLogo()
		{
			return Session.Find("TrackLogo").GetComponent<Image>().sprite.name;
		}

		[Fact]
		public void SignedOutTheLeaderboardsSayTheUserIsNotLoggedIn()
		{
			PlayGamesPlatform.SignInEnabled = false;
			Session lSession = StartGame();
			// 6.5 s covers the longer signed-out intro.
			lSession.Wait(6.5f);
			lSession.Execute("click ButtonLeaderBoards");
			Assert.StartsWith("User not logged in.", TextOf("TextCurrentEvent"));
			Assert.Equal("Sign in...", TextOf("TextUserData"));
			Assert.Null(Session.Find("PanelScoreData1"));
		}

		/// <summary>
		/// The race finished screen shows the board cached when the first round finished, before the event's time was
		/// reported, so the player's best is not on it: it ranks before the first slower time, or after the last listed one.
		/// Championship rows hold eight: a player below them gets the no-data label instead of a rank.
		/// </summary>
		[Theory]
		[InlineData(new long[] { 1000, 100000, 200000 }, "2nd", 0)]
		[InlineData(new long[] { 500, 1000, 1500 }, "4th", 8)]
		public void ABestNotOnTheBoardRanksBeforeTheFirstSlowerTime(long[] pRivalTimes, string pRank, int pFasterInChampionship)
		{
			Session lSession = StartRound();
			string lChampionship = GameManager.Instance.GetLocationLeaderBoardID(Location.None);
			for (int i = 0; i < pRivalTimes.Length; i++)
			{
				// With 1000, 100000 and 200000 only the first rival is faster, so the player ranks
				// 2nd; with 500, 1000 and 1500 all three are faster, so the player comes after the
				// last at 4th.
				PlayGamesPlatform.AddScore(GameManager.Instance.GetLocationLeaderBoardID(Location.Iguazu), Rival + i, pRivalTimes[i]);
			}
			for (int i = 0; i < pFasterInChampionship; i++)
			{
				// In the second case eight faster rivals fill every championship row.
				PlayGamesPlatform.AddScore(lChampionship, Rival + i, 1000 + i);
			}
			PlayGamesPlatform.AddScore(lChampionship, PlayGamesPlatform.Instance.localUser.id, 900000);
			// Two rounds end with Next Race, then the third finishes and the results screen shows.
			for (int lRound = 0; lRound < 2; lRound++)
			{
				CrossTheFinish(lSession);
				lSession.Wait(7f);
				lSession.Execute("click ButtonPauseMenuNextRace");
				lSession.Wait(5f);
			}
			CrossTheFinish(lSession);
			lSession.Wait(9f);

			Assert.NotNull(UserProgress.GetBestScore(Location.Iguazu));
			Assert.Equal(pRank, PanelLeaderBoards().Find("TextRank").GetComponent<Text>().text);
			// As many faster rivals as cMaxLeaderBoardEntries or more put the no-data label in
			// place of the championship rank.
			bool lNoData = pFasterInChampionship >= GooglePlayWrapper.cMaxLeaderBoardEntries;
			Assert.Equal(lNoData, Session.Find("TextYourRankChampionshipNoData") != null);
			Assert.Equal(!lNoData, Session.Find("TextRankChampionship") != null);
			// With no faster rivals the player's 900000 tops the championship board and reads 1st.
			Assert.Equal(lNoData ? "" : "1st", PanelLeaderBoards().Find("TextRankChampionship").GetComponent<Text>().text);
			Assert.Empty(Engine.Exceptions);
		}

		private static Transform PanelLeaderBoards()
		{
			return Session.Find("PanelLeaderBoards").transform;
		}

		[Fact]
		public void OptionsAreKeptAndPickTheInput()
		{
			Session lSession = StartGame();
			// Two gamepads are named before the game starts, and the options screen lists each on
			// its own line.
			lSession.Execute("gamepads Wireless Controller, Xbox 360 Controller");
			lSession.Wait(4f);
			lSession.Execute("click ButtonOptions");
			Assert.Equal("Detected Gamepads:\nWireless Controller\nXbox 360 Controller\n", TextOf("DetectedGamepads"));
			Assert.NotNull(Session.Find("PanelThrottle"));
			lSession.Execute("click PanelGamepad");
			// Choosing gamepad input hides the throttle choice.
			Assert.Null(Session.Find("PanelThrottle"));
			lSession.Execute("click PanelHard");
			lSession.Execute("toggle ToggleGyroscope on");
			// Dropdown index 2 maps to XBox360 and index 1 to PS4.
			lSession.Execute("select MappingsDropdown 2");
			Assert.Equal(GameInput.eGamePadMappings.XBox360, UserSettings.GamePadMappings);
			lSession.Execute("select MappingsDropdown 1");
			Assert.Equal(GameInput.eGamePadMappings.PS4, UserSettings.GamePadMappings);
			lSession.Execute("click ButtonMainMenu");

			// Clearing the loaded flag and starting again makes the options screen show the stored
			// choices.
			SetStatic(typeof(UserSettings), "mSettingsLoaded", false);
			lSession = StartGame();
			lSession.Wait(4f);
			lSession.Execute("click ButtonOptions");
			CanvasOptionsMenu lMenu = Session.Find("CanvasOptionsMenu").GetComponent<CanvasOptionsMenu>();
			Assert.Equal(lMenu.SelectedColor, Session.Find("PanelGamepad").GetComponent<Image>().color);
			Assert.Equal(lMenu.SelectedColor, Session.Find("PanelHard").GetComponent<Image>().color);
			Assert.True(Session.Find("ToggleGyroscope").GetComponent<Toggle>().isOn);
			Assert.Equal(1, Session.Find("MappingsDropdown").GetComponent<Dropdown>().value);
			lSession.Execute("click ButtonMainMenu");

			Ride(lSession);
			// With gamepad input the touch gas panel is absent, and with the PS4 mapping only the
			// PS4 gas axis drives the rear motor.
			Assert.Null(Session.Find("GasPanel"));
			HingeJoint2D lRearMotor = GameManager.Instance.Bike.WheelRear.GetComponent<HingeJoint2D>();
			lSession.Execute("axis GasXBox_Windows 1");
			lSession.Wait(0.1f);
			Assert.False(lRearMotor.useMotor);
			lSession.Execute("axis GasPS_Windows 1");
			lSession.Wait(0.1f);
			Assert.True(lRearMotor.useMotor);

			DistanceJoint2D lLeanForward = GameManager.Instance.Rider.GetComponents<DistanceJoint2D>()[0];
			Assert.False(lLeanForward.enabled);
			// With the gyroscope on, a tilt of 0.25 enables the first distance joint at a distance
			// of 0.45.
			lSession.Execute("tilt 0.25");
			lSession.Wait(0.1f);
			Assert.True(lLeanForward.enabled);
			Assert.Equal(0.45f, lLeanForward.distance, 0.001f);

			Wheelie(lSession);
			lSession.Execute("axis Horizontal -1");
			lSession.Wait(0.1f);
			// In a wheelie on Hard, a full left axis sets the bike's angular drag to 25.5.
			Assert.Equal(25.5f, GameManager.Instance.Bike.GetComponent<Rigidbody2D>().angularDrag, 0.01f);
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void AutomaticThrottleHoldsFullGasAndEasyDampsLeaningBackInAWheelie()
		{
			Session lSession = StartWithOptions("PanelAutomatic", "PanelEasy");
			Ride(lSession);
			// Automatic throttle reports the gas axis as 1 with nothing pressed, and the rear
			// motor runs.
			Assert.Equal(1f, GameInput.GetAxis(GameInput.eGameAction.Gas));
			Assert.True(GameManager.Instance.Bike.WheelRear.GetComponent<HingeJoint2D>().useMotor);

			Wheelie(lSession);
			lSession.Execute("press JoystickPanel 0");
			lSession.Wait(0.1f);
			// On Easy the same wheelie with the joystick pressed adds 260 to that drag.
			Assert.Equal(25.5f + 260f, GameManager.Instance.Bike.GetComponent<Rigidbody2D>().angularDrag, 0.01f);
		}

		/// <summary>Tips the bike back on the ground until only its rear wheel touches.</summary>
		private static void Wheelie(Session pSession)
		{
			// Sets the bike at ground height, tilted 45 degrees.
			pSession.Execute("move 5 1 45");
			pSession.Wait(0.05f);
		}

		[Fact]
		public void ASpanishSystemShowsSpanishTexts()
		{
			CultureInfo lCulture = CultureInfo.CurrentUICulture;
			try
			{
				// The system UI culture picks the language, although CurLanguage is set to English
				// before the start.
				CultureInfo.CurrentUICulture = new CultureInfo("es-ES");
				LocalizedString.CurLanguage = Language.English;
				Session lSession = StartGame();
				lSession.Wait(4f);
				Assert.Equal("JUGAR", LabelOf("ButtonPlay"));
				Assert.Equal("OPCIONES", LabelOf("ButtonOptions"));

				lSession.Execute("click ButtonPlay");
				Assert.Equal("2-TIEMPOS", TextOf("TextEngineType"));
				lSession.Execute("click ButtonNextBike");
				lSession.Execute("click ButtonNextBike");
				Assert.Equal("4-TIEMPOS", TextOf("TextEngineType"));
				// The lock text and the shop buttons are translated as well.
				Assert.Equal("Por favor, opina sobre nuestro juego...", TextOf("LockText2"));
				lSession.Execute("click ButtonShop");
				Assert.Equal("NO, GRACIAS", LabelOf("ButtonExit"));
				Assert.Equal("SUENA BIEN", LabelOf("ButtonBuy"));
				Assert.Empty(Engine.Exceptions);
			}
			finally
			{
				CultureInfo.CurrentUICulture = lCulture;
				// Both culture and language are put back so later tests start in English.
				LocalizedString.CurLanguage = Language.English;
			}
		}

		[Fact]
		public void LabelsKeepTheirEnglishTextInALanguageWithoutTexts()
		{
			try
			{
				// French has no texts, so the labels keep the English they were built with.
				LocalizedString.CurLanguage = Language.French;
				Session lSession = StartGame();
				lSession.Wait(4f);
				Assert.Equal("PLAY", LabelOf("ButtonPlay"));
				Assert.Equal("OPTIONS", LabelOf("ButtonOptions"));
				Assert.Empty(Engine.Exceptions);
			}
			finally
			{
				LocalizedString.CurLanguage = Language.English;
			}
		}
	}
}
