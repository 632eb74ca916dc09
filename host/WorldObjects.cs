/*
 * Builds one of each world object at fixed x positions, each a root object with its colliders,
 * joints, children and driving script. Build first registers the looping idle clip and then
 * creates the objects mostly in increasing x. GroundSurfaces lays floor with its top at y 0 from
 * the level's ground to the end of the layout. Zone adds trigger boxes that stand on that floor.
 * Pendulum looks up "TimeCounters" in the active scene, so Build must run after that root exists.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Host
{
	/// <summary>One of each world object a level can hold, placed along the level layout past the last timing stage.</summary>
	public static class WorldObjects
	{
		/// <summary>Height of the boxes a script tests the rider against; they stand on the ground (y = 0).</summary>
		public const float ZoneHeight = 4f;

		/// <summary>
		/// A 2 s loop whose sound event fires at 1 s, halfway through each cycle.
		/// </summary>
		public const string AnimationClip = "WorldObjectIdle";
		public const float AnimationClipLength = 2f;
		public const float AnimationEventTime = 1f;

		/// <summary>
		/// The order of this array sets the order of the strips: Leaves 230 to 236, Mud 236 to 242,
		/// and so on to Cement 254 to 260.
		/// </summary>
		public static readonly string[] Surfaces = { "Leaves", "Mud", "Snow", "Sand", "Cement" };
		public const float SurfacesMinX = 230f;
		public const float SurfaceWidth = 6f;

		/// <summary>
		/// World x positions, mostly 30 apart. The forklift at 270 stands past the last strip,
		/// which ends at 260.
		/// </summary>
		public const float ForkliftX = 270f;
		public const float TirolinaX = 300f;
		public const float BalancinX = 330f;
		public const float PendulumX = 360f;
		public const float RotatingPlatformX = 390f;
		public const float BirdX = 420f;
		public const float WindX = 450f;
		public const float LoopX = 480f;
		public const float BocadilloX = 510f;
		public const float CameraManagerX = 540f;
		public const float AngularDragReducerX = 570f;
		public const float FixedTimeStepX = 590f;
		public const float DecalX = 610f;
		public const float RandomAnimationX = 620f;
		public const float WakeUpAnimationX = 630f;
		public const float ParallaxX = 640f;
		public const float AnimateUVX = 650f;
		public const float AdaptToLightingX = 660f;
		public const float GloboX = 670f;
		public const float RamaX = 680f;
		public const float MedalsX = 690f;
		public const float WalkingPlayerX = 700f;
		public const float FixedTimeStep = 0.01f;
		/// <summary>
		/// The slider joint's lower limit, so the anchor can travel up to 20 units from its start.
		/// </summary>
		public const float ZipLineLength = 20f;

		public static void Build()
		{
			Animator.RegisterClip(AnimationClip, AnimationClipLength, true, new AnimationEvent(AnimationEventTime, "PlayAudioAtAnimationEvent_Trigger"));

			GroundSurfaces();
			Forklift();
			Tirolina();
			Balancin();
			Pendulum();
			RotatingPlatform();
			Root("BirdPatrol", BirdX, 6f, typeof(SpriteRenderer)).AddComponent<BirdPatrol>().Speed = 5f;
			Root("WindForce", WindX, 3f, typeof(Rigidbody2D), typeof(WindForce));
			Loop();
			Bocadillo();
			CameraZone();
			// A trigger box 4 wide, centred on 570, spanning x 568 to 572.
			Zone(Root("BikeAngularDragReducer", AngularDragReducerX, 0f, typeof(BikeAngularDragReducer)), 0f, 4f);
			FixedTimeStepChanger();
			Root("Decal", DecalX, 0.1f, typeof(DecalDestroyer));
			Root("RandomAnimation", RandomAnimationX, 6f, typeof(RandomAnimation));
			AnimatedObject();
			SpriteObject("BackgroundParallax", ParallaxX, 5f, 1024, 512).AddComponent<BackgroundParallax>();
			SpriteObject("AnimateUV", AnimateUVX, 1f).AddComponent<AnimateUV>().AnimationSpeed = new Vector2(0.1f, 0f);
			SpriteObject("AdaptToSceneLighting", AdaptToLightingX, 1f).AddComponent<AdaptToSceneLighting>();
			Root("GloboAerostatico", GloboX, 10f, typeof(GloboAerostatico));
			Rama();
			Medals();
			WalkingPlayer();
			Hud();
			DebugReadout();
			PercentLayout();
		}

		private static GameObject Root(string pName, float pX, float pY, params Type[] pComponents)
		{
			// The class is written as Host.Build because inside this class the name Build means
			// this class's own Build method.
			return Host.Build.At(Host.Build.Object(pName, (Transform)null, pComponents), pX, pY);
		}

		/// <summary>A trigger box standing on the ground (y = 0 to ZoneHeight), centred pOffsetX from the object.</summary>
		private static BoxCollider2D Zone(GameObject pObject, float pOffsetX, float pWidth)
		{
			float lX = pObject.transform.position.x + pOffsetX;
			// For Balancin at 330, offset -3 and width 6 give x 324 to 330, and offset +3 gives
			// 330 to 336.
			return LevelScenes.Box(pObject, lX - pWidth / 2f, lX + pWidth / 2f, 0f, ZoneHeight, true);
		}

		private static GameObject SpriteObject(string pName, float pX, float pY, int pWidth = 100, int pHeight = 100)
		{
			GameObject lObject = Root(pName, pX, pY);
			// The placeholder sprite is 100 by 100 unless a size is given, as for the 1024 by 512
			// parallax.
			lObject.AddComponent<SpriteRenderer>().sprite = Sprite.CreatePlaceholder(pName, pWidth, pHeight);
			return lObject;
		}

		/// <summary>A Semaforo child with its three lights, as the forklift and the zip line read it.</summary>
		private static void TrafficLight(GameObject pParent, float pX, float pY)
		{
			GameObject lLight = Host.Build.Child("Semaforo", pParent, pX, pY);
			LevelScenes.SemaforoLights(lLight);
			lLight.AddComponent<Semaforo>();
		}

		/// <summary>
		/// Floor strips whose PhysicsMaterial2D names WheelBase maps to a surface type, and plain floor from the level's ground
		/// to them and from them to the layout's end, so the wheels stand on ground (top y = 0) at every world object.
		/// </summary>
		private static void GroundSurfaces()
		{
			GameObject lSurfaces = Root("GroundSurfaces", SurfacesMinX, 0f);
			// The Floor layer is set on the root that holds every strip.
			lSurfaces.layer = LayerMask.NameToLayer("Floor");
			for (int i = 0; i < Surfaces.Length; i++)
			{
				// Each strip runs from y -1 to 0, so its top is the ground line; its material is
				// named after its entry in Surfaces.
				LevelScenes.Box(lSurfaces, SurfacesMinX + i * SurfaceWidth, SurfacesMinX + (i + 1) * SurfaceWidth, -1f, 0f, false).sharedMaterial = new PhysicsMaterial2D(Surfaces[i]);
			}
			// Plain floor fills the gap from GroundMaxX to 230 and from 260 to LayoutMaxX, so no
			// stretch is left without ground.
			LevelScenes.Box(lSurfaces, LevelScenes.GroundMaxX, SurfacesMinX, -1f, 0f, false);
			LevelScenes.Box(lSurfaces, SurfacesMinX + Surfaces.Length * SurfaceWidth, LevelScenes.LayoutMaxX, -1f, 0f, false);
		}

		private static void Forklift()
		{
			GameObject lForklift = Root("Forklift", ForkliftX, 0f);
			Host.Build.Audio(lForklift, "Forklift", 2f);
			TrafficLight(lForklift, -3f, 5f);
			Host.Build.Child("Pilares", lForklift, 0f, -1f);
			GameObject lCesta = Host.Build.Child("Cesta", lForklift, 0f, ZoneHeight / 2f, typeof(Rigidbody2D));
			lCesta.AddComponent<BoxCollider2D>().size = new Vector2(4f, ZoneHeight);
			lForklift.AddComponent<Forklift>();
		}

		private static void Tirolina()
		{
			GameObject lTirolina = Root("Tirolina", TirolinaX, 0f);
			Zone(lTirolina, 0f, 4f);
			Host.Build.Audio(lTirolina, "ZipLine", 1f, true);
			TrafficLight(lTirolina, -3f, 5f);
			GameObject lAnchor = Host.Build.Child("Anchor", lTirolina, 0f, 5f, typeof(Rigidbody2D), typeof(FixedJoint2D));
			Host.Build.Audio(lAnchor, "ZipLineBrake", 1f, true);
			SliderJoint2D lSlider = lAnchor.AddComponent<SliderJoint2D>();
			// The slide runs at -15 degrees and is limited to -ZipLineLength..0. Its connected
			// anchor is the anchor's world position at build time, and the joint starts disabled.
			lSlider.angle = -15f;
			lSlider.limits = new JointTranslationLimits2D { min = -ZipLineLength, max = 0f };
			lSlider.connectedAnchor = lAnchor.transform.position;
			lSlider.enabled = false;
			// The Sparks child starts inactive.
			Host.Build.Child("Sparks", lAnchor, 0f, 0f).SetActive(false);
			lTirolina.AddComponent<Tirolina>();
		}

		/// <summary>The seesaw: its two side boxes on the root, left and right of the platform it tilts.</summary>
		private static void Balancin()
		{
			GameObject lBalancin = Root("Balancin", BalancinX, 0f);
			Zone(lBalancin, -3f, 6f);
			Zone(lBalancin, 3f, 6f);
			Host.Build.Child("BalancinPlatform", lBalancin, 0f, 0.5f, typeof(Rigidbody2D));
			lBalancin.AddComponent<Balancin>();
		}

		/// <summary>The pendulum, under a BodyResetter that the first timing stage restores when reached.</summary>
		private static void Pendulum()
		{
			GameObject lResetter = Root("PendulumResetter", PendulumX, 0f);
			Host.Build.Child("ObstaclePendulum", lResetter, 0f, 3f, typeof(Rigidbody2D), typeof(DistanceJoint2D), typeof(LineRenderer), typeof(ObstaclePendulum));
			BodyResetter lBodyResetter = lResetter.AddComponent<BodyResetter>();
			lBodyResetter.SavePosesInAwake = true;
			foreach (GameObject lRoot in SceneManager.GetActiveScene().GetRootGameObjects())
			{
				// Only a root named "TimeCounters" is checked. Its first TimingStage gets an array
				// holding just this resetter, replacing the array it had.
				TimingStage lStage = lRoot.name == "TimeCounters" ? lRoot.GetComponentInChildren<TimingStage>() : null;
				if (lStage != null)
				{
					lStage.ResetBodiesWhenReached = new BodyResetter[] { lBodyResetter };
				}
			}
		}

		private static void RotatingPlatform()
		{
			GameObject lPlatform = Root("RotatingPlatform", RotatingPlatformX, 3f, typeof(Rigidbody2D));
			Host.Build.Child("RedLightLeft", lPlatform, -2f, 0f, typeof(Light));
			Host.Build.Child("RedLightRight", lPlatform, 2f, 0f, typeof(Light));
			lPlatform.AddComponent<RotatingPlatform>();
		}

		/// <summary>The loop: outer edge collider on the root, inner one on "LoopIN", and the three trigger boxes.</summary>
		private static void Loop()
		{
			GameObject lLoop = Root("Loop", LoopX, 0f);
			// A radius of 4 centred at y 4 puts the ring's lowest point on the ground at y 0. The
			// inner ring, radius 3.5, starts disabled.
			lLoop.AddComponent<EdgeCollider2D>().points = Ring(4f, 4f);
			EdgeCollider2D lInner = Host.Build.Child("LoopIN", lLoop, 0f, 0f).AddComponent<EdgeCollider2D>();
			lInner.points = Ring(4f, 3.5f);
			lInner.enabled = false;
			Host.Build.Child("TriggerIN", lLoop, -5f, 2f).AddComponent<BoxCollider2D>().size = new Vector2(2f, ZoneHeight);
			Host.Build.Child("TriggerOUT", lLoop, 5f, 2f).AddComponent<BoxCollider2D>().size = new Vector2(2f, ZoneHeight);
			Host.Build.Child("TriggerUP", lLoop, 0f, 8f).AddComponent<BoxCollider2D>().size = new Vector2(2f, 2f);
			// The root has only an edge collider, so this marks just the three trigger children.
			foreach (BoxCollider2D lTrigger in lLoop.GetComponentsInChildren<BoxCollider2D>())
			{
				lTrigger.isTrigger = true;
			}
			lLoop.AddComponent<Loop>();
		}

		private static Vector2[] Ring(float pCentreY, float pRadius)
		{
			// 17 points over 16 steps of 22.5 degrees, starting at the bottom (-π/2). The last
			// point lands on the first and closes the ring: i = 0 gives (0, centre - r) and i = 4
			// gives (r, centre).
			Vector2[] lPoints = new Vector2[17];
			for (int i = 0; i < lPoints.Length; i++)
			{
				float lAngle = -Mathf.PI / 2f + i * 2f * Mathf.PI / (lPoints.Length - 1);
				lPoints[i] = new Vector2(Mathf.Cos(lAngle) * pRadius, pCentreY + Mathf.Sin(lAngle) * pRadius);
			}
			return lPoints;
		}

		/// <summary>The tutorial bubble: its box, sound, message canvas and the countdown it shows while the game pauses.</summary>
		private static void Bocadillo()
		{
			GameObject lBocadillo = Root("BocadilloTutorial", BocadilloX, 0f);
			Zone(lBocadillo, 0f, 4f);
			Host.Build.Audio(lBocadillo, "Bocadillo", 0.5f);
			GameObject lCanvas = Host.Build.Child("Bocadillo", lBocadillo, 0f, 5f, typeof(RectTransform), typeof(Canvas), typeof(Text));
			GameObject lCounter = Host.Build.Object("ResetCounter", lCanvas, typeof(RectTransform));
			Host.Build.Image(lCounter, "Filler");
			Host.Build.Label(lCounter, "Text", "");
			BocadilloTutorial lTutorial = lBocadillo.AddComponent<BocadilloTutorial>();
			lTutorial.StringID = LocalizedStringCollection.eStringID.ID_TUT_STICK_LEFT_RIGHT;
			lTutorial.Text = "Tilt left and right";
			lTutorial.TextHighLightColor = Color.yellow;
			lTutorial.ResetCounter = lCounter;
			lTutorial.Canvas = lCanvas.GetComponent<Canvas>();
		}

		/// <summary>A camera zone: a unit box scaled to the zone, since MinY reads the scale.</summary>
		private static void CameraZone()
		{
			GameObject lZone = Root("CameraManager", CameraManagerX, 2f, typeof(BoxCollider2D));
			// With the unit box, the zone spans x 530 to 550 and y -3 to 7.
			lZone.transform.localScale = new Vector3(20f, 10f, 1f);
			lZone.GetComponent<BoxCollider2D>().isTrigger = true;
			lZone.AddComponent<CameraManager>().Size = 6f;
		}

		/// <summary>An animator that starts its looping clip at a random time and plays a sound at the clip's event.</summary>
		private static void AnimatedObject()
		{
			GameObject lObject = Root("WakeUpAnimationStartTime", WakeUpAnimationX, 1f);
			lObject.AddComponent<Animator>().DefaultState = AnimationClip;
			lObject.AddComponent<PlayAudioAtAnimationEvent>().Audio = new AudioClip("AnimationSound", 0.5f);
			lObject.AddComponent<WakeUpAnimationStartTime>();
		}

		private static void FixedTimeStepChanger()
		{
			GameObject lChanger = Root("FixedTimeStepSettingsChanger", FixedTimeStepX, 0f);
			Zone(lChanger, 0f, 4f);
			// The changer is given the 0.01 step from FixedTimeStep.
			lChanger.AddComponent<FixedTimeStepSettingsChanger>().FixedTimeStep = FixedTimeStep;
		}

		private static void Rama()
		{
			GameObject lRama = Root("Rama", RamaX, 4f, typeof(Rigidbody2D));
			// The hinge is limited to 20 degrees each way.
			lRama.AddComponent<HingeJoint2D>().limits = new JointAngleLimits2D { min = -20f, max = 20f };
			lRama.AddComponent<Rama>();
		}

		private static void Medals()
		{
			GameObject lMedals = Root("Medals", MedalsX, 3f);
			Medals lScript = lMedals.AddComponent<Medals>();
			// The three medals sit 1 unit apart, gold on the left.
			lScript.GoldMedal = Host.Build.Child("GoldMedal", lMedals, -1f, 0f);
			lScript.SilverMedal = Host.Build.Child("SilverMedal", lMedals, 0f, 0f);
			lScript.BronzeMedal = Host.Build.Child("BronzeMedal", lMedals, 1f, 0f);
		}

		private static void WalkingPlayer()
		{
			Root("WalkingPlayer", WalkingPlayerX, 1f, typeof(Rigidbody2D), typeof(Animator), typeof(SpriteRenderer), typeof(Player));
		}

		/// <summary>The debug readout with the three texts HUD refreshes by name.</summary>
		private static void Hud()
		{
			GameObject lHud = Host.Build.Object("HUD", (Transform)null, typeof(RectTransform), typeof(Canvas));
			Host.Build.Label(lHud, "SpeedText", "");
			Host.Build.Label(lHud, "SpinRate", "");
			Host.Build.Label(lHud, "Camera", "");
			lHud.AddComponent<HUD>();
		}

		private static void DebugReadout()
		{
			GameObject lObject = Host.Build.Object("DebugText", (Transform)null, typeof(RectTransform), typeof(Text), typeof(GameComponentBase));
			// DebugText is given the GameComponentBase on its own object.
			lObject.AddComponent<DebugText>().GameObject = lObject.GetComponent<GameComponentBase>();
		}

		private static void PercentLayout()
		{
			GameObject lCanvas = Host.Build.Object("PercentLayoutCanvas", (Transform)null, typeof(RectTransform), typeof(Canvas));
			((RectTransform)lCanvas.transform).sizeDelta = new Vector2(Screen.width, Screen.height);
			PercentBasedLayout lLayout = Host.Build.Object("PercentBasedPanel", lCanvas, typeof(RectTransform)).AddComponent<PercentBasedLayout>();
			lLayout.PositionPercent01 = new Vector2(0.25f, 0.25f);
			lLayout.SizePercent01 = new Vector2(0.5f, 0.5f);
		}
	}
}
