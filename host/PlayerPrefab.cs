/*
 * Registers sprite sheets, display sprites, shaders and particle prefab factories under the paths
 * the scripts load, then registers the player factory. Player builds a root holding a physics bike
 * body and two wheel bodies tied to it by joints. It adds suspension and wheel sprites that only
 * display and are given the wheel bodies, plus wheel shadows and the engine sound sources. It also
 * adds a rider held by spring and lean joints, with hinged body parts. The skin helpers read
 * sprites back from the registered sheets, so the sheets must be registered before the factory
 * runs, as Register does.
 */
using UnityEngine;

namespace Host
{
	/// <summary>The player prefab, the particle prefabs and the placeholder art the scripts load by path.</summary>
	public static class PlayerPrefab
	{
		public const string Path = "PreFABs/Player1_Prefab";

		/// <summary>Wheel centres below the bike body: with the body at the start point (0, 1) they rest on ground whose top is y = 0.</summary>
		public const float WheelX = 0.8f;
		/// <summary>
		/// Worked: a body at (0, 1) puts the wheel centres at (±0.8, 1 − 0.6) = (±0.8, 0.4); the
		/// rear wheel uses −WheelX.
		/// </summary>
		public const float WheelY = -0.6f;

		/// <summary>
		/// The first entry of each sheet list is the default skin that the skin helpers load.
		/// </summary>
		private static readonly string[] sBikeSheets = { "Bike1", "Bike2", "Bike3", "Bike4", "Bike5", "Bike6", "Bike7", "Bike8" };
		private static readonly string[] sRiderSheets = { "RiderParts", "RiderParts_Green", "RiderParts_Orange", "RiderParts_Red" };
		private static readonly string[] sParticles = { "Leaves", "Sand", "Mud", "Snow", "Blood" };
		private static readonly string[] sEngines = { "125", "250", "450" };
		private static readonly string[] sEngineSounds = { "IdleLowSpeed", "IdleHighSpeed", "RevUp_FullGas", "RevUp_MidGas", "RevDownLowSpeed", "RevDownHighSpeed", "GasOnce" };
		private static readonly string[] sDisplaySprites =
		{
			"0", "1", "2", "3", "4", "5", "6", "7", "8", "9", "-", "!", "=", "@", "a", "b", "block", "c", "d", "dots",
			"dots_surface", "e", "f", "lower_dot", "o", "p", "segments_surface", "upper_dot"
		};

		/// <summary>
		/// Values are sprite indices within a bike sheet; Count, 3, is the number of sprites per
		/// sheet.
		/// </summary>
		private enum eBikeSprite
		{
			Body,
			Fork,
			Swingarm,
			Count
		}

		private enum eRiderSprite
		{
			Body,
			Head,
			LowerArm,
			LowerArmBack,
			Foot,
			Count
		}

		public static void Register()
		{
			RegisterSheets("Bikes/", sBikeSheets, (int)eBikeSprite.Count);
			RegisterSheets("Riders/", sRiderSheets, (int)eRiderSprite.Count);
			foreach (string lName in sDisplaySprites)
			{
				Resources.Register("SevenSegmentDisplay/Textures/" + lName, Sprite.CreatePlaceholder(lName));
			}
			Resources.Register("Materials/DayLightShader", new Shader("DayLightShader"));
			Resources.Register("Materials/NightTimeShader", new Shader("NightTimeShader"));

			foreach (string lParticle in sParticles)
			{
				// lName is declared inside the loop, so each lambda captures its own prefab name
				// rather than a shared variable.
				string lName = lParticle + "_Prefab";
				Resources.RegisterPrefab("PreFABsIsometric/Particles/" + lName, () => Build.Object(lName, (Transform)null, typeof(ParticleSystem), typeof(Renderer)));
			}
			Resources.RegisterPrefab(Path, Player);
		}

		/// <summary>One sheet per name, its sprites named "sheet_index" as the texture changers parse them.</summary>
		private static void RegisterSheets(string pFolder, string[] pSheets, int pCount)
		{
			foreach (string lSheet in pSheets)
			{
				Sprite[] lSprites = new Sprite[pCount];
				for (int i = 0; i < pCount; i++)
				{
					// Gives names like "Bike3_2", the swingarm sprite of Bike3.
					lSprites[i] = Sprite.CreatePlaceholder(lSheet + "_" + i);
				}
				Resources.RegisterAll(pFolder + lSheet, lSprites);
			}
		}

		private static GameObject Player()
		{
			// The bike, wheels, shadows, rider, body parts, comic and audio are direct children of
			// this root. The spotlight and the suspension visuals hang under the bike.
			GameObject lPlayer = Build.Object("Player1_Prefab", (Transform)null, typeof(PlayerRelocator));

			GameObject lBike = Build.Child("Bike1_Main", lPlayer, 0f, 0f, typeof(Rigidbody2D), typeof(PolygonCollider2D), typeof(BikeScript));
			BikeScript lBikeScript = lBike.GetComponent<BikeScript>();
			Rigidbody2D lBikeBody = lBike.GetComponent<Rigidbody2D>();
			BikeSkin(lBike, lBikeScript, eBikeSprite.Body);
			Build.Child("Spotlight", lBike, 0.9f, 0.3f, typeof(Light));

			GameObject lFrontWheel = Build.Child("FrontWheel", lPlayer, WheelX, WheelY, typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(FrontWheel));
			GameObject lRearWheel = Build.Child("RearWheel", lPlayer, -WheelX, WheelY, typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(TractionWheel));
			Rigidbody2D lFrontBody = lFrontWheel.GetComponent<Rigidbody2D>();
			Rigidbody2D lRearBody = lRearWheel.GetComponent<Rigidbody2D>();
			// The front wheel hangs from two joints on the bike: a wheel joint anchored at the
			// front wheel centre and a distance joint from the bike origin. The rear wheel carries
			// its own hinge to the bike at its centre.
			Joint<WheelJoint2D>(lBike, lFrontBody, WheelX, WheelY);
			Joint<DistanceJoint2D>(lBike, lFrontBody, 0f, 0f);
			Joint<HingeJoint2D>(lRearWheel, lBikeBody, 0f, 0f);

			Sprite lWheelNormal = Sprite.CreatePlaceholder("Wheel");
			Sprite lWheelQuad = Sprite.CreatePlaceholder("WheelQuad");
			// The suspension and wheel sprites are children of the bike body and only display;
			// each one gets the wheel body it follows.
			GameObject lFork = Build.Child("FakeVisuals_SuspFront", lBike, WheelX, WheelY, typeof(FakeVisuals_SuspFront));
			BikeSkin(lFork, lBikeScript, eBikeSprite.Fork);
			FakeVisuals_SuspFront lForkVisuals = lFork.GetComponent<FakeVisuals_SuspFront>();
			lForkVisuals.RigidBody = lFrontBody;
			lForkVisuals.MainBikeBody = lBikeBody;
			FakeVisuals_FrontWheel lFrontVisuals = WheelVisual<FakeVisuals_FrontWheel>(lFork, "FakeVisuals_FrontWheel", 0f, 0f);
			lFrontVisuals.RigidBody = lFrontBody;
			lFrontVisuals.WheelNormal = lWheelNormal;
			lFrontVisuals.WheelQuad = lWheelQuad;

			GameObject lSwingarm = Build.Child("FakeVisuals_SuspBack", lBike, -0.1f, -0.3f, typeof(FakeVisuals_SuspBack));
			BikeSkin(lSwingarm, lBikeScript, eBikeSprite.Swingarm);
			lSwingarm.GetComponent<FakeVisuals_SuspBack>().RigidBody = lRearBody;
			// Worked: the swingarm at (−0.1, −0.3) plus (−0.7, −0.3) puts the rear wheel sprite at
			// (−0.8, −0.6) in bike space, which is the rear wheel centre.
			FakeVisuals_RearWheel lRearVisuals = WheelVisual<FakeVisuals_RearWheel>(lSwingarm, "FakeVisuals_RearWheel", -WheelX + 0.1f, WheelY + 0.3f);
			lRearVisuals.RigidBody = lRearBody;
			lRearVisuals.WheelNormal = lWheelNormal;
			lRearVisuals.WheelQuad = lWheelQuad;

			// The shadows sit 0.4 below the wheel centres, at y = −1.0 under each wheel.
			Shadow(lPlayer, "WheelShadowFront", WheelX, WheelShadow.eWheelToFollow.Front);
			Shadow(lPlayer, "WheelShadowRear", -WheelX, WheelShadow.eWheelToFollow.Rear);

			GameObject lRiderObject = Build.Child("Rider", lPlayer, -0.15f, 0.8f, typeof(Rigidbody2D), typeof(Rider));
			Rider lRider = lRiderObject.GetComponent<Rider>();
			Rigidbody2D lRiderBody = lRiderObject.GetComponent<Rigidbody2D>();
			RiderSkin(lRiderObject, lRider, eRiderSprite.Body);
			// The spring holds the rider to the bike, anchored 0.4 below the rider's origin; the
			// lean joints follow.
			Joint<SpringJoint2D>(lRiderObject, lBikeBody, 0f, -0.4f);
			LeanJoint(lRiderObject, lBikeBody, 0.7f);
			LeanJoint(lRiderObject, lBikeBody, 0f);
			LeanJoint(lRiderObject, lBikeBody, -0.7f);

			// The head hinges to the rider body, so it moves with the rider; the arms and foot
			// hinge to the bike body instead.
			GameObject lHead = RiderPart(lPlayer, lRider, "RiderParts_Head", -0.05f, 1.45f, eRiderSprite.Head, lRiderBody);
			Build.Audio(lHead, "Ouch", 0.5f);
			lHead.AddComponent<RiderVitalPartCollision>();
			RiderPart(lPlayer, lRider, "RiderParts_LowerArm", 0.35f, 0.75f, eRiderSprite.LowerArm, lBikeBody);
			RiderPart(lPlayer, lRider, "RiderParts_LowerArm_Back", 0.3f, 0.7f, eRiderSprite.LowerArmBack, lBikeBody);
			RiderPart(lPlayer, lRider, "RiderParts_Foot", -0.05f, 0.05f, eRiderSprite.Foot, lBikeBody);

			GameObject lComic = Build.Child("NoHandsComicDisplay", lPlayer, 3f, 2.5f);
			lComic.AddComponent<SpriteRenderer>().sprite = Sprite.CreatePlaceholder("NoHandsComic");
			// The comic starts hidden: its renderer is disabled right after the sprite is set.
			lComic.GetComponent<SpriteRenderer>().enabled = false;
			lComic.AddComponent<NoHandsComicDisplay>().YahooClip = new AudioClip("Yahoo", 1f);

			GameObject lAudio = Build.Child("BikeAudio", lPlayer, 0f, 0f, typeof(BikeAudioMixer));
			// 3 engines × 7 sounds make 21 sources, for example "250_RevUp_MidGas". The four Idle
			// and RevUp clips loop, and the rest play once.
			foreach (string lEngine in sEngines)
			{
				foreach (string lSound in sEngineSounds)
				{
					Build.Audio(lAudio, lEngine + "_" + lSound, 4f, lSound.StartsWith("Idle") || lSound.StartsWith("RevUp"));
				}
			}
			return lPlayer;
		}

		private static T Joint<T>(GameObject pPart, Rigidbody2D pConnectedBody, float pAnchorX, float pAnchorY) where T : AnchoredJoint2D
		{
			T lJoint = pPart.AddComponent<T>();
			lJoint.connectedBody = pConnectedBody;
			lJoint.anchor = new Vector2(pAnchorX, pAnchorY);
			return lJoint;
		}

		/// <summary>One of the rider's three lean joints (forward, unused, back), to a point above the bike at pBikeX.</summary>
		private static void LeanJoint(GameObject pRider, Rigidbody2D pBikeBody, float pBikeX)
		{
			DistanceJoint2D lJoint = Joint<DistanceJoint2D>(pRider, pBikeBody, 0f, 0.3f);
			// Without this, the joint would compute the connected anchor itself and overwrite
			// (pBikeX, 0.6).
			lJoint.autoConfigureConnectedAnchor = false;
			lJoint.connectedAnchor = new Vector2(pBikeX, 0.6f);
			// Worked: the rider point 0.3 above its origin stays 0.6 away from a bike point 0.6
			// above the body at x = 0.7, 0 or −0.7.
			lJoint.distance = 0.6f;
		}

		private static void BikeSkin(GameObject pPart, BikeScript pBike, eBikeSprite pSprite)
		{
			// Loads sheet 0 and picks the part by its enum index. This needs RegisterSheets to
			// have run, and the index always stays below Count.
			pPart.AddComponent<SpriteRenderer>().sprite = Resources.LoadAll<Sprite>("Bikes/" + sBikeSheets[0])[(int)pSprite];
			pPart.AddComponent<BikeTextureChanger>().mBike = pBike;
			pPart.AddComponent<AdaptToSceneLighting>();
		}

		private static void RiderSkin(GameObject pPart, Rider pRider, eRiderSprite pSprite)
		{
			pPart.AddComponent<SpriteRenderer>().sprite = Resources.LoadAll<Sprite>("Riders/" + sRiderSheets[0])[(int)pSprite];
			pPart.AddComponent<RiderTextureChanger>().mRider = pRider;
			pPart.AddComponent<AdaptToSceneLighting>();
		}

		/// <summary>A rider body part hinged to pJointBody at its own origin.</summary>
		private static GameObject RiderPart(GameObject pPlayer, Rider pRider, string pName, float pX, float pY, eRiderSprite pSprite, Rigidbody2D pJointBody)
		{
			GameObject lPart = Build.Child(pName, pPlayer, pX, pY, typeof(Rigidbody2D));
			// The hinge's anchor is the part's origin, which Build.Child set above.
			Joint<HingeJoint2D>(lPart, pJointBody, 0f, 0f);
			RiderSkin(lPart, pRider, pSprite);
			return lPart;
		}

		/// <summary>A wheel sprite with its "BackWheel" twin, shown for the quad.</summary>
		private static T WheelVisual<T>(GameObject pParent, string pName, float pX, float pY) where T : MonoBehaviour
		{
			GameObject lWheel = Build.Child(pName, pParent, pX, pY, typeof(SpriteRenderer));
			// The twin sits 0.15 right of and 0.15 above its wheel.
			Build.Child("BackWheel", lWheel, 0.15f, 0.15f, typeof(SpriteRenderer));
			return lWheel.AddComponent<T>();
		}

		private static void Shadow(GameObject pPlayer, string pName, float pX, WheelShadow.eWheelToFollow pWheel)
		{
			GameObject lShadow = Build.Child(pName, pPlayer, pX, WheelY - 0.4f, typeof(SpriteRenderer));
			lShadow.GetComponent<SpriteRenderer>().sprite = Sprite.CreatePlaceholder("WheelShadow");
			lShadow.AddComponent<WheelShadow>().WheelToFollow = pWheel;
		}
	}
}
