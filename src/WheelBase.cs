/*
 * Gives a 2D wheel ground sensing and surface-dependent particles. A subclass calls MyAwake to
 * fetch the rigidbody and create the particle systems, MyInitialize to set the radius, and
 * MyFixedUpdate on each physics step. That step circle-casts down onto the Floor layer, records
 * the chosen contact point, normal, distance and a 0 to 1 contact factor, reads the surface from
 * the hit collider's material name, and then drives UpdateParticles. The contact fields are public
 * so a shadow can read them and write its own state back.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class WheelBase : MonoBehaviour
{
	/// <summary>
	/// Selects which measurement scales a particle property; the start-speed and emission switches
	/// do not handle every value, and an unhandled choice leaves that property at its last value.
	/// </summary>
	public enum eValueDependsOn
	{
		Speed,
		SpinRate,
		MaxOfSpeedAndSpinRate,
		Constant
	}

	/// <summary>
	/// Holds per-system settings plus the prefab's own start size, start speed and emission rate,
	/// captured at construction so that UpdateParticles scales from the originals instead of
	/// compounding them each step.
	/// </summary>
	public struct WheelParticles
	{
		public eValueDependsOn mOpacityDependsOn;

		public eValueDependsOn mEmissionRateDependsOn;

		public eValueDependsOn mStartSpeedDependsOn;

		public ParticleSystem mParticles;

		public Vector3 mOffset;

		public ParticleSystem.MinMaxGradient mOriginalParticleColor;

		public ParticleSystem.MinMaxGradient? mParticleColorOverride;

		public float mOriginalSizeMultiplier;

		public float mOriginalStartSpeedMultiplier;

		public float mOriginalEmissionRateMultiplier;

		public float mStartSpeedMultiplier;

		public float mSizeMultiplier;

		public float? mRandomSizeVariation;

		public float mOpacityMultiplier;

		public WheelParticles(ParticleSystem particles, Vector3 pOffset, float pSizeMultiplier, float? pRandomSizeVariation, float pStartSpeedMultiplier, ParticleSystem.MinMaxGradient? pParticleColorOverride = default(ParticleSystem.MinMaxGradient?), float pOpacityMultiplier = 1f, eValueDependsOn pOpacityDependsOn = eValueDependsOn.SpinRate, eValueDependsOn pEmissionRateDependsOn = eValueDependsOn.Constant, eValueDependsOn pStartSpeedDependsOn = eValueDependsOn.Constant)
		{
			mParticles = particles;
			mOffset = pOffset;
			mOriginalSizeMultiplier = particles.main.startSizeMultiplier;
			mSizeMultiplier = pSizeMultiplier;
			mRandomSizeVariation = pRandomSizeVariation;
			mOriginalStartSpeedMultiplier = particles.main.startSpeedMultiplier;
			mOriginalEmissionRateMultiplier = particles.emission.rateOverTimeMultiplier;
			mOriginalParticleColor = particles.main.startColor;
			mStartSpeedMultiplier = pStartSpeedMultiplier;
			mParticleColorOverride = pParticleColorOverride;
			mOpacityMultiplier = pOpacityMultiplier;
			mOpacityDependsOn = pOpacityDependsOn;
			mEmissionRateDependsOn = pEmissionRateDependsOn;
			mStartSpeedDependsOn = pStartSpeedDependsOn;
		}
	}

	private eSurfaceType mSurfaceType;

	protected Rigidbody2D mRigidBody;

	public Dictionary<eSurfaceType, List<WheelParticles>> mParticles = new Dictionary<eSurfaceType, List<WheelParticles>>();

	protected float mWheelRadius = 0.5f;

	/// <summary>
	/// Ground contact factor from 0 to 1, set by MyFixedUpdate, that scales particle opacity and
	/// emission.
	/// </summary>
	public float mTouchingGround01;

	public bool mWheelShadowVisible;

	public Vector2 mWheelShadowWorldPos;

	/// <summary>
	/// Reset to null at the start of each step that runs and set only when a floor hit is chosen,
	/// together with mHitNormal and mHitDistance, so a value here means those two are current.
	/// </summary>
	public Vector2? mCollPoint;

	public Vector2? mHitNormal;

	public float? mHitDistance;

	public float DesiredLinearSpeedAcordingToRotationMs
	{
		get
		{
			// Angular velocity is in degrees per second with counterclockwise positive, so
			// negating it makes clockwise spin positive; at -360 deg/s and radius 0.5 this gives
			// 2π × 0.5 ≈ 3.14 m/s.
			float forwardSpinRadS = (0f - mRigidBody.angularVelocity) * Mathf.Deg2Rad;
			return forwardSpinRadS * mWheelRadius;
		}
	}

	public float WheelAngularVelocityDEGS => 0f - mRigidBody.angularVelocity;

	public float WheelSpinRate
	{
		get
		{
			float tyreSpeed = DesiredLinearSpeedAcordingToRotationMs;
			float bodySpeed = mRigidBody.velocity.x;
			// Slip between the tyre surface speed and the body's horizontal velocity, divided by
			// 20: a tyre at 3.14 m/s on a body moving at 1.14 m/s gives 0.1, and a locked wheel on
			// a body moving forward gives a negative value.
			float slipSpeed = tyreSpeed - bodySpeed;
			return slipSpeed / 20f;
		}
	}

	protected void MyAwake()
	{
		mRigidBody = GetComponent<Rigidbody2D>();
		// Returns early if the lists already exist, so a second call does not spawn duplicate
		// particle objects.
		if (mParticles.Count != 0)
		{
			return;
		}
		Array values = Enum.GetValues(typeof(eSurfaceType));
		if (values == null)
		{
			return;
		}
		// Every enum value gets a list, so mParticles[mSurfaceType] in UpdateParticles finds an
		// entry even for surfaces without particles, such as None, Rubber and Cement.
		foreach (object item in values)
		{
			mParticles.Add((eSurfaceType)item, new List<WheelParticles>());
		}
		GameObject particlesObject = UnityEngine.Object.Instantiate(Resources.Load("PreFABsIsometric/Particles/Leaves_Prefab")) as GameObject;
		// The particle objects persist across scene loads and are not parented to the wheel;
		// UpdateParticles moves them to the wheel each step, and OnDestroy destroys them.
		UnityEngine.Object.DontDestroyOnLoad(particlesObject);
		particlesObject.transform.localPosition = new Vector3(0f, 0f, 0f);
		// Leaves: opacity and emission rate follow the bike's speed, while start speed stays
		// constant.
		WheelParticles leavesParticles = new WheelParticles(particlesObject.GetComponent<ParticleSystem>(), new Vector3(0.1f, -0.45f, 0f), 1f, null, 1f, null, 1f, eValueDependsOn.Speed, eValueDependsOn.Speed);
		particlesObject = (UnityEngine.Object.Instantiate(Resources.Load("PreFABsIsometric/Particles/Sand_Prefab")) as GameObject);
		UnityEngine.Object.DontDestroyOnLoad(particlesObject);
		particlesObject.transform.localPosition = new Vector3(0f, 0f, 0f);
		// Sand: opacity follows slip, while emission rate and start speed stay at the prefab
		// values.
		WheelParticles sandParticles = new WheelParticles(particlesObject.GetComponent<ParticleSystem>(), new Vector3(0f, -0.35f, 0f), 1f, null, 1f, null, 1f, eValueDependsOn.SpinRate);
		particlesObject = (UnityEngine.Object.Instantiate(Resources.Load("PreFABsIsometric/Particles/Mud_Prefab")) as GameObject);
		UnityEngine.Object.DontDestroyOnLoad(particlesObject);
		particlesObject.transform.localPosition = new Vector3(0f, 0f, 0f);
		// Mud and snow share settings: half size with random variation, opacity from the larger of
		// speed and slip, and emission rate and start speed from slip.
		WheelParticles mudParticles = new WheelParticles(particlesObject.GetComponent<ParticleSystem>(), new Vector3(0f, -0.35f, 0f), 0.5f, 3f, 1f, null, 1f, eValueDependsOn.MaxOfSpeedAndSpinRate, eValueDependsOn.SpinRate, eValueDependsOn.SpinRate);
		particlesObject = (UnityEngine.Object.Instantiate(Resources.Load("PreFABsIsometric/Particles/Snow_Prefab")) as GameObject);
		UnityEngine.Object.DontDestroyOnLoad(particlesObject);
		particlesObject.transform.localPosition = new Vector3(0f, 0f, 0f);
		WheelParticles snowParticles = new WheelParticles(particlesObject.GetComponent<ParticleSystem>(), new Vector3(0f, -0.35f, 0f), 0.5f, 3f, 1f, null, 1f, eValueDependsOn.MaxOfSpeedAndSpinRate, eValueDependsOn.SpinRate, eValueDependsOn.SpinRate);
		mParticles[eSurfaceType.Leaves].Add(leavesParticles);
		mParticles[eSurfaceType.Sand].Add(sandParticles);
		mParticles[eSurfaceType.Mud].Add(mudParticles);
		mParticles[eSurfaceType.Snow].Add(snowParticles);
	}

	private void OnDestroy()
	{
		foreach (List<WheelParticles> lParticles in mParticles.Values)
		{
			foreach (WheelParticles lItem in lParticles)
			{
				UnityEngine.Object.Destroy(lItem.mParticles.gameObject);
			}
		}
	}

	public void MyInitialize(float pRadius)
	{
		// Keeps the collider in step with the radius used by the ground cast, the contact fade and
		// the linear speed; until this is called the radius is 0.5.
		mWheelRadius = pRadius;
		CircleCollider2D circleCollider = GetComponent<CircleCollider2D>();
		circleCollider.radius = mWheelRadius;
	}

	private eSurfaceType GetSurfaceTypeFromMaterial(PhysicsMaterial2D pMat)
	{
		// A missing material and any name not listed map to None, which has no particles.
		if (object.ReferenceEquals(pMat, null))
		{
			return eSurfaceType.None;
		}
		switch (pMat.name)
		{
		case "Bike":
		case "BikeTire":
			return eSurfaceType.Rubber;
		case "Leaves":
			return eSurfaceType.Leaves;
		case "Mud":
			return eSurfaceType.Mud;
		case "Snow":
			return eSurfaceType.Snow;
		case "Player":
		case "Cement":
		case "CementWet":
		case "CementRough":
		case "CardBoardBox":
			return eSurfaceType.Cement;
		case "Sand":
			return eSurfaceType.Sand;
		default:
			return eSurfaceType.None;
		}
	}

	private void UpdateParticles()
	{
		// Emission is switched off for every surface other than the current one, so leaving mud
		// stops new mud particles at once.
		foreach (eSurfaceType key in mParticles.Keys)
		{
			if (key != mSurfaceType)
			{
				foreach (WheelParticles item in mParticles[key])
				{
					ParticleSystem.EmissionModule emissionModule = item.mParticles.emission;
					emissionModule.enabled = false;
				}
			}
		}
		foreach (WheelParticles wheelParticles in mParticles[mSurfaceType])
		{
			ParticleSystem particles = wheelParticles.mParticles;
			Renderer particleRenderer = particles.gameObject.GetComponent<Renderer>();
			ParticleSystem.EmissionModule emission = particles.emission;
			ParticleSystem.MainModule main = particles.main;
			emission.enabled = true;
			Vector3 position = base.transform.position + wheelParticles.mOffset;
			// Only x and y follow the wheel, and each system keeps its own z.
			particles.transform.position = new Vector3(position.x, position.y, particles.transform.position.z);
			float size = wheelParticles.mSizeMultiplier * wheelParticles.mOriginalSizeMultiplier;
			if (wheelParticles.mRandomSizeVariation.HasValue)
			{
				// Picks a size between size/v and size*v each step; with 0.5 and 3 the range runs
				// from a sixth to one and a half of the prefab size.
				main.startSizeMultiplier = UnityEngine.Random.Range(size / wheelParticles.mRandomSizeVariation.Value, size * wheelParticles.mRandomSizeVariation.Value);
			}
			else
			{
				main.startSizeMultiplier = size;
			}
			switch (wheelParticles.mStartSpeedDependsOn)
			{
			case eValueDependsOn.SpinRate:
				// The slip magnitude is clamped to 0.5 to 1 before scaling, so a slip of 0.1 still
				// gives half the prefab start speed and any slip above 1 gives the full speed.
				main.startSpeedMultiplier = wheelParticles.mStartSpeedMultiplier * wheelParticles.mOriginalStartSpeedMultiplier * Mathf.Max(0.5f, Mathf.Min(1f, Mathf.Abs(WheelSpinRate)));
				break;
			case eValueDependsOn.Speed:
			case eValueDependsOn.Constant:
				main.startSpeedMultiplier = wheelParticles.mStartSpeedMultiplier * wheelParticles.mOriginalStartSpeedMultiplier;
				break;
			}
			// Speed-based opacity caps at 0.9, and slip-based opacity caps at 1: a slip of 2 at
			// contact 0.5 gives 2 × 0.3 × 0.5 = 0.3.
			float opacity = 0f;
			switch (wheelParticles.mOpacityDependsOn)
			{
			case eValueDependsOn.Speed:
				opacity = Mathf.Min(0.9f, Mathf.Abs(GameManager.Instance.Bike.SpeedMS) * mTouchingGround01);
				break;
			case eValueDependsOn.SpinRate:
				opacity = Mathf.Min(1f, Mathf.Abs(WheelSpinRate) * 0.3f * mTouchingGround01);
				break;
			case eValueDependsOn.MaxOfSpeedAndSpinRate:
			{
				float speedOpacity = Mathf.Min(0.9f, Mathf.Abs(GameManager.Instance.Bike.SpeedMS) * mTouchingGround01);
				float spinOpacity = Mathf.Min(1f, Mathf.Abs(WheelSpinRate) * 0.3f * mTouchingGround01);
				opacity = Mathf.Max(speedOpacity, spinOpacity);
				break;
			}
			case eValueDependsOn.Constant:
				opacity = 1f;
				break;
			}
			opacity *= wheelParticles.mOpacityMultiplier;
			// The renderer is hidden whenever the wheel is off the ground or the opacity works out
			// to zero, even while emission stays enabled.
			particleRenderer.enabled = mTouchingGround01 > 0f && opacity > 0f;
			particleRenderer.material.SetFloat("_Opacity", opacity);
			// Renderer.material returns a per-renderer material instance, so these shader values
			// affect only this system.
			particleRenderer.material.SetColor("_GlobalTintColor", GameManager.Instance.CurrentSceneLighting.TintColor);
			// Slip-driven emission scales the prefab rate by |slip| and contact, while
			// speed-driven emission ignores the prefab rate and uses the bike's speed in km/h,
			// capped at 50.
			switch (wheelParticles.mEmissionRateDependsOn)
			{
			case eValueDependsOn.SpinRate:
				emission.rateOverTimeMultiplier = Mathf.Abs(WheelSpinRate) * wheelParticles.mOriginalEmissionRateMultiplier * mTouchingGround01;
				break;
			case eValueDependsOn.Constant:
				emission.rateOverTimeMultiplier = wheelParticles.mOriginalEmissionRateMultiplier;
				break;
			case eValueDependsOn.Speed:
				emission.rateOverTimeMultiplier = Mathf.Min(50f, Mathf.Abs(GameManager.Instance.Bike.SpeedKmhAbs));
				break;
			}
		}
	}

	protected void MyFixedUpdate()
	{
		// Without a bike the step returns before any field is reset, so contact data and particles
		// keep their previous state.
		if (GameManager.Instance.Bike == null)
		{
			return;
		}
		mCollPoint = null;
		// Sweeps a circle of the wheel's radius up to 10 units downward, against the Floor layer
		// only.
		RaycastHit2D[] hits = Physics2D.CircleCastAll(base.transform.position, mWheelRadius, Vector2.down, 10f, LayerMask.GetMask("Floor"));
		mTouchingGround01 = 0f;
		mSurfaceType = eSurfaceType.None;
		if (hits.Length > 0)
		{
			float bestNormalY = float.MinValue;
			float nearestDistance = float.MaxValue;
			for (int i = 0; i < hits.Length; i++)
			{
				RaycastHit2D raycastHit2D = hits[i];
				// A hit is taken when it is nearer than the current pick, or when it is less than
				// 0.1 farther but faces more upward. Taking a farther hit raises the reference
				// distance, so after a pick at 0.30, a flatter hit at 0.35 replaces it and a later
				// hit at 0.42 can still win by its normal.
				if (!(raycastHit2D.distance < nearestDistance) && (!(raycastHit2D.distance - nearestDistance < 0.1) || !(raycastHit2D.normal.y > bestNormalY)))
				{
					continue;
				}
				nearestDistance = raycastHit2D.distance;
				mCollPoint = raycastHit2D.point;
				mHitNormal = raycastHit2D.normal;
				mHitDistance = raycastHit2D.distance;
				bestNormalY = raycastHit2D.normal.y;
				// Contact fades linearly past the radius: with radius 0.5, a distance of 0.6 gives
				// 1 - 0.1 / 0.2 = 0.5, a distance of 0.7 or more gives 0, and 0.5 or less gives 1.
				float fadeDistance = 0.2f;
				float fadeEndDistance = mWheelRadius + fadeDistance;
				if (raycastHit2D.distance > fadeEndDistance)
				{
					mTouchingGround01 = 0f;
				}
				else if (raycastHit2D.distance > mWheelRadius)
				{
					float distancePastRadius = raycastHit2D.distance - mWheelRadius;
					mTouchingGround01 = 1f - distancePastRadius / fadeDistance;
					mTouchingGround01 = Mathf.Min(1f, mTouchingGround01);
					mTouchingGround01 = Mathf.Max(0f, mTouchingGround01);
				}
				else
				{
					mTouchingGround01 = 1f;
				}
				// The surface comes from the last accepted hit, the same hit that set the contact
				// fields.
				mSurfaceType = GetSurfaceTypeFromMaterial(raycastHit2D.collider.sharedMaterial);
			}
		}
		else
		{
			mCollPoint = null;
			mHitNormal = null;
			// The distance becomes 0 rather than null while the point and normal are cleared.
			mHitDistance = 0f;
		}
		// Particles update on every step that has a bike, even with no hit; with the surface at
		// None, every system's emission is turned off.
		UpdateParticles();
	}
}
