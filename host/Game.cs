/*
 * Resets the scene build list and the resource and clip registries, then fills them again. It adds
 * six menu and setup scenes, three round scenes per location and the loading canvas factory, then
 * has PlayerPrefab and UiPrefabs register their prefabs. Each list is cleared before it is filled.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Host
{
	/// <summary>The build list, the prefabs and the placeholder art the scripts look up.</summary>
	public static class Game
	{
		public static readonly string[] Locations = { "08_Iguazu", "01_AustraliaCanyons", "04_PeritoMoreno", "07_Yosemite", "06_GoldenGate", "03_Irati", "09_Cancun", "02_ChinaWall" };

		public static void Register()
		{
			SceneManager.ClearBuildList();
			SceneManager.RegisterScene("000_Intro", MenuScenes.Intro);
			SceneManager.RegisterScene("000_MainMenuFinal", MenuScenes.MainMenu);
			SceneManager.RegisterScene("000_OptionsMenu", SettingsScenes.Options);
			SceneManager.RegisterScene("000_LeaderBoards", SettingsScenes.LeaderBoards);
			SceneManager.RegisterScene("000_MenuWorldMap", LevelScenes.WorldMap);
			SceneManager.RegisterScene("00_PlayerSetup_0", LevelScenes.PlayerSetup);
			foreach (string lLocation in Locations)
			{
				for (int lRound = 0; lRound < 3; lRound++)
				{
					// Rounds are numbered 0 to 2, for example "02_ChinaWall_2", so eight locations
					// give 24 round scenes.
					SceneManager.RegisterScene(lLocation + "_" + lRound, LevelScenes.Round);
				}
			}

			Resources.Clear();
			Animator.ClearClips();
			Resources.RegisterPrefab("UIPreFABs/CanvasLoading_Prefab", CanvasLoadingPrefab);
			PlayerPrefab.Register();
			UiPrefabs.Register();
		}

		private static GameObject CanvasLoadingPrefab()
		{
			// This is passed to RegisterPrefab as a factory; Register itself never calls it.
			GameObject lCanvas = Build.Object("CanvasLoading_Prefab", (Transform)null, typeof(RectTransform), typeof(Canvas));
			GameObject lBackground = Build.Object("Background", lCanvas, typeof(RectTransform));
			Build.Image(lBackground, "SignInImage");
			lCanvas.AddComponent<CanvasLoading>();
			return lCanvas;
		}
	}
}
