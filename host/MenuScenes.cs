/*
 * Builds the intro and main menu scenes, each around a camera that carries the scene's controlling
 * script. The main menu canvas holds a user panel, debug score controls, a sign-in panel and the
 * menu buttons, whose handlers are methods of MainCameraMenu. Some of the built objects are stored
 * in the script's fields as they are created.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	/// <summary>Builders of the intro and main menu scenes.</summary>
	public static class MenuScenes
	{
		public static void Intro()
		{
			Camera lCamera = Build.Camera();
			GameObject lLogo = Build.Object("Logo", (Transform)null);
			// The logo object has no components; the intro script only gets a reference to it.
			lCamera.gameObject.AddComponent<MainCameraIntro>().Logo = lLogo;
		}

		public static void MainMenu()
		{
			Camera lCamera = Build.Camera();
			MainCameraMenu lMenu = lCamera.gameObject.AddComponent<MainCameraMenu>();

			GameObject lCanvas = Build.Object("Canvas", (Transform)null, typeof(RectTransform), typeof(Canvas));
			GameObject lUserPanel = Build.Object("UserPanel", lCanvas, typeof(RectTransform));
			Build.Label(lUserPanel, "TextUserData", "");
			// These debug controls are built but not linked to any script field here.
			Build.Object("DebugReportScoreDropdown", lCanvas, typeof(RectTransform), typeof(Dropdown));
			Build.Object("DebugReportScoreInputField", lCanvas, typeof(RectTransform), typeof(InputField));
			Build.Label(lCanvas, "DebugReportScoreResult", "");
			GameObject lNotLoggedIn = Build.Object("PanelUserNotLoggedIn", lCanvas, typeof(RectTransform));
			lMenu.mUserSignInGameObj = Build.Button(lNotLoggedIn, "ButtonSignIn", lMenu.TryToSignIn, "Sign In...", LocalizedStringCollection.eStringID.ID_SIGN_IN_NONCAPITAL).gameObject;

			lMenu.mButtonPlayGameObj = Build.Button(lCanvas, "ButtonPlay", lMenu.StartGame, "PLAY", LocalizedStringCollection.eStringID.ID_PLAY).gameObject;
			Build.Button(lCanvas, "ButtonOptions", lMenu.ShowOptions, "OPTIONS", LocalizedStringCollection.eStringID.ID_OPTIONS);
			lMenu.mBestTimesGameObj = Build.Button(lCanvas, "ButtonLeaderBoards", lMenu.ShowLeaderBoards, "BEST TIMES", LocalizedStringCollection.eStringID.ID_BEST_TIMES).gameObject;
			// Credits and Help pass no string ID, so their labels are not localized, and their
			// objects are not stored.
			Build.Button(lCanvas, "ButtonCredits", lMenu.ShowCredits, "CREDITS");
			Build.Button(lCanvas, "ButtonHelp", lMenu.ShowHelp, "HELP");
			lMenu.mFollowUsFacebook = Build.Button(lCanvas, "ButtonFollowUs", lMenu.FacebookFollowUsButtonClick, "FOLLOW US", LocalizedStringCollection.eStringID.ID_FOLLOW_US).gameObject;
			Build.Button(lCanvas, "ButtonQuit", lMenu.Quit, "EXIT", LocalizedStringCollection.eStringID.ID_EXIT);
			lMenu.mImageLegendsPass = Build.Image(lCanvas, "ImageLegendsPass").gameObject;
		}
	}
}
