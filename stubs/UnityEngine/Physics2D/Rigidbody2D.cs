// Stand-in for Unity's Rigidbody2D and ForceMode2D (UnityEngine): plain body data, no simulation.
namespace UnityEngine
{
	public enum ForceMode2D
	{
		Force = 0,
		Impulse = 1
	}

	/// <summary>
	/// Nothing advances this body: velocity and angularVelocity never move the transform, unlike
	/// Unity's simulation.
	/// </summary>
	public sealed class Rigidbody2D : Component, IEngineTick
	{
		public Vector2 velocity;
		public float angularVelocity;
		public Vector2 centerOfMass = Vector2.zero;
		public float angularDrag = 0.05f;
		public bool isKinematic;

		private float mMass = 1f;
		private float mRotation;
		private float mLastTransformAngle;

		public Rigidbody2D()
		{
			mLastTransformAngle = TransformAngle();
			mRotation = Mathf.DeltaAngle(0f, mLastTransformAngle);
		}

		public float mass
		{
			get { return mMass; }
			set { mMass = Mathf.Max(value, 0.0001f); }
		}

		public Vector2 position
		{
			get { return transform.position; }
			set
			{
				Vector3 lPosition = transform.position;
				transform.position = new Vector3(value.x, value.y, lPosition.z);
			}
		}

		public float rotation
		{
			get
			{
				SyncRotation();
				return mRotation;
			}
			set { SetRotation(value); }
		}

		internal float Inertia
		{
			// A fixed inertia of half the mass, whereas Unity derives it from the attached
			// colliders.
			get { return mMass * 0.5f; }
		}

		internal Vector2 WorldCenterOfMass
		{
			get
			{
				float lRadians = rotation * Mathf.Deg2Rad;
				float lCos = Mathf.Cos(lRadians);
				float lSin = Mathf.Sin(lRadians);
				Vector2 lOffset = new Vector2(centerOfMass.x * lCos - centerOfMass.y * lSin, centerOfMass.x * lSin + centerOfMass.y * lCos);
				return position + lOffset;
			}
		}

		public void AddForce(Vector2 pForce)
		{
			AddForce(pForce, ForceMode2D.Force);
		}

		/// <summary>
		/// Changes velocity at once even when isKinematic is set, whereas Unity ignores forces on
		/// kinematic bodies.
		/// </summary>
		public void AddForce(Vector2 pForce, ForceMode2D pMode)
		{
			velocity += pForce / mMass * StepFactor(pMode);
		}

		public void AddForceAtPosition(Vector2 pForce, Vector2 pPosition)
		{
			AddForceAtPosition(pForce, pPosition, ForceMode2D.Force);
		}

		public void AddForceAtPosition(Vector2 pForce, Vector2 pPosition, ForceMode2D pMode)
		{
			AddForce(pForce, pMode);
			Vector2 lArm = pPosition - WorldCenterOfMass;
			AddTorque(lArm.x * pForce.y - lArm.y * pForce.x, pMode);
		}

		public void AddTorque(float pTorque)
		{
			AddTorque(pTorque, ForceMode2D.Force);
		}

		public void AddTorque(float pTorque, ForceMode2D pMode)
		{
			angularVelocity += pTorque / Inertia * StepFactor(pMode) * Mathf.Rad2Deg;
		}

		public void MovePosition(Vector2 pPosition)
		{
			position = pPosition;
		}

		public void MoveRotation(float pAngle)
		{
			SetRotation(pAngle);
		}

		public void Sleep()
		{
			velocity = Vector2.zero;
			angularVelocity = 0f;
		}

		void IEngineTick.EngineTick()
		{
			SyncRotation();
		}

		private static float StepFactor(ForceMode2D pMode)
		{
			return pMode == ForceMode2D.Impulse ? 1f : Time.fixedDeltaTime;
		}

		private float TransformAngle()
		{
			return transform.eulerAngles.z;
		}

		private void SyncRotation()
		{
			float lAngle = TransformAngle();
			if (lAngle == mLastTransformAngle)
			{
				return;
			}
			mRotation += Mathf.DeltaAngle(mRotation, lAngle);
			mLastTransformAngle = lAngle;
		}

		private void SetRotation(float pAngle)
		{
			mRotation = pAngle;
			Vector3 lEuler = transform.eulerAngles;
			transform.rotation = Quaternion.Euler(lEuler.x, lEuler.y, pAngle);
			mLastTransformAngle = TransformAngle();
		}
	}
}
