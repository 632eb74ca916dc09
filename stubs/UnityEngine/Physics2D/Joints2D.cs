// Stand-in for Unity's 2D joints and their value structs (UnityEngine): the joints hold their settings, no solver.
namespace UnityEngine
{
	public struct JointMotor2D
	{
		public float motorSpeed;
		public float maxMotorTorque;
	}

	public struct JointAngleLimits2D
	{
		public float min;
		public float max;
	}

	public struct JointTranslationLimits2D
	{
		public float min;
		public float max;
	}

	/// <summary>
	/// Motors, limits and the other joint settings are only stored here; no solver ever moves the
	/// bodies, unlike Unity.
	/// </summary>
	public class Joint2D : Behaviour
	{
		public Rigidbody2D connectedBody;

		protected Joint2D()
		{
		}

		internal Rigidbody2D OwnBody
		{
			get { return GetComponent<Rigidbody2D>(); }
		}

		internal static float BodyAngle(Rigidbody2D pBody)
		{
			return pBody == null ? 0f : pBody.rotation;
		}

		internal static Vector2 BodyVelocity(Rigidbody2D pBody)
		{
			return pBody == null ? Vector2.zero : pBody.velocity;
		}
	}

	public class AnchoredJoint2D : Joint2D
	{
		public Vector2 anchor = Vector2.zero;

		private Vector2 mConnectedAnchor = Vector2.zero;
		private bool mConnectedAnchorSet;
		private bool mAutoConfigureConnectedAnchor = true;

		protected AnchoredJoint2D()
		{
		}

		public bool autoConfigureConnectedAnchor
		{
			get { return mAutoConfigureConnectedAnchor; }
			set
			{
				if (mAutoConfigureConnectedAnchor && !value && !mConnectedAnchorSet)
				{
					mConnectedAnchor = AutoConnectedAnchor();
					mConnectedAnchorSet = true;
				}
				mAutoConfigureConnectedAnchor = value;
			}
		}

		public Vector2 connectedAnchor
		{
			get
			{
				if (mAutoConfigureConnectedAnchor && !mConnectedAnchorSet)
				{
					return AutoConnectedAnchor();
				}
				return mConnectedAnchor;
			}
			set
			{
				mConnectedAnchor = value;
				mConnectedAnchorSet = true;
			}
		}

		internal Vector2 WorldAnchor
		{
			get { return transform.localToWorldMatrix.MultiplyPoint3x4(anchor); }
		}

		internal Vector2 WorldConnectedAnchor
		{
			get
			{
				if (connectedBody == null)
				{
					return connectedAnchor;
				}
				return connectedBody.transform.localToWorldMatrix.MultiplyPoint3x4(connectedAnchor);
			}
		}

		private Vector2 AutoConnectedAnchor()
		{
			Vector2 lWorld = WorldAnchor;
			if (connectedBody == null)
			{
				return lWorld;
			}
			return connectedBody.transform.worldToLocalMatrix.MultiplyPoint3x4(lWorld);
		}
	}

	public sealed class HingeJoint2D : AnchoredJoint2D
	{
		public bool useMotor;
		public JointMotor2D motor = new JointMotor2D { motorSpeed = 0f, maxMotorTorque = 10000f };
		public JointAngleLimits2D limits = new JointAngleLimits2D { min = 0f, max = 359f };

		private float mReferenceAngle;
		private bool mReferenceAngleSet;

		public float referenceAngle
		{
			get
			{
				if (!mReferenceAngleSet)
				{
					mReferenceAngle = BodyAngle(connectedBody) - BodyAngle(OwnBody);
					mReferenceAngleSet = true;
				}
				return mReferenceAngle;
			}
		}

		public float jointAngle
		{
			get { return BodyAngle(connectedBody) - BodyAngle(OwnBody) - referenceAngle; }
		}
	}

	public sealed class WheelJoint2D : AnchoredJoint2D
	{
		public bool useMotor;
		public JointMotor2D motor = new JointMotor2D { motorSpeed = 0f, maxMotorTorque = 10000f };
	}

	public sealed class SliderJoint2D : AnchoredJoint2D
	{
		public bool useMotor;
		public float angle;
		public JointTranslationLimits2D limits;

		private Vector2 Axis
		{
			get
			{
				float lRadians = (angle + BodyAngle(OwnBody)) * Mathf.Deg2Rad;
				return new Vector2(Mathf.Cos(lRadians), Mathf.Sin(lRadians));
			}
		}

		public float jointTranslation
		{
			get { return Vector2.Dot(WorldConnectedAnchor - WorldAnchor, Axis); }
		}

		public float jointSpeed
		{
			get { return Vector2.Dot(BodyVelocity(connectedBody) - BodyVelocity(OwnBody), Axis); }
		}
	}

	public sealed class SpringJoint2D : AnchoredJoint2D
	{
	}

	public sealed class DistanceJoint2D : AnchoredJoint2D
	{
		public float distance = 1f;
	}

	public sealed class FixedJoint2D : AnchoredJoint2D
	{
	}
}
