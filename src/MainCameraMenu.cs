/*
 * Drives the main menu screen. It keeps the Google Play sign-in display in step with
 * authentication events, and turns the button clicks into game state changes on the GameManager.
 * OnStart finds the UI elements under the root "Canvas" object. It then shows the signed-in state,
 * or it starts a sign-in and shows the not-logged-in panel. Results that arrive later come back
 * through the OnAuthenticatedResult handler, which is attached in OnAwake and removed in
 * OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainCameraMenu : MainCameraScriptBase {

	Text mUserDataText;

	// Temp for debug the leaderboard
	InputField mDebugReportScoretime;
	Dropdown mDebugReportScoreCombo;
	Text mDebugReportScoreResult;

	GameObject mPanelUserNotLoggedIn;

	public GameObject mImageLegendsPass;
	public GameObject mButtonPlayGameObj;
	public GameObject mBestTimesGameObj;
	public GameObject mUserSignInGameObj;
	public GameObject mFollowUsFacebook;

	protected override void OnAwake ()
	{
		base.OnAwake();
		// Subscribed here and removed in OnDestroy.
		GooglePlayWrapper.OnAuthenticatedResult += GooglePlayWrapper_OnAuthenticatedResult;
	}
	void OnDestroy ()
	{
		GooglePlayWrapper.OnAuthenticatedResult -= GooglePlayWrapper_OnAuthenticatedResult;
	}
	// Use this for initialization
	protected override void OnStart () {
		base.OnStart ();

		// Try to sign in but if not handle the leaderboard interface
		GameObject[] rootObjects = UnityEngine.SceneManagement.SceneManager.GetActiveScene ().GetRootGameObjects ();
		// The child lookups expect UserPanel/TextUserData and the other named objects to exist
		// under the root object called "Canvas".
		foreach (GameObject go in rootObjects) {
			if (go.name == "Canvas") {
				GameObject panelUserObj = go.transform.Find ("UserPanel").gameObject;
				mUserDataText = panelUserObj.transform.Find ("TextUserData").GetComponent<Text> ();

				mDebugReportScoreCombo = go.transform.Find ("DebugReportScoreDropdown").GetComponent<Dropdown> ();
				mDebugReportScoretime = go.transform.Find ("DebugReportScoreInputField").GetComponent<InputField> ();
				mDebugReportScoreResult = go.transform.Find ("DebugReportScoreResult").GetComponent<Text> ();

				mPanelUserNotLoggedIn = go.transform.Find ("PanelUserNotLoggedIn").gameObject;
			}
		}
		// The sign-in display is only set up if the Canvas lookup found the user text.
		if (mUserDataText != null) {
			if (GooglePlayWrapper.UserAuthenticated) {
				UserLoggedin ();
			} else {
				GooglePlayWrapper.SignIn (false);
				UserNotLoggedIn ();
			}
		}

		// Turn on the logo if it has been purchased
		mImageLegendsPass.SetActive( Purchaser.LegendsEnduroPassPurchased);
	}

	public void FacebookFollowUsButtonClick() {
		UserProgress.GoToFacebookPage ();
	}

	public void TryToSignIn ()
	{
		GooglePlayWrapper.SignIn (false);
	}

	void GooglePlayWrapper_OnAuthenticatedResult (bool success)
	{
		// The handler ignores its success argument and reads the wrapper's UserAuthenticated flag
		// again, so it shows the same state that OnStart would show.
		if (GooglePlayWrapper.UserAuthenticated) {
			UserLoggedin ();
		} else {
			UserNotLoggedIn ();
		}
	}

	public void UserLoggedin(){
		// The null checks let these methods run safely from the event even when the Canvas was not
		// found.
		if (mUserDataText != null) {
			mUserDataText.text = string.Format("User: {0}",GooglePlayWrapper.UserName);
			mUserDataText.color = Color.white;
		}

		if (mPanelUserNotLoggedIn != null) {
			mPanelUserNotLoggedIn.SetActive(false);
		}
	}
	public void UserNotLoggedIn(){
		if (mUserDataText != null) {
			mUserDataText.text = string.Format("Sign in...");
			mUserDataText.color = Color.green;
		}
		if (mPanelUserNotLoggedIn != null) {
			mPanelUserNotLoggedIn.SetActive (true);
		}
	}

	public void OnGUI() {
	}

	public void ShowCredits () {
		// The menu buttons do not load screens themselves. Each one only asks the GameManager to
		// change its GameState.
		GM.SetGameState(GameState.CREDITS);
	}

	public void ShowLeaderBoards ()
	{
		GM.SetGameState (GameState.LEADERBOARDS);
	}

	public void ShowOptions () {
		GM.SetGameState(GameState.OPTIONS);
	}

	public void StartGame() {
		GM.SetGameState(GameState.PLAYERSETUP);
	}

	public void ShowHelp() {
		GM.SetGameState(GameState.HELP);
	}

	public void Quit() {
		Application.Quit();
	}

	public void DebugReportScore() {
	}
}
