/*
 * Integration tests for a running game session that is driven by text commands, timed waits and
 * direct edits to physics bodies, with assertions on scene objects looked up by name. A session
 * reaches a round in one of three ways: StartRound, a direct scene load (LoadRound), or the menu
 * path through the world map (StartRoundFromWorldMap). Within a round, RideTo teleports the bike
 * along the level, where world objects sit at WorldObjects positions. Small readers return light
 * states, z angles, sprite names and the engine clips that can be heard. Each test exercises one
 * group of objects or presentation features and most end by requiring that the engine recorded no
 * exceptions.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	/// <summary>The world objects along the level layout, and the presentation and sound of a round.</summary>
	public class WorldObjectsTests : GameTest
	{
		/// <summary>Carries the player so the rider (0.15 behind the bike) stands at pX, pY + 0.8.</summary>
		private static void RideTo(Session pSession, float pX, float pY = 0.7f)
		{
			// Invariant culture keeps the decimal point a dot on any locale, so the command parses
			// the same everywhere; for example pX = 10 sends "move 10.15 0.7".
			pSession.Execute(string.Format(CultureInfo.InvariantCulture, "move {0} {1}", pX + 0.15f, pY));
		}

		/// <summary>Loads the first round and returns on the frame its objects are built, long before green.</summary>
		private Session LoadRound()
		{
			Session lSession = StartGame();
			lSession.Wait(4f);
			GameManager.Instance.LoadScene("08_Iguazu_0");
			// Polls one frame at a time with no upper limit, and uses the appearance of the Decal
			// object as the sign that the round's objects exist.
			while (Session.Find("Decal") == null)
			{
				lSession.Wait(Session.FrameTime);
			}
			return lSession;
		}

		/// <summary>Starts the first round as a player does, from the setup and the world map's Go.</summary>
		private Session StartRoundFromWorldMap()
		{
			Session lSession = StartGame();
			lSession.Wait(4f);
			// Two ButtonPlay clicks lead to the screen whose ButtonGo is then awaited.
			lSession.Execute("click ButtonPlay");
			lSession.Execute("click ButtonPlay");
			// Waits up to 600 frames for Go to become interactable, then clicks it even if it
			// never did.
			for (int i = 0; i < 600 && !Get<Button>("ButtonGo").interactable; i++)
			{
				lSession.Wait(Session.FrameTime);
			}
			lSession.Execute("click ButtonGo");
			lSession.Wait(5f);
			return lSession;
		}

		/// <summary>
		/// If the object is not found, the call on the null result throws a NullReferenceException,
		/// which fails the test.
		/// </summary>
		private static T Get<T>(string pName) where T : Component
		{
			return Session.Find(pName).GetComponent<T>();
		}

		/// <summary>Which of the red, yellow and green lights of the object's traffic light are on.</summary>
		private static bool[] Lights(string pOwner)
		{
			Transform lLight = Session.Find(pOwner).transform.Find("Semaforo");
			// The array order is always red, yellow, green, matching the expected arrays in the
			// tests; a light counts as on when its LensFlare is enabled.
			return new[] { "RedLight", "YellowLight", "GreenLight" }.Select(pName => lLight.Find(pName).GetComponent<LensFlare>().enabled).ToArray();
		}

		private static float Angle(string pName)
		{
			// DeltaAngle maps eulerAngles.z from 0..360 into -180..180, so a reading of 348
			// becomes -12 and tilts can be compared with signed values.
			return Mathf.DeltaAngle(0f, Session.Find(pName).transform.eulerAngles.z);
		}

		/// <summary>The engine clips playing at more than half volume.</summary>
		private static string[] EngineHeard()
		{
			// Only sources above half volume count, so a clip that is faded low is not treated as
			// heard.
			return Get<BikeAudioMixer>("BikeAudio").GetComponents<AudioSource>().Where(pSource => pSource.isPlaying && pSource.volume > 0.5f)
				.Select(pSource => pSource.clip.name).ToArray();
		}

		private static string SpriteOf(string pName)
		{
			return Get<SpriteRenderer>(pName).sprite.name;
		}

		private static bool[] TwinWheels()
		{
			// Front wheel first, then rear; each entry tells whether that visual's BackWheel child
			// is active.
			return new[] { "FakeVisuals_FrontWheel", "FakeVisuals_RearWheel" }.Select(pWheel => Session.Find(pWheel).transform.Find("BackWheel").gameObject.activeSelf).ToArray();
		}

		[Fact]
		public void ForkliftAndZipLineLightUpRedYellowGreenThenGo()
		{
			Session lSession = StartRound();
			// After arrival the lights go red at 1 s, yellow by 2.5 s and green by 4 s; at green
			// the basket is still at height 2, and 5 s later it is at 6.
			RideTo(lSession, WorldObjects.ForkliftX);
			lSession.Wait(1f);
			Assert.Equal(new[] { true, false, false }, Lights("Forklift"));
			lSession.Wait(1.5f);
			Assert.Equal(new[] { false, true, false }, Lights("Forklift"));
			lSession.Wait(1.5f);
			Assert.Equal(new[] { false, false, true }, Lights("Forklift"));
			Assert.Equal(2f, Session.Find("Cesta").transform.position.y);
			lSession.Wait(5f);
			Assert.Equal(6f, Session.Find("Cesta").transform.position.y, 3);
			Assert.Equal(1f, Session.Find("Pilares").transform.position.y, 3);

			// With the rider lifted to the basket's height, the basket returns to 2 and the
			// pillars drop from 1 to -1 within 9 s.
			RideTo(lSession, WorldObjects.ForkliftX, 4.7f);
			lSession.Wait(9f);
			Assert.Equal(2f, Session.Find("Cesta").transform.position.y, 3);
			Assert.Equal(-1f, Session.Find("Pilares").transform.position.y, 3);

			RideTo(lSession, WorldObjects.TirolinaX);
			// Green is already on at 4.4 s while the fixed joint still holds the anchor; 0.2 s
			// later the fixed joint is off and the slider joint carries it.
			lSession.Wait(4.4f);
			Assert.Equal(new[] { false, false, true }, Lights("Tirolina"));
			Assert.True(Get<FixedJoint2D>("Anchor").enabled);
			lSession.Wait(0.2f);
			Assert.False(Get<FixedJoint2D>("Anchor").enabled);
			Assert.True(Get<SliderJoint2D>("Anchor").enabled);

			Rigidbody2D lAnchor = Get<Rigidbody2D>("Anchor");
			// A unit vector 15 degrees below horizontal, about (0.966, -0.259), which the test
			// uses as the direction down the line.
			Vector2 lDownTheLine = new Vector2(Mathf.Cos(-15f * Mathf.Deg2Rad), Mathf.Sin(-15f * Mathf.Deg2Rad));
			// At half the line and 25 units/s there are no sparks. At 80% they appear together
			// with the anchor's sound, and slowing to 10 units/s removes both.
			lAnchor.position += lDownTheLine * WorldObjects.ZipLineLength * 0.5f;
			lAnchor.velocity = lDownTheLine * 25f;
			lSession.Wait(0.1f);
			Assert.Null(Session.Find("Sparks"));
			lAnchor.position += lDownTheLine * WorldObjects.ZipLineLength * 0.3f;
			lSession.Wait(0.1f);
			Assert.NotNull(Session.Find("Sparks"));
			Assert.True(Get<AudioSource>("Anchor").isPlaying);
			lAnchor.velocity = lDownTheLine * 10f;
			lSession.Wait(0.1f);
			Assert.Null(Session.Find("Sparks"));
			Assert.False(Get<AudioSource>("Anchor").isPlaying);
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void SeesawTiltsPendulumIsPushedOutwardPlatformTurnsAndBranchSpringsBack()
		{
			Session lSession = StartRound();
			// Standing 3 units left of the seesaw gives +12 degrees (counterclockwise) and
			// standing 3 right gives -12.
			RideTo(lSession, WorldObjects.BalancinX - 3f);
			Assert.Equal(12f, Angle("BalancinPlatform"), 3);
			RideTo(lSession, WorldObjects.BalancinX + 3f);
			Assert.Equal(-12f, Angle("BalancinPlatform"), 3);

			GameObject lPendulum = Session.Find("ObstaclePendulum");
			// The expected pivot sits 2.165 above y = 3 at PendulumX; the rope's second point is
			// the same pivot drawn at z = -1.
			Vector2 lPivot = new Vector2(WorldObjects.PendulumX, 3f + 2.165f);
			Assert.Equal(lPivot, lPendulum.GetComponent<DistanceJoint2D>().connectedAnchor);
			Assert.Equal(new Vector3(lPivot.x, lPivot.y, -1f), lPendulum.GetComponent<LineRenderer>().GetPosition(1));
			Rigidbody2D lBob = lPendulum.GetComponent<Rigidbody2D>();
			Assert.True(lBob.position.x < WorldObjects.PendulumX);
			// The bob rests left of the pivot, so a leftward speed of 1 is outward and grows past
			// 1.2 within 0.1 s, while a rightward speed of 1 stays exactly 1.
			lBob.velocity = new Vector2(-1f, 0f);
			lSession.Wait(0.1f);
			Assert.True(lBob.velocity.x < -1.2f);
			lBob.velocity = new Vector2(1f, 0f);
			lSession.Wait(0.1f);
			Assert.Equal(1f, lBob.velocity.x);

			float lTurn = Angle("RotatingPlatform");
			int lFramesLit = 0;
			// Over 300 frames the platform turns 100 degrees clockwise, and the left red light is
			// on in 238 to 242 of those frames, about four fifths.
			for (int i = 0; i < 300; i++)
			{
				lSession.Wait(Session.FrameTime);
				lFramesLit += Get<Light>("RedLightLeft").enabled ? 1 : 0;
			}
			Assert.Equal(-100f, Mathf.DeltaAngle(lTurn, Angle("RotatingPlatform")), 0);
			Assert.InRange(lFramesLit, 238, 242);

			Rigidbody2D lBranch = Get<Rigidbody2D>("Rama");
			// Tilting the branch either way gives it angular velocity back toward zero, which
			// shows a restoring spring.
			lBranch.rotation = 15f;
			lSession.Wait(0.05f);
			Assert.True(lBranch.angularVelocity < 0f);
			lBranch.rotation = -15f;
			lBranch.angularVelocity = 0f;
			lSession.Wait(0.05f);
			Assert.True(lBranch.angularVelocity > 0f);
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void BirdsPatrolWindGustsAnimationsWanderOrWakeUpAtRandomAndTheWalkerFollowsTheStick()
		{
			Session lSession = LoadRound();
			WakeUpAnimationStartTime lWakeUp = Get<WakeUpAnimationStartTime>("WakeUpAnimationStartTime");
			// A manual start point replaces the random one, so after one frame the clip time must
			// equal 0.75 of its length plus that frame; with a 2 s clip, for example, that is 1.5
			// s plus one frame.
			lWakeUp.UseRandomStartTime = false;
			lWakeUp.ManualStartTime01 = 0.75f;
			lSession.Wait(Session.FrameTime);
			Animator lAnimator = Get<Animator>("WakeUpAnimationStartTime");
			Assert.Equal(WorldObjects.AnimationClip, lAnimator.CurrentState);
			Assert.Equal(0.75f * WorldObjects.AnimationClipLength + Session.FrameTime, lAnimator.CurrentTime, 3);
			AudioSource lAnimationSound = Get<AudioSource>("WakeUpAnimationStartTime");
			bool lSoundPlayed = false;
			Transform lBird = Session.Find("BirdPatrol").transform;
			SpriteRenderer lBirdSprite = lBird.GetComponent<SpriteRenderer>();
			Rigidbody2D lWind = Get<Rigidbody2D>("WindForce");
			Transform lWanderer = Session.Find("RandomAnimation").transform;
			List<float> lBirdX = new List<float>();
			List<bool> lFacingRight = new List<bool>();
			HashSet<float> lGustAngles = new HashSet<float>();
			// Samples 540 frames of the bird, the wind body, the wanderer and the animation sound.
			for (int i = 0; i < 540; i++)
			{
				Vector2 lBefore = lWind.velocity;
				lSession.Wait(Session.FrameTime);
				lBirdX.Add(lBird.position.x);
				lFacingRight.Add(lBirdSprite.flipX);
				Vector2 lGust = lWind.velocity - lBefore;
				// Each frame's change in wind velocity must not point left and must not exceed 10
				// units/s² times the fixed step, with a small tolerance.
				Assert.True(lGust.x >= 0f && lGust.magnitude <= 10f * Time.fixedDeltaTime + 1e-4f);
				// Directions rounded to whole degrees; more than five distinct values shows that
				// the gust direction varies.
				lGustAngles.Add(Mathf.Round(Mathf.Atan2(lGust.y, lGust.x) * Mathf.Rad2Deg));
				Assert.InRange(lWanderer.position.x, WorldObjects.RandomAnimationX - 10f, WorldObjects.RandomAnimationX + 10f);
				lSoundPlayed |= lAnimationSound.isPlaying;
			}
			Assert.True(lSoundPlayed);
			// The bird's path must reach within 0.1 of 10 units either side of BirdX.
			Assert.InRange(lBirdX.Min(), WorldObjects.BirdX - 10.1f, WorldObjects.BirdX - 9.9f);
			Assert.InRange(lBirdX.Max(), WorldObjects.BirdX + 9.9f, WorldObjects.BirdX + 10.1f);
			for (int i = 1; i < lBirdX.Count; i++)
			{
				// flipX from the previous frame must equal whether the bird moved right this
				// frame, so a flipped sprite means facing right.
				Assert.Equal(lFacingRight[i - 1], lBirdX[i] > lBirdX[i - 1]);
			}
			Assert.True(lGustAngles.Count > 5);
			WindForce lWindForce = Get<WindForce>("WindForce");
			// Pins the force at 10, and sets a zero period so the next frame picks a new gust; the
			// 1000 s period then holds that gust steady.
			lWindForce.MinForce = lWindForce.MaxForce = 10f;
			lWindForce.ChangePeriod = 0f;
			lSession.Wait(Session.FrameTime);
			lWindForce.ChangePeriod = 1000f;
			// 60 frames at 1/60 s and 120 frames at 1/120 s both span one second, and each must
			// add about 10 to the wind velocity, so the push scales with time rather than with the
			// frame count.
			foreach (int lFramesPerSecond in new[] { 60, 120 })
			{
				Vector2 lStart = lWind.velocity;
				for (int i = 0; i < lFramesPerSecond; i++)
				{
					Engine.RunFrame(1f / lFramesPerSecond);
				}
				Assert.InRange((lWind.velocity - lStart).magnitude, 9.7f, 10.3f);
			}
			Assert.NotEqual(new Vector3(WorldObjects.RandomAnimationX, 6f, 0f), lWanderer.position);

			Rigidbody2D lWalker = Get<Rigidbody2D>("WalkingPlayer");
			// Stick value 0 drives the walker left at speed 1 with a flipped sprite, and value 1
			// drives it right unflipped.
			lSession.Execute("press JoystickPanel 0");
			lSession.Wait(0.1f);
			Assert.Equal(-1f, lWalker.velocity.x);
			Assert.True(Get<SpriteRenderer>("WalkingPlayer").flipX);
			lSession.Execute("press JoystickPanel 1");
			lSession.Wait(0.1f);
			Assert.Equal(1f, lWalker.velocity.x);
			Assert.False(Get<SpriteRenderer>("WalkingPlayer").flipX);
			// Each UpArrow press adds 4 to the vertical speed; after three presses, for example,
			// it must read 12.
			for (int i = 1; i <= 6; i++)
			{
				lSession.Execute("key UpArrow");
				lSession.Wait(5 * Session.FrameTime);
				Assert.Equal(4f * i, lWalker.velocity.y, 3);
			}
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void ZonesSetCameraDragAndTimeStepAndTheTutorialBubblePausesWithACountdown()
		{
			Session lSession = StartRound();
			Text lCameraText = Get<Text>("Camera");
			Assert.Equal("CameraManager: NONE", lCameraText.text);
			// Entering the zone names the active camera manager, and within 2 s the camera size
			// settles between 5.8 and 6.
			RideTo(lSession, WorldObjects.CameraManagerX);
			lSession.Wait(2f);
			Assert.StartsWith("CameraManager: CameraManager MinY: ", lCameraText.text);
			Assert.InRange(Camera.main.orthographicSize, 5.8f, 6f);

			Rigidbody2D lBike = GameManager.Instance.Bike.GetComponent<Rigidbody2D>();
			float lDrag = lBike.angularDrag;
			// The reduced drag of 0.05 is still set 4.9 s after the reducer is entered and is
			// restored by 5.3 s; the later zone sets the fixed time step.
			RideTo(lSession, WorldObjects.AngularDragReducerX);
			lSession.Wait(0.1f);
			Assert.Equal(0.05f, lBike.angularDrag);
			RideTo(lSession, WorldObjects.FixedTimeStepX);
			lSession.Wait(4.8f);
			Assert.Equal(0.05f, lBike.angularDrag);
			lSession.Wait(0.4f);
			Assert.Equal(lDrag, lBike.angularDrag);
			Assert.Equal(WorldObjects.FixedTimeStep, Time.fixedDeltaTime);

			Text lClock = Get<Text>("TextTime");
			RideTo(lSession, WorldObjects.BocadilloX);
			// One frame at the bubble stops time, starts the tutorial sound and shows the
			// localized stick hint in yellow with a countdown from 3.
			lSession.Wait(Session.FrameTime);
			string lPausedAt = lClock.text;
			Assert.Equal(0f, Time.timeScale);
			Assert.True(Get<AudioSource>("BocadilloTutorial").isPlaying);
			Text lMessage = Get<Text>("Bocadillo");
			Assert.Equal(LocalizedStringCollection.GetString(LocalizedStringCollection.eStringID.ID_TUT_STICK_LEFT_RIGHT), lMessage.text);
			Assert.Equal(Color.yellow, lMessage.color);
			Assert.Equal("3", Session.Find("ResetCounter").transform.Find("Text").GetComponent<Text>().text);
			// The countdown advances while timeScale is 0 and the race clock stays frozen; about 3
			// s after the bubble appears, time resumes and the counter is gone.
			lSession.Wait(1.5f);
			Assert.Equal("2", Session.Find("ResetCounter").transform.Find("Text").GetComponent<Text>().text);
			Assert.Equal(lPausedAt, lClock.text);
			lSession.Wait(1.6f);
			Assert.Equal(1f, Time.timeScale);
			Assert.Null(Session.Find("ResetCounter"));
			Assert.NotEqual(lPausedAt, lClock.text);

			// Leaving and re-entering the bubble must not pause again, so the bubble fires once.
			RideTo(lSession, WorldObjects.BocadilloX - 5f);
			RideTo(lSession, WorldObjects.BocadilloX);
			Assert.Equal(1f, Time.timeScale);
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void LoopSwapsItsCollidersByItsTriggers()
		{
			Session lSession = StartRound();
			EdgeCollider2D lOuter = Get<EdgeCollider2D>("Loop");
			EdgeCollider2D lInner = Get<EdgeCollider2D>("LoopIN");
			Assert.True(lOuter.enabled && !lInner.enabled);
			// The trigger 5 units before the loop swaps to the inner collider, and the one 5 units
			// after swaps back. Placing the rider at the top of the loop after re-entering also
			// leaves the outer one enabled.
			RideTo(lSession, WorldObjects.LoopX - 5f);
			Assert.True(!lOuter.enabled && lInner.enabled);
			RideTo(lSession, WorldObjects.LoopX + 5f);
			Assert.True(lOuter.enabled && !lInner.enabled);
			RideTo(lSession, WorldObjects.LoopX - 5f);
			RideTo(lSession, WorldObjects.LoopX, 7.2f);
			Assert.True(lOuter.enabled && !lInner.enabled);
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void DecalVanishesAfterItsLifetime()
		{
			Session lSession = LoadRound();
			// The decal still exists 4.9 s after the round's objects appear and is gone by 5.1 s.
			lSession.Wait(4.9f);
			Assert.NotNull(Session.Find("Decal"));
			lSession.Wait(0.2f);
			Assert.Null(Session.Find("Decal"));
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void EngineSoundFollowsGasSpeedAndAirAndIsMutedWhilePaused()
		{
			Session lSession = StartRound();
			Assert.Contains("250_IdleLowSpeed", EngineHeard());
			// Half gas selects the mid-gas rev clip alone and full gas the full-gas clip alone;
			// once airborne at half gas, the full-gas clip keeps playing.
			lSession.Execute("press GasPanel 0.5");
			lSession.Wait(0.5f);
			Assert.Equal(new[] { "250_RevUp_MidGas" }, EngineHeard());
			lSession.Execute("press GasPanel 1");
			lSession.Wait(0.5f);
			Assert.Equal(new[] { "250_RevUp_FullGas" }, EngineHeard());
			lSession.Execute("press GasPanel 0.5");
			RideTo(lSession, 10f, 5f);
			lSession.Wait(0.5f);
			Assert.Equal(new[] { "250_RevUp_FullGas" }, EngineHeard());

			RideTo(lSession, 10f);
			GameManager.Instance.Bike.GetComponent<Rigidbody2D>().velocity = new Vector2(15f, 0f);
			Rigidbody2D lRearWheel = Get<Rigidbody2D>("RearWheel");
			// Matches the rear wheel's spin to rolling at 15 units/s: ω = v / r in radians
			// converted to degrees, negative for clockwise, so r = 0.5 gives about -1719 deg/s.
			lRearWheel.angularVelocity = -15f / lRearWheel.GetComponent<CircleCollider2D>().radius * Mathf.Rad2Deg;
			lSession.Execute("press GasPanel 1");
			lSession.Wait(2.5f);
			lSession.Execute("release GasPanel");
			lSession.Wait(0.5f);
			// Sorting makes the check independent of source order; after gas is released at speed,
			// both the high-speed idle and rev-down clips are above half volume.
			Assert.Equal(new[] { "250_IdleHighSpeed", "250_RevDownHighSpeed" }, EngineHeard().OrderBy(pName => pName));

			// Pausing with Escape silences every engine clip, and continuing brings back the
			// high-speed idle.
			lSession.Execute("key Escape");
			Assert.Empty(EngineHeard());
			lSession.Execute("click ButtonPauseMenuContinue");
			Assert.Contains("250_IdleHighSpeed", EngineHeard());
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void SkinsFollowTheChosenBikeAndColourAndTheQuadGetsATwinWheel()
		{
			Session lSession = StartGame();
			lSession.Wait(4f);
			lSession.Execute("click ButtonPlay");
			// The default choice shows the Bike2 sprite set and standard rider parts with no twin
			// wheels.
			Assert.Equal("Bike2_0", SpriteOf("Bike1_Main"));
			Assert.Equal("Bike2_1", SpriteOf("FakeVisuals_SuspFront"));
			Assert.Equal("RiderParts_0", SpriteOf("Rider"));
			Assert.Equal(new[] { false, false }, TwinWheels());

			// Two steps forward reach the Bike4 set, which turns on both twin wheels with the quad
			// wheel sprite; the next colour switches the rider parts to the orange set.
			lSession.Execute("click ButtonNextBike");
			lSession.Execute("click ButtonNextBike");
			Assert.Equal("Bike4_0", SpriteOf("Bike1_Main"));
			Assert.Equal("Bike4_2", SpriteOf("FakeVisuals_SuspBack"));
			Assert.Equal(new[] { true, true }, TwinWheels());
			Assert.Equal("WheelQuad", SpriteOf("BackWheel"));

			lSession.Execute("click ButtonNextColor");
			Assert.Equal("RiderParts_Orange_0", SpriteOf("Rider"));
			Assert.Equal("RiderParts_Orange_1", SpriteOf("RiderParts_Head"));
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void WheelsCastShadowsOnTheGroundAndThrowTheParticlesOfTheirSurface()
		{
			Session lSession = StartRound();
			TractionWheel lWheel = Get<TractionWheel>("RearWheel");
			Transform lShadow = Session.Find("WheelShadowRear").transform;
			foreach (eSurfaceType lSurface in new[] { eSurfaceType.Leaves, eSurfaceType.Mud, eSurfaceType.Snow, eSurfaceType.Sand, eSurfaceType.Cement })
			{
				int lIndex = Array.IndexOf(WorldObjects.Surfaces, lSurface.ToString());
				// Places the wheel at the middle of the surface's strip; for example, index 2 with
				// width 10 gives SurfacesMinX + 25.
				RideTo(lSession, WorldObjects.SurfacesMinX + (lIndex + 0.5f) * WorldObjects.SurfaceWidth);
				lSession.Wait(0.1f);
				// Collects the surfaces whose particle group has any emitter enabled; only the
				// surface under the wheel may emit, and cement emits nothing.
				eSurfaceType[] lEmitting = lWheel.mParticles.Where(pPair => pPair.Value.Any(pParticles => pParticles.mParticles.emission.enabled)).Select(pPair => pPair.Key).ToArray();
				Assert.Equal(lSurface == eSurfaceType.Cement ? new eSurfaceType[0] : new[] { lSurface }, lEmitting);
			}
			// On the ground the shadow sits under the wheel at y = 0 and is fully opaque.
			Assert.Equal(lWheel.transform.position.x, lShadow.position.x, 3);
			Assert.Equal(0f, lShadow.position.y, 3);
			Assert.Equal(1f, lShadow.GetComponent<SpriteRenderer>().color.a, 3);

			// At height 1.2 the shadow stays on the ground but partly fades, and at height 3 it is
			// fully transparent.
			RideTo(lSession, 300f, 1.2f);
			lSession.Wait(0.1f);
			Assert.Equal(0f, lShadow.position.y, 3);
			Assert.InRange(lShadow.GetComponent<SpriteRenderer>().color.a, 0.1f, 0.9f);
			RideTo(lSession, 300f, 3f);
			lSession.Wait(0.1f);
			Assert.Equal(0f, lShadow.GetComponent<SpriteRenderer>().color.a);
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void ForkSlidesAlongTheSuspensionWithTheFrontWheel()
		{
			Session lSession = StartRound();
			Transform lBike = GameManager.Instance.Bike.transform;
			Transform lWheel = Session.Find("FrontWheel").transform;
			// Rotating -right by 115 degrees points at 295 degrees, so the travel is 0.3 × (0.423,
			// -0.906) in the bike's frame; the wheel is moved there in world space.
			Vector3 lTravel = Quaternion.Euler(0f, 0f, 115f) * -Vector3.right * 0.3f;
			Vector3 lExtended = lBike.worldToLocalMatrix.MultiplyPoint(lWheel.position) + lTravel;
			lWheel.position = lBike.localToWorldMatrix.MultiplyPoint(lExtended);
			lSession.Wait(Session.FrameTime);
			// After one frame the fork visual's local position must match the moved wheel point
			// within 0.001.
			Assert.True(Vector3.Distance(lExtended, Session.Find("FakeVisuals_SuspFront").transform.localPosition) < 0.001f);
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void DestroyingThePlayerTakesItsBloodAndWheelParticlesWithIt()
		{
			Session lSession = StartRound();
			string[] lEffects = { "Blood_Prefab(Clone)", "Leaves_Prefab(Clone)", "Sand_Prefab(Clone)", "Mud_Prefab(Clone)", "Snow_Prefab(Clone)" };
			// Nine effect clones at the root, counted over blood and the four surface particle
			// names.
			Assert.Equal(9, Engine.RootObjects().Count(pRoot => lEffects.Contains(pRoot.name)));
			UnityEngine.Object.Destroy(GameManager.Instance.Player);
			// Object.Destroy takes effect after the current frame, so the check waits two frames
			// before requiring every clone to be gone.
			lSession.Wait(2 * Session.FrameTime);
			Assert.DoesNotContain(Engine.RootObjects(), pRoot => lEffects.Contains(pRoot.name));
		}

		[Fact]
		public void NightRoundsLightTheHeadlightAndTintTheSprites()
		{
			Session lSession = StartRound("07_Yosemite_0");
			// On the night round the headlight is on, and each listed sprite uses the night shader
			// tinted with the scene lighting's colour.
			SceneLighting lNight = GameManager.Instance.CurrentSceneLighting;
			Assert.True(Get<Light>("Spotlight").enabled);
			foreach (string lSprite in new[] { "AdaptToSceneLighting", "Bike1_Main", "Rider" })
			{
				Material lMaterial = Get<SpriteRenderer>(lSprite).material;
				Assert.Equal("NightTimeShader", lMaterial.shader.name);
				Assert.Equal(lNight.TintColor, lMaterial.GetColor("_Color"));
			}

			// Loading a day round afterwards must turn the headlight off and return the bike and
			// rider to the daylight shader in white.
			GameManager.Instance.LoadScene("08_Iguazu_0");
			lSession.Wait(5f);
			Assert.False(Get<Light>("Spotlight").enabled);
			foreach (string lSprite in new[] { "Bike1_Main", "Rider" })
			{
				Assert.Equal("DayLightShader", Get<SpriteRenderer>(lSprite).material.shader.name);
				Assert.Equal(Color.white, Get<SpriteRenderer>(lSprite).material.GetColor("_Color"));
			}
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void SpeedometerAndHudFollowTheRideAndTheProgressBarPlacesCheckpointsAndRider()
		{
			Session lSession = StartRoundFromWorldMap();
			// The gauge reads 114 degrees at rest and 0.5 degrees at 50 km/h, that is 50 / 3.6 ≈
			// 13.9 units/s.
			Assert.Equal(114f, Angle("Gauge"), 1);
			GameManager.Instance.Bike.GetComponent<Rigidbody2D>().velocity = new Vector2(50f / 3.6f, 0f);
			lSession.Wait(Session.FrameTime);
			Assert.Equal(0.5f, Angle("Gauge"), 1);
			Assert.Equal("Speed: 50 Km/h", Get<Text>("SpeedText").text);
			Assert.EndsWith("Ground: 1.00", Get<Text>("SpinRate").text);
			RideTo(lSession, 10f, 5f);
			lSession.Wait(0.1f);
			Assert.EndsWith("Ground: 0.00", Get<Text>("SpinRate").text);
			// The clock is split on colons; the second and third fields read as seconds plus
			// hundredths, for example "00:12:34" gives 12.34. That value may lag the race time by
			// up to 0.05 s but never lead it.
			string[] lClock = Get<Text>("TextTime").text.Split(':');
			float lRaceTime = GameManager.Instance.mRaceTimeSeconds;
			Assert.InRange(int.Parse(lClock[1]) + int.Parse(lClock[2]) / 100f, lRaceTime - 0.05f, lRaceTime);

			RideTo(lSession, LevelScenes.StageX[2] / 2f);
			lSession.Wait(Session.FrameTime);
			// Expects five drawn rects. Rects 0 and 3 are the bar's ends, 1 and 2 sit at one and
			// two thirds, and 4 (the rider) sits at the middle because the ride stopped at half of
			// StageX[2].
			float[] lCentres = GUI.Drawn.Select(pRect => pRect.center.x).ToArray();
			Assert.Equal(5, lCentres.Length);
			float lLength = lCentres[3] - lCentres[0];
			Assert.Equal(lCentres[0] + lLength / 3f, lCentres[1], 1);
			Assert.Equal(lCentres[0] + lLength * 2f / 3f, lCentres[2], 1);
			Assert.Equal(lCentres[0] + lLength / 2f, lCentres[4], 1);

			// GetWorldCorners fills bottom-left, top-left, top-right, bottom-right, so the panel
			// must span 25% to 75% of the canvas along both axes.
			Vector3[] lCanvas = new Vector3[4];
			Vector3[] lPanel = new Vector3[4];
			((RectTransform)Session.Find("PercentLayoutCanvas").transform).GetWorldCorners(lCanvas);
			((RectTransform)Session.Find("PercentBasedPanel").transform).GetWorldCorners(lPanel);
			Assert.True(Vector3.Distance(Vector3.Lerp(lCanvas[0], lCanvas[2], 0.25f), lPanel[0]) < 0.01f);
			Assert.True(Vector3.Distance(Vector3.Lerp(lCanvas[0], lCanvas[2], 0.75f), lPanel[2]) < 0.01f);
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void StartDisplayShowsLogoAndRoundAndMedalsStack()
		{
			Session lSession = StartGame();
			lSession.Wait(4f);
			GameManager.Instance.LoadScene("08_Iguazu_2");
			lSession.Wait(0.5f);
			// The third round of Iguazu shows its round text and logo, and the start display is
			// gone 3.5 s after the load.
			Assert.Equal("Round 3 / 3", Get<Text>("RoundText").text);
			Assert.Equal("Logo_Iguazu", Get<Image>("Logo").sprite.name);
			lSession.Wait(3f);
			Assert.Null(Session.Find("LevelStartDisplay"));

			Medals lMedals = Get<Medals>("Medals");
			Func<bool[]> lShown = () => new[] { lMedals.GoldMedal, lMedals.SilverMedal, lMedals.BronzeMedal }.Select(pMedal => pMedal.activeSelf).ToArray();
			Assert.Equal(new[] { false, false, false }, lShown());
			// Medals stack: gold shows all three, silver shows silver and bronze, bronze shows
			// itself, and none hides all. The case order makes each change both add and remove
			// medals.
			foreach (var lCase in new[] { (Medals.eCurrentMedal.Bronze, new[] { false, false, true }), (Medals.eCurrentMedal.Gold, new[] { true, true, true }),
				(Medals.eCurrentMedal.Silver, new[] { false, true, true }), (Medals.eCurrentMedal.None, new[] { false, false, false }) })
			{
				lMedals.CurrentMedal = lCase.Item1;
				lSession.Wait(Session.FrameTime);
				Assert.Equal(lCase.Item2, lShown());
			}
			Assert.Empty(Engine.Exceptions);
		}
	}
}
