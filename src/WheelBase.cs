using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Drives a wheel's ground probe each physics step and shows the particle set matching the surface
/// under it; subclasses call MyAwake and MyFixedUpdate.
/// </summary>
public class WheelBase : MonoBehaviour
{
	public enum eValueDependsOn
	{
		Speed,
		SpinRate,
		MaxOfSpeedAndSpinRate,
		Constant
	}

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

		/// <summary>
		/// Captures the prefab's own size, start speed, emission rate and colour so later scaling
		/// multiplies these originals instead of compounding on already-scaled values.
		/// </summary>
		public WheelParticles(ParticleSystem particles, Vector3 vec, float pSizeMultiplier, float? pRandomSizeVariation, float pEmissionSpeedMultiplier, ParticleSystem.MinMaxGradient? pParticleColorOverride = default(ParticleSystem.MinMaxGradient?), float pOpacityMultiplier = 1f, eValueDependsOn pOpacityDependsOn = eValueDependsOn.SpinRate, eValueDependsOn pEmissionRateDependsOn = eValueDependsOn.Constant, eValueDependsOn pStartSpeedDependsOn = eValueDependsOn.Constant)
		{
			mParticles = particles;
			mOffset = vec;
			mOriginalSizeMultiplier = particles.main.startSizeMultiplier;
			mSizeMultiplier = pSizeMultiplier;
			mRandomSizeVariation = pRandomSizeVariation;
			mOriginalStartSpeedMultiplier = particles.main.startSpeedMultiplier;
			mOriginalEmissionRateMultiplier = particles.emission.rateOverTimeMultiplier;
			mOriginalParticleColor = particles.main.startColor;
			mStartSpeedMultiplier = pEmissionSpeedMultiplier;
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

	public float mTouchingGround01;

	public bool mWheelShadowVisible;

	public Vector2 mWheelShadowWorldPos;

	public Vector2? mCollPoint;

	public Vector2? mHitNormal;

	public float? mHitDistance;

	public float DesiredLinearSpeedAcordingToRotationMs
	{
		get
		{
			// Unity's 2D angular velocity is degrees per second, counter-clockwise positive;
			// negating makes clockwise (forward) spin positive before converting to radians.
			float num = (0f - mRigidBody.angularVelocity) * (Mathf.PI / 180f);
			return num * mWheelRadius;
		}
	}

	public float WheelAngularVelocityDEGS => 0f - mRigidBody.angularVelocity;

	public float WheelSpinRate
	{
		get
		{
			float num = DesiredLinearSpeedAcordingToRotationMs;
			float x = mRigidBody.velocity.x;
			// Positive when the tyre surface moves faster than the body, i.e. wheelspin; 0 when
			// rolling without slip.
			float num2 = num - x;
			// Scaled so 20 m/s of slip gives 1; e.g. radius 0.5 at -1146 deg/s is 10 m/s, minus 5
			// m/s body speed, giving 0.25.
			return num2 / 20f;
		}
	}

	protected void MyAwake()
	{
		mRigidBody = GetComponent<Rigidbody2D>();
		// Skips setup if the dictionary was already filled, so particle prefabs are only
		// instantiated once per wheel.
		if (mParticles.Count != 0)
		{
			return;
		}
		Array values = Enum.GetValues(typeof(eSurfaceType));
		if (values == null)
		{
			return;
		}
		foreach (object item in values)
		{
			// Every surface gets an empty list, so UpdateParticles can index
			// mParticles[mSurfaceType] for any value, including None.
			mParticles.Add((eSurfaceType)item, new List<WheelParticles>());
		}
		GameObject gameObject = UnityEngine.Object.Instantiate(Resources.Load("PreFABsIsometric/Particles/Leaves_Prefab")) as GameObject;
		// The particle objects persist across scene loads and are not parented to the wheel;
		// UpdateParticles moves them to the wheel each step, and OnDestroy destroys them.
		UnityEngine.Object.DontDestroyOnLoad(gameObject);
		gameObject.transform.localPosition = new Vector3(0f, 0f, 0f);
		WheelParticles item2 = new WheelParticles(gameObject.GetComponent<ParticleSystem>(), new Vector3(0.1f, -0.45f, 0f), 1f, null, 1f, null, 1f, eValueDependsOn.Speed, eValueDependsOn.Speed);
		gameObject = (UnityEngine.Object.Instantiate(Resources.Load("PreFABsIsometric/Particles/Sand_Prefab")) as GameObject);
		UnityEngine.Object.DontDestroyOnLoad(gameObject);
		gameObject.transform.localPosition = new Vector3(0f, 0f, 0f);
		WheelParticles item3 = new WheelParticles(gameObject.GetComponent<ParticleSystem>(), new Vector3(0f, -0.35f, 0f), 1f, null, 1f, null, 1f, eValueDependsOn.SpinRate);
		gameObject = (UnityEngine.Object.Instantiate(Resources.Load("PreFABsIsometric/Particles/Mud_Prefab")) as GameObject);
		UnityEngine.Object.DontDestroyOnLoad(gameObject);
		gameObject.transform.localPosition = new Vector3(0f, 0f, 0f);
		WheelParticles item4 = new WheelParticles(gameObject.GetComponent<ParticleSystem>(), new Vector3(0f, -0.35f, 0f), 0.5f, 3f, 1f, null, 1f, eValueDependsOn.MaxOfSpeedAndSpinRate, eValueDependsOn.SpinRate, eValueDependsOn.SpinRate);
		gameObject = (UnityEngine.Object.Instantiate(Resources.Load("PreFABsIsometric/Particles/Snow_Prefab")) as GameObject);
		UnityEngine.Object.DontDestroyOnLoad(gameObject);
		gameObject.transform.localPosition = new Vector3(0f, 0f, 0f);
		WheelParticles item5 = new WheelParticles(gameObject.GetComponent<ParticleSystem>(), new Vector3(0f, -0.35f, 0f), 0.5f, 3f, 1f, null, 1f, eValueDependsOn.MaxOfSpeedAndSpinRate, eValueDependsOn.SpinRate, eValueDependsOn.SpinRate);
		// Rubber, Cement and None keep empty lists, so those surfaces emit nothing.
		mParticles[eSurfaceType.Leaves].Add(item2);
		mParticles[eSurfaceType.Sand].Add(item3);
		mParticles[eSurfaceType.Mud].Add(item4);
		mParticles[eSurfaceType.Snow].Add(item5);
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
		mWheelRadius = pRadius;
		CircleCollider2D component = GetComponent<CircleCollider2D>();
		component.radius = mWheelRadius;
	}

	private eSurfaceType GetSurfaceTypeFromMaterial(PhysicsMaterial2D pMat)
	{
		// Colliders without a shared material count as no surface.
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
		// Emission on every other surface is switched off first, so leaving a surface stops its
		// particles.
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
		foreach (WheelParticles item2 in mParticles[mSurfaceType])
		{
			ParticleSystem mParticles = item2.mParticles;
			Renderer component = mParticles.gameObject.GetComponent<Renderer>();
			ParticleSystem.EmissionModule emission = mParticles.emission;
			ParticleSystem.MainModule main = mParticles.main;
			emission.enabled = true;
			Vector3 vector = base.transform.position + item2.mOffset;
			mParticles.transform.position = new Vector3(vector.x, vector.y, mParticles.transform.position.z);
			float num = item2.mSizeMultiplier * item2.mOriginalSizeMultiplier;
			if (item2.mRandomSizeVariation.HasValue)
			{
				// Picks a size between num/v and num*v each step; with 0.5 and 3 the range runs
				// from a sixth to one and a half of the prefab size.
				main.startSizeMultiplier = UnityEngine.Random.Range(num / item2.mRandomSizeVariation.Value, num * item2.mRandomSizeVariation.Value);
			}
			else
			{
				main.startSizeMultiplier = num;
			}
			switch (item2.mStartSpeedDependsOn)
			{
			case eValueDependsOn.SpinRate:
				// Slip is clamped to 0.5..1, so start speed never drops below half even with no
				// wheelspin.
				main.startSpeedMultiplier = item2.mStartSpeedMultiplier * item2.mOriginalStartSpeedMultiplier * Mathf.Max(0.5f, Mathf.Min(1f, Mathf.Abs(WheelSpinRate)));
				break;
			case eValueDependsOn.Speed:
			case eValueDependsOn.Constant:
				main.startSpeedMultiplier = item2.mStartSpeedMultiplier * item2.mOriginalStartSpeedMultiplier;
				break;
			}
			float num2 = 0f;
			switch (item2.mOpacityDependsOn)
			{
			case eValueDependsOn.Speed:
				// Body speed caps opacity at 0.9; mTouchingGround01 fades it out as the wheel
				// leaves the ground.
				num2 = Mathf.Min(0.9f, Mathf.Abs(GameManager.Instance.Bike.SpeedMS) * mTouchingGround01);
				break;
			case eValueDependsOn.SpinRate:
				num2 = Mathf.Min(1f, Mathf.Abs(WheelSpinRate) * 0.3f * mTouchingGround01);
				break;
			case eValueDependsOn.MaxOfSpeedAndSpinRate:
			{
				float a = Mathf.Min(0.9f, Mathf.Abs(GameManager.Instance.Bike.SpeedMS) * mTouchingGround01);
				float b = Mathf.Min(1f, Mathf.Abs(WheelSpinRate) * 0.3f * mTouchingGround01);
				num2 = Mathf.Max(a, b);
				break;
			}
			case eValueDependsOn.Constant:
				num2 = 1f;
				break;
			}
			num2 *= item2.mOpacityMultiplier;
			// The renderer is turned off entirely when airborne or transparent, not just faded.
			component.enabled = mTouchingGround01 > 0f && num2 > 0f;
			component.material.SetFloat("_Opacity", num2);
			component.material.SetColor("_GlobalTintColor", GameManager.Instance.CurrentSceneLighting.TintColor);
			switch (item2.mEmissionRateDependsOn)
			{
			case eValueDependsOn.SpinRate:
				// Emission scales with slip and contact, so a freely rolling or airborne wheel
				// emits nothing.
				emission.rateOverTimeMultiplier = Mathf.Abs(WheelSpinRate) * item2.mOriginalEmissionRateMultiplier * mTouchingGround01;
				break;
			case eValueDependsOn.Constant:
				emission.rateOverTimeMultiplier = item2.mOriginalEmissionRateMultiplier;
				break;
			case eValueDependsOn.Speed:
				// Ignores the prefab's original rate; km/h is used directly as particles per
				// second, capped at 50.
				emission.rateOverTimeMultiplier = Mathf.Min(50f, Mathf.Abs(GameManager.Instance.Bike.SpeedKmhAbs));
				break;
			}
		}
	}

	protected void MyFixedUpdate()
	{
		if (GameManager.Instance.Bike == null)
		{
			return;
		}
		mCollPoint = null;
		RaycastHit2D[] array = Physics2D.CircleCastAll(base.transform.position, mWheelRadius, Vector2.down, 10f, LayerMask.GetMask("Floor"));
		// Reset before the cast so a step with no hits leaves the wheel untouched and surface
		// None.
		mTouchingGround01 = 0f;
		mSurfaceType = eSurfaceType.None;
		if (array.Length > 0)
		{
			float num = float.MinValue;
			float num3 = float.MaxValue;
			RaycastHit2D[] array2 = array;
			for (int i = 0; i < array2.Length; i++)
			{
				RaycastHit2D raycastHit2D = array2[i];
				// Takes a hit if it is nearer, or, when within 0.1 of the nearest so far, if its
				// normal points more upward; this prefers flat ground over walls at the same
				// distance.
				if (!(raycastHit2D.distance < num3) && (!(raycastHit2D.distance - num3 < 0.1) || !(raycastHit2D.normal.y > num)))
				{
					continue;
				}
				num3 = raycastHit2D.distance;
				mCollPoint = raycastHit2D.point;
				mHitNormal = raycastHit2D.normal;
				mHitDistance = raycastHit2D.distance;
				num = raycastHit2D.normal.y;
				float num4 = 0.2f;
				float num5 = mWheelRadius + num4;
				if (raycastHit2D.distance > num5)
				{
					mTouchingGround01 = 0f;
				}
				else if (raycastHit2D.distance > mWheelRadius)
				{
					float num6 = raycastHit2D.distance - mWheelRadius;
					// Contact fades linearly over 0.2 past the radius; e.g. radius 0.5 and
					// distance 0.6 give 0.5.
					mTouchingGround01 = 1f - num6 / num4;
					mTouchingGround01 = Mathf.Min(1f, mTouchingGround01);
					mTouchingGround01 = Mathf.Max(0f, mTouchingGround01);
				}
				else
				{
					mTouchingGround01 = 1f;
				}
				// Surface comes from the last chosen hit, the same one stored in mCollPoint.
				mSurfaceType = GetSurfaceTypeFromMaterial(raycastHit2D.collider.sharedMaterial);
			}
		}
		else
		{
			mCollPoint = null;
			mHitNormal = null;
			mHitDistance = 0f;
		}
		UpdateParticles();
	}
}
