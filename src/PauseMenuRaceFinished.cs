/*
 * Drives the panel shown after a race ends. Awake finds the child controls by name, caches them
 * and subscribes to UserProgress.RaceFinished so the race time label is filled in when a race
 * ends. SceneChanged sets the round label, the next button and the track logos for the current
 * scene, and sets the Animator speed back to 1. StopAnimationIfNotLastRace freezes that Animator
 * until three round times are recorded. RefreshLeaderBoards hands cached Google Play scores to the
 * leaderboard panel. The button handlers hide the canvas and move through GameManager; the
 * destructive ones first ask for confirmation in a message box that takes the place of the button
 * panel.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Controls the pause menu panel when a race has been finished.
/// </summary>
public class PauseMenuRaceFinished : MonoBehaviour
    {

    #region private

    private Animator mAnimator;
    private GameObject mPanelMessageBox;
    /// <summary>
    /// Set to the "Background" child; hidden while the message box is shown and shown again by
    /// HideMessageBox.
    /// </summary>
    private GameObject mPanelButtons;
    private PanelLeaderboards mPanelLeaderBoards;
    private MessageBox mMessageBox;
    private Image mTrackLogoImage;
    private Text mRoundIdxText;
    private Button mNextRoundButton;
    private Text mNextRoundButtonText;
    private GameObject mRaceFinishedTimePanel;
    private Text mRaceFinishedTextWorldRecord;
    private Text mRaceFinishedTextRacetime;

    #endregion

    #region public

    /// <summary>
    /// Set in the Inspector, one per location; SceneChanged picks one of them for the track logo
    /// and the leaderboard panel.
    /// </summary>
    public Sprite IguazuSprite;
    public Sprite AustraliaSprite;
    public Sprite ArgentinaSprite;
    public Sprite YosemiteSprite;
    public Sprite SanFranciscoSprite;
    public Sprite SpainSprite;
    public Sprite CancunSprite;
    public Sprite ChinaSprite;

    #endregion

    #region private methods

    private void Awake()
        {
        // get all controls
        foreach (Transform child in transform)
            {
            // Matching is by exact GameObject name, so a renamed child leaves its field null and
            // later calls on it throw.
            if (child.gameObject.name == "Background")
                {
                // assign panel
                mPanelButtons = child.gameObject;

                // get the controls from the background panel
                foreach (Transform panelChild in child.gameObject.transform)
                    {
                    if (panelChild.gameObject.name == "TrackLogo")
                        {
                        mTrackLogoImage = panelChild.gameObject.GetComponent<Image>();
                        }
                    else if(panelChild.gameObject.name == "TextRoundCount")
                        {
                        mRoundIdxText = panelChild.gameObject.GetComponent<Text>();
                        }
                    else if(panelChild.gameObject.name == "ButtonPauseMenuNextRace")
                        {
                        mNextRoundButton = panelChild.gameObject.GetComponent<Button>();
                        // The label under the next button; SceneChanged changes its text and greys
                        // it out when there is no next event.
                        mNextRoundButtonText = panelChild.transform.Find("Text").GetComponent<Text>();
                        }
                    else if(panelChild.gameObject.name == "PanelTime")
                        {
                        mRaceFinishedTimePanel = panelChild.gameObject;
                        }
                    else if(panelChild.gameObject.name == "TextWorldRecord")
                        {
                        mRaceFinishedTextWorldRecord = panelChild.gameObject.GetComponent<Text>();
                        }
                    else if (panelChild.gameObject.name == "TextRaceTime")
                        {
                        mRaceFinishedTextRacetime = panelChild.gameObject.GetComponent<Text>();
                        }
                    else if(panelChild.gameObject.name == "PanelLeaderBoards")
                        {
                        mPanelLeaderBoards = panelChild.gameObject.GetComponent<PanelLeaderboards>();
                        }

                    }
                }
            else if (child.gameObject.name == "BackgroundMessageBox")
                {
                mPanelMessageBox = child.gameObject;
                mMessageBox = child.gameObject.GetComponent<MessageBox>();
                }
            }

        // get components
        mAnimator = GetComponent<Animator>();

        // Removing before adding keeps this instance's handler on the static event at most once.
        UserProgress.RaceFinished -= UserProgress_RaceFinished;
        UserProgress.RaceFinished += UserProgress_RaceFinished;
        }

    #endregion

    #region public

    public void SceneChanged()
        {
        WorldMap.eLocation newLocation = GameManager.Instance.GetSceneLocation(GameManager.Instance.CurrentScene.name);

        // A round index of -1 means the scene is not a round, so the round label is hidden.
        int newRoundIdx = GameManager.Instance.GetSceneRoundIdx(GameManager.Instance.CurrentScene.name);
        if (newRoundIdx != -1)
            {
            // Index is zero based; for example index 1 shows "ROUND 2 / 3".
            mRoundIdxText.text = string.Format("ROUND {0} / 3", (newRoundIdx + 1));
            mRoundIdxText.enabled = true;
            }
        else
            {
            mRoundIdxText.enabled = false;
            }

        // show the "next" button
        mNextRoundButton.enabled = true;
        mNextRoundButtonText.color = Color.white;

        // Indices 0 and 1, and also -1, show "NEXT ROUND"; only index 2, the third round, offers
        // the next event.
        if (newRoundIdx < 2)
            {
            mNextRoundButtonText.text = "NEXT ROUND";
            }
        else
            {
            mNextRoundButtonText.text = "NEXT EVENT";

            // Depends on enum order: there is no next event at or past the last world map
            // location, or at or past Cancun when the pass is not purchased.
            if (newLocation >= GameManager.LastWorldMapLocation ||
                (!Purchaser.LegendsEnduroPassPurchased && newLocation >= WorldMap.eLocation.Cancun))
                {
                // no next event -> disable next button
                mNextRoundButton.enabled = false;
                // The button component is disabled and its text set to a grey at half alpha, so it
                // looks inactive.
                mNextRoundButtonText.color = new Color(0.6f, 0.6f, 0.6f, 0.5f);
                }
                
            }

        mTrackLogoImage.enabled = true;
        mPanelLeaderBoards.mTrackLogo.enabled = true;

        // Locations with no case here, such as None, leave the sprite null, and both track logos
        // are then hidden.
        Sprite trackSprite = null;
        switch (newLocation)
            {
            case WorldMap.eLocation.Argentina:
                trackSprite = ArgentinaSprite;
                break;
            case WorldMap.eLocation.Australia:
                trackSprite = AustraliaSprite;
                break;
            case WorldMap.eLocation.China:
                trackSprite = ChinaSprite;
                break;
            case WorldMap.eLocation.Iguazu:
                trackSprite = IguazuSprite;
                break;
            case WorldMap.eLocation.SanFrancisco:
                trackSprite = SanFranciscoSprite;
                break;
            case WorldMap.eLocation.Spain:
                trackSprite = SpainSprite;
                break;
            case WorldMap.eLocation.Cancun:
                trackSprite = CancunSprite;
                break;
            case WorldMap.eLocation.Yosemite:
                trackSprite = YosemiteSprite;
                break;
            }

        if (trackSprite != null)
            {
            mTrackLogoImage.sprite = trackSprite;
            // The leaderboard panel gets the same location and sprite as the logo on this panel.
            mPanelLeaderBoards.SetLocation(newLocation, trackSprite);
            }
        else
            {
            mTrackLogoImage.enabled = false;
            mPanelLeaderBoards.mTrackLogo.enabled = false;
            }

        // Sets back a speed of 0 that StopAnimationIfNotLastRace may have set.
        mAnimator.speed = 1;
        }

    private void UserProgress_RaceFinished(object sender, System.EventArgs e)
        {
        // Reads the race time from GameManager when the event fires; the world record text is
        // cleared each time.
        mRaceFinishedTextRacetime.text = TimingStage.GetTimeStr(GameManager.Instance.mRaceTimeSeconds);
        mRaceFinishedTextWorldRecord.text = string.Empty;
        }

    public void StopAnimationIfNotLastRace()
        {
        // Speed 0 freezes the Animator on its current frame while fewer than three round times are
        // stored; three or more lets it run.
        if (UserProgress.mCurrentEventTimesSeconds.Count < 3)
            {
            mAnimator.speed = 0;
            }
        else
            {
            mAnimator.speed = 1;
            }
        }


    public void RefreshLeaderBoards()
        {
        // When not signed in, the panel shows a message and nothing is loaded.
        if (!GooglePlayWrapper.UserAuthenticated)
            {
            mPanelLeaderBoards.ShowUserNotAuthenticatedMessage();
            return;
            }

        // get the leader board scores for the current location (if already downloaded)
        WorldMap.eLocation location = GameManager.Instance.CurrentWorldMapLocation;
        GooglePlayGames.BasicApi.LeaderboardScoreData leaderBoardData = null;
            
        // Uses cached scores when present; otherwise it only starts a load and passes null for
        // this refresh, so the scores appear only on a later call.
        if (GooglePlayWrapper.LeaderBoardsCache.ContainsKey(location))
            {
            leaderBoardData = GooglePlayWrapper.LeaderBoardsCache[location];
            }
        else
            {
			// not loaded yet. So load it
			GooglePlayWrapper.LoadLeaderBoardData(location, GooglePlayGames.BasicApi.LeaderboardCollection.Public);
            }

        // The same cache lookup, or load request, is done for the None key.
        GooglePlayGames.BasicApi.LeaderboardScoreData leaderBoardData_None = null;

		if (GooglePlayWrapper.LeaderBoardsCache.ContainsKey(WorldMap.eLocation.None))
			{
			leaderBoardData_None = GooglePlayWrapper.LeaderBoardsCache[WorldMap.eLocation.None];
			}
		else
			{
			// not loaded yet. So load it
			GooglePlayWrapper.LoadLeaderBoardData(WorldMap.eLocation.None, GooglePlayGames.BasicApi.LeaderboardCollection.Public);
			}

        // Nullable, since the player may have no best score for this location.
        float? bestScore = UserProgress.GetBestScore(location);

		mPanelLeaderBoards.RefreshLeaderBoard(leaderBoardData, leaderBoardData_None, bestScore, true);
        }
         
       #region responses to button clicks

    public void ContinueClicked()
        {
        // Continue only hides the canvas; the scene stays as it is.
        GameManager.Instance.ShowHideRaceFinishedCanvas(false);
        }

    public void ExitRaceClicked()
        {
        // Yes hides the box and the canvas, then goes to the main menu; No only restores the
        // button panel.
        ShowMessageBox("All race progress will be lost. Are you sure you want to exit?",
            MessageBox.eButtons.YesNo,
            MessageBox.eIcon.Warning,
            () =>
                {
                HideMessageBox();
                GameManager.Instance.ShowHideRaceFinishedCanvas(false);
                GameManager.Instance.GoToMainMenu();
                },
            () =>
                {
                HideMessageBox();
                });
        }

    public void NextRaceClicked()
        {
        GameManager.Instance.ShowHideRaceFinishedCanvas(false);
        // Hides the canvas before moving to the next scene.
        GameManager.Instance.IncScene();
        }

    public void ReStartRaceClicked()
        {
        // confirm with message box
        ShowMessageBox("All race progress will be lost. Are you sure you want to re start the current round?",
            MessageBox.eButtons.YesNo,
            MessageBox.eIcon.Warning,
            () =>
                {
                HideMessageBox();
                GameManager.Instance.ShowHideRaceFinishedCanvas(false);
                GameManager.Instance.ReStartCurrentScene();
                },
            () =>
                {
                HideMessageBox();
                });

        }

        #endregion

    #region message box

    /// <summary>
    /// Swaps the button panel for the message box; the callbacks must call HideMessageBox to bring
    /// the buttons back, as every caller here does in both branches.
    /// </summary>
    public void ShowMessageBox(string pText, MessageBox.eButtons pButtons = MessageBox.eButtons.Ok, MessageBox.eIcon pIcon = MessageBox.eIcon.Info, System.Action pExecuteIfOk = null, System.Action pExecuteIfCancel = null)
        {
        // hide buttons
        mPanelButtons.SetActive(false);

        // show msg box
        mPanelMessageBox.SetActive(true);

        // init msg box
        mMessageBox.ShowMessageBox(pText, pButtons, pIcon, pExecuteIfOk, pExecuteIfCancel);
        }

    public void HideMessageBox()
        {
        // show buttons
        mPanelButtons.SetActive(true);

        // hide msg box
        mPanelMessageBox.SetActive(false);
        }

    #endregion

    #endregion

    }
