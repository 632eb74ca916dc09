/*
 * Drives the leaderboard screen: it steps through the tracks in order, tells the leaderboard panel
 * which track and sprite to show, and asks GooglePlayWrapper for score data that comes back
 * through the two DataArrived callbacks. Every reload goes through RefreshLeaderBoard. That method
 * either starts a sign-in and shows a not-signed-in message, or requests the current track and,
 * when asked, the championship board. A static authentication event updates the user line once a
 * sign-in result arrives, and the social toggle picks the social or public score collection for
 * every request.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SceneManagement;

public class CanvasLeaderBoardsScene : MonoBehaviour
{
    private Text mUserDataText;

    public Sprite IguazuSprite, AustraliaSprite, ArgentinaSprite, YosemiteSprite, SanFranciscoSprite, SpainSprite, CancunSprite, ChinaSprite;

    private PanelLeaderboards mPanelLeaderBoards;

    private Toggle mSocialOnlyToggle;
    private bool mSocialOnly;

    /// <summary>
    /// Maps each track to its sprite for the arrow buttons. It must hold every location those
    /// buttons can reach, or the lookup there throws.
    /// </summary>
    private Dictionary<WorldMap.eLocation, Sprite> mTrackSprites = new Dictionary<WorldMap.eLocation, Sprite>();

    private WorldMap.eLocation mCurTrack = WorldMap.eLocation.Iguazu;

    public void Awake()
    {
        // The Count guard stops a second call from adding duplicate keys, which Dictionary.Add
        // would reject with an exception.
        if (this.mTrackSprites.Count == 0)
        {
            this.mTrackSprites.Add(WorldMap.eLocation.Iguazu, IguazuSprite);
            this.mTrackSprites.Add(WorldMap.eLocation.Argentina, ArgentinaSprite);
            this.mTrackSprites.Add(WorldMap.eLocation.Australia, AustraliaSprite);
            this.mTrackSprites.Add(WorldMap.eLocation.China, ChinaSprite);
            this.mTrackSprites.Add(WorldMap.eLocation.SanFrancisco, SanFranciscoSprite);
            this.mTrackSprites.Add(WorldMap.eLocation.Spain, SpainSprite);
            this.mTrackSprites.Add(WorldMap.eLocation.Cancun, CancunSprite);
            this.mTrackSprites.Add(WorldMap.eLocation.Yosemite, YosemiteSprite);
        }

        // Children are found by exact name, so a renamed child makes Find return null and this
        // line throw.
        this.mPanelLeaderBoards = this.transform.Find("PanelLeaderBoards").GetComponent<PanelLeaderboards>();

        this.mSocialOnlyToggle = this.transform.Find("SocialToggle").GetComponent<Toggle>();

        GameObject userPanel = this.transform.Find("UserPanel").gameObject;
        this.mUserDataText = userPanel.transform.Find("TextUserData").GetComponent<Text>();

        // Subscribed here and removed in OnDestroy, so the static event keeps no destroyed object.
        GooglePlayWrapper.OnAuthenticatedResult += this.GooglePlayWrapper_OnAuthenticatedResult;
    }

    private void OnDestroy()
    {
        GooglePlayWrapper.OnAuthenticatedResult -= this.GooglePlayWrapper_OnAuthenticatedResult;
    }

    public void Start()
    {
        // Start always opens on Iguazu and loads both the track board and the championship board.
        mPanelLeaderBoards.SetLocation(WorldMap.eLocation.Iguazu, this.IguazuSprite);
        this.mCurTrack = WorldMap.eLocation.Iguazu;
        RefreshLeaderBoard(true);
        // The sign-in and user-line work runs only when the TextUserData child was found.
        if(this.mUserDataText != null)
        {
            if (GooglePlayWrapper.UserAuthenticated)
            {
                RefreshUserInfo();
            }
            else
            {
                GooglePlayWrapper.SignIn(false);
            }
        }
    }

    private void GooglePlayWrapper_OnAuthenticatedResult(bool success)
    {
        // The success argument is not read; the current UserAuthenticated flag decides the text.
        // Only the user line changes here, and the boards are not requested again.
        if (this.mUserDataText != null)
        {
            if (GooglePlayWrapper.UserAuthenticated)
            {
                RefreshUserInfo();
            }
            else
            {
                this.mUserDataText.text = string.Format("Sign in...");
                this.mUserDataText.color = Color.green;
            }
        }
    }

    public void RefreshUserInfo()
    {
        this.mUserDataText.text = string.Format("User: {0}", GooglePlayWrapper.UserName);
        this.mUserDataText.color = Color.white;
    }

    public void NextTrackClicked()
    {
        // Steps one enum value forward and wraps from China back to Iguazu, so the cycle covers
        // exactly the values from Iguazu to China. Passing false leaves the championship board as
        // it is.
        if (this.mCurTrack < WorldMap.eLocation.China)
            this.mCurTrack = this.mCurTrack + 1;
        else
            this.mCurTrack = WorldMap.eLocation.Iguazu;
        mPanelLeaderBoards.SetLocation(this.mCurTrack, this.mTrackSprites[this.mCurTrack]);
        RefreshLeaderBoard(false);
    }

    public void PrevTrackClicked()
    {
        // Mirror of NextTrackClicked: going back from Iguazu wraps to China.
        if (this.mCurTrack > WorldMap.eLocation.Iguazu)
            this.mCurTrack = this.mCurTrack - 1;
        else
            this.mCurTrack = WorldMap.eLocation.China;
        mPanelLeaderBoards.SetLocation(this.mCurTrack, this.mTrackSprites[this.mCurTrack]);
        RefreshLeaderBoard(false);
    }

    public void ExitClicked()
    {
        GameManager.Instance.SetGameState(GameState.MAIN_MENU);
    }

    void RefreshLeaderBoard(bool pRefreshChampionshipToo)
    {
        // Without a signed-in user nothing is requested; SignIn is started and the panel shows its
        // not-signed-in message.
        if (!GooglePlayWrapper.UserAuthenticated)
        {
            GooglePlayWrapper.SignIn(true);
            this.mPanelLeaderBoards.ShowUserNotAuthenticatedMessage();
        }
        else
        {
            this.mPanelLeaderBoards.LoadStarted(pRefreshChampionshipToo);

            GooglePlayWrapper.LoadLeaderBoardData(this.mCurTrack, 8, this.mSocialOnly ? LeaderboardCollection.Social : LeaderboardCollection.Public, this.CurrentTrackDataArrived);

            if (pRefreshChampionshipToo)
            {
                // The championship request uses WorldMap.eLocation.None, and its result goes to
                // ChampionshipDataArrived instead of the track callback.
                GooglePlayWrapper.LoadLeaderBoardData(WorldMap.eLocation.None, 8, this.mSocialOnly ? LeaderboardCollection.Social : LeaderboardCollection.Public, this.ChampionshipDataArrived);
            }
        }
    }

    public void CurrentTrackDataArrived(LeaderboardScoreData data)
    {
        this.mPanelLeaderBoards.RefreshLeaderBoardTrack(data, null, true);
    }

    public void ChampionshipDataArrived(LeaderboardScoreData data)
    {
        this.mPanelLeaderBoards.RefreshLeaderBoardChampionship(data, true);
    }

    public void SocialOnlyValueChanged(bool pChecked)
    {
        // Reads isOn from the toggle instead of pChecked, then reloads both boards so they match
        // the new collection.
        this.mSocialOnly = this.mSocialOnlyToggle.isOn;
        RefreshLeaderBoard(true);
    }

    public void ShowLeaderboardsGoogleUI()
    {
        GooglePlayWrapper.ShowLeaderboardUI();
    }

    public void ShowAchievements()
    {
        GooglePlayWrapper.ShowAchievementsUI();
    }
}
