/*
 * Central singleton that tracks the active Unity scene, sets up each gameplay level and runs the
 * race rules each frame. Instance builds it lazily, and its constructor hooks
 * SceneManager.activeSceneChanged, so every scene switch flows into FireSceneChanged.
 * FireSceneChanged shows or hides the persistent player and canvases and, for gameplay scenes,
 * calls NewGamePlaySceneLoaded to find the level's camera, timing data, start point and track
 * lines. OnUpdate must be pumped by an outside caller; it counts race time, handles falls and
 * respawn, and plays out the post-finish stunt bonus and retry penalty before showing the results
 * canvas. Scene loads go through LoadScene, which hides the HUD and hands the load to the loading
 * canvas.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;

public class GameManager : UnityEngine.Object
{
	public GameState gameState { get; private set; }

	public delegate void OnStateChangeHandler();
	public event OnStateChangeHandler OnStateChange;

	private static GameManager mInstance = null;

	public MainCameraScript MainCamera = null;
	public PlayerRelocator PlayerRelocator = null;
	public GameObject Player = null; // Created in the 'NewGamePlaySceneLoaded' method bellow!

	public GameObject GamePlayFECanvasGameObject = null; // Created in the 'NewGamePlaySceneLoaded' method bellow!
	public CanvasGamePlay mCanvasGameplay = null;

	public GameObject LoadingCanvasGameObject = null; // Created in the 'FireSceneChanged' method bellow!
	public CanvasLoading mCanvasLoading = null;

	public GameObject PauseMenuFECanvasGameObject = null; // Created in the 'NewGamePlaySceneLoaded' method bellow!
	public PauseMenu mCanvasPauseMenu = null;

	public GameObject RaceFinishedCanvasGameObject = null;
	public PauseMenuRaceFinished mCanvasRaceFinished = null;

	public BikeScript Bike = null;
	public BikeAudioMixer BikeAudio = null;
	public Rider Rider = null;

	private Scene mCurrentScene;
	public bool mCurrentSceneIsGameplayLevel = false;

	private CameraManager mCurrentCameraManager = null;
	public CameraManager CurrentCameraManager
	{
		get	{return mCurrentCameraManager;}
		set
		{
			// Compares before assigning so FireCameraManagerChanged runs only when a different
			// manager is set; setting the same one again does nothing more.
			bool lChanged = (mCurrentCameraManager != value);
			mCurrentCameraManager = value;
			if (lChanged)
			{
				FireCameraManagerChanged();
			}
		}
	}

	public TimingStage CurrentTimingStage = null;
	/// <summary>
	/// Nullable so a level without an active StartPoint root object leaves the player where it is;
	/// cleared at each gameplay load.
	/// </summary>
	public Vector3? mCurrentSceneStartPoint = null;
	public SceneLighting CurrentSceneLighting = null;
	/// <summary>
	/// Counts only while bike input is on and the level isn't complete, in scaled time, so pausing
	/// (timeScale 0) stops it; the finish sequence then lowers it for stunts and raises it one
	/// second per retry.
	/// </summary>
	public float mRaceTimeSeconds = 0.0f;
	public GameObject mCurrentSceneStartLine = null;
	public GameObject mCurrentSceneFinishLine = null;

	/// <summary>
	/// Set by TimeStageReached on the last stage; cleared when the finish sequence ends or any
	/// LoadScene starts, so the sequence runs once per finish.
	/// </summary>
	public bool mLevelComplete = false;
	/// <summary>
	/// Counts down from CalculateTimeDelayWhenLevelFinished while mLevelComplete is set.
	/// </summary>
	private float mLevelCompleteTimer = 0.0f;
	private const float mMinTimeDelayWhenLevelFinishes = 5.0f;
	private float mCurTimeDelayWhenLevelFinishes = 6.0f; //Variavel que sera definida na funcao que calcula o delay, e que podera ser aumentada caso tenham retries
	private const float mTimeForApplyingBonus = 2.0f;

	public int CurrentLevel = 0;

	/// <summary>
	/// Respawn countdown in seconds; a value above zero means the rider is dead and waiting, see
	/// KillPlayer and OnUpdate.
	/// </summary>
	public float mPlayerDyingTime = 0.0f;
	public const float mPlayerRecoverAfterDeathTime = 3.0f;
	/// <summary>
	/// Snapshot of the stunt total at the start of the finish sequence, so the drain rate stays
	/// constant while the live total falls.
	/// </summary>
	private float mStuntTimeBonusToApply = 0;
	/// <summary>
	/// Snapshot of mCurrentRaceNumTries; each unit is paid as one second of race time.
	/// </summary>
	private float mRetriesTimePenaltyToApply = 0;

	/// <summary>
	/// Reset to 0 on each gameplay load; each try adds 0.5 s to the finish delay and one second to
	/// race time at the finish.
	/// </summary>
	public int mCurrentRaceNumTries = 0;

	public WorldMap.eLocation CurrentWorldMapLocation = WorldMap.eLocation.None;
	public static WorldMap.eLocation FirstWorldMapLocation;
	public static WorldMap.eLocation LastWorldMapLocation;

	public bool GamePaused = false;
	public bool InPauseMenu = false;

	public float mTutorialHintPauseTime = 0.0f;

	public bool CurrentSceneIsPlayerSetup
	{
		get
		{
			if (mCurrentScene.name == null)
			{
				return false;
			}
			// Case-insensitive substring test, so "00_PlayerSetup_0" matches; that scene also
			// passes IsGamePlayLevel, so it gets the full gameplay setup with the HUD hidden.
			return mCurrentScene.name.ToLowerInvariant().Contains("playersetup_0");
		}
	}
	protected GameManager()
	{
		ZPlayerPrefs.Initialize("YOUR_PREFS_PASSWORD", SystemInfo.deviceUniqueIdentifier);
		// The subscription is made once, since the constructor only runs when Instance finds no
		// manager.
		SceneManager.activeSceneChanged += SceneManager_activeSceneChanged;

		FirstWorldMapLocation = WorldMap.eLocation.Iguazu;
		// Casts the value count minus one, so with N enum values this is the member numbered N-1;
		// it matches the last location only while the values run 0..N-1 without gaps.
		LastWorldMapLocation = (WorldMap.eLocation)Enum.GetValues(typeof(WorldMap.eLocation)).Length - 1;
		UserSettings.Load();
		UserProgress.Initialize();
	}
	public static GameManager Instance
	{
		get
		{
			// ReferenceEquals tests for a real null rather than Unity's overloaded equality, so
			// the manager is built once and then reused.
			if (object.ReferenceEquals(mInstance, null))
			{  //See your Design Pattern's book.
				mInstance = new GameManager();
				DontDestroyOnLoad(mInstance);
			}

			return mInstance;
		}
	}
	public Scene CurrentScene
	{
		get { return mCurrentScene;}
	}
	private void SceneManager_activeSceneChanged(Scene pPreviousScene, Scene pNewScene)
	{
		FireSceneChanged();
	}

	#region Level Structures
	public static bool IsGamePlayLevel(string pSceneName)
	{
		// Only the "000_" prefix marks a menu: "000_MenuWorldMap" returns false, while
		// "00_PlayerSetup_0" and "01_AustraliaCanyons_0" return true.
		if (pSceneName.StartsWith("000_") == true)
		{
			return false;
		}
		return true;
	}
	public WorldMap.eLocation GetSceneLocation(string pSceneName)
	{
		// Lower-cases once and checks keywords in a fixed order, so the first match wins; this
		// works on bare names and on the full scene paths IncScene passes. No match gives None.
		string lSceneName = pSceneName.ToLowerInvariant();
		if (lSceneName.Contains("yosemite") == true)
		{
			return WorldMap.eLocation.Yosemite;
		}
		else if (lSceneName.Contains("perito") == true)
		{
			return WorldMap.eLocation.Argentina;
		}
		else if (lSceneName.Contains("australia") == true)
		{
			return WorldMap.eLocation.Australia;
		}
		else if (lSceneName.Contains("china") == true)
		{
			return WorldMap.eLocation.China;
		}
		else if (lSceneName.Contains("iguazu") == true)
		{
			return WorldMap.eLocation.Iguazu;
		}
		else if (lSceneName.Contains("golden") == true)
		{
			return WorldMap.eLocation.SanFrancisco;
		}
		else if (lSceneName.Contains("irati") == true)
		{
			return WorldMap.eLocation.Spain;
		}
		else if (lSceneName.Contains("cancun") == true)
		{
			return WorldMap.eLocation.Cancun;
		}
		else
		{
			return WorldMap.eLocation.None;
		}
	}

	public string GetLocationLeaderBoardID(WorldMap.eLocation pLocation)
	{
		switch (pLocation)
		{
			case WorldMap.eLocation.Argentina: return "YOUR_LEADERBOARD_ID_ARGENTINA";
			case WorldMap.eLocation.Australia: return "YOUR_LEADERBOARD_ID_AUSTRALIA";
			case WorldMap.eLocation.China: return "YOUR_LEADERBOARD_ID_CHINA";
			case WorldMap.eLocation.Iguazu: return "YOUR_LEADERBOARD_ID_IGUAZU";
			case WorldMap.eLocation.SanFrancisco: return "YOUR_LEADERBOARD_ID_GOLDENGATE";
			case WorldMap.eLocation.Spain: return "YOUR_LEADERBOARD_ID_SPAIN";
			case WorldMap.eLocation.Cancun: return "YOUR_LEADERBOARD_ID_CANCUN";
			case WorldMap.eLocation.Yosemite: return "YOUR_LEADERBOARD_ID_YOSEMITE";
			// None and any location not listed share this default board.
			default: return "YOUR_LEADERBOARD_ID_OPEN";
		}
	}

	public int GetSceneRoundIdx(string pSceneName)
	{
		if (IsGamePlayLevel(pSceneName) == false)
		{
			return -1;
		}
		// Splits on '_' and parses the last piece: "01_AustraliaCanyons_0" gives ["01",
		// "AustraliaCanyons", "0"] and returns 0; int.Parse throws if that piece is not a number.
		String[] lSceneCode = pSceneName.Split(new Char[] { '_' }, StringSplitOptions.RemoveEmptyEntries);
		return int.Parse(lSceneCode[lSceneCode.Length-1]);
	}

	/// <summary>
	/// Only reached from FireSceneChanged for gameplay scenes, after mCurrentScene has been
	/// updated.
	/// </summary>
	private void NewGamePlaySceneLoaded()
	{
		CurrentWorldMapLocation = GetSceneLocation(mCurrentScene.name);

		GameObject[] lAllObjects = mCurrentScene.GetRootGameObjects();
		GameObject lTimingStageParentObject = null;
		DefaultRecordTimes lDefaultRecordTimes = null;

		// Cleared first so a level without an active start point doesn't reuse the previous
		// level's position.
		mCurrentSceneStartPoint = null;
		// Each root object feeds at most one field, the first matching branch in this chain; only
		// root objects are scanned, not their children.
		foreach (GameObject lObject in lAllObjects)
		{
			if (lObject.GetComponent<MainCameraScript>() != null)
			{
				MainCamera = lObject.GetComponent<MainCameraScript>();
			}
			else if (lObject.GetComponent<DefaultRecordTimes>() != null)
			{
				lDefaultRecordTimes = lObject.GetComponent<DefaultRecordTimes>();
				// Any root with DefaultRecordTimes supplies the record times, but only one named
				// "TimeCounters" becomes the timing parent; with several, the last one scanned
				// wins.
				if (lObject.name == "TimeCounters")
				{
					lTimingStageParentObject = lObject;
				}
			}
			else if (lObject.GetComponent<SceneLighting>() != null)
			{
				CurrentSceneLighting = lObject.GetComponent<SceneLighting>();
			}
			else if (lObject.tag == "StartPoint" && (lObject.activeInHierarchy))
			{
				mCurrentSceneStartPoint = lObject.transform.position;
			}
			else if (lObject.name == "TrackParts")
			{
				// Transform.Find with a plain name looks only at direct children of TrackParts; a
				// missing line leaves its field null.
				Transform lLine = lObject.transform.Find("StartLine_Prefab");
				mCurrentSceneStartLine = null;
				if (lLine != null)
				{
					mCurrentSceneStartLine = lLine.gameObject;
				}
				lLine = lObject.transform.Find("FinishLine_Prefab");
				mCurrentSceneFinishLine = null;
				if (lLine != null)
				{
					mCurrentSceneFinishLine = lLine.gameObject;
				}
			}
		}

		// Called after the scan so UserProgress gets this level's record times and timing parent,
		// or null where none were found.
		UserProgress.FireRaceStarted(mCurrentScene.name, lDefaultRecordTimes, lTimingStageParentObject);

		// The player is built once and kept across loads with DontDestroyOnLoad; the flip handler
		// is attached only here, so it is not subscribed twice.
		if (Player == null)
		{
			Player = Instantiate(Resources.Load("PreFABs/Player1_Prefab")) as GameObject;
			Bike = Player.GetComponentInChildren<BikeScript>();
			Bike.FlipPerformed += Bike_FlipPerformed;
			Rider = Player.GetComponentInChildren<Rider>();
			BikeAudio = Player.GetComponentInChildren<BikeAudioMixer>();

			DontDestroyOnLoad(Player);
		}

		Player.SetActive(true);

		// Each canvas is instantiated on the first gameplay load and persisted; later loads reuse
		// it, only toggling it and calling SceneChanged.
		if (object.ReferenceEquals(GamePlayFECanvasGameObject, null))
		{
			GamePlayFECanvasGameObject = Instantiate(Resources.Load("UIPreFABs/CanvasGameplayFE_Prefab")) as GameObject;
			DontDestroyOnLoad(GamePlayFECanvasGameObject);
			mCanvasGameplay = GamePlayFECanvasGameObject.GetComponent<CanvasGamePlay>();
		}
		if (CurrentSceneIsPlayerSetup == true)
		{
			GamePlayFECanvasGameObject.SetActive(false);
		}
		else
		{
			GamePlayFECanvasGameObject.SetActive(true);
		}
		// Wants to be notified when the scene changes
		mCanvasGameplay.SceneChanged();

		if (object.ReferenceEquals(PauseMenuFECanvasGameObject, null))
		{
			PauseMenuFECanvasGameObject = Instantiate(Resources.Load("UIPreFABs/CanvasPauseMenu_Prefab")) as GameObject;
			DontDestroyOnLoad(PauseMenuFECanvasGameObject);
			mCanvasPauseMenu = PauseMenuFECanvasGameObject.GetComponent<PauseMenu>();
		}
		// Wants to be notified when the scene changes
		mCanvasPauseMenu.SceneChanged();
		// Pause and results canvases start hidden in every freshly loaded level.
		PauseMenuFECanvasGameObject.SetActive(false);

		if (object.ReferenceEquals(RaceFinishedCanvasGameObject, null))
		{
			RaceFinishedCanvasGameObject = Instantiate(Resources.Load("UIPreFABs/CanvasRaceFinished")) as GameObject;
			DontDestroyOnLoad(RaceFinishedCanvasGameObject);
			mCanvasRaceFinished = RaceFinishedCanvasGameObject.GetComponent<PauseMenuRaceFinished>();
		}
		// Wants to be notified when the scene changes
		mCanvasRaceFinished.SceneChanged();
		RaceFinishedCanvasGameObject.SetActive(false);

		if (!object.ReferenceEquals(Player, null))
		{
			// The relocator is fetched, and its poses initialized from the bike's position, only
			// on the first gameplay load.
			if (object.ReferenceEquals(PlayerRelocator, null))
			{
				PlayerRelocator = Player.GetComponent<PlayerRelocator>();
				PlayerRelocator.InitializePoses(Bike.transform.position);
			}
			if (mCurrentSceneStartPoint != null)
			{
				// Z is forced to 0; only the marker's x and y are used.
				PlayerRelocator.RestorePlayerAt(new Vector3(mCurrentSceneStartPoint.Value.x, mCurrentSceneStartPoint.Value.y, 0f));
			}
		}

		// Per-race counters are reset here, so restarts through ReStartCurrentScene also start
		// clean.
		mRaceTimeSeconds = 0.0f;
		mStuntTimeBonusToApply = 0.0f;
		mRetriesTimePenaltyToApply = 0.0f;
		mCurrentRaceNumTries = 0;
		CurrentTimingStage = null;
		
		BikeAudio.MyStart(Bike.BikeType);
	}

	/// <summary>
	/// Forwards bike flips to the HUD; skipped while mCanvasGameplay is null.
	/// </summary>
	private void Bike_FlipPerformed(bool pIsBackFlip, int pFlipCount)
	{
		if (mCanvasGameplay != null)
		{
			mCanvasGameplay.FlipPerformed(pIsBackFlip, pFlipCount);
		}
	}
	#endregion

	#region GameManager Server
	/// <summary>
	/// Runs on every active-scene change. Because the
	/// loading canvas is created here, it exists before any LoadScene call uses mCanvasLoading.
	/// </summary>
	private void FireSceneChanged()
	{
		mCurrentScene = SceneManager.GetActiveScene();
		mCurrentSceneIsGameplayLevel = IsGamePlayLevel(mCurrentScene.name);

		// Unity's == catches a destroyed canvas and ReferenceEquals a never-assigned one; either
		// case recreates it.
		if (LoadingCanvasGameObject == null || object.ReferenceEquals(LoadingCanvasGameObject, null) == true)
		{
			LoadingCanvasGameObject = Instantiate(Resources.Load("UIPreFABs/CanvasLoading_Prefab")) as GameObject;
			DontDestroyOnLoad(LoadingCanvasGameObject);
			mCanvasLoading = LoadingCanvasGameObject.GetComponent<CanvasLoading>();
		}
		// Hidden and flagged as not loading on every scene change, so any loading screen is closed
		// once the new scene is active.
		LoadingCanvasGameObject.SetActive(false);
		mCanvasLoading.mIsLoadingScene = false;

		if (mCurrentSceneIsGameplayLevel)
		{
			NewGamePlaySceneLoaded();
		}
		else
		{
			// Menu scenes hide the HUD and player but keep them alive for the next gameplay level.
			if (! object.ReferenceEquals(GamePlayFECanvasGameObject, null))
			{
				GamePlayFECanvasGameObject.SetActive(false);
			}
			if (Player != null)
			{
				Player.SetActive(false);
			}
		}
		// Bike and rider are told about every scene change, gameplay or not.
		if (Instance.Bike != null)
		{
			Instance.Bike.SceneChanged();
		}
		if (Instance.Rider != null)
		{
			Instance.Rider.SceneChanged();
		}
	}

	public void OnStart()
	{

	}

	/// <summary>
	/// Does nothing outside gameplay scenes. Each frame runs in this order: race clock, pause key,
	/// fall check, respawn countdown, finish sequence, then HUD update.
	/// </summary>
	public void OnUpdate()
	{
		#region Update Game Logic
		if (mCurrentSceneIsGameplayLevel == false)
		{
			return;
		}

		if ((BikeScript.BikeInputEnabled == true) && (mLevelComplete == false))
		{
			mRaceTimeSeconds += Time.deltaTime;
		}

		if (Input.GetKeyUp(KeyCode.Escape) && (CurrentSceneIsPlayerSetup == false))
		{
			ShowHidePauseMenu(!GamePaused);
		}

		if (object.ReferenceEquals(Rider, null) == false)
		{
			// A fall more than 0.5 below the camera's minimum height kills the rider, but not
			// after the finish.
			if (Rider.transform.position.y < MainCamera.mMinHeightDummyMinY - 0.5f && mLevelComplete == false)
			{
				if (CanvasGamePlay.CanvasSoundPlayerDeath.isPlaying == false)
				{
					CanvasGamePlay.CanvasSoundPlayerDeath.Play();
				}
				// KillPlayer may be called every frame while the rider stays low; it only starts
				// the countdown when none is running.
				KillPlayer();
			}
		}
		if (mPlayerDyingTime > 0.0f)
		{
			mPlayerDyingTime -= Time.deltaTime;
			// When the 3 s countdown crosses zero it is clamped, and the player is placed back at
			// the last timing stage.
			if (mPlayerDyingTime < 0.0f)
			{
				mPlayerDyingTime = 0.0f;
				PlayerRelocator.RestorePlayerInLastTimingStage();
			}
		}
		if (mLevelComplete == true)
		{
			mLevelCompleteTimer -= Time.deltaTime;

			// The snapshots are taken on the first finish frame; while they are zero they are
			// simply re-read each frame, which changes nothing.
			if (mStuntTimeBonusToApply == 0.0f)
			{
				mStuntTimeBonusToApply = mCanvasGameplay.mTimeInStuntTotal;
			}
			if (mRetriesTimePenaltyToApply == 0.0f)
			{
				mRetriesTimePenaltyToApply = mCurrentRaceNumTries;
			}

			// Bonus and penalty start 3 s after the finish: with an 8.5 s delay, this is when the
			// timer reaches 5.5.
			if (mLevelCompleteTimer <= mCurTimeDelayWhenLevelFinishes - 3.0f)
			{
				if (mCanvasGameplay.mTimeInStuntTotal > 0.0f)
				{
					// Drains the snapshot over mTimeForApplyingBonus seconds and refunds a tenth
					// of it: a 4 s stunt total drains at 2 s per second for about 2 s and cuts 0.4
					// s from the race time.
					float lValueToConvert = (Time.deltaTime * mStuntTimeBonusToApply / GameManager.mTimeForApplyingBonus);
					mCanvasGameplay.mTimeInStuntTotal -= lValueToConvert;
					if (mCanvasGameplay.mTimeInStuntTotal <= 0.0f)
					{
						mCanvasGameplay.mTimeInStuntTotal = 0.0f;
					}
					mRaceTimeSeconds -= lValueToConvert * 0.1f;
					
					mCanvasGameplay.RefreshStuntTimeLabelText();
					mCanvasGameplay.SpeedOMeter.RefreshRaceTimeLabel();

					if (mCanvasGameplay.mTimeInStuntTotal <= 0.0f)
					{
						if (mCanvasGameplay.mCoinCollectLoopendAudioSource.isPlaying == false)
						{
							mCanvasGameplay.mCoinCollectLoopendAudioSource.Play();
						}
						mCanvasGameplay.mCoinCollectLoopAudioSource.Stop();
					}
					else
					{
						if (mCanvasGameplay.mCoinCollectLoopAudioSource.isPlaying == false)
						{
							mCanvasGameplay.mCoinCollectLoopAudioSource.Play();
						}
					}
				}
				else if (mRetriesTimePenaltyToApply > 0.0f)
				{
					// Retries are charged only after the stunt total is used up, one per item-lost
					// sound. A second is added each time the sound has finished, so 3 tries add 3
					// s, spaced by the clip length.
					mCanvasGameplay.mTextRecoverCount.color = Color.red;
					if (mCanvasGameplay.mItemLostAudioSource.isPlaying == false)
					{
						mRetriesTimePenaltyToApply --;
						mCurrentRaceNumTries --;
						++ mRaceTimeSeconds;
						mCanvasGameplay.mItemLostAudioSource.Play();
						mCanvasGameplay.SpeedOMeter.RefreshRaceTimeLabel();
					}
				}
			}
			
			// When the delay runs out, the result is reported and the results canvas opened, which
			// pauses the game; clearing mLevelComplete makes this happen once.
			if (mLevelCompleteTimer <= 0.0f)
			{
				UserProgress.FireRaceFinished(mRaceTimeSeconds);
				if (RaceFinishedCanvasGameObject.activeInHierarchy == false)
				{
					ShowHideRaceFinishedCanvas(true);
				}

				mLevelComplete = false;
				mLevelCompleteTimer = CalculateTimeDelayWhenLevelFinished();
				mStuntTimeBonusToApply = 0.0f;
			}
		}
		#endregion

		// The HUD updates only while active, so it is frozen under the pause or results canvas.
		if (object.ReferenceEquals(mCanvasGameplay, null) == false && mCanvasGameplay.isActiveAndEnabled == true)
		{
			mCanvasGameplay.OnUpdate();
		}
	}

	private void FireCameraManagerChanged()
	{
		float lMinY = mCurrentCameraManager.MinY;
		if (lMinY < 0.0f)
		{
		}
	}

	public void GoToWorldMapLocation(WorldMap.eLocation pLocation)
	{
		CurrentWorldMapLocation = pLocation;
	}

	/// <summary>
	/// Steps one location at a time within FirstWorldMapLocation..LastWorldMapLocation; at either
	/// end the call does nothing.
	/// </summary>
	public void IncWorldMapLocation()
	{
		if (CurrentWorldMapLocation < LastWorldMapLocation)
		{
			CurrentWorldMapLocation = CurrentWorldMapLocation + 1;
		}
	}

	public void DecWorldMapLocation()
	{
		if (CurrentWorldMapLocation > FirstWorldMapLocation)
		{
			CurrentWorldMapLocation = CurrentWorldMapLocation - 1;
		}
	}

	/// <summary>
	/// The HUD and pause canvas are shown exclusively; both must already exist, which is true after
	/// the first gameplay load.
	/// </summary>
	public void ShowHidePauseMenu(bool pShowPauseMenu)
	{
		InPauseMenu = pShowPauseMenu;
		PauseGame(pShowPauseMenu);
		GamePlayFECanvasGameObject.SetActive(!pShowPauseMenu);
		PauseMenuFECanvasGameObject.SetActive(pShowPauseMenu);
	}

	public void ShowHideRaceFinishedCanvas(bool pShow)
	{
		InPauseMenu = pShow;
		PauseGame(pShow);
		GamePlayFECanvasGameObject.SetActive(!pShow);
		RaceFinishedCanvasGameObject.SetActive(pShow);
	}
	public void PauseGame(bool pPause)
	{
		GamePaused = pPause;
		// Always resumes to 1, not to any earlier time scale.
		Time.timeScale = (pPause == true) ? 0 : 1;

		if (BikeAudio != null)
		{
			BikeAudio.PauseSounds(pPause);
		}
	}
	public void GoToMainMenu()
	{
		SetGameState(GameState.MAIN_MENU);
	}

	/// <summary>
	/// buildIndex is read before the load; the level state is set up again by the scene event
	/// once the load completes.
	/// </summary>
	public void ReStartCurrentScene()
	{
		LoadScene(mCurrentScene.buildIndex);
	}
	/// <summary>
	/// Both overloads hide the HUD, mute bike sounds, hand the load to mCanvasLoading and clear the
	/// finish state, so a pending finish sequence doesn't run across the load; only the index
	/// overload calls UserProgress.SceneUnloaded.
	/// </summary>
	public void LoadScene(string pSceneName)
	{
		if (object.ReferenceEquals(GamePlayFECanvasGameObject, null) == false && GamePlayFECanvasGameObject.activeInHierarchy == true)
			{
				GamePlayFECanvasGameObject.SetActive(false);
			}
		if (object.ReferenceEquals(BikeAudio, null) == false)
		{
			BikeAudio.PauseSounds(true);
		}

		mCanvasLoading.LoadScene(pSceneName);
		mLevelComplete = false;
		mLevelCompleteTimer = CalculateTimeDelayWhenLevelFinished();
	}
	public void LoadScene(int pIdx)
	{
		if (object.ReferenceEquals(GamePlayFECanvasGameObject, null) == false && GamePlayFECanvasGameObject.activeInHierarchy == true)
		{
			GamePlayFECanvasGameObject.SetActive(false);
		}
		if (object.ReferenceEquals(BikeAudio, null) == false)
		{
			BikeAudio.PauseSounds(true);
		}

		UserProgress.SceneUnloaded();
		mCanvasLoading.LoadScene(pIdx);
		mLevelComplete = false;
		mLevelCompleteTimer = CalculateTimeDelayWhenLevelFinished();
	}
	public void IncScene()
	{
		// Compares the current and next build entries by location; if the next scene is in another
		// location, the player goes to the world map instead.
		int lCurSceneIdx = mCurrentScene.buildIndex;
		int lNextSceneIdx = lCurSceneIdx + 1;
		string lCurSceneName = SceneUtility.GetScenePathByBuildIndex(lCurSceneIdx);
		string lNextSceneName = SceneUtility.GetScenePathByBuildIndex(lNextSceneIdx);

		WorldMap.eLocation lCurLocation = GetSceneLocation(lCurSceneName);
		// Set to the finished location first so IncWorldMapLocation below moves the map to the
		// following one.
		CurrentWorldMapLocation = lCurLocation;
		WorldMap.eLocation lNextLocation = GetSceneLocation(lNextSceneName);
		if (lCurLocation != lNextLocation) // Finished this location ?!
		{
			// Go to World Map
			WorldMap.mIsChangingBetweenStages = true;
			WorldMapPlane.mLocationToSetWhenStart = lCurLocation;
			LoadScene("000_MenuWorldMap");
			IncWorldMapLocation();
		}
		else
		{
			LoadScene(lNextSceneIdx);
		}
	}

	public void LoadSceneFromCurrentMapLocation()
	{
		// Locations without a case, such as None, load nothing.
		switch (CurrentWorldMapLocation)
		{
			case WorldMap.eLocation.Australia: LoadScene("01_AustraliaCanyons_0"); break;
			case WorldMap.eLocation.China: LoadScene("02_ChinaWall_0"); break;
			case WorldMap.eLocation.Spain: LoadScene("03_Irati_0"); break;
			case WorldMap.eLocation.Cancun: LoadScene("09_Cancun_0"); break;
			case WorldMap.eLocation.Argentina: LoadScene("04_PeritoMoreno_0"); break;
			case WorldMap.eLocation.SanFrancisco: LoadScene("06_GoldenGate_0"); break;
			case WorldMap.eLocation.Yosemite: LoadScene("07_Yosemite_0"); break;
			case WorldMap.eLocation.Iguazu: LoadScene("08_Iguazu_0"); break;
		}
	}
	public void TimeStageReached(TimingStage pStage)
	{
		UserProgress.TimeStageReached(pStage);
		// Only the final stage starts the finish sequence; the delay is computed now, from the
		// stunt total and tries at that moment.
		if (UserProgress.IsLastTimeStage(pStage) == true)
		{
			mLevelComplete = true;
			mLevelCompleteTimer = CalculateTimeDelayWhenLevelFinished();
			mCanvasGameplay.LevelFinished();
		}
	}

	/// <summary>
	/// Delay = 5 s base + 2 s if there is stunt time to convert + 0.5 s per try: 4 s of stunts and
	/// 3 tries give 5 + 2 + 1.5 = 8.5 s. The result is also stored for the 3 s threshold in
	/// OnUpdate.
	/// </summary>
	public float CalculateTimeDelayWhenLevelFinished()
	{
		float lTimeForStuntsInSeconds = 0.0f;
		if ((mCanvasGameplay != null) && (mCanvasGameplay.mTimeInStuntTotal > 0.0f))
		{
			lTimeForStuntsInSeconds = mTimeForApplyingBonus;
		}
		float lTimeForRetriesInSeconds = mCurrentRaceNumTries * 0.5f;

		mCurTimeDelayWhenLevelFinishes = mMinTimeDelayWhenLevelFinishes + lTimeForStuntsInSeconds + lTimeForRetriesInSeconds;

		return mCurTimeDelayWhenLevelFinishes;
	}
	#endregion
	
	#region Private Methods
	
	/// <summary>
	/// Menu states load their scene, while INTRO and GAME only record the state; subscribers are
	/// notified after the load has been requested.
	/// </summary>
	public void SetGameState(GameState state)
	{
		gameState = state;
		
		switch (gameState)
		{
			case GameState.INTRO: break;
			case GameState.OPTIONS:
			{
				LoadScene("000_OptionsMenu");
				break;
			}
			case GameState.LEADERBOARDS:
			{
				LoadScene("000_LeaderBoards");
				break;
			}
			case GameState.WORLDMAP:
			{
				// Entering the world map from the menus starts at the first location and marks it
				// as not a stage transition, unlike IncScene.
				CurrentWorldMapLocation = FirstWorldMapLocation;
				WorldMap.mIsChangingBetweenStages = false;
				LoadScene("000_MenuWorldMap");
				break;
			}
			case GameState.PLAYERSETUP:
			{
				LoadScene("00_PlayerSetup_0");
				break;
			}
			case GameState.MAIN_MENU:
			{
				LoadScene("000_MainMenuFinal");
                break;
			}
			case GameState.GAME: break;
		}
				
		// Event Handling
		if (OnStateChange != null)
			OnStateChange();
	}

	#endregion
	#region Utility Methods
	
	public void OnApplicationQuit()
	{
		// Drops the static reference, so the next Instance access constructs a new manager and
		// reruns the constructor.
		mInstance = null;
	}
	
	#endregion
	
	/// <summary>
	/// Min edges are inclusive and max edges exclusive, and z is ignored; returns false when there
	/// is no rider.
	/// </summary>
	public bool PlayerInsideBounds(Bounds pBounds)
	{
		if (object.ReferenceEquals(Rider, null) == true)
		{
			return false;
		}

		Vector3 lRiderPos = Rider.transform.position;
		return ((lRiderPos.x >= pBounds.min.x) && (lRiderPos.x < pBounds.max.x) &&
				(lRiderPos.y >= pBounds.min.y) && (lRiderPos.y < pBounds.max.y));
	}

	public void KillPlayer()
	{
		// Breaks the rider and resets flips even after the finish; only the respawn countdown is
		// skipped then.
		Rider.BreakJoints();
		Bike.ResetFlipCounters(true);

		if (mLevelComplete == true)
		{
			return;
		}

		// Starting the countdown only when it isn't running keeps repeated calls from pushing the
		// respawn back.
		if (mPlayerDyingTime <= 0.0f)
		{
			mPlayerDyingTime = GameManager.mPlayerRecoverAfterDeathTime;
			mCanvasGameplay.RecoverCounterDisplay.SetActive(true);
		}
	}

}
