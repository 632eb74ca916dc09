/*
 * Controls the in-race HUD. Awake creates any missing audio sources, then scans the direct
 * children by name to wire panels, displays and debug sliders, and subscribes to the flip display
 * events. Start shows the debug sliders only when touch input is off. SceneChanged resets the
 * displays and stunt timers and sets up the gas panel for automatic or manual throttle. OnUpdate
 * is called from outside each frame; it toggles the touch panels, updates the FPS label, times
 * stunts, triggers applause and shows the retry count. The flip flow runs from FlipPerformed to
 * the flip display, whose finish event opens the bonus display, whose GiveBonus event adds seconds
 * to the total stunt time.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class CanvasGamePlay : MonoBehaviour
{
	private Vector3 GasPanelOriginalPos, BrakePanelOriginalPos, StuntButtonsPanelOriginalPos;
	
	private GameObject GasPanel;
	
	[HideInInspector]
	public GameObject mJoystickPanel;
	
	private GameObject BrakePanel;
	private GameObject StuntButtonsPanel;
	
	[HideInInspector]
	public GameObject RecoverCounterDisplay;
	
	private GameObject GasPanelButton;
	private Text GasPanelSpeedText;
	
	[HideInInspector]
	public SpeedOMeter SpeedOMeter;

	[HideInInspector]
	public LevelProgress LevelProgress;
	
	[HideInInspector]
	public Image FinishLineDisplay;

	[HideInInspector]
	public Image mPerfectRoundImage;
	
	[HideInInspector]
	public LevelStartDisplay StartLineDisplay;

	[HideInInspector]
	public SupermanDisplay mSupermanDisplay;
	
	[HideInInspector]
	public Text LabelDebugFPS;
	
	[HideInInspector]
	public static AudioSource CanvasSoundPlayerDeath;

	[HideInInspector]
	public MultiAudioSource mApplauseAudio;

	[HideInInspector]
	public FlipDisplay mFlipDisplay;

	[HideInInspector]
	public FlipDisplayBonus mFlipBonusDisplay;
	
	[HideInInspector]
	public Text mLabelStuntTimeCounter;
	
	[HideInInspector]
	public Text mTextRecoverCount;

	[HideInInspector]
	public GameObject mDebugSliderGas;

	[HideInInspector]
	public GameObject mDebugSliderBrake;

	[HideInInspector]
	public GameObject mDebugSliderHandling;

	private TouchInputSlider01 GasPanelInputSlider;
	/// <summary>
	/// Length of the current unbroken stunt, reset as soon as the stunt ends. mTimeInStuntTotal
	/// instead accumulates over the level plus flip bonuses, and is reset only in SceneChanged.
	/// </summary>
	private float mTimeInStunt = 0.0f;
	public float mTimeInStuntTotal = 0.0f;

	public AudioClip CoinAudio;
	private AudioSource mCoinAudioSource;
	public AudioClip CoinCollectLoop;
	public AudioClip CoinCollectEnd;
	public AudioClip ItemLost;

	[HideInInspector]
	public AudioSource mCoinCollectLoopAudioSource;

	[HideInInspector]
	public AudioSource mCoinCollectLoopendAudioSource;

	[HideInInspector]
	public AudioSource mItemLostAudioSource;

	private Animator StuntButtonsPanelAnimator;
	
	void Awake()
	{
		mApplauseAudio = GetComponent<MultiAudioSource>();
		mApplauseAudio.Volume = 0.6f;

		// Reuses a source that is already set, otherwise adds one. Each AddComponent adds a
		// separate AudioSource, so the four sounds never share one source.
		if( mCoinAudioSource == null )
		{
			mCoinAudioSource = gameObject.AddComponent<AudioSource>();
		}
		mCoinAudioSource.playOnAwake = false;
		mCoinAudioSource.volume = 1.0f;
		mCoinAudioSource.clip = CoinAudio;

		if( mItemLostAudioSource == null )
		{
			mItemLostAudioSource = gameObject.AddComponent<AudioSource>();
		}
		mItemLostAudioSource.playOnAwake = false;
		mItemLostAudioSource.volume = 1.0f;
		mItemLostAudioSource.clip = ItemLost;

		if( mCoinCollectLoopAudioSource == null )
		{
			mCoinCollectLoopAudioSource = gameObject.AddComponent<AudioSource>();
		}
		mCoinCollectLoopAudioSource.playOnAwake = false;
		mCoinCollectLoopAudioSource.volume = 1.0f;
		mCoinCollectLoopAudioSource.clip = CoinCollectLoop;

		if( mCoinCollectLoopendAudioSource == null )
		{
			mCoinCollectLoopendAudioSource = gameObject.AddComponent<AudioSource>();
		}
		mCoinCollectLoopendAudioSource.playOnAwake = false;
		mCoinCollectLoopendAudioSource.volume = 1.0f;
		mCoinCollectLoopendAudioSource.clip = CoinCollectEnd;
		
		// Only direct children are matched, and the names must match exactly. A child that is not
		// found leaves its field null, yet Start, SceneChanged and OnUpdate dereference most of
		// these fields.
		foreach (Transform child in transform) 
		{
			if( child.gameObject.name == "GasPanel" )
			{
				GasPanel = child.gameObject;
				GasPanelInputSlider = GasPanel.GetComponent<TouchInputSlider01>();
				GasPanelOriginalPos = child.position;
				// Find looks only at the GasPanel's own children.
				GasPanelButton = child.Find("Button").gameObject;
				GasPanelSpeedText = child.Find("TextSpeed").GetComponent<Text>();
			}
			else if( child.gameObject.name == "DebugSliderAccel" )
			{
				mDebugSliderGas = child.gameObject;
				
			}
			else if( child.gameObject.name == "DebugSliderBrake" )
			{
				mDebugSliderBrake = child.gameObject;
			}
			else if( child.gameObject.name == "DebugSliderHandle" )
			{
				mDebugSliderHandling = child.gameObject;
			}
			else if( child.gameObject.name == "BrakePanel" )
			{
				BrakePanel = child.gameObject;
				BrakePanelOriginalPos = child.position;
			}
			else if( child.gameObject.name == "StuntButtonsPanel" )
			{
				StuntButtonsPanel = child.gameObject;
				StuntButtonsPanelOriginalPos = child.position;
				StuntButtonsPanelAnimator = child.gameObject.GetComponent<Animator>();
			}
			else if( child.gameObject.name == "PlayerResetCounter" )
			{
				RecoverCounterDisplay = child.gameObject;
			}
			else if( child.gameObject.name == "SpeedOmtr" )
			{
				SpeedOMeter = child.gameObject.GetComponent<SpeedOMeter>();
			}
			else if( child.gameObject.name == "CanvasSounds" )
			{
				foreach (var item in child.gameObject.GetComponents<AudioSource>()) 
				{
					// Picks the source whose assigned clip is named FallingMale. Any other sources
					// on that object are ignored.
					if( item.clip.name == "FallingMale" )
					{
						CanvasSoundPlayerDeath = item;
					}
				}
			}
			else if( child.gameObject.name == "ImagePerfect" )
			{
				mPerfectRoundImage = child.gameObject.GetComponent<Image>();
			}
			else if( child.gameObject.name == "LevelFinishedDisplay" )
			{
				FinishLineDisplay = child.gameObject.GetComponent<Image>();
			}
			else if( child.gameObject.name == "LevelStartDisplay" )
			{
				StartLineDisplay = child.gameObject.GetComponent<LevelStartDisplay>();
			}
			else if( child.gameObject.name == "LabelDebugFPS" )
			{
				LabelDebugFPS = child.gameObject.GetComponent<Text>();
			}
			else if( child.gameObject.name == "LevelProgressFE" )
			{
				LevelProgress = child.gameObject.GetComponent<LevelProgress>();
			}
			else if( child.gameObject.name == "SupermanDisplay" )
			{
				mSupermanDisplay = child.gameObject.GetComponent<SupermanDisplay>();
			}
			else if( child.gameObject.name == "LabelStuntTimeCounter" )
			{
				mLabelStuntTimeCounter = child.gameObject.GetComponent<Text>();
			}
			else if( child.gameObject.name == "FlipDisplay" )
			{
				mFlipDisplay = child.gameObject.GetComponent<FlipDisplay>();
				// This subscription starts the bonus chain: when the flip display finishes, the
				// bonus display is shown.
				mFlipDisplay.FlipDisplayFinished += MFlipDisplay_FlipDisplayFinished;
			}
			else if( child.gameObject.name == "FlipDisplayBonus" )
			{
				mFlipBonusDisplay = child.gameObject.GetComponent<FlipDisplayBonus>();
				mFlipBonusDisplay.GiveBonus += MFlipBonusDisplay_GiveBonus;
			}
			else if( child.gameObject.name == "ButtonRecover" )
			{
				mTextRecoverCount = child.Find("TextRecoverCount").gameObject.GetComponent<Text>();
			}
			else if( child.gameObject.name == "JoystickPanel" )
			{
				mJoystickPanel = child.gameObject;
			}
		}
	}
	
	void Start ()
	{
		// Debug sliders are shown only when touch input is off.
		if( UserSettings.UseTouchInput == false )
		{
			mDebugSliderHandling.SetActive(true);
			mDebugSliderGas.SetActive(true);
			mDebugSliderBrake.SetActive(true);
		}
		else
		{
			mDebugSliderHandling.SetActive(false);
			mDebugSliderGas.SetActive(false);
			mDebugSliderBrake.SetActive(false);
		}
	}

	public void SceneChanged()
	{
		FinishLineDisplay.gameObject.SetActive(false);
		// Both the GameObject and the Image component are switched off. LevelFinished switches
		// both back on.
		FinishLineDisplay.enabled = false;
		mPerfectRoundImage.gameObject.SetActive(false);
		StartLineDisplay.SceneChanged();
		LevelProgress.SceneChanged();
		mSupermanDisplay.SceneChanged();
		mTimeInStuntTotal = 0.0f;
		mTimeInStunt = 0.0f;
		RefreshStuntTimeLabelText();
		mFlipDisplay.Hide();
		// With automatic throttle, the slider starts at full and stays there, the button is hidden
		// and the speed text is shown. Otherwise the slider acts as a binary button that springs
		// back to zero.
		if( UserSettings.AutomaticThrottle == true )
		{
			GasPanelButton.SetActive(false);
			GasPanelSpeedText.gameObject.SetActive(true);
			GasPanelInputSlider.HasBinaryButton = false;
			GasPanelInputSlider.ValueReturnsToZeroAutomatically = false;
			GasPanelInputSlider.InitialValue01 = 1.0f;
			GasPanel.GetComponent<Image>().enabled = true;
		}
		else
		{
			GasPanelButton.SetActive(true);
			GasPanelSpeedText.gameObject.SetActive(false);
			GasPanelInputSlider.HasBinaryButton = true;
			GasPanelInputSlider.ValueReturnsToZeroAutomatically = true;
			GasPanel.GetComponent<Image>().enabled = false;
		}
		// Resets the retry counter's text color to white at each scene change.
		mTextRecoverCount.color = new Color( 1f, 1f, 1f );
	}

	public void FlipPerformed( bool pIsBackFlip, int pCounter )
	{
		// Achievements are reported only for counts 1 and 2. Higher counts are displayed but
		// report nothing.
		if( pCounter == 1 )
		{
			if( pIsBackFlip == true )
			{
				UserProgress.ReportAchievement( UserProgress.eDefaultAchievements.FirstBackFlip );
			}
			else
			{
				UserProgress.ReportAchievement( UserProgress.eDefaultAchievements.FirstFrontFlip );
			}
		}
		
		else if( pCounter == 2 )
		{
			if( pIsBackFlip == true )
			{
				UserProgress.ReportAchievement( UserProgress.eDefaultAchievements.Backflip2x );
			}
			else
			{
				UserProgress.ReportAchievement( UserProgress.eDefaultAchievements.Frontflip2x );
			}
		}
		
		mFlipDisplay.Show(pIsBackFlip, pCounter);
	}

	void MFlipDisplay_FlipDisplayFinished (object sender, EventArgs e)
	{
		// Each counted bonus is worth five seconds. For example, an mBonusCounter of 3 gives 15.
		float lBonusAmount = mFlipDisplay.mBonusCounter * 5.0f;
		mFlipBonusDisplay.Show( lBonusAmount );
	}
	
	void MFlipBonusDisplay_GiveBonus (float pBonusAmount)
	{
		// The bonus is added to the stunt total, so the label shows stunt seconds plus bonus
		// seconds.
		mTimeInStuntTotal += pBonusAmount;
		mFlipBonusDisplay.gameObject.SetActive(false);
		RefreshStuntTimeLabelText();
		mCoinAudioSource.Play();
	}

	public void RecoverButtonClicked()
	{
		// Only raises a static flag. The recovery itself happens wherever
		// PlayerRelocator.mRecoverInNextFrame is read.
		PlayerRelocator.mRecoverInNextFrame = true;
	}
	
	public void LevelFinished()
	{
		FinishLineDisplay.gameObject.SetActive(true);
		FinishLineDisplay.enabled = true;
		FinishLineDisplay.GetComponent<Animator>().Play("FinishLineAnimation");
		
		// Zero tries counts as a perfect round. That reports the achievement for the current map
		// location and shows the Perfect image.
		if( GameManager.Instance.mCurrentRaceNumTries == 0 )
		{
			UserProgress.ReportAchievementPerfectRound(GameManager.Instance.CurrentWorldMapLocation);
			mPerfectRoundImage.gameObject.SetActive(true);
		}
		else
		{
			mPerfectRoundImage.gameObject.SetActive(false);
		}
	}

	public void OnUpdate()
	{
		// Touch controls are hidden while a screenshot file name is pending or when touch input is
		// off. Each SetActive call runs only when the state actually differs.
		if( !string.IsNullOrEmpty(MainCameraScript.TakeScreenShotAtNextFrame_FileName) || UserSettings.UseTouchInput == false )
		{
			if( GasPanel.activeInHierarchy == true )
				GasPanel.SetActive(false);

			if( BrakePanel.activeInHierarchy == true )
				BrakePanel.SetActive(false);

			if( mJoystickPanel.activeInHierarchy == true )
				mJoystickPanel.SetActive(false);
			
			if( StuntButtonsPanel.activeInHierarchy == true )
				StuntButtonsPanel.SetActive(false);
		}
		else
		{
			if( GasPanel.activeInHierarchy == false )
				GasPanel.SetActive(true);
			
			if( BrakePanel.activeInHierarchy == false )
				BrakePanel.SetActive(true);

			if( mJoystickPanel.activeInHierarchy == false )
				mJoystickPanel.SetActive(true);
			
			if( StuntButtonsPanel.activeInHierarchy == false )
				StuntButtonsPanel.SetActive(true);
		}
		
		if( LabelDebugFPS != null )
		{
		    float lFPS = 0.0f;
		
			// deltaTime can be zero, for example while time is paused, so the division is skipped
			// and 0 is shown. A frame of 0.02 s shows "50".
			if( Time.deltaTime != 0.0f )
		    {
				lFPS = 1.0f / Time.deltaTime;
		    }
			LabelDebugFPS.text = lFPS.ToString("f0");
		}
		
		mSupermanDisplay.OnUpdate();
		
		// The parameter is set only while the animator is active, so the stunt buttons are enabled
		// only while the bike is airborne.
		if( StuntButtonsPanelAnimator.isActiveAndEnabled == true )
		{
			StuntButtonsPanelAnimator.SetBool("StuntButtonsEnabled", GameManager.Instance.Bike.BikeAtAir);	
		}
		
		if( GameManager.Instance.Rider.IsDoingStuntSuperMan == true || GameManager.Instance.Rider.IsDoingStuntNoHands == true )
		{
			// Both counters grow by the frame time, and the first-stunt achievement is reported on
			// every frame of a stunt.
			mTimeInStunt += Time.deltaTime;
			mTimeInStuntTotal += Time.deltaTime;
			RefreshStuntTimeLabelText();
			UserProgress.ReportAchievement( UserProgress.eDefaultAchievements.FirstStunt );
		}
		else
		{
			// Applause plays once when a stunt lasting more than 1.5 s ends and none is already
			// playing. Resetting mTimeInStunt right after stops it from triggering again.
			if( GameManager.Instance.mCanvasGameplay.mApplauseAudio.IsPlaying == false && mTimeInStunt > 1.5f )
			{
				GameManager.Instance.mCanvasGameplay.mApplauseAudio.SelectAndPlayClip();
			}
			mTimeInStunt = 0.0f;
		}
		
		RefreshRetriesLabelText();
	}

	public void RefreshStuntTimeLabelText()
	{
		// One decimal place. For example, a total of 12.34 shows as "12.3 s".
		mLabelStuntTimeCounter.text = string.Format( "{0} s", mTimeInStuntTotal.ToString("f1") );
	}
	

	public void RefreshRetriesLabelText()
	{
		if( mTextRecoverCount != null )
		{
			// The counter is visible only once at least one retry has happened, and is hidden
			// again at zero.
			if( GameManager.Instance.mCurrentRaceNumTries > 0 )
			{
				if( mTextRecoverCount.gameObject.activeInHierarchy == false )
				{
					mTextRecoverCount.gameObject.SetActive(true);
				}
				mTextRecoverCount.text = GameManager.Instance.mCurrentRaceNumTries.ToString();
			}
			else
			{
				if( mTextRecoverCount.gameObject.activeInHierarchy == true )
				{
					mTextRecoverCount.gameObject.SetActive(false);
				}
			}
		}
	}
	
}
