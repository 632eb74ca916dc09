/*
 * Builds the pause-menu and race-finished canvases. Both use MenuBackground and MessageBoxPanel
 * and share button names, so a command such as "click ButtonPauseMenuContinue" reaches whichever
 * canvas is active. The race-finished canvas also carries an animator with the round-times panel
 * and leaderboard, and both canvases start with their message box inactive.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	/// <summary>The pause menu and the race finished screen, each with its message box.</summary>
	public static partial class UiPrefabs
	{
		/// <summary>
		/// The clip registered in Register and this canvas's default state both use this name, so
		/// the two always match.
		/// </summary>
		private const string RaceFinishedState = "RaceFinishedAnimation";

		private static GameObject PauseMenuCanvas()
		{
			GameObject lCanvas = ScreenCanvas("CanvasPauseMenu_Prefab");
			PauseMenu lMenu = lCanvas.AddComponent<PauseMenu>();
			Build.SetLocationLogos(lMenu, "Logo_");

			GameObject lBackground = MenuBackground(lCanvas);
			Build.Button(lBackground, "ButtonPauseMenuContinue", lMenu.ContinueClicked, "CONTINUE", LocalizedStringCollection.eStringID.ID_CONTINUE);
			Build.Button(lBackground, "ButtonPauseMenuNextRace", lMenu.NextRaceClicked, "NEXT ROUND");
			Build.Button(lBackground, "ButtonPauseMenuReStartRace", lMenu.ReStartRaceClicked, "RESTART ROUND", LocalizedStringCollection.eStringID.ID_RESTART_ROUND);
			Build.Button(lBackground, "ButtonPauseMenuTakePicture", lMenu.TakePictureClicked, "TAKE PICTURE", LocalizedStringCollection.eStringID.ID_TAKE_PICTURE);
			Build.Button(lBackground, "ButtonPauseMenuExitRace", lMenu.ExitRaceClicked, "EXIT", LocalizedStringCollection.eStringID.ID_EXIT);

			MessageBoxPanel(lCanvas);
			return lCanvas;
		}

		private static GameObject RaceFinishedCanvas()
		{
			GameObject lCanvas = ScreenCanvas("CanvasRaceFinished");
			Animator lAnimator = lCanvas.AddComponent<Animator>();
			// Unscaled time keeps the animation running when the game's time scale is 0.
			lAnimator.updateMode = AnimatorUpdateMode.UnscaledTime;
			lAnimator.DefaultState = RaceFinishedState;
			PauseMenuRaceFinished lMenu = lCanvas.AddComponent<PauseMenuRaceFinished>();
			Build.SetLocationLogos(lMenu, "Logo_");

			GameObject lBackground = MenuBackground(lCanvas);
			Build.Button(lBackground, "ButtonPauseMenuContinue", lMenu.ContinueClicked, "CONTINUE", LocalizedStringCollection.eStringID.ID_CONTINUE);
			Build.Button(lBackground, "ButtonPauseMenuNextRace", lMenu.NextRaceClicked, "NEXT ROUND");
			Build.Button(lBackground, "ButtonPauseMenuReStartRace", lMenu.ReStartRaceClicked, "RESTART ROUND", LocalizedStringCollection.eStringID.ID_RESTART_ROUND);
			// The race-finished menu has no TakePicture button.
			Build.Button(lBackground, "ButtonPauseMenuExitRace", lMenu.ExitRaceClicked, "EXIT", LocalizedStringCollection.eStringID.ID_EXIT);

			GameObject lTimes = Build.Object("PanelTime", lBackground, typeof(RectTransform));
			Build.Image(lTimes, "ImageRoundMarkL");
			Build.Image(lTimes, "ImageRoundMarkR");
			// One label for each of three rounds, plus one for the event time.
			Build.Label(lTimes, "TextRound1Value", "");
			Build.Label(lTimes, "TextRound2Value", "");
			Build.Label(lTimes, "TextRound3Value", "");
			Build.Label(lTimes, "TextEventTimeValue", "");
			Build.Audio(lTimes, "RaceTimeCounted", 0.5f);
			lTimes.AddComponent<RaceFinishedPanelRoundTimes>();

			Build.Label(lBackground, "TextWorldRecord", "");
			Build.Label(lBackground, "TextRaceTime", "");
			LeaderboardPanel.Create(lBackground, true);

			MessageBoxPanel(lCanvas);
			return lCanvas;
		}

		private static GameObject MenuBackground(GameObject pCanvas)
		{
			GameObject lBackground = Build.Object("Background", pCanvas, typeof(RectTransform));
			Build.Image(lBackground, "TrackLogo");
			Build.Label(lBackground, "TextRoundCount", "");
			return lBackground;
		}

		/// <summary>The confirm box, hidden until a menu opens it; OK and Cancel stand apart so a lone OK can be centred.</summary>
		private static void MessageBoxPanel(GameObject pCanvas)
		{
			GameObject lPanel = Build.Object("BackgroundMessageBox", pCanvas, typeof(RectTransform));
			MessageBox lBox = lPanel.AddComponent<MessageBox>();
			lBox.IconWarning = Sprite.CreatePlaceholder("IconWarning");
			lBox.IconInfo = Sprite.CreatePlaceholder("IconInfo");
			// OK spans x 450 to 630 and Cancel spans 650 to 830, which leaves a 20 px gap between
			// them.
			Place(Build.Button(lPanel, "ButtonPauseMenuMBOk", lBox.OKClicked, "OK").gameObject, 540f, 260f, 180f, 70f);
			Place(Build.Button(lPanel, "ButtonPauseMenuMBCancel", lBox.CancelClicked, "CANCEL").gameObject, 740f, 260f, 180f, 70f);
			Build.Label(lPanel, "MainText", "");
			Build.Image(lPanel, "Icon");
			// Inactive from the start, so Find and Screen skip its buttons until it is activated.
			lPanel.SetActive(false);
		}
	}
}
