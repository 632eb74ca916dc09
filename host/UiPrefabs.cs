/*
 * Registers the methods that build the gameplay, pause-menu and race-finished canvases under
 * resource paths, along with the animation clips and the events at which those clips call back.
 * Each canvas covers the screen; Place puts child controls by centre and size in screen pixels.
 * The gameplay canvas holds the applause source, the touch controls, the debug sliders, the
 * readouts and the displays, some of which start inactive and stay out of Find and Screen until
 * something activates them.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	/// <summary>The gameplay, pause menu and race finished canvases, with their animation clips.</summary>
	public static partial class UiPrefabs
	{
		public static void Register()
		{
			Resources.RegisterPrefab("UIPreFABs/CanvasGameplayFE_Prefab", GameplayCanvas);
			Resources.RegisterPrefab("UIPreFABs/CanvasPauseMenu_Prefab", PauseMenuCanvas);
			Resources.RegisterPrefab("UIPreFABs/CanvasRaceFinished", RaceFinishedCanvas);

			// Clip lengths and event times are in seconds. The false marks these clips as not
			// looping, unlike the true of the world-object clip. LevelStartDisplay sends
			// AnimationFinished at its last instant, 2.5 s.
			Animator.RegisterClip("LevelStartDisplay", 2.5f, false, new AnimationEvent(2.5f, "AnimationFinished"));
			Animator.RegisterClip("FinishLineAnimation", 2f, false, new AnimationEvent(0f, "PlayAudioAtAnimationEvent_Trigger"));
			Animator.RegisterClip("BackFlipBonusAnimation", 1.5f, false, new AnimationEvent(1.5f, "BonusAnimationFinished"));
			// Over 3 s, leaderboards refresh at 0.5 s and 2.5 s, with StopAnimationIfNotLastRace
			// at 1.5 s between them.
			Animator.RegisterClip(RaceFinishedState, 3f, false,
				new AnimationEvent(0.5f, "RefreshLeaderBoards"),
				new AnimationEvent(1.5f, "StopAnimationIfNotLastRace"),
				new AnimationEvent(2.5f, "RefreshLeaderBoards"));
		}

		private static GameObject ScreenCanvas(string pName)
		{
			GameObject lCanvas = Build.Object(pName, (Transform)null, typeof(RectTransform), typeof(Canvas));
			// Centre at half the screen and size equal to the screen: on a 1280 by 720 screen the
			// centre is 640, 360.
			Place(lCanvas, Screen.width / 2f, Screen.height / 2f, Screen.width, Screen.height);
			return lCanvas;
		}

		/// <summary>Puts a UI object's centre at x y in pixels of the screen, with the given size.</summary>
		private static GameObject Place(GameObject pObject, float pX, float pY, float pWidth, float pHeight)
		{
			((RectTransform)pObject.transform).sizeDelta = new Vector2(pWidth, pHeight);
			// The position is set in world space, so the pixels are absolute and do not depend on
			// the parent.
			pObject.transform.position = new Vector3(pX, pY, 0f);
			return pObject;
		}

		private static GameObject GameplayCanvas()
		{
			GameObject lCanvas = ScreenCanvas("CanvasGameplayFE_Prefab");
			MultiAudioSource lApplause = lCanvas.AddComponent<MultiAudioSource>();
			// The source does not play on awake, and picks at random between the two applause
			// clips.
			lApplause.PlayOnAwake = false;
			lApplause.ClipSelectionMode = MultiAudioSource.eAudioClipSelectionMode.Random;
			lApplause.Clips = new[] { new AudioClip("Applause01", 2.5f), new AudioClip("Applause02", 3f) };
			CanvasGamePlay lGamePlay = lCanvas.AddComponent<CanvasGamePlay>();
			lGamePlay.CoinAudio = new AudioClip("Coin", 0.3f);
			lGamePlay.CoinCollectLoop = new AudioClip("CoinCollectLoop", 0.5f);
			lGamePlay.CoinCollectEnd = new AudioClip("CoinCollectEnd", 0.6f);
			lGamePlay.ItemLost = new AudioClip("ItemLost", 0.4f);

			TouchControls(lCanvas, lGamePlay);
			// The Gas and Brake sliders start at 0; the StickLeftRight slider starts at -1.
			DebugSlider(lCanvas, "DebugSliderAccel", GameInput.eGameAction.Gas, 0f);
			DebugSlider(lCanvas, "DebugSliderBrake", GameInput.eGameAction.Brake, 0f);
			DebugSlider(lCanvas, "DebugSliderHandle", GameInput.eGameAction.StickLeftRight, -1f);

			GameObject lRecoverCounter = Build.Object("PlayerResetCounter", lCanvas, typeof(RectTransform));
			Build.Image(lRecoverCounter, "filler");
			Build.Label(lRecoverCounter, "Label", "");
			lRecoverCounter.AddComponent<RecoverCounter>();
			// Inactive from the start, so Find and Screen skip the counter and its label.
			lRecoverCounter.SetActive(false);

			GameObject lSpeedOMeter = Build.Object("SpeedOmtr", lCanvas, typeof(RectTransform));
			Build.Image(lSpeedOMeter, "Gauge");
			Build.Label(lSpeedOMeter, "TextTime", "");
			lSpeedOMeter.AddComponent<SpeedOMeter>();

			GameObject lSounds = Build.Object("CanvasSounds", lCanvas, typeof(RectTransform));
			Build.Audio(lSounds, "FallingMale", 1.2f);

			Build.Image(lCanvas, "ImagePerfect");

			GameObject lFinish = Build.Image(lCanvas, "LevelFinishedDisplay").gameObject;
			lFinish.AddComponent<Animator>();
			lFinish.AddComponent<PlayAudioAtAnimationEvent>().Audio = new AudioClip("RaceFinished", 2f);

			GameObject lStart = Build.Object("LevelStartDisplay", lCanvas, typeof(RectTransform));
			Build.Image(lStart, "Logo");
			Build.Label(lStart, "RoundText", "");
			// Starts in the clip registered under the same name in Register.
			lStart.AddComponent<Animator>().DefaultState = "LevelStartDisplay";
			Build.SetLocationLogos(lStart.AddComponent<LevelStartDisplay>(), "Logo_");

			Build.Label(lCanvas, "LabelDebugFPS", "").gameObject.SetActive(false);

			// Centred at 640, 680 and 600 wide, so it spans x 340 to 940.
			GameObject lProgress = Place(Build.Object("LevelProgressFE", lCanvas, typeof(RectTransform)), 640f, 680f, 600f, 60f);
			LevelProgress lLevelProgress = lProgress.AddComponent<LevelProgress>();
			lLevelProgress.DotTexture = Sprite.CreatePlaceholder("LevelProgressDot").texture;
			lLevelProgress.RiderTexture = Sprite.CreatePlaceholder("LevelProgressRider").texture;

			Build.Image(lCanvas, "SupermanDisplay").gameObject.AddComponent<SupermanDisplay>();
			Build.Label(lCanvas, "LabelStuntTimeCounter", "");

			GameObject lFlip = Build.Image(lCanvas, "FlipDisplay").gameObject;
			Build.Label(lFlip, "TextMultiplier", "");
			FlipDisplay lFlipDisplay = lFlip.AddComponent<FlipDisplay>();
			lFlipDisplay.mMultiplierAudioClip = new AudioClip("FlipMultiplier", 0.5f);
			lFlipDisplay.SpriteBackFlip = Sprite.CreatePlaceholder("BackFlip");
			lFlipDisplay.SpriteFrontFlip = Sprite.CreatePlaceholder("FrontFlip");

			GameObject lBonus = Build.Label(lCanvas, "FlipDisplayBonus", "").gameObject;
			lBonus.AddComponent<Animator>();
			lBonus.AddComponent<FlipDisplayBonus>();
			// Inactive from the start, like the recover counter.
			lBonus.SetActive(false);

			// 100 px square, centred at 80, 560.
			GameObject lRecover = Place(Build.Button(lCanvas, "ButtonRecover", lGamePlay.RecoverButtonClicked).gameObject, 80f, 560f, 100f, 100f);
			Build.Label(lRecover, "TextRecoverCount", "");
			return lCanvas;
		}

		/// <summary>
		/// The joystick on the left (it reads every touch left of its right edge plus half its width), then brake and
		/// gas on the right, far enough apart that the 50 px slack around each slider never overlaps.
		/// </summary>
		private static void TouchControls(GameObject pCanvas, CanvasGamePlay pGamePlay)
		{
			// Gas spans x 960 to 1240 and brake spans 560 to 840, which leaves 120 px between
			// them, more than the 100 px that both slacks take.
			GameObject lGas = Place(Build.Image(pCanvas, "GasPanel").gameObject, 1100f, 110f, 280f, 160f);
			Build.Image(lGas, "Button");
			Build.Label(lGas, "TextSpeed", "");
			TouchInputSlider01 lGasSlider = lGas.AddComponent<TouchInputSlider01>();
			lGasSlider.Action = GameInput.eGameAction.Gas;
			// The progress image is the gas panel's own Image.
			lGasSlider.ProgressImage = lGas.GetComponent<Image>();

			GameObject lBrake = Place(Build.Image(pCanvas, "BrakePanel").gameObject, 700f, 110f, 280f, 160f);
			lBrake.AddComponent<TouchInputSlider01>().Action = GameInput.eGameAction.Brake;

			// The joystick's right edge is 350 and half its width is 150, so it reads touches left
			// of 500, short of the brake's 560 minus 50.
			GameObject lJoystick = Place(Build.Image(pCanvas, "JoystickPanel").gameObject, 200f, 150f, 300f, 200f);
			TouchInputSlider lJoystickSlider = lJoystick.AddComponent<TouchInputSlider>();
			lJoystickSlider.Action = GameInput.eGameAction.StickLeftRight;
			lJoystickSlider.JoystickImage = Build.Image(lJoystick, "Joystick");

			GameObject lStunts = Place(Build.Object("StuntButtonsPanel", pCanvas, typeof(RectTransform), typeof(Animator)), 1180f, 400f, 120f, 260f);
			StuntButton(lStunts, "ButtonStuntSuperman", GameInput.eGameAction.ButtonStuntSuperman, 470f);
			StuntButton(lStunts, "ButtonStuntNoHands", GameInput.eGameAction.ButtonStuntNoHands, 330f);
		}

		private static void StuntButton(GameObject pPanel, string pName, GameInput.eGameAction pAction, float pY)
		{
			// Each button's x is 1180 in screen pixels, not relative to the panel. At y 470 and
			// 330 with height 110, they span 415 to 525 and 275 to 385.
			GameObject lButton = Place(Build.Image(pPanel, pName).gameObject, 1180f, pY, 110f, 110f);
			TouchInputButton lInput = lButton.AddComponent<TouchInputButton>();
			lInput.Action = pAction;
			// EnabledOnlyAtAir is set on every stunt button made here.
			lInput.EnabledOnlyAtAir = true;
		}

		private static void DebugSlider(GameObject pCanvas, string pName, GameInput.eGameAction pAction, float pMinValue)
		{
			GameObject lSlider = Build.Object(pName, pCanvas, typeof(RectTransform));
			// Only the minimum is set; the maximum stays at the Slider default.
			lSlider.AddComponent<Slider>().minValue = pMinValue;
			lSlider.AddComponent<DebugSliderInput>().Action = pAction;
		}
	}
}
