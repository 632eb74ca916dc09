/*
 * Builds the object trees of the options and leaderboards scenes. Each tree is a root canvas with
 * the scene's script, plus panels of labels, buttons, a toggle and a dropdown wired to that
 * script's methods. The object names set here are the names Session's commands find and Screen
 * prints, so renaming an object changes the command that reaches it.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	/// <summary>Builders of the options and leaderboards scenes.</summary>
	public static class SettingsScenes
	{
		public static void Options()
		{
			// A null parent makes the canvas a root object, and roots are where Session starts its
			// search.
			GameObject lCanvas = Build.Object("CanvasOptionsMenu", (Transform)null, typeof(RectTransform), typeof(Canvas));
			CanvasOptionsMenu lMenu = lCanvas.AddComponent<CanvasOptionsMenu>();

			GameObject lController = Build.Object("PanelController", lCanvas, typeof(RectTransform));
			Build.Label(lController, "TextController", "CONTROLLER", LocalizedStringCollection.eStringID.ID_CONTROLLER);
			Build.Button(lController, "PanelGamepad", lMenu.ControllerGamepadClicked, "GAMEPAD");
			Build.Button(lController, "PanelTouchButtons", lMenu.ControllerTouchButtonsClicked, "TOUCH BUTTONS", LocalizedStringCollection.eStringID.ID_TOUCH_BUTTONS);
			Toggle lGyroscope = Build.Object("ToggleGyroscope", lController, typeof(RectTransform)).AddComponent<Toggle>();
			Build.Label(lGyroscope.gameObject, "Label", "Use Accelerometer/Gyroscope to control bike leaning", LocalizedStringCollection.eStringID.ID_OPTION_USE_GYROSCOPE);
			// The listener drops the new bool and only calls UseGyroscopeChanged.
			lGyroscope.onValueChanged.AddListener(pOn => lMenu.UseGyroscopeChanged());

			GameObject lThrottle = Build.Object("PanelThrottle", lCanvas, typeof(RectTransform));
			Build.Label(lThrottle, "TextThrottle", "THROTTLE", LocalizedStringCollection.eStringID.ID_THROTTLE);
			Build.Button(lThrottle, "PanelAutomatic", lMenu.ThrottleAutomaticClicked, "AUTOMATIC", LocalizedStringCollection.eStringID.ID_AUTOMATIC);
			Build.Button(lThrottle, "PanelManual", lMenu.ThrottleManualClicked, "MANUAL");

			GameObject lDifficulty = Build.Object("PanelDifficulty", lCanvas, typeof(RectTransform));
			Build.Label(lDifficulty, "TextDifficulty", "DIFFICULTY", LocalizedStringCollection.eStringID.ID_DIFFICULTY);
			Build.Button(lDifficulty, "PanelEasy", lMenu.DifficultyEasyClicked, "EASY");
			Build.Button(lDifficulty, "PanelHard", lMenu.DifficultyHardClicked, "HARD");

			GameObject lMapping = Build.Object("PanelGamepadMapping", lCanvas, typeof(RectTransform));
			Build.Label(lMapping, "TextSelectMapping", "Please select the kind of controller mappings you want to use:", LocalizedStringCollection.eStringID.ID_INPUT_PLEASE_SELECT_TYPE_OF_GAMEPAD);
			Dropdown lMappings = Build.Object("MappingsDropdown", lMapping, typeof(RectTransform)).AddComponent<Dropdown>();
			// The order of the options sets their indexes for the "select" command: 0 is "XBox
			// One" and 3 is "PS3".
			foreach (string lOption in new[] { "XBox One", "PS4", "XBox 360", "PS3" })
			{
				lMappings.options.Add(new Dropdown.OptionData(lOption));
			}
			// The listener drops the index and only calls GamePadMappingsComboValueChanged.
			lMappings.onValueChanged.AddListener(pIndex => lMenu.GamePadMappingsComboValueChanged());

			// Starts empty, and Screen skips empty texts, so this label is listed only after
			// something sets its text.
			Build.Label(lCanvas, "DetectedGamepads", "");
			Build.Button(lCanvas, "ButtonMainMenu", lMenu.GoToMainMenu, "MAIN MENU", LocalizedStringCollection.eStringID.ID_MAIN_MENU);
		}

		public static void LeaderBoards()
		{
			GameObject lCanvas = Build.Object("CanvasLeaderBoardsScene", (Transform)null, typeof(RectTransform), typeof(Canvas));
			CanvasLeaderBoardsScene lScene = lCanvas.AddComponent<CanvasLeaderBoardsScene>();
			Build.SetLocationLogos(lScene, "Logo");

			LeaderboardPanel.Create(lCanvas, false);

			Toggle lSocial = Build.Object("SocialToggle", lCanvas, typeof(RectTransform)).AddComponent<Toggle>();
			Build.Label(lSocial.gameObject, "Label", "SHOW SOCIAL RESULTS ONLY", LocalizedStringCollection.eStringID.ID_SHOW_SOCIAL_RESULTS_ONLY);
			// Unlike the options toggle, this one passes its bool straight to
			// SocialOnlyValueChanged.
			lSocial.onValueChanged.AddListener(lScene.SocialOnlyValueChanged);

			GameObject lUserPanel = Build.Object("UserPanel", lCanvas, typeof(RectTransform));
			// Empty until filled, so Screen does not list it at first.
			Build.Label(lUserPanel, "TextUserData", "");

			// Captioned "<" and ">", but addressed by their object names in commands.
			Build.Button(lCanvas, "ButtonPrevTrack", lScene.PrevTrackClicked, "<");
			Build.Button(lCanvas, "ButtonNextTrack", lScene.NextTrackClicked, ">");
			Build.Button(lCanvas, "ButtonGoogleLeaderboards", lScene.ShowLeaderboardsGoogleUI, "ALL LEADERBOARDS");
			Build.Button(lCanvas, "ButtonAchievements", lScene.ShowAchievements, "SHOW ACHIEVEMENTS", LocalizedStringCollection.eStringID.ID_SHOW_ACHIEVEMENTS);
			Build.Button(lCanvas, "ButtonExit", lScene.ExitClicked, "EXIT", LocalizedStringCollection.eStringID.ID_EXIT);
		}
	}
}
