// Stand-in for Unity's Physics2D queries, RaycastHit2D and Collision2D (UnityEngine): casts against the bounds of live BoxCollider2Ds.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct RaycastHit2D
	{
		private Vector2 mPoint;
		private Vector2 mNormal;
		private float mDistance;
		private Collider2D mCollider;

		internal RaycastHit2D(Collider2D pCollider, Vector2 pPoint, Vector2 pNormal, float pDistance)
		{
			mCollider = pCollider;
			mPoint = pPoint;
			mNormal = pNormal;
			mDistance = pDistance;
		}

		public Vector2 point
		{
			get { return mPoint; }
		}

		public Vector2 normal
		{
			get { return mNormal; }
		}

		public float distance
		{
			get { return mDistance; }
		}

		public Collider2D collider
		{
			get { return mCollider; }
		}

		public static implicit operator bool(RaycastHit2D pHit)
		{
			return pHit.mCollider != null;
		}
	}

	public class Collision2D
	{
		private readonly Collider2D mCollider;
		private readonly Vector2 mRelativeVelocity;

		public Collision2D(Collider2D pCollider, Vector2 pRelativeVelocity)
		{
			mCollider = pCollider;
			mRelativeVelocity = pRelativeVelocity;
		}

		public Vector2 relativeVelocity
		{
			get { return mRelativeVelocity; }
		}

		public Rigidbody2D rigidbody
		{
			get { return mCollider == null ? null : mCollider.attachedRigidbody; }
		}
	}

	public static class Physics2D
	{
		/// <summary>
		/// Unlike Unity, only active and enabled BoxCollider2Ds are tested, each through its
		/// axis-aligned world bounds, so other collider types are never hit and rotated boxes are
		/// hit by their bounding box.
		/// </summary>
		public static RaycastHit2D Raycast(Vector2 pOrigin, Vector2 pDirection, float pDistance, int pLayerMask)
		{
			RaycastHit2D lBest = new RaycastHit2D();
			foreach (BoxCollider2D lBox in Candidates(pLayerMask))
			{
				RaycastHit2D lHit;
				if (Cast(lBox, pOrigin, 0f, pDirection, pDistance, out lHit) && (!lBest || lHit.distance < lBest.distance))
				{
					lBest = lHit;
				}
			}
			return lBest;
		}

		/// <summary>
		/// A circle cast tests each box grown by the radius on every side, so it also reaches the
		/// corners of that grown box that a swept circle in Unity would miss.
		/// </summary>
		public static RaycastHit2D[] CircleCastAll(Vector2 pOrigin, float pRadius, Vector2 pDirection, float pDistance, int pLayerMask)
		{
			List<RaycastHit2D> lHits = new List<RaycastHit2D>();
			foreach (BoxCollider2D lBox in Candidates(pLayerMask))
			{
				RaycastHit2D lHit;
				if (Cast(lBox, pOrigin, pRadius, pDirection, pDistance, out lHit))
				{
					lHits.Add(lHit);
				}
			}
			RaycastHit2D[] lResult = lHits.ToArray();
			float[] lKeys = new float[lResult.Length];
			for (int i = 0; i < lResult.Length; i++)
			{
				lKeys[i] = lResult[i].distance;
			}
			System.Array.Sort(lKeys, lResult);
			return lResult;
		}

		private static List<BoxCollider2D> Candidates(int pLayerMask)
		{
			List<BoxCollider2D> lResult = new List<BoxCollider2D>();
			foreach (BoxCollider2D lBox in BoxCollider2D.Live())
			{
				if (lBox.isActiveAndEnabled && (pLayerMask & (1 << lBox.gameObject.layer)) != 0)
				{
					lResult.Add(lBox);
				}
			}
			return lResult;
		}

		private static bool Cast(BoxCollider2D pBox, Vector2 pOrigin, float pRadius, Vector2 pDirection, float pDistance, out RaycastHit2D pHit)
		{
			pHit = new RaycastHit2D();
			Vector2 lDirection = pDirection.normalized;
			if (lDirection == Vector2.zero || pDistance < 0f)
			{
				return false;
			}
			Bounds lBounds = pBox.bounds;
			Vector2 lBoxMin = lBounds.min;
			Vector2 lBoxMax = lBounds.max;
			Vector2 lMin = lBoxMin - new Vector2(pRadius, pRadius);
			Vector2 lMax = lBoxMax + new Vector2(pRadius, pRadius);
			float lNear = float.NegativeInfinity;
			float lFar = float.PositiveInfinity;
			Vector2 lNormal = -lDirection;
			for (int lAxis = 0; lAxis < 2; lAxis++)
			{
				float lOrigin = pOrigin[lAxis];
				float lDir = lDirection[lAxis];
				if (Mathf.Abs(lDir) < 1e-8f)
				{
					if (lOrigin < lMin[lAxis] || lOrigin > lMax[lAxis])
					{
						return false;
					}
					continue;
				}
				float lT1 = (lMin[lAxis] - lOrigin) / lDir;
				float lT2 = (lMax[lAxis] - lOrigin) / lDir;
				if (lT1 > lT2)
				{
					float lSwap = lT1;
					lT1 = lT2;
					lT2 = lSwap;
				}
				if (lT1 > lNear)
				{
					lNear = lT1;
					lNormal = Vector2.zero;
					lNormal[lAxis] = lDir > 0f ? -1f : 1f;
				}
				lFar = Mathf.Min(lFar, lT2);
			}
			if (lNear > lFar || lFar < 0f || lNear > pDistance)
			{
				return false;
			}
			if (lNear <= 0f)
			{
				lNear = 0f;
				lNormal = -lDirection;
			}
			Vector2 lCenter = pOrigin + lDirection * lNear;
			Vector2 lPoint = new Vector2(Mathf.Clamp(lCenter.x, lBoxMin.x, lBoxMax.x), Mathf.Clamp(lCenter.y, lBoxMin.y, lBoxMax.y));
			pHit = new RaycastHit2D(pBox, lPoint, lNormal, lNear);
			return true;
		}
	}
}
