/*
 * Drives a 2D bike body under Unity physics and holds the per-model tuning tables. Awake caches
 * the sprites and finds the wheels, rigidbody and collider. Start then applies the saved model
 * through BikeType, whose setter pushes per-model offsets and wheel radius to the rider, collider
 * and wheels. Update samples the horizontal stick into mInputX. FixedUpdate turns that value into
 * a balancing force, sets angular drag, caps speed and counts airborne flips, raising
 * FlipPerformed. Static getters expose the model tables to other code, and the chosen model is
 * kept in preferences as the enum member name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BikeScript : GameComponentBase
{
    public BikeScript.eBiketype BikeType
	{
		get
		{
			return this.mBikeType;
		}
		// Every set re-applies hand anchor, collider offset and wheel radius and raises
		// BikeTypeChanged, even when the value is unchanged.
		set
		{
			// Precondition: mCollider and both wheels come from Awake, and
			// GameManager.Instance.Rider must exist; Start makes the first assignment in this
			// class.
			this.mBikeType = value;
			GameManager.Instance.Rider.HandsAnchorOffset = BikeScript.HandsAnchorOffsets[this.mBikeType];
			this.mCollider.offset = BikeScript.PolygonColliderOffsets[this.mBikeType];
			this.mWheelFront.MyInitialize(BikeScript.WheelRadius[this.mBikeType]);
			this.mWheelRear.MyInitialize(BikeScript.WheelRadius[this.mBikeType]);
			if (this.BikeTypeChanged != null)
			{
				this.BikeTypeChanged(this, EventArgs.Empty);
			}
		}
	}
	public WheelBase WheelFront
	{
		get
		{
			return this.mWheelFront;
		}
	}
	public WheelBase WheelRear
	{
		get
		{
			return this.mWheelRear;
		}
	}
	public float SpeedKmhAbs
	{
		get
		{
			// Horizontal speed only, m/s times 3.6: a velocity.x of -10 gives 36 km/h, and
			// vertical motion is ignored, unlike SpeedMS.
			return Mathf.Abs(this.mRigidBody.velocity.x) * 3.6f;
		}
	}
	public bool GoingBackwards
	{
		get
		{
			return this.mRigidBody.velocity.x < 0f;
		}
	}
	public float SpeedMS
	{
		get
		{
			// Full 2D speed in m/s, vertical part included.
			return this.mRigidBody.velocity.magnitude;
		}
	}
	public bool BikeAtAir
	{
		get
		{
			// Counts as airborne only when both wheels' contact values are below 0.01, so one
			// touching wheel counts as grounded.
			return this.mWheelFront.mTouchingGround01 < 0.01f && this.mWheelRear.mTouchingGround01 < 0.01f;
		}
	}
	private void Awake()
	{
		// The sprite cache is static, so it outlives this instance; the Count check keeps a later
		// bike's Awake from calling Add on existing keys, which would throw.
		if (BikeScript.BikeSprites.Count == 0)
		{
			Sprite[] sprites = Resources.LoadAll<Sprite>("Bikes/Bike1");
			BikeScript.BikeSprites.Add(BikeScript.eBiketype._125, sprites);
			sprites = Resources.LoadAll<Sprite>("Bikes/Bike2");
			BikeScript.BikeSprites.Add(BikeScript.eBiketype._250, sprites);
			sprites = Resources.LoadAll<Sprite>("Bikes/Bike3");
			BikeScript.BikeSprites.Add(BikeScript.eBiketype._450, sprites);
			sprites = Resources.LoadAll<Sprite>("Bikes/Bike4");
			BikeScript.BikeSprites.Add(BikeScript.eBiketype._450_Quad, sprites);
			sprites = Resources.LoadAll<Sprite>("Bikes/Bike7");
			BikeScript.BikeSprites.Add(BikeScript.eBiketype._SuzukiRMZ250, sprites);
			sprites = Resources.LoadAll<Sprite>("Bikes/Bike5");
			BikeScript.BikeSprites.Add(BikeScript.eBiketype._HondaCRF450R, sprites);
			sprites = Resources.LoadAll<Sprite>("Bikes/Bike6");
			BikeScript.BikeSprites.Add(BikeScript.eBiketype._KTM450EXCSixDays, sprites);
			sprites = Resources.LoadAll<Sprite>("Bikes/Bike8");
			BikeScript.BikeSprites.Add(BikeScript.eBiketype._HusqvarnaTE300, sprites);
		}
		// Wheels are looked up among the children of this object's parent, so the body and both
		// wheels share one parent; a missing wheel aborts setup with an exception.
		this.mWheelFront = base.transform.parent.GetComponentInChildren<FrontWheel>();
		if (this.mWheelFront == null)
		{
			throw new Exception("Front wheel not found initializing BikeScript.Awake()");
		}
		this.mWheelRear = base.transform.parent.GetComponentInChildren<TractionWheel>();
		if (this.mWheelRear == null)
		{
			throw new Exception("Rear wheel not found initializing BikeScript.Awake()");
		}
		this.mRigidBody = base.GetComponent<Rigidbody2D>();
		this.mCollider = base.GetComponent<PolygonCollider2D>();
		this.mPreventVuelcoDistanceJoint2D = base.GetComponent<DistanceJoint2D>();
		// Only direct children are scanned, and the last one named exactly Spotlight wins; with
		// none, mSpotLight stays null.
		foreach (Transform child in base.transform)
		{
			if (child.gameObject.name == "Spotlight")
			{
				this.mSpotLight = child.gameObject.GetComponent<Light>();
			}
		}
	}
	public static BikeScript.eBiketype GetBikeTypeFromPlayerPrefs()
	{
		string savedType = string.Empty;
		if (ZPlayerPrefs.HasKey("BikeType", true))
		{
			savedType = ZPlayerPrefs.GetString("BikeType", true);
		}
		// A missing key or an empty stored string both fall back to _250.
		if (!string.IsNullOrEmpty(savedType))
		{
			// Enum.Parse matches the member name written by SaveBikeTypeToPlayerPrefs; an unknown
			// name throws ArgumentException, so renaming an enum member makes older saved values
			// fail to load.
			return (BikeScript.eBiketype)Enum.Parse(typeof(BikeScript.eBiketype), savedType);
		}
		return BikeScript.eBiketype._250;
	}
	public static void SaveBikeTypeToPlayerPrefs(BikeScript.eBiketype pType)
	{
		ZPlayerPrefs.SetString("BikeType", pType.ToString());
	}
	private void Start()
	{
		// Going through the setter applies the model's offsets and wheel radius, and raises
		// BikeTypeChanged for any listeners registered by then.
		this.BikeType = BikeScript.GetBikeTypeFromPlayerPrefs();
		// The body's center of mass is replaced with a fixed local point.
		base.GetComponent<Rigidbody2D>().centerOfMass = this.CenterOfMassLocalCoords;
	}
	public void SceneChanged()
	{
		// The light stays off unless scene lighting exists and is set to Night.
		this.mSpotLight.enabled = false;
		if (GameManager.Instance.CurrentSceneLighting != null)
		{
			this.mSpotLight.enabled = (GameManager.Instance.CurrentSceneLighting.DayTime == SceneLighting.eDayTime.Night);
		}
		// Starts from the parent so the wheels and every other object under the bike root are
		// reached, not just this body.
		this.NotifySceneChangedRecursive(base.transform.parent.gameObject);
	}
	private void NotifySceneChangedRecursive(GameObject obj)
	{
		// Depth-first walk: each object is notified before its children.
		AdaptToSceneLighting adapt = obj.GetComponent<AdaptToSceneLighting>();
		if (adapt != null)
		{
			adapt.SceneChanged();
		}
		foreach (Transform child in obj.transform)
		{
			this.NotifySceneChangedRecursive(child.gameObject);
		}
	}
	private void Update()
	{
		// With input disabled, the stored axis is forced to 0, so FixedUpdate applies no balance
		// force instead of reusing the last value.
		if (!BikeScript.BikeInputEnabled)
		{
			this.mInputX = 0f;
			return;
		}
		this.mInputX = GameInput.GetAxis(GameInput.eGameAction.StickLeftRight);
	}
	public void ReduceAngularDrag(float pNewAngularDrag, float pReductionTimeSecs)
	{
		// Both values are replaced on each call, so a new call restarts the countdown rather than
		// adding to it; until the seconds run out, FixedUpdate uses pNewAngularDrag in place of
		// the weight-based drag.
		this.mAngularDragTempReduction = pNewAngularDrag;
		this.mAngularDragTempReductionSecs = pReductionTimeSecs;
	}
	public override string GetDebugText()
	{
		return string.Empty;
	}
	public void ResetFlipCounters(bool pIgnoreNextFrameBackflips)
	{
		this.mFlipCounter = 0f;
		this.mFlipCounterNumTurns = 0;
		// When true, the next FixedUpdate skips flip accumulation but still stores the current
		// rotation, so a rotation change made between physics steps is not counted as a flip.
		this.mIgnoreNextFrameBackflips = pIgnoreNextFrameBackflips;
	}
	private void FixedUpdate()
	{
		// Skips the whole step while the manager has no registered bike.
		if (GameManager.Instance.Bike == null)
		{
			return;
		}
		// Example: the default 3 times 2.5 is 7.5; times the _450_Quad handling of 0.5 that gives
		// 3.75, so full right stick yields a force of (3.75, 0).
		float balanceIntensity = this.FakeBalanceIntensity;
		balanceIntensity *= 2.5f;
		balanceIntensity *= BikeScript.BikeHandling[this.BikeType];
		Vector2 balanceForce = Vector2.right * this.mInputX * balanceIntensity;
		// Drag scales with model weight: 25.5 times 1.3 gives 33.15 for _450_Quad.
		this.mRigidBody.angularDrag = 25.5f * BikeScript.BikeWeight[this.BikeType];
		if (this.mAngularDragTempReductionSecs > 0f)
		{
			// Inside FixedUpdate, Time.deltaTime returns the fixed step, so the countdown runs in
			// physics time; the override still applies on the step that takes it to zero or below.
			this.mAngularDragTempReductionSecs -= Time.deltaTime;
			this.mRigidBody.angularDrag = this.mAngularDragTempReduction;
		}
		if (UserSettings.DifficultyEasy)
		{
			TractionWheel tractionWheel = this.mWheelRear as TractionWheel;
			// Easy-mode helper, active only while the rear wheel touches ground, a wheelie angle
			// is present and the stick pushes left. Example: an mWheelieAngle01 of 0.4 leaves 60%
			// of the force and adds 260 to the angular drag. mWheelRear was found as a
			// TractionWheel in Awake, so the cast yields one.
			if (BikeScript.mHelperPreventOverWheeling && this.mWheelRear.mTouchingGround01 > 0f && tractionWheel.mWheelieAngle01 > 0f && balanceForce.x < 0f)
			{
				balanceForce *= 1f - tractionWheel.mWheelieAngle01;
				this.mRigidBody.angularDrag += 260f;
			}
		}
		// Product of the two wheels' non-contact amounts, clamped to 0..1. Both wheels fully down
		// give 0, both fully off give 1, and one wheel half touching with the other off gives 0.5.
		float airborne01 = Mathf.Max(0f, Mathf.Min(1f, (1f - this.mWheelFront.mTouchingGround01) * (1f - this.mWheelRear.mTouchingGround01)));
		// The push point rises from 2.2 to 4.3 units above the body position as the bike leaves
		// the ground; the offset is added in world space, so it does not tilt with the bike.
		Vector2 pos = new Vector2(0f, Mathf.Lerp(2.2f, 4.3f, airborne01));
		this.mRigidBody.AddForceAtPosition(balanceForce, this.mRigidBody.position + pos);
		// In the air, a 0.75 share of the force is pushed back at the body position. At airborne01
		// of 1, only a quarter of the force moves the bike while the offset pair still turns it;
		// on the ground no counterforce is applied.
		this.mRigidBody.AddForceAtPosition(-balanceForce * 0.75f * airborne01, this.mRigidBody.position);
		float maxSpeedKmh = this.MaxBikeSpeedKmh * BikeScript.BikeSpeed[this.BikeType];
		if (this.SpeedKmhAbs > maxSpeedKmh)
		{
			// Example: 110 times the _450_Quad speed of 0.9 gives a 99 km/h cap; at 108 km/h
			// horizontally, the whole velocity, vertical part included, is scaled by 99/108.
			float speedScale = maxSpeedKmh / this.SpeedKmhAbs;
			this.mRigidBody.velocity *= speedScale;
		}
		// Degrees divided by 360, so a full turn changes this by 1 and each step's difference is
		// the fraction of a turn since the previous step.
		float rotation01 = this.mRigidBody.rotation / 360f;
		if (this.mIgnoreNextFrameBackflips)
		{
			this.mIgnoreNextFrameBackflips = false;
		}
		else if (this.BikeAtAir)
		{
			// Example: turning 10 degrees per step adds about 0.028 each step, reaching 0.75 after
			// about 27 steps.
			float rotationDelta01 = rotation01 - this.mRotation01;
			this.mFlipCounter += rotationDelta01;
			// A flip fires after 0.75 of a turn (270 degrees), and each further flip a whole turn
			// later. A positive (counter-clockwise) delta is reported as a backflip.
			if (this.mFlipCounter >= 0.75f)
			{
				this.mFlipCounter -= 1f;
				// The turn count grows for flips in either direction and is passed to listeners;
				// it returns to 0 only on landing or through ResetFlipCounters.
				this.mFlipCounterNumTurns++;
				this.FlipPerformed(true, this.mFlipCounterNumTurns);
			}
			else if (this.mFlipCounter <= -0.75f)
			{
				this.mFlipCounter += 1f;
				this.mFlipCounterNumTurns++;
				this.FlipPerformed(false, this.mFlipCounterNumTurns);
			}
		}
		else
		{
			// Any ground contact discards partial rotation and the turn count, so flips are
			// counted per airborne phase.
			this.ResetFlipCounters(false);
		}
		// Stored every step, grounded or not, so the next airborne step measures only its own
		// rotation.
		this.mRotation01 = rotation01;
	}
	public static string GetBikeName(BikeScript.eBiketype pType)
	{
		return BikeScript.BikeNames[pType];
	}
	public static BikeScript.eEngineType GetEngineType(BikeScript.eBiketype pType)
	{
		return BikeScript.EngineTypes[pType];
	}
	public static string GetEngineTypeStr(BikeScript.eBiketype pType)
	{
		// A value outside the two enum members gives an empty string.
		switch (BikeScript.EngineTypes[pType])
		{
		case BikeScript.eEngineType.Stroke2:
			return LocalizedStringCollection.GetString(LocalizedStringCollection.eStringID.ID_ENGINE_2STROKES);
		case BikeScript.eEngineType.Stroke4:
			return LocalizedStringCollection.GetString(LocalizedStringCollection.eStringID.ID_ENGINE_4STROKES);
		default:
			return string.Empty;
		}
	}
	public static float GetBikePower(BikeScript.eBiketype pType)
	{
		return BikeScript.BikePower[pType];
	}
	public static float GetBikeSpeed(BikeScript.eBiketype pType)
	{
		return BikeScript.BikeSpeed[pType];
	}
	public static float GetBikeTraction(BikeScript.eBiketype pType)
	{
		return BikeScript.BikeTraction[pType];
	}
	public static float GetBikeHandling(BikeScript.eBiketype pType)
	{
		return BikeScript.BikeHandling[pType];
	}
	public static float GetBikeWeight(BikeScript.eBiketype pType)
	{
		return BikeScript.BikeWeight[pType];
	}
	public static float GetBikeBrakes(BikeScript.eBiketype pType)
	{
		return BikeScript.BikeBrakes[pType];
	}
	/// <summary>
	/// Raised by every BikeType assignment; the wheel visuals subscribe to it to swap sprites.
	/// </summary>
	public event EventHandler BikeTypeChanged;
	public event BikeScript.FlipPerformedDelegate FlipPerformed;
    /// <summary>
    /// Applied once in Start, so later edits do not move the center of mass.
    /// </summary>
    public Vector2 CenterOfMassLocalCoords = new Vector2(0f, -2f);
	/// <summary>
	/// Read every physics step as the base of the balance force.
	/// </summary>
	public float FakeBalanceIntensity = 3f;
	/// <summary>
	/// Base top speed in km/h, before the per-model BikeSpeed factor is applied.
	/// </summary>
	public float MaxBikeSpeedKmh = 110f;
	/// <summary>
	/// Initial value only; Start replaces it with the saved type through the setter.
	/// </summary>
	private BikeScript.eBiketype mBikeType = BikeScript.eBiketype._450_Quad;
	public GameObject ForceAppPoint;
	private Rigidbody2D mRigidBody;
	private PolygonCollider2D mCollider;
	private WheelBase mWheelFront;
	private WheelBase mWheelRear;
	private DistanceJoint2D mPreventVuelcoDistanceJoint2D;
	private float mInputX;
	private bool mPhysicsPaused;
	private float mAngularDragTempReduction;
	private float mAngularDragTempReductionSecs;
	private Light mSpotLight;
	/// <summary>
	/// Filled once by the first Awake and indexed by BikeTextureChanger with a sprite number.
	/// </summary>
	public static Dictionary<BikeScript.eBiketype, Sprite[]> BikeSprites = new Dictionary<BikeScript.eBiketype, Sprite[]>();
	public static Dictionary<BikeScript.eBiketype, string> BikeNames = new Dictionary<BikeScript.eBiketype, string>
	{

		{
			BikeScript.eBiketype._125,
			"KTM 125 EXC"
		},

		{
			BikeScript.eBiketype._250,
			"GasGas EC 250"
		},

		{
			BikeScript.eBiketype._450,
			"Yamaha WR 450f"
		},

		{
			BikeScript.eBiketype._450_Quad,
			"Quad YFZ 450"
		},

		{
			BikeScript.eBiketype._SuzukiRMZ250,
			"Suzuki RM-Z 250"
		},

		{
			BikeScript.eBiketype._HondaCRF450R,
			"Honda CRF 450R"
		},

		{
			BikeScript.eBiketype._KTM450EXCSixDays,
			"KTM 450 EXC Six Days"
		},

		{
			BikeScript.eBiketype._HusqvarnaTE300,
			"Husqvarna TE 300"
		}
	};
	public static Dictionary<BikeScript.eBiketype, BikeScript.eEngineType> EngineTypes = new Dictionary<BikeScript.eBiketype, BikeScript.eEngineType>
	{

		{
			BikeScript.eBiketype._125,
			BikeScript.eEngineType.Stroke2
		},

		{
			BikeScript.eBiketype._250,
			BikeScript.eEngineType.Stroke2
		},

		{
			BikeScript.eBiketype._450,
			BikeScript.eEngineType.Stroke4
		},

		{
			BikeScript.eBiketype._450_Quad,
			BikeScript.eEngineType.Stroke4
		},

		{
			BikeScript.eBiketype._SuzukiRMZ250,
			BikeScript.eEngineType.Stroke4
		},

		{
			BikeScript.eBiketype._HondaCRF450R,
			BikeScript.eEngineType.Stroke4
		},

		{
			BikeScript.eBiketype._KTM450EXCSixDays,
			BikeScript.eEngineType.Stroke4
		},

		{
			BikeScript.eBiketype._HusqvarnaTE300,
			BikeScript.eEngineType.Stroke2
		}
	};
	/// <summary>
	/// Per-model multipliers near 1. BikeSpeed, BikeWeight and BikeHandling are read by
	/// FixedUpdate, while BikePower, BikeTraction and BikeBrakes are read in this class only
	/// through the getters.
	/// </summary>
	public static Dictionary<BikeScript.eBiketype, float> BikePower = new Dictionary<BikeScript.eBiketype, float>
	{

		{
			BikeScript.eBiketype._125,
			0.95f
		},

		{
			BikeScript.eBiketype._250,
			1.05f
		},

		{
			BikeScript.eBiketype._450,
			1.25f
		},

		{
			BikeScript.eBiketype._450_Quad,
			1.5f
		},

		{
			BikeScript.eBiketype._SuzukiRMZ250,
			0.9f
		},

		{
			BikeScript.eBiketype._HondaCRF450R,
			1.35f
		},

		{
			BikeScript.eBiketype._KTM450EXCSixDays,
			1.35f
		},

		{
			BikeScript.eBiketype._HusqvarnaTE300,
			1.25f
		}
	};
	public static Dictionary<BikeScript.eBiketype, float> BikeSpeed = new Dictionary<BikeScript.eBiketype, float>
	{

		{
			BikeScript.eBiketype._125,
			0.9f
		},

		{
			BikeScript.eBiketype._250,
			0.95f
		},

		{
			BikeScript.eBiketype._450,
			1f
		},

		{
			BikeScript.eBiketype._450_Quad,
			0.9f
		},

		{
			BikeScript.eBiketype._SuzukiRMZ250,
			0.9f
		},

		{
			BikeScript.eBiketype._HondaCRF450R,
			0.95f
		},

		{
			BikeScript.eBiketype._KTM450EXCSixDays,
			1f
		},

		{
			BikeScript.eBiketype._HusqvarnaTE300,
			1f
		}
	};
	public static Dictionary<BikeScript.eBiketype, float> BikeTraction = new Dictionary<BikeScript.eBiketype, float>
	{

		{
			BikeScript.eBiketype._125,
			0.9f
		},

		{
			BikeScript.eBiketype._250,
			0.95f
		},

		{
			BikeScript.eBiketype._450,
			1f
		},

		{
			BikeScript.eBiketype._450_Quad,
			1.6f
		},

		{
			BikeScript.eBiketype._SuzukiRMZ250,
			0.95f
		},

		{
			BikeScript.eBiketype._HondaCRF450R,
			1f
		},

		{
			BikeScript.eBiketype._KTM450EXCSixDays,
			1.2f
		},

		{
			BikeScript.eBiketype._HusqvarnaTE300,
			1.1f
		}
	};
	public static Dictionary<BikeScript.eBiketype, float> BikeWeight = new Dictionary<BikeScript.eBiketype, float>
	{

		{
			BikeScript.eBiketype._125,
			0.9f
		},

		{
			BikeScript.eBiketype._250,
			1f
		},

		{
			BikeScript.eBiketype._450,
			1.1f
		},

		{
			BikeScript.eBiketype._450_Quad,
			1.3f
		},

		{
			BikeScript.eBiketype._SuzukiRMZ250,
			1f
		},

		{
			BikeScript.eBiketype._HondaCRF450R,
			1.1f
		},

		{
			BikeScript.eBiketype._KTM450EXCSixDays,
			1f
		},

		{
			BikeScript.eBiketype._HusqvarnaTE300,
			0.95f
		}
	};
	public static Dictionary<BikeScript.eBiketype, float> BikeHandling = new Dictionary<BikeScript.eBiketype, float>
	{

		{
			BikeScript.eBiketype._125,
			1f
		},

		{
			BikeScript.eBiketype._250,
			0.82f
		},

		{
			BikeScript.eBiketype._450,
			0.75f
		},

		{
			BikeScript.eBiketype._450_Quad,
			0.5f
		},

		{
			BikeScript.eBiketype._SuzukiRMZ250,
			0.8f
		},

		{
			BikeScript.eBiketype._HondaCRF450R,
			0.7f
		},

		{
			BikeScript.eBiketype._KTM450EXCSixDays,
			0.75f
		},

		{
			BikeScript.eBiketype._HusqvarnaTE300,
			0.85f
		}
	};
	public static Dictionary<BikeScript.eBiketype, float> BikeBrakes = new Dictionary<BikeScript.eBiketype, float>
	{

		{
			BikeScript.eBiketype._125,
			0.75f
		},

		{
			BikeScript.eBiketype._250,
			0.85f
		},

		{
			BikeScript.eBiketype._450,
			1f
		},

		{
			BikeScript.eBiketype._450_Quad,
			1.2f
		},

		{
			BikeScript.eBiketype._SuzukiRMZ250,
			0.85f
		},

		{
			BikeScript.eBiketype._HondaCRF450R,
			0.95f
		},

		{
			BikeScript.eBiketype._KTM450EXCSixDays,
			1.1f
		},

		{
			BikeScript.eBiketype._HusqvarnaTE300,
			1f
		}
	};
	public static Dictionary<BikeScript.eBiketype, float> BikeEngineAgresivity = new Dictionary<BikeScript.eBiketype, float>
	{

		{
			BikeScript.eBiketype._125,
			1f
		},

		{
			BikeScript.eBiketype._250,
			1f
		},

		{
			BikeScript.eBiketype._450,
			0.9f
		},

		{
			BikeScript.eBiketype._450_Quad,
			0.8f
		},

		{
			BikeScript.eBiketype._SuzukiRMZ250,
			0.87f
		},

		{
			BikeScript.eBiketype._HondaCRF450R,
			0.9f
		},

		{
			BikeScript.eBiketype._KTM450EXCSixDays,
			0.95f
		},

		{
			BikeScript.eBiketype._HusqvarnaTE300,
			1f
		}
	};
	/// <summary>
	/// Only _450_Quad gets non-zero offsets and a smaller wheel radius in these three tables, which
	/// the BikeType setter applies.
	/// </summary>
	public static Dictionary<BikeScript.eBiketype, Vector2> HandsAnchorOffsets = new Dictionary<BikeScript.eBiketype, Vector2>
	{

		{
			BikeScript.eBiketype._125,
			Vector2.zero
		},

		{
			BikeScript.eBiketype._250,
			Vector2.zero
		},

		{
			BikeScript.eBiketype._450,
			Vector2.zero
		},

		{
			BikeScript.eBiketype._450_Quad,
			new Vector2(0.15f, 0f)
		},

		{
			BikeScript.eBiketype._SuzukiRMZ250,
			Vector2.zero
		},

		{
			BikeScript.eBiketype._HondaCRF450R,
			Vector2.zero
		},

		{
			BikeScript.eBiketype._KTM450EXCSixDays,
			Vector2.zero
		},

		{
			BikeScript.eBiketype._HusqvarnaTE300,
			Vector2.zero
		}
	};
	public static Dictionary<BikeScript.eBiketype, Vector2> PolygonColliderOffsets = new Dictionary<BikeScript.eBiketype, Vector2>
	{

		{
			BikeScript.eBiketype._125,
			Vector2.zero
		},

		{
			BikeScript.eBiketype._250,
			Vector2.zero
		},

		{
			BikeScript.eBiketype._450,
			Vector2.zero
		},

		{
			BikeScript.eBiketype._450_Quad,
			new Vector2(0.1f, 0f)
		},

		{
			BikeScript.eBiketype._SuzukiRMZ250,
			Vector2.zero
		},

		{
			BikeScript.eBiketype._HondaCRF450R,
			Vector2.zero
		},

		{
			BikeScript.eBiketype._KTM450EXCSixDays,
			Vector2.zero
		},

		{
			BikeScript.eBiketype._HusqvarnaTE300,
			Vector2.zero
		}
	};
	public static Dictionary<BikeScript.eBiketype, float> WheelRadius = new Dictionary<BikeScript.eBiketype, float>
	{

		{
			BikeScript.eBiketype._125,
			0.4f
		},

		{
			BikeScript.eBiketype._250,
			0.4f
		},

		{
			BikeScript.eBiketype._450,
			0.4f
		},

		{
			BikeScript.eBiketype._450_Quad,
			0.35f
		},

		{
			BikeScript.eBiketype._SuzukiRMZ250,
			0.4f
		},

		{
			BikeScript.eBiketype._HondaCRF450R,
			0.4f
		},

		{
			BikeScript.eBiketype._KTM450EXCSixDays,
			0.4f
		},

		{
			BikeScript.eBiketype._HusqvarnaTE300,
			0.4f
		}
	};
	private float mFlipCounter;
	private float mRotation01;
	private int mFlipCounterNumTurns;
	/// <summary>
	/// Static, so this easy-mode helper switch is shared by every bike instance.
	/// </summary>
	public static bool mHelperPreventOverWheeling = true;
	/// <summary>
	/// Static and read in Update, so clearing it zeroes steering input for every bike.
	/// </summary>
	public static bool BikeInputEnabled = true;
	private bool mIgnoreNextFrameBackflips;
	/// <summary>
	/// Saved in preferences by member name, so members can be reordered but not renamed without
	/// losing saved choices; each member needs an entry in every table it is looked up in.
	/// </summary>
	public enum eBiketype
	{
		_125,
		_250,
		_450,
		_450_Quad,
		_SuzukiRMZ250,
		_HondaCRF450R,
		_HusqvarnaTE300,
		_KTM450EXCSixDays
	}

	public enum eEngineType
	{
		Stroke2,
		Stroke4
	}

	public enum eFlipRotationQuadrant
	{
		_0,
		_90,
		_180,
		_270
	}

	/// <summary>
	/// pIsBackFlip is true for a positive (counter-clockwise) rotation; pFlipCount is the number of
	/// flips in the current airborne phase, including this one.
	/// </summary>
	public delegate void FlipPerformedDelegate(bool pIsBackFlip, int pFlipCount);
}
