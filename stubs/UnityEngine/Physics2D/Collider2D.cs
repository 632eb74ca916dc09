// Stand-in for Unity's 2D colliders and PhysicsMaterial2D (UnityEngine): shape data with real world bounds.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class PhysicsMaterial2D : Object
	{
		public PhysicsMaterial2D(string pName)
		{
			name = pName;
		}
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 offset = Vector2.zero;
		public PhysicsMaterial2D sharedMaterial;

		protected Collider2D()
		{
		}

		public Rigidbody2D attachedRigidbody
		{
			get { return GetComponentInParent<Rigidbody2D>(); }
		}

		public Bounds bounds
		{
			get
			{
				Matrix4x4 lMatrix = transform.localToWorldMatrix;
				float lZ = transform.position.z;
				Vector2 lMin;
				Vector2 lMax;
				if (!WorldExtent(lMatrix, out lMin, out lMax))
				{
					Vector3 lCenter = lMatrix.MultiplyPoint3x4(offset);
					lMin = lCenter;
					lMax = lCenter;
				}
				Bounds lBounds = new Bounds();
				lBounds.SetMinMax(new Vector3(lMin.x, lMin.y, lZ), new Vector3(lMax.x, lMax.y, lZ));
				return lBounds;
			}
		}

		internal virtual bool WorldExtent(Matrix4x4 pMatrix, out Vector2 pMin, out Vector2 pMax)
		{
			return ExtentOfPoints(pMatrix, LocalPoints(), out pMin, out pMax);
		}

		internal virtual IEnumerable<Vector2> LocalPoints()
		{
			yield break;
		}

		private bool ExtentOfPoints(Matrix4x4 pMatrix, IEnumerable<Vector2> pPoints, out Vector2 pMin, out Vector2 pMax)
		{
			bool lAny = false;
			pMin = Vector2.zero;
			pMax = Vector2.zero;
			foreach (Vector2 lPoint in pPoints)
			{
				Vector2 lWorld = pMatrix.MultiplyPoint3x4(lPoint + offset);
				if (!lAny)
				{
					pMin = lWorld;
					pMax = lWorld;
					lAny = true;
				}
				else
				{
					pMin = Vector2.Min(pMin, lWorld);
					pMax = Vector2.Max(pMax, lWorld);
				}
			}
			return lAny;
		}
	}

	public sealed class BoxCollider2D : Collider2D
	{
		/// <summary>
		/// Every box made is kept in this static list, which the Physics2D casts search in place of
		/// a physics world; Live drops entries that compare equal to null.
		/// </summary>
		private static readonly List<BoxCollider2D> sLive = new List<BoxCollider2D>();

		public Vector2 size = Vector2.one;

		public BoxCollider2D()
		{
			sLive.Add(this);
		}

		internal static List<BoxCollider2D> Live()
		{
			sLive.RemoveAll(pBox => pBox == null);
			return new List<BoxCollider2D>(sLive);
		}

		internal override IEnumerable<Vector2> LocalPoints()
		{
			Vector2 lHalf = size * 0.5f;
			yield return new Vector2(-lHalf.x, -lHalf.y);
			yield return new Vector2(lHalf.x, -lHalf.y);
			yield return new Vector2(lHalf.x, lHalf.y);
			yield return new Vector2(-lHalf.x, lHalf.y);
		}
	}

	public sealed class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;

		internal override bool WorldExtent(Matrix4x4 pMatrix, out Vector2 pMin, out Vector2 pMax)
		{
			Vector2 lCenter = pMatrix.MultiplyPoint3x4(offset);
			Vector3 lScale = transform.lossyScale;
			float lRadius = radius * Mathf.Max(Mathf.Abs(lScale.x), Mathf.Abs(lScale.y));
			pMin = lCenter - new Vector2(lRadius, lRadius);
			pMax = lCenter + new Vector2(lRadius, lRadius);
			return true;
		}
	}

	public sealed class PolygonCollider2D : Collider2D
	{
		public Vector2[] points = new Vector2[]
		{
			new Vector2(-0.5f, -0.5f),
			new Vector2(0.5f, -0.5f),
			new Vector2(0.5f, 0.5f),
			new Vector2(-0.5f, 0.5f)
		};

		internal override IEnumerable<Vector2> LocalPoints()
		{
			return points ?? new Vector2[0];
		}
	}

	public sealed class EdgeCollider2D : Collider2D
	{
		public Vector2[] points = new Vector2[] { new Vector2(-0.5f, 0f), new Vector2(0.5f, 0f) };

		internal override IEnumerable<Vector2> LocalPoints()
		{
			return points ?? new Vector2[0];
		}
	}
}
