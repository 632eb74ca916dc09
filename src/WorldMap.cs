/*
 * WorldMap finds the best-time labels of the location panels under the active scene's root Canvas,
 * fills them from saved progress and reports each saved time to GooglePlayWrapper. Button handlers
 * move GameManager's current map location; some locations need
 * Purchaser.LegendsEnduroPassPurchased, and without it the shop canvas is shown instead. Each
 * frame Update polls Plane.mIsInLocation. While the plane flies, the Go button is disabled and the
 * countdown is reset. Once the plane has arrived, the countdown runs and presses Go itself at
 * zero. After Go, Update waits for the button's sound to end, then loads the scene for the current
 * location and sets the game state to GAME.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

// Contains the locations in the world map and handles the plane going from one location to another.
public class WorldMap : MonoBehaviour
{
    // Contains the map locations and how much the plane should be rotated when arrives each one.
	public static Dictionary<eLocation, KeyValuePair<Vector2, float>> MapLocations = new Dictionary<eLocation, KeyValuePair<Vector2, float>>() 
	{
		{eLocation.None, new KeyValuePair<Vector2, float>(new Vector2(-0.29f, 5.96f), -57.284f)},
        {eLocation.Iguazu, new KeyValuePair<Vector2, float>(new Vector2(-3.75f, -2.36f), (72.6f - 138.38f))},
        {eLocation.Yosemite, new KeyValuePair<Vector2, float>(new Vector2(-5.9f, 0.3f), (72.6f - 138.38f))},
        {eLocation.Argentina, new KeyValuePair<Vector2, float>(new Vector2(-4.75f, -4.36f), (297.602f - 154.9f))},
        {eLocation.Australia, new KeyValuePair<Vector2, float>(new Vector2(7.15f, -2.894f), 10.775f)},
        {eLocation.China, new KeyValuePair<Vector2, float>(new Vector2(6.26f, 1.08f), (307.559f - 273.371f))},
        {eLocation.Spain, new KeyValuePair<Vector2, float>(new Vector2(-0.37f,1.15f), (262.5f - 231.6f))},
        {eLocation.Cancun, new KeyValuePair<Vector2, float>(new Vector2(-4.7f, 0), (242.498f - 232.309f))},
        {eLocation.SanFrancisco, new KeyValuePair<Vector2, float>(new Vector2(-7, 0.83f), 55.952f)}
	};

    /// <summary>
    /// Update reads this plane's mIsInLocation to tell whether the plane has reached the current
    /// location.
    /// </summary>
    public WorldMapPlane Plane;

    /// <summary>
    /// Its keys are only the locations whose panels were found, so None and any location without a
    /// panel get no label.
    /// </summary>
    public Dictionary<eLocation, Text> mBestTimeTexts = new Dictionary<eLocation, Text>();

    public Button ButtonGo;

    /// <summary>
    /// The order of these values matters: IncWorldMapLocation compares them with &lt;, so without
    /// the pass it advances only from None, Iguazu, Australia or Argentina.
    /// </summary>
    public enum eLocation 
    {
        None,
        Iguazu,
        Australia,
        Argentina,
        Yosemite,
        SanFrancisco,
        Spain,
        Cancun,
        China,
    }

    // Time to wait until game starts without touching any button.
    public float SelectionTime = 5f;

    /// <summary>
    /// The countdown in seconds. Update resets it to SelectionTime + .99 so the truncated display
    /// starts at the whole number. For example, 5.99 shows "5", and each digit down to "0" stays
    /// for about a second before the counter reaches zero.
    /// </summary>
    float mSelectionTimeCounter = 5f;

    /// <summary>
    /// Set by ButtonGoClicked. While it is true and the plane is in place, Update loads the level
    /// once the Go sound ends. It is cleared whenever the plane is moving.
    /// </summary>
    public bool mSelectingLocation;

    public Text ButtonGoText;

    public Canvas ShopCanvas;

    // Indicates this plane is just changing between stages (levels).
    public static bool mIsChangingBetweenStages = false;

    void Awake()
    {
        // Static event: the handler is removed in OnDestroy, when the scene unloads.
        WorldMapPlane.PlaneArrivedToLocation += WorldMapPlane_PlaneArrivedToLocation;
        // This runs in Awake, so ButtonGo must already be assigned; the first Text found on the
        // button or its children becomes the countdown label.
        ButtonGoText = ButtonGo.GetComponentInChildren<Text> ();

        mSelectingLocation = false;
    }

    void OnDestroy()
    {
        WorldMapPlane.PlaneArrivedToLocation -= WorldMapPlane_PlaneArrivedToLocation;
    }

    void Start()
    {
        // The search runs only while the dictionary is empty. Each root object named Canvas is
        // passed in, and each call clears the dictionary first, so with several such roots only
        // the last one's panels remain.
        if (mBestTimeTexts.Count == 0)
        {
            GameObject[] rootGameObjects = SceneManager.GetActiveScene ().GetRootGameObjects ();

            foreach (var rootGameObject in rootGameObjects)
            {
                if (rootGameObject.name == "Canvas")
                {
                    FindLocationUIElements (rootGameObject);
                }
            }

        }

        foreach (eLocation location in mBestTimeTexts.Keys)
        {
            // A saved best time is shown in white, formatted by TimingStage.GetTimeStr.
            float? bestScore = UserProgress.GetBestScore (location);

            if (bestScore.HasValue)
            {
                float bestTime = bestScore.Value;

                mBestTimeTexts [location].text = TimingStage.GetTimeStr (bestTime);
                mBestTimeTexts [location].color = Color.white;

                // The same time is sent with an empty string argument, and the callback ignores
                // whether the report succeeded.
                GooglePlayWrapper.ReportScore(location, bestTime, string.Empty, (bool success) => {});
            }
            else
            {
                // With no saved time, a half-transparent placeholder is shown instead.
                mBestTimeTexts [location].text = "--:--:--";
                mBestTimeTexts [location].color = new Color (1f, 1f, 1f, 0.5f);
            }
        }
    }

    /// <summary>
    /// Only direct children of the canvas are matched, by exact panel name, and each one supplies
    /// its child named BestTime. Two children with the same panel name would make Add throw for the
    /// repeated key.
    /// </summary>
    void FindLocationUIElements(GameObject canvas)
    {
        mBestTimeTexts.Clear ();

        foreach (Transform child in canvas.transform)
        {
            if (child.name == "PanelChina")
            {
                Text bestTime = child.Find("BestTime").GetComponent<Text>();
                mBestTimeTexts.Add(eLocation.China, bestTime);
            }
            else if (child.name == "PanelAustralia")
            {
                Text bestTime = child.Find("BestTime").GetComponent<Text>();
                mBestTimeTexts.Add(eLocation.Australia, bestTime);
            }
            else if (child.name == "PanelArgentina")
            {
                Text bestTime = child.Find("BestTime").GetComponent<Text>();
                mBestTimeTexts.Add(eLocation.Argentina, bestTime);
            }
            else if (child.name == "PanelYosemite")
            {
                Text bestTime = child.Find("BestTime").GetComponent<Text>();
                mBestTimeTexts.Add(eLocation.Yosemite, bestTime);
            }
            else if (child.name == "PanelIguazu")
            {
                Text bestTime = child.Find("BestTime").GetComponent<Text>();
                mBestTimeTexts.Add(eLocation.Iguazu, bestTime);
            }
            else if (child.name == "PanelSanFrancisco")
            {
                Text bestTime = child.Find("BestTime").GetComponent<Text>();
                mBestTimeTexts.Add(eLocation.SanFrancisco, bestTime);
            }
            else if (child.name == "PanelSpain")
            {
                Text bestTime = child.Find("BestTime").GetComponent<Text>();
                mBestTimeTexts.Add(eLocation.Spain, bestTime);
            }
            else if (child.name == "PanelCancun")
            {
                Text bestTime = child.Find("BestTime").GetComponent<Text>();
                mBestTimeTexts.Add(eLocation.Cancun, bestTime);
            }
        }
    }

    public void ShowShopCanvas()
    {
        ShowHideShopCanvas (true);
    }

    public void HideShopCanvas()
    {
        ShowHideShopCanvas (false);
    }

    // Shows or hide the shop canvas with the Legends Enduro Pass promotion.
    public void ShowHideShopCanvas(bool pShow)
    {
        if (pShow)
        {
            ShopCanvas.gameObject.SetActive(true);
        }
        else
        {
            ShopCanvas.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// After a pass purchase, the shop is hidden and the static
    /// LockIfNotPurchased.RefreshAtNextFrame flag is set.
    /// </summary>
    public void LegendsEnduroPassPurchasedSuccesfully()
    {
        HideShopCanvas ();

        LockIfNotPurchased.RefreshAtNextFrame = true;
    }

    // Increments world map location as if was coming from Main Menu with go button pressed.
    public void IncWorldMapLocation()
    {
        // Without the pass, the location can advance from Argentina, but at Yosemite or any later
        // enum value the shop opens instead.
        if (Purchaser.LegendsEnduroPassPurchased)
        {
            GameManager.Instance.IncWorldMapLocation ();
        }
        else
        {
            if (GameManager.Instance.CurrentWorldMapLocation < eLocation.Yosemite)
            {
                GameManager.Instance.IncWorldMapLocation ();
            }
            else
            {
                ShowShopCanvas ();
            }
        }
    }

    // Decrements world map location.
    public void DecWorldMapLocation()
    {
        GameManager.Instance.DecWorldMapLocation ();
    }

    /// <summary>
    /// China, SanFrancisco (through GoToGoldenGate), Spain and Cancun need the pass. Australia,
    /// Argentina, Iguazu and Yosemite go straight to GameManager.
    /// </summary>
    public void GoToChina()
    {
        if (Purchaser.LegendsEnduroPassPurchased)
        {
            GameManager.Instance.GoToWorldMapLocation(eLocation.China);
        }
        else
        {
            ShowShopCanvas();
        }
    }

    public void GoToAustralia()
    {
        GameManager.Instance.GoToWorldMapLocation(eLocation.Australia);
    }

    public void GoToArgentina()
    {
        GameManager.Instance.GoToWorldMapLocation(eLocation.Argentina);
    }

    public void GoToIguazu()
    {
        GameManager.Instance.GoToWorldMapLocation(eLocation.Iguazu);
    }

    public void GoToYosemite()
    {
        GameManager.Instance.GoToWorldMapLocation(eLocation.Yosemite);
    }

    public void GoToGoldenGate()
    {
        if (Purchaser.LegendsEnduroPassPurchased)
        {
            GameManager.Instance.GoToWorldMapLocation(eLocation.SanFrancisco);
        }
        else
        {
            ShowShopCanvas();
        }
    }

    public void GoToSpain()
    {
        if (Purchaser.LegendsEnduroPassPurchased)
        {
            GameManager.Instance.GoToWorldMapLocation(eLocation.Spain);
        }
        else
        {
            ShowShopCanvas();
        }
    }

    public void GoToCancun()
    {
        if (Purchaser.LegendsEnduroPassPurchased)
        {
            GameManager.Instance.GoToWorldMapLocation(eLocation.Cancun);
        }
        else
        {
            ShowShopCanvas();
        }
    }

    void WorldMapPlane_PlaneArrivedToLocation(object sender, System.EventArgs e)
    {
    }

    /// <summary>
    /// This is also called by Update when the countdown expires. Update starts the level only after
    /// this AudioSource stops, so the sound is heard before the scene loads.
    /// </summary>
    public void ButtonGoClicked()
    {
        ButtonGo.GetComponent<AudioSource> ().Play ();
        mSelectingLocation = true;
    }

    void Update()
    {
        // While the shop is open the whole update is skipped, so the countdown pauses and no level
        // loads.
        if (ShopCanvas.gameObject.activeInHierarchy)
        {
            return;
        }

        if (!Plane.mIsInLocation)
        {
            // Plane is going to a location waits until for selecting a to start playing.
            if (mIsChangingBetweenStages)
            {
                // When changing between stages, the counter gets only .99, so after arrival the
                // countdown shows "0" for under a second and then presses Go by itself.
                mSelectionTimeCounter = .99f;
            }
            else
            {
                // To trigger the go button when it enables again.
                mSelectionTimeCounter = SelectionTime + .99f; 
            }

            // Clearing mSelectingLocation here means a Go press made before the current location
            // changes is dropped once the plane starts moving again.
            ButtonGoText.enabled = ButtonGo.interactable = false;
            mSelectingLocation = false;
            return;
        }
        else
        {
            if (mSelectingLocation)
            {
                if (ButtonGo.GetComponent<AudioSource>().isPlaying)
                {
                    return;
                }

                // The scene for GameManager's current location is loaded first, and then the state
                // is switched to GAME.
                GameManager.Instance.LoadSceneFromCurrentMapLocation();
                GameManager.Instance.SetGameState(GameState.GAME);
            }
            else
            {
                mSelectionTimeCounter -= Time.deltaTime;

                // At zero the label is cleared, the button is disabled and Go is pressed from
                // code. The counter is reset, and from the next frame mSelectingLocation sends
                // Update into the load branch.
                if (mSelectionTimeCounter <= 0)
                {
                    ButtonGoText.text = string.Empty;
                    ButtonGo.interactable = false;
                    ButtonGoClicked();
                    mSelectionTimeCounter = SelectionTime + .99f;
                }
                else
                {
                    ButtonGoText.enabled = ButtonGo.interactable = true;
                    if (ButtonGo.interactable)
                    {
                        // The label shows the counter truncated, for example 3.4 shows "3".
                        ButtonGoText.text = ((int)mSelectionTimeCounter).ToString();
                    }
                }
            }
        }

    }

}
