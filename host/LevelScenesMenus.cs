/*
 * Builds the rider and bike setup scene and the world map scene from the shared level pieces and
 * the Build helpers. Each scene adds its controlling script before its buttons, because every
 * button handler is a delegate bound to that script instance. Afterwards it gives the script
 * references to objects built later, such as the shop canvas or the plane. Both scenes make a pass
 * shop through Shop, whose Purchaser reports to the scene's script. The world map also links one
 * event logo and one map marker to each location.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using StringID = LocalizedStringCollection.eStringID;
using WorldMapScript = WorldMap;

namespace Host
{
	public static partial class LevelScenes
	{
		public static void PlayerSetup()
		{
			// Only a round's camera, day lighting, start point and ground are reused here: there
			// are no timing stages, track parts, start light or pit.
			LevelCamera();
			Lighting(false);
			StartPoint();
			Ground();

			GameObject lCanvas = Build.Object("CanvasConfigurePlayer", (Transform)null, typeof(RectTransform), typeof(Canvas));
			CanvasConfigurePlayer lConfigure = lCanvas.AddComponent<CanvasConfigurePlayer>();
			Build.Label(lCanvas, "TextTitle", "RIDER & BIKE SETUP", StringID.ID_RIDER_BIKE_SETUP);
			Build.Label(lCanvas, "TextBikeName", "");
			Build.Label(lCanvas, "TextEngineType", "");
			Stat(lCanvas, "PowerProgress", "POWER", StringID.ID_POWER);
			Stat(lCanvas, "SpeedProgress", "MAX SPEED", StringID.ID_MAXSPEED);
			Stat(lCanvas, "WeightProgress", "WEIGHT", StringID.ID_WEIGHT);
			Stat(lCanvas, "TractionProgress", "TRACTION", StringID.ID_TRACTION);
			Stat(lCanvas, "HandlingProgress", "HANDLING", StringID.ID_HANDLING);
			Stat(lCanvas, "BrakesProgress", "BRAKES", StringID.ID_BRAKES);
			Build.Button(lCanvas, "ButtonPreviousBike", lConfigure.PreviousBiketype, "<");
			Build.Button(lCanvas, "ButtonNextBike", lConfigure.NextBiketype, ">");
			Build.Button(lCanvas, "ButtonPreviousColor", lConfigure.PreviousPlayerColor, "<");
			Build.Button(lCanvas, "ButtonNextColor", lConfigure.NextPlayerColor, ">");
			Build.Button(lCanvas, "ButtonMainMenu", lConfigure.ExitToMainMenu, "MAIN MENU", StringID.ID_MAIN_MENU);
			Build.Button(lCanvas, "ButtonAchievements", lConfigure.ShowAchievements, "SHOW ACHIEVEMENTS", StringID.ID_SHOW_ACHIEVEMENTS);
			Build.Button(lCanvas, "ButtonShop", lConfigure.ShowShopCanvas, "Unlock all levels", StringID.ID_MENU_UNLOCKALL_LEVELS);
			PlayButton(lCanvas, lConfigure.Play);

			// The shop is a separate root object and, unlike on the world map, stays active here.
			// The script's HideShopCanvas is wired to the shop's exit button, and the same script
			// is the purchase result handler.
			lConfigure.mShopCanvas = Shop(lConfigure.HideShopCanvas, lConfigure);
		}

		private static void Stat(GameObject pCanvas, string pName, string pLabel, StringID pStringID)
		{
			GameObject lSlider = Build.Object(pName, pCanvas, typeof(RectTransform), typeof(Slider));
			// A slider that can't be moved shows a stat value, and its label is a child of the
			// slider.
			lSlider.GetComponent<Slider>().interactable = false;
			Build.Label(lSlider, "Text", pLabel, pStringID);
		}

		/// <summary>The Play button with the lock that covers it while the chosen bike is locked.</summary>
		private static void PlayButton(GameObject pCanvas, UnityAction pPlay)
		{
			Button lPlay = Build.Button(pCanvas, "ButtonPlay", pPlay, "PLAY", StringID.ID_PLAY);
			Build.Image(lPlay.gameObject, "Image");
			GameObject lLockPanel = Build.Object("LockPanel", lPlay.gameObject, typeof(RectTransform));
			Build.Label(lLockPanel, "LockText1", "Like this bike?", StringID.ID_MSG_LIKE_THIS_BIKE);
			Build.Label(lLockPanel, "LockText2", "", StringID.ID_MSG_LIKE_THIS_BIKE_2);
			Build.Image(lLockPanel, "FacebookImage");
			Build.Image(lLockPanel, "RateAppImage");
			Build.Image(lLockPanel, "PurchaseAppImage");
			// The lock script goes on the Play button itself, and the lock panel is the one object
			// it enables while locked. The Unlock button is added after the script because its
			// handler is one of the script's methods.
			DisableButtonIfNotLikedFacebook lLock = lPlay.gameObject.AddComponent<DisableButtonIfNotLikedFacebook>();
			lLock.EnabledWhenLocked = new[] { lLockPanel };
			Build.Button(lLockPanel, "ButtonUnlock", lLock.GoToFacebookPage, "UNLOCK");
		}

		/// <summary>The pass shop: a canvas holding the panel the scripts read, its buy and restore buttons and the purchaser.</summary>
		private static GameObject Shop(UnityAction pExit, MonoBehaviour pResultHandler)
		{
			GameObject lShop = Build.Object("ShopCanvas", (Transform)null, typeof(RectTransform), typeof(Canvas));
			GameObject lPanel = Build.Object("PanelShop", lShop, typeof(RectTransform), typeof(ShopCanvasPanelScript));
			Purchaser lPurchaser = lPanel.AddComponent<Purchaser>();
			// This is either CanvasConfigurePlayer or the WorldMap script, depending on the
			// caller.
			lPurchaser.ResultHandler = pResultHandler;
			Build.Label(lPanel, "TextMessage", "", StringID.ID_PURCHASER_MESSAGE);
			Build.Label(lPanel, "TextThanks", "", StringID.ID_THANK_YOU_SO_MUCH_IN_ADVANCE);
			Build.Button(lPanel, "ButtonExit", pExit, "NO, THANKS", StringID.ID_NO_THANKS);
			Build.Button(lPanel, "ButtonBuy", lPurchaser.BuyNonConsumable, "SOUNDS GOOD", StringID.ID_SOUNDS_GOOD);
			// It has no string ID, so this label is not localized.
			Build.Button(lPanel, "ButtonRestore", lPurchaser.RestorePurchases, "RESTORE PURCHASES");
			return lShop;
		}

		public static void WorldMap()
		{
			Camera lCamera = Build.Camera();
			lCamera.orthographic = true;
			lCamera.transform.position = new Vector3(0f, 0f, -10f);

			// The alias is needed because inside LevelScenes the name WorldMap refers to this
			// method, not the type.
			WorldMapScript lMap = Build.Object("WorldMap", (Transform)null).AddComponent<WorldMapScript>();

			GameObject lPlane = Build.Object("Plane", (Transform)null);
			Build.Audio(lPlane, "PlaneEngine", 1f, true);
			WorldMapPlane lPlaneScript = lPlane.AddComponent<WorldMapPlane>();
			// The plane and the map hold references to each other.
			lPlaneScript.WorldMap = lMap;
			lPlaneScript.HelixAnimator = Build.Object("Helix", lPlane, typeof(Animator)).GetComponent<Animator>();
			lMap.Plane = lPlaneScript;

			GameObject lCanvas = Build.Object("Canvas", (Transform)null, typeof(RectTransform), typeof(Canvas));
			// SanFrancisco is the one key whose handler has a different name, GoToGoldenGate.
			Dictionary<WorldMapScript.eLocation, UnityAction> lGoTo = new Dictionary<WorldMapScript.eLocation, UnityAction>
			{
				{ WorldMapScript.eLocation.Iguazu, lMap.GoToIguazu },
				{ WorldMapScript.eLocation.Australia, lMap.GoToAustralia },
				{ WorldMapScript.eLocation.Argentina, lMap.GoToArgentina },
				{ WorldMapScript.eLocation.Yosemite, lMap.GoToYosemite },
				{ WorldMapScript.eLocation.SanFrancisco, lMap.GoToGoldenGate },
				{ WorldMapScript.eLocation.Spain, lMap.GoToSpain },
				{ WorldMapScript.eLocation.Cancun, lMap.GoToCancun },
				{ WorldMapScript.eLocation.China, lMap.GoToChina },
			};
			foreach (KeyValuePair<WorldMapScript.eLocation, UnityAction> lLocation in lGoTo)
			{
				Location(lCanvas, lLocation.Key, lLocation.Value);
			}

			// An empty label still adds a Text child, and the map keeps this button in ButtonGo.
			Button lGo = Build.Button(lCanvas, "ButtonGo", lMap.ButtonGoClicked, "");
			Build.Audio(lGo.gameObject, "ButtonClick", 0.2f);
			lMap.ButtonGo = lGo;
			Build.Button(lCanvas, "ButtonPreviousLocation", lMap.DecWorldMapLocation, "<");
			Build.Button(lCanvas, "ButtonNextLocation", lMap.IncWorldMapLocation, ">");
			Build.Button(lCanvas, "ButtonShop", lMap.ShowShopCanvas, "Unlock all levels", StringID.ID_MENU_UNLOCKALL_LEVELS);
			Build.Label(lCanvas, "TextHint", "* Fly to other locations by tapping on the Event Logos", StringID.ID_TUT_YOUCANFLY_ANOTHERLOCATION_TAPPING_WORLDMAP_LOGOS);

			GameObject lShop = Shop(lMap.HideShopCanvas, lMap);
			lMap.ShopCanvas = lShop.GetComponent<Canvas>();
			// The shop is deactivated after its Canvas is stored, so the map starts with the shop
			// hidden but can still reach it.
			lShop.SetActive(false);
		}

		/// <summary>
		/// A location's event logo (a button to its GoTo handler, with its best time) and its marker on the map. The locations
		/// after Yosemite need the pass: their marker is hidden and a lock shown over their logo while it is not bought.
		/// </summary>
		private static void Location(GameObject pCanvas, WorldMapScript.eLocation pLocation, UnityAction pGoTo)
		{
			GameObject lPanel = Build.Button(pCanvas, "Panel" + pLocation, pGoTo).gameObject;
			Build.Label(lPanel, "BestTime", "");

			// The marker is a root object, not a child of the canvas. It is placed at the world
			// position stored as the key of MapLocations[pLocation].
			GameObject lMarker = Build.Object("Marker" + pLocation, (Transform)null);
			Vector2 lPosition = WorldMapScript.MapLocations[pLocation].Key;
			Build.At(lMarker, lPosition.x, lPosition.y);
			lMarker.AddComponent<BoxCollider2D>();
			// ChangeWorldMapLocation records which location this marker stands for.
			lMarker.AddComponent<ChangeWorldMapLocation>().Location = pLocation;

			// This compares enum values, so every location declared after Yosemite gets the lock,
			// whatever its place in the dictionary.
			if (pLocation > WorldMapScript.eLocation.Yosemite)
			{
				LockIfNotPurchased lLock = lPanel.AddComponent<LockIfNotPurchased>();
				lLock.EnabledWhenLocked = new[] { Build.Image(lPanel, "Lock").gameObject };
				lLock.DisabledWhenLocked = new[] { lMarker };
			}
		}
	}
}
