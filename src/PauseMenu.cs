/*
 * Runs the in-race pause menu. Awake finds the button panel with its track logo, round text and
 * next-race button, and the message box panel, among its children by name. SceneChanged updates
 * the round label, the next button and the logo for the current scene. The exit, next and restart
 * buttons ask for confirmation through the shared MessageBox and act only on Yes; the button panel
 * is hidden while a box is open, and HideMessageBox restores it.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class PauseMenu : MonoBehaviour
{
	private GameObject mPanelMessageBox;
	private GameObject mPanelButtons;
	private MessageBox mMessageBox;

	public Sprite IguazuSprite;
	public Sprite AustraliaSprite;
	public Sprite ArgentinaSprite;
	public Sprite YosemiteSprite;
	public Sprite SanFranciscoSprite;
	public Sprite SpainSprite;
	public Sprite CancunSprite;
	public Sprite ChinaSprite;

	private Image mTrackLogoImage;
	private Text mRoundIdxText;
	private Button mNextRoundButton;
	private Text mNextRoundButtonText;

	void Awake()
	{
		// Only direct children and the grandchildren under Background are searched; a reference
		// stays null when no object has the matching name.
		foreach (Transform child in transform)
			if (child.gameObject.name == "Background")
			{
				mPanelButtons = child.gameObject;

				foreach (Transform grandChild in child.gameObject.transform)
				{
					if (grandChild.gameObject.name == "TrackLogo")
					{
						mTrackLogoImage = grandChild.gameObject.GetComponent < Image > ();
                    }
					else if (grandChild.gameObject.name == "TextRoundCount")
					{
						mRoundIdxText = grandChild.gameObject.GetComponent<Text> ();
					}
					else if (grandChild.gameObject.name == "ButtonPauseMenuNextRace")
					{
						mNextRoundButton = grandChild.gameObject.GetComponent<Button> ();
						mNextRoundButtonText = grandChild.transform.Find ("Text").GetComponent<Text> ();
					}
				}
			}
			else if (child.gameObject.name == "BackgroundMessageBox")
			{
				mPanelMessageBox = child.gameObject;
				mMessageBox = child.gameObject.GetComponent<MessageBox> ();
			}
	}

	public void SceneChanged()
	{
		// The location and the round index are both looked up from the current scene's name.
		WorldMap.eLocation lLocation = GameManager.Instance.GetSceneLocation (GameManager.Instance.CurrentScene.name);

		int lRoundIdx = GameManager.Instance.GetSceneRoundIdx (GameManager.Instance.CurrentScene.name);

		// A round index of -1 hides the label; index 0 reads "ROUND 1 / 3".
		if (lRoundIdx != -1)
		{
			mRoundIdxText.text = string.Format ("ROUND {0} / 3", lRoundIdx + 1);
			mRoundIdxText.enabled = true;
		}
		else
		{
			mRoundIdxText.enabled = false;
		}

		// Rounds 0 and 1 go to the next round. The third round leads to the next event, which is
		// greyed out past the last location, or from Spain on without the pass. The button is
		// re-enabled first because a previous scene may have disabled it.
		mNextRoundButton.enabled = true;
		mNextRoundButtonText.color = Color.white;
		if (lRoundIdx < 2)
		{
			mNextRoundButtonText.text = "NEXT ROUND";
		}
		else
		{
			mNextRoundButtonText.text = "NEXT EVENT";
			if (lLocation >= GameManager.LastWorldMapLocation || (!Purchaser.LegendsEnduroPassPurchased && lLocation >= WorldMap.eLocation.Spain))
			{
				// Disabling the Button component stops clicks, and the grey text colour marks it
				// as unavailable.
				mNextRoundButton.enabled = false;
				mNextRoundButtonText.color = new Color (0.6f, 0.6f, 0.6f, 0.5f);
			}
		}

		// The logo is re-enabled on every call because the default case hides it for an unknown
		// location.
		mTrackLogoImage.enabled = true;
		switch (lLocation)
		{
			case WorldMap.eLocation.Argentina:
				mTrackLogoImage.sprite = ArgentinaSprite;
				break;
			case WorldMap.eLocation.Australia:
				mTrackLogoImage.sprite = AustraliaSprite;
				break;
			case WorldMap.eLocation.China:
				mTrackLogoImage.sprite = ChinaSprite;
				break;
			case WorldMap.eLocation.Iguazu:
				mTrackLogoImage.sprite = IguazuSprite;
				break;
			case WorldMap.eLocation.SanFrancisco:
				mTrackLogoImage.sprite = SanFranciscoSprite;
				break;
			case WorldMap.eLocation.Spain:
				mTrackLogoImage.sprite = SpainSprite;
				break;
			case WorldMap.eLocation.Cancun:
				mTrackLogoImage.sprite = CancunSprite;
				break;
			case WorldMap.eLocation.Yosemite:
				mTrackLogoImage.sprite = YosemiteSprite;
				break;
			default:
				mTrackLogoImage.enabled = false;
				break;
		}
	}

	public void ContinueClicked()
	{
		GameManager.Instance.ShowHidePauseMenu (false);
	}

	public void ExitRaceClicked()
	{
		// Yes hides the box, closes the pause menu and goes to the main menu; No only hides the
		// box.
		ShowMessageBox ("All race progress will be lost. Are you sure you want to exit?", MessageBox.eButtons.YesNo, MessageBox.eIcon.Warning, () =>
		{
			HideMessageBox();
			GameManager.Instance.ShowHidePauseMenu (false);
			GameManager.Instance.GoToMainMenu ();
		}, HideMessageBox);
	}

	public void NextRaceClicked()
	{
		// Confirming records the race as skipped before moving on to the next scene.
		ShowMessageBox ("All race progress will be lost. Are you sure you want to jump to the next round?", MessageBox.eButtons.YesNo, MessageBox.eIcon.Warning, () =>
		{
			HideMessageBox();
			GameManager.Instance.ShowHidePauseMenu (false);
			UserProgress.RaceSkipped ();
			GameManager.Instance.IncScene ();
		}, HideMessageBox);
	}

	public void ReStartRaceClicked()
	{
		// Confirming closes the menu and restarts the current scene.
		ShowMessageBox ("All race progress will be lost. Are you sure you want to re start the current round?", MessageBox.eButtons.YesNo, MessageBox.eIcon.Warning, () =>
		{
			HideMessageBox();
			GameManager.Instance.ShowHidePauseMenu (false);
			GameManager.Instance.ReStartCurrentScene ();
		}, HideMessageBox);
	}

	public void OptionsClicked()
	{
	}

	public void TakePictureClicked()
	{
		// The file name is handed to MainCameraScript through a static field, and the message
		// shows that name straight away.
		string lFileName = MainCameraScript.GenerateScreenshotFileName ();
		MainCameraScript.TakeScreenShotAtNextFrame_FileName = lFileName;

		ShowMessageBox ("Picture saved to: \n" + lFileName, MessageBox.eButtons.Ok, MessageBox.eIcon.Info, () =>
		{
			HideMessageBox();
		});
	}

	/// <summary>
	/// Hides the menu buttons while the box is open; the callbacks decide what happens next, and
	/// each handler above closes the box itself.
	/// </summary>
	public void ShowMessageBox(string pText, MessageBox.eButtons pButtons = MessageBox.eButtons.Ok, MessageBox.eIcon pIcon = MessageBox.eIcon.Info, Action pExecuteIfOk = null, Action pExecuteIfCancel = null)
	{
		mPanelButtons.SetActive (false);
		mPanelMessageBox.SetActive (true);
		mMessageBox.ShowMessageBox (pText, pButtons, pIcon, pExecuteIfOk, pExecuteIfCancel);
	}

	/// <summary>
	/// Reverses ShowMessageBox; it is also passed as the No callback, so declining returns to the
	/// menu.
	/// </summary>
	public void HideMessageBox()
	{
		mPanelButtons.SetActive (true);
		mPanelMessageBox.SetActive (false);
	}
}
