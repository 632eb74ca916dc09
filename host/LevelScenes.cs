using UnityEngine;
using UnityEngine.SceneManagement;

namespace Host
{
	/// <summary>
	/// Builders of the level layout every round uses (camera, three timing stages, lighting, start point, track parts, start
	/// light, ground, a death pit), of the rider and bike setup scene built on its pieces, and of the world map.
	/// </summary>
	public static partial class LevelScenes
	{
		public static readonly float[] StageX = { 40f, 80f, 120f };
		public const float GroundMinX = -20f;
		public const float GroundMaxX = 220f;
		public const float PitMinX = 150f;
		public const float PitMaxX = 160f;
		public const float MinHeightDummyTop = -3f;
		public const float LayoutMaxX = 760f;
		public const string NightLocation = "Yosemite";

		private static readonly string[] UpperDigits = { "Hours_1", "Hours_0", "Min_1", "Min_0", "Secs_1", "Secs_0", "ms_1", "ms_0" };
		private static readonly string[] LowerDigits = { "Minus", "Plus", "low_secs_1", "low_secs_0", "low_ms_1", "low_ms_0", "LowerDots" };

		public static void Round()
		{
			LevelCamera();
			TimeCounters();
			Lighting(SceneManager.GetActiveScene().name.Contains(NightLocation));
			StartPoint();
			TrackParts();
			StartLight();
			Ground();
			Pit();
			WorldObjects.Build();
		}

		private static void LevelCamera()
		{
			Camera lCamera = Build.Camera();
			lCamera.orthographic = true;
			lCamera.orthographicSize = 5f;
			lCamera.transform.position = new Vector3(5f, MinHeightDummyTop + 5f, -10f);
			MainCameraScript lScript = lCamera.gameObject.AddComponent<MainCameraScript>();
			lScript.MinX = 0f;
			lScript.MaxX = LayoutMaxX - 10f;
			lScript.MinY = -0.5f;
			lScript.DesiredOrthographicSize = lCamera.orthographicSize;
			lScript.mFollowPlayerEnabled = true;
		}

		private static void TimeCounters()
		{
			GameObject lCounters = Build.Object("TimeCounters", (Transform)null, typeof(DefaultRecordTimes));
			for (int i = 0; i < StageX.Length; i++)
			{
				GameObject lStage = Build.At(Build.Object("TimingStage_" + i, lCounters), StageX[i], 0f);
				Box(lStage, StageX[i] - 1f, StageX[i] + 1f, MinHeightDummyTop, 10f, true);
				Build.Audio(lStage, "Beep_Checkpoint", 0.3f);
				Digits(Build.Object("UpperPanel", lStage), UpperDigits);
				Digits(Build.Object("LowerPanel", lStage), LowerDigits);
				lStage.AddComponent<TimingStage>();
			}
		}

		private static void Digits(GameObject pPanel, string[] pNames)
		{
			foreach (string lName in pNames)
			{
				Build.Object(lName, pPanel, typeof(SpriteRenderer));
			}
		}

		private static void Lighting(bool pNight)
		{
			SceneLighting lLighting = Build.Object("SceneLighting", (Transform)null).AddComponent<SceneLighting>();
			if (pNight)
			{
				lLighting.DayTime = SceneLighting.eDayTime.Night;
				lLighting.TintColor = new Color(0.35f, 0.4f, 0.6f, 1f);
				lLighting.AmbientColor = new Color(0.05f, 0.05f, 0.15f, 1f);
			}
		}

		private static void StartPoint()
		{
			Build.At(Build.Object("StartPoint", (Transform)null), 0f, 1f).tag = "StartPoint";
		}

		private static void TrackParts()
		{
			GameObject lParts = Build.Object("TrackParts", (Transform)null);
			Build.At(Build.Object("StartLine_Prefab", lParts), 0f, 0f);
			Build.At(Build.Object("FinishLine_Prefab", lParts), StageX[StageX.Length - 1], 0f);
		}

		private static void StartLight()
		{
			GameObject lLight = Build.At(Build.Object("Semaforo", (Transform)null), 3f, 3f);
			SemaforoLights(lLight);
			Build.Audio(lLight, "Beep_Start_Low", 0.3f);
			Build.Audio(lLight, "Beep_Start_High", 0.6f);
			lLight.AddComponent<SemaforoStartRace>();
		}

		/// <summary>The red, yellow and green lights a traffic light script finds by name.</summary>
		public static void SemaforoLights(GameObject pSemaforo)
		{
			Build.Object("RedLight", pSemaforo, typeof(LensFlare));
			Build.Object("YellowLight", pSemaforo, typeof(LensFlare));
			Build.Object("GreenLight", pSemaforo, typeof(LensFlare));
		}

		/// <summary>
		/// Wheels stand on "Floor" (top at y = 0, open over the pit); the camera and the fall death read "MinHeightDummy" below
		/// it, along the whole layout including the world objects past the ground.
		/// </summary>
		private static void Ground()
		{
			GameObject lFloor = Build.Object("Ground", (Transform)null);
			lFloor.layer = LayerMask.NameToLayer("Floor");
			Box(lFloor, GroundMinX, PitMinX, -2f, 0f, false);
			Box(lFloor, PitMaxX, GroundMaxX, -2f, 0f, false);

			GameObject lDummy = Build.Object("MinHeightDummy", (Transform)null);
			lDummy.layer = LayerMask.NameToLayer("MinHeightDummy");
			Box(lDummy, GroundMinX, LayoutMaxX, MinHeightDummyTop - 2f, MinHeightDummyTop, false);
		}

		private static void Pit()
		{
			GameObject lPit = Build.Object("Pit", (Transform)null);
			Box(lPit, PitMinX, PitMaxX, MinHeightDummyTop, 0f, true);
			lPit.AddComponent<PlayerDeath>();
		}

		/// <summary>A BoxCollider2D covering the given world rectangle, whatever the object's position.</summary>
		public static BoxCollider2D Box(GameObject pObject, float pMinX, float pMaxX, float pMinY, float pMaxY, bool pTrigger)
		{
			BoxCollider2D lBox = pObject.AddComponent<BoxCollider2D>();
			Vector3 lOrigin = pObject.transform.position;
			lBox.size = new Vector2(pMaxX - pMinX, pMaxY - pMinY);
			lBox.offset = new Vector2((pMinX + pMaxX) / 2f - lOrigin.x, (pMinY + pMaxY) / 2f - lOrigin.y);
			lBox.isTrigger = pTrigger;
			return lBox;
		}
	}
}
