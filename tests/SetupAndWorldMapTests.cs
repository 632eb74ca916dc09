/*
 * Drives the running game through a host Session with text commands such as click, tap, press and
 * axis, and checks the rider and bike setup screen, the world map, the season pass shop and the
 * traffic light start of a round. The helpers build on each other: OpenSetup starts the game,
 * waits past the intro and clicks Play on the main menu, and OpenWorldMap clicks Play once more on
 * the setup screen. The asserts read scene names, UI components found by name and static game
 * state, and each fact ends by checking that the engine recorded no exceptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Host;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Bike = BikeScript.eBiketype;
using LightState = Semaforo.eTrafficLightState;
using Location = WorldMap.eLocation;

namespace Tests
{
	/// <summary>The rider and bike setup, the world map, the season pass shop and the start of a round.</summary>
	public class SetupAndWorldMapTests : GameTest
	{
		/// <summary>
		/// Slider names for the six bike stats; each slider must show a value from 0.01 to 1, so no
		/// stat reads as empty.
		/// </summary>
		private static readonly string[] Stats = { "PowerProgress", "SpeedProgress", "WeightProgress", "TractionProgress", "HandlingProgress", "BrakesProgress" };

		private Session OpenSetup()
		{
			Session lSession = StartGame();
			// Four seconds covers the signed-in intro, so the Play click lands on the main menu.
			lSession.Wait(4f);
			lSession.Execute("click ButtonPlay");
			return lSession;
		}

		private Session OpenWorldMap()
		{
			Session lSession = OpenSetup();
			lSession.Execute("click ButtonPlay");
			return lSession;
		}

		private static Button ButtonOf(string pName)
		{
			return Session.Find(pName).GetComponent<Button>();
		}

		private static bool ShopOpen()
		{
			// The shop counts as open when its panel can be found, so a closed shop must make Find
			// return null.
			return Session.Find("PanelShop") != null;
		}

		private static Location MapLocation()
		{
			return GameManager.Instance.CurrentWorldMapLocation;
		}

		/// <summary>What the store would do once paid: the shop's own Purchaser processes the pass.</summary>
		private static void BuyPass(Session pSession)
		{
			// The pass is built from its store ID and handed to the Purchaser on the shop panel,
			// so the shop must be open here; the one-frame wait gives the UI time to react.
			Product lPass = new Product("enduro_legends_pass", ProductType.NonConsumable);
			Session.Find("PanelShop").GetComponent<Purchaser>().ProcessPurchase(new PurchaseEventArgs(lPass));
			pSession.Wait(Session.FrameTime);
		}

		[Fact]
		public void SetupCyclesBikesAndColoursAndPlaySavesTheChoice()
		{
			Session lSession = OpenSetup();
			Assert.Equal("00_PlayerSetup_0", SceneManager.GetActiveScene().name);
			// The setup screen opens on the 250, the same default that player prefs give when
			// nothing is saved.
			Assert.Equal(BikeScript.GetBikeName(Bike._250), TextOf("TextBikeName"));
			Assert.Equal(BikeScript.GetEngineTypeStr(Bike._250), TextOf("TextEngineType"));
			Assert.All(Stats, pStat => Assert.InRange(Session.Find(pStat).GetComponent<Slider>().value, 0.01f, 1f));

			List<string> lNames = new List<string>();
			// Eight Next clicks show eight different names and end back on the 250, so the bike
			// list has eight entries and wraps around.
			for (int i = 0; i < 8; i++)
			{
				lSession.Execute("click ButtonNextBike");
				lNames.Add(TextOf("TextBikeName"));
			}
			Assert.Equal(8, lNames.Distinct().Count());
			Assert.Equal(BikeScript.GetBikeName(Bike._250), lNames[7]);
			// From the 250, one Previous step gives the 125 and a second wraps to the last bike,
			// the Six Days; one Next then returns to the 125.
			lSession.Execute("click ButtonPreviousBike");
			lSession.Execute("click ButtonPreviousBike");
			Assert.Equal(Bike._KTM450EXCSixDays, GameManager.Instance.Bike.BikeType);
			lSession.Execute("click ButtonNextBike");

			// Colours step from Blue to Orange to Red, and Previous brings the colour back to
			// Orange.
			lSession.Execute("click ButtonNextColor");
			Assert.Equal(Rider.eRiderType.Orange, GameManager.Instance.Rider.Ridertype);
			lSession.Execute("click ButtonNextColor");
			Assert.Equal(Rider.eRiderType.Red, GameManager.Instance.Rider.Ridertype);
			lSession.Execute("click ButtonPreviousColor");

			// Play saves the bike and colour on screen, here the 125 and Orange, and opens the
			// world map.
			lSession.Execute("click ButtonPlay");
			Assert.Equal("000_MenuWorldMap", SceneManager.GetActiveScene().name);
			Assert.Equal(Bike._125, BikeScript.GetBikeTypeFromPlayerPrefs());
			Assert.Equal(Rider.eRiderType.Orange, Rider.GetRiderTypeFromPlayerPrefs());
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void LeavingTheSetupWithoutPlayKeepsTheSavedColour()
		{
			Session lSession = OpenSetup();
			// The colour change is not saved when the screen is left by the main menu: on return
			// the rider is Blue, and Play then saves Blue.
			lSession.Execute("click ButtonNextColor");
			lSession.Execute("click ButtonMainMenu");
			lSession.Execute("click ButtonPlay");
			Assert.Equal(Rider.eRiderType.Blue, GameManager.Instance.Rider.Ridertype);
			lSession.Execute("click ButtonPlay");
			Assert.Equal(Rider.eRiderType.Blue, Rider.GetRiderTypeFromPlayerPrefs());
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void BikesLockByTypeUntilLikedRatedOrBought()
		{
			Session lSession = OpenSetup();
			// One step back from the default 250 is the 125, the first value, so the loop below
			// visits every bike type in enum order.
			lSession.Execute("click ButtonPreviousBike");
			Dictionary<Bike, bool> lFree = new Dictionary<Bike, bool>();
			for (Bike lBike = Bike._125; lBike <= Bike._KTM450EXCSixDays; lBike++)
			{
				// Play is enabled only on an unlocked bike, so its state stands for the lock.
				lFree[lBike] = ButtonOf("ButtonPlay").interactable;
				lSession.Execute("click ButtonNextBike");
			}
			// Only the 125 and the 250 start unlocked.
			Assert.Equal(new[] { Bike._125, Bike._250 }, lFree.Where(pBike => pBike.Value).Select(pBike => pBike.Key));

			// After the loop, Next has wrapped back to the 125; two more clicks reach the third
			// bike, which unlocks with a page like stored as a date.
			lSession.Execute("click ButtonNextBike");
			lSession.Execute("click ButtonNextBike");
			lSession.Execute("click ButtonUnlock");
			Assert.NotNull(UserProgress.LikedFacebookPageDate);
			Assert.True(ButtonOf("ButtonPlay").interactable);
			lSession.Execute("click ButtonNextBike");
			Assert.False(ButtonOf("ButtonPlay").interactable);
			// The fourth bike stays locked after the like and unlocks with a rating; once rated,
			// the fourth to sixth bikes can all be played.
			lSession.Execute("click ButtonUnlock");
			Assert.NotNull(UserProgress.RatedAppDate);
			for (int i = 0; i < 3; i++)
			{
				Assert.True(ButtonOf("ButtonPlay").interactable);
				lSession.Execute("click ButtonNextBike");
			}
			// The seventh bike, the Husqvarna TE300, opens the shop from Unlock, and Play stays
			// disabled while the shop is open.
			Assert.Equal(Bike._HusqvarnaTE300, GameManager.Instance.Bike.BikeType);
			lSession.Execute("click ButtonUnlock");
			Assert.True(ShopOpen());
			Assert.False(ButtonOf("ButtonPlay").interactable);
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void WorldMapShowsBestTimesFliesToATappedLocationAndGoStartsItsFirstRound()
		{
			// Saved before the map opens, so the Argentina panel has a best time to show.
			UserProgress.SaveBestScore(Location.Argentina, 83.25f);
			Session lSession = OpenWorldMap();
			Assert.Equal(TimingStage.GetTimeStr(83.25f), Session.Find("PanelArgentina").transform.Find("BestTime").GetComponent<Text>().text);
			// A location with no saved time shows a placeholder instead of a time.
			Assert.Equal("--:--:--", Session.Find("PanelIguazu").transform.Find("BestTime").GetComponent<Text>().text);
			lSession.Wait(3.5f);

			int lArrivals = 0;
			// Counts the plane's arrival events; the handler is removed after the flight because
			// the event is static and would otherwise go on counting in later tests.
			EventHandler lCountArrival = (pSender, pArgs) => lArrivals++;
			WorldMapPlane.PlaneArrivedToLocation += lCountArrival;
			lSession.Execute("tap MarkerArgentina");
			// The tap sets the current location at once, before the plane has moved.
			Assert.Equal(Location.Argentina, MapLocation());
			lSession.Wait(0.2f);
			// During the flight Go is disabled and no arrival has fired yet.
			Assert.False(ButtonOf("ButtonGo").interactable);
			Assert.Equal(0, lArrivals);
			lSession.Wait(1f);
			WorldMapPlane.PlaneArrivedToLocation -= lCountArrival;
			Vector2 lPlane = Session.Find("Plane").transform.position;
			// 1.2 s after the tap the plane is within 0.1 units of the location's map point, and
			// the event has fired exactly once.
			Assert.True(Vector2.Distance(lPlane, WorldMap.MapLocations[Location.Argentina].Key) <= 0.1f);
			Assert.Equal(1, lArrivals);

			// Go loads round 0 of the selected location; for Argentina that is 04_PeritoMoreno.
			lSession.Execute("click ButtonGo");
			lSession.Wait(0.5f);
			Assert.Equal("04_PeritoMoreno_0", SceneManager.GetActiveScene().name);
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void PassIsOfferedUnpaidUntilBoughtThenUnlocksItsBikesAndLocations()
		{
			Session lSession = OpenSetup();
			// Two steps back from the 250 reach the Six Days bike, whose Unlock opens the shop.
			lSession.Execute("click ButtonPreviousBike");
			lSession.Execute("click ButtonPreviousBike");
			lSession.Execute("click ButtonUnlock");
			// Buy alone does not complete a purchase: the pass stays unowned and Buy stays
			// enabled.
			lSession.Execute("click ButtonBuy");
			lSession.Wait(0.5f);
			Assert.False(Purchaser.LegendsEnduroPassPurchased);
			Assert.True(ButtonOf("ButtonBuy").interactable);
			Assert.Equal("SOUNDS GOOD", LabelOf("ButtonBuy"));

			// Once the purchase is processed the pass is owned and Buy is disabled, and after
			// leaving the shop the Six Days bike can be played.
			BuyPass(lSession);
			Assert.True(Purchaser.LegendsEnduroPassPurchased);
			Assert.False(ButtonOf("ButtonBuy").interactable);
			lSession.Execute("click ButtonExit");
			Assert.True(ButtonOf("ButtonPlay").interactable);

			lSession.Execute("click ButtonPlay");
			// On the map the China lock is hidden and its marker can be tapped, so the pass also
			// unlocks locations.
			Assert.False(Session.Find("PanelChina").transform.Find("Lock").gameObject.activeSelf);
			lSession.Execute("tap MarkerChina");
			Assert.Equal(Location.China, MapLocation());
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void WorldMapSendsPassLocationsToTheShopUntilThePassIsBought()
		{
			Session lSession = OpenWorldMap();
			// Without the pass the China marker is not shown at all.
			Assert.Null(Session.Find("MarkerChina"));
			lSession.Execute("click ButtonPreviousLocation");
			Assert.Equal(Location.Iguazu, MapLocation());
			// Previous lands on Iguazu; the shop stays closed through the first three Next steps,
			// and the fourth lands on Yosemite and opens it.
			for (int i = 0; i < 4; i++)
			{
				Assert.False(ShopOpen());
				lSession.Execute("click ButtonNextLocation");
			}
			Assert.Equal(Location.Yosemite, MapLocation());
			Assert.True(ShopOpen());
			// Clicking the panel of each later pass location opens the shop again, and the current
			// location stays Yosemite, so a locked location is not selected.
			foreach (string lPanel in new[] { "PanelSanFrancisco", "PanelSpain", "PanelCancun", "PanelChina" })
			{
				lSession.Execute("click ButtonExit");
				lSession.Execute("click " + lPanel);
				Assert.True(ShopOpen());
			}
			Assert.Equal(Location.Yosemite, MapLocation());

			// Buying the pass closes the shop, and Next now moves past Yosemite to San Francisco.
			BuyPass(lSession);
			Assert.False(ShopOpen());
			lSession.Execute("click ButtonNextLocation");
			Assert.Equal(Location.SanFrancisco, MapLocation());
			// After the China panel is clicked, Next gives China and Previous goes back to Cancun,
			// so Cancun comes right before China in the order.
			lSession.Execute("click PanelChina");
			lSession.Execute("click ButtonNextLocation");
			Assert.Equal(Location.China, MapLocation());
			lSession.Execute("click ButtonPreviousLocation");
			Assert.Equal(Location.Cancun, MapLocation());
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void CountdownStartsTheRoundUnlessTheShopIsOpen()
		{
			Session lSession = OpenWorldMap();
			lSession.Wait(3.5f);
			// 3.5 s after the map opens, the Go button counts down and reads 5.
			Assert.Equal("5", LabelOf("ButtonGo"));
			lSession.Execute("click ButtonShop");
			// The shop stays open for 7 s, longer than the countdown had left, and the map scene
			// stays loaded.
			lSession.Wait(7f);
			lSession.Execute("click ButtonExit");
			Assert.Equal("000_MenuWorldMap", SceneManager.GetActiveScene().name);
			// After the shop closes the round is still not loaded at 4.5 s but is by 6 s, so the
			// countdown runs again only once the shop is closed, and Go then starts the first
			// Iguazu round.
			lSession.Wait(4.5f);
			Assert.Equal("000_MenuWorldMap", SceneManager.GetActiveScene().name);
			lSession.Wait(1.5f);
			Assert.Equal("08_Iguazu_0", SceneManager.GetActiveScene().name);
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void RoundStartsOnGreenThenGasDrivesTheRearWheelAndTheStickLeansBikeAndRider()
		{
			Session lSession = StartGame();
			lSession.Wait(4f);
			// Time is measured from the load call, and the light's timing below is checked against
			// it.
			float lLoadTime = Time.time;
			GameManager.Instance.LoadScene("08_Iguazu_0");
			lSession.Wait(0.5f);
			// Gas is held from the start, so any motor speed before green would show that input
			// got through.
			lSession.Execute("press GasPanel");
			HingeJoint2D lRearWheel = Session.Find("RearWheel").GetComponent<HingeJoint2D>();
			SemaforoStartRace lLight = Session.Find("Semaforo").GetComponent<SemaforoStartRace>();
			List<LightState> lLights = new List<LightState>();
			// Polls once a frame until the light turns green, with a 6 s cap so a stuck light ends
			// the loop; each new light state is recorded once.
			while (lLight.State != LightState.Green && Time.time - lLoadTime < 6f)
			{
				if (lLights.Count == 0 || lLights[lLights.Count - 1] != lLight.State)
				{
					lLights.Add(lLight.State);
				}
				// Before green, bike input stays off and the rear wheel motor speed stays at zero
				// although gas is held.
				Assert.False(BikeScript.BikeInputEnabled);
				Assert.Equal(0f, lRearWheel.motor.motorSpeed);
				lSession.Wait(Session.FrameTime);
			}
			// The light goes off, red and yellow, then turns green between 4.4 and 4.8 s after the
			// load call.
			Assert.Equal(new[] { LightState.OFF, LightState.Red, LightState.Yellow }, lLights);
			Assert.InRange(Time.time - lLoadTime, 4.4f, 4.8f);

			// 0.2 s after green the held gas drives the rear wheel motor.
			lSession.Wait(0.2f);
			Assert.True(BikeScript.BikeInputEnabled);
			Assert.True(lRearWheel.useMotor);
			Assert.True(lRearWheel.motor.motorSpeed > 0f);

			Rigidbody2D lBike = GameManager.Instance.Bike.GetComponent<Rigidbody2D>();
			DistanceJoint2D[] lLean = GameManager.Instance.Rider.GetComponents<DistanceJoint2D>();
			lSession.Execute("release GasPanel");
			// A touch joystick value of 0.1 turns the bike with positive, counter-clockwise
			// angular velocity and enables the third distance joint instead of the first.
			lSession.Execute("press JoystickPanel 0.1");
			lSession.Wait(0.1f);
			Assert.True(lBike.angularVelocity > 0f);
			Assert.True(lLean[2].enabled && !lLean[0].enabled);

			// With touch input off, the horizontal axis takes over; at 1 it turns the bike the
			// other way and swaps the joints, first on and third off.
			UserSettings.UseTouchInput = false;
			float lBackLean = lBike.angularVelocity;
			lSession.Execute("axis Horizontal 1");
			lSession.Wait(0.1f);
			Assert.True(lBike.angularVelocity < lBackLean);
			Assert.True(lLean[0].enabled && !lLean[2].enabled);
			Assert.Empty(Engine.Exceptions);
		}
	}
}
