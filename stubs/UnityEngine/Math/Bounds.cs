// Stand-in for Unity's Bounds (UnityEngine).
using System;

namespace UnityEngine
{
	public struct Bounds : IEquatable<Bounds>
	{
		private Vector3 mCenter;
		private Vector3 mExtents;

		public Bounds(Vector3 pCenter, Vector3 pSize)
		{
			mCenter = pCenter;
			mExtents = pSize * 0.5f;
		}

		public Vector3 center
		{
			get { return mCenter; }
			set { mCenter = value; }
		}

		public Vector3 size
		{
			get { return mExtents * 2f; }
			set { mExtents = value * 0.5f; }
		}

		public Vector3 extents
		{
			get { return mExtents; }
			set { mExtents = value; }
		}

		public Vector3 min
		{
			get { return mCenter - mExtents; }
			set { SetMinMax(value, max); }
		}

		public Vector3 max
		{
			get { return mCenter + mExtents; }
			set { SetMinMax(min, value); }
		}

		public void SetMinMax(Vector3 pMin, Vector3 pMax)
		{
			mExtents = (pMax - pMin) * 0.5f;
			mCenter = pMin + mExtents;
		}

		public void Encapsulate(Vector3 pPoint)
		{
			SetMinMax(Vector3.Min(min, pPoint), Vector3.Max(max, pPoint));
		}

		public void Encapsulate(Bounds pBounds)
		{
			Encapsulate(pBounds.center - pBounds.extents);
			Encapsulate(pBounds.center + pBounds.extents);
		}

		public void Expand(float pAmount)
		{
			pAmount *= 0.5f;
			mExtents += new Vector3(pAmount, pAmount, pAmount);
		}

		public void Expand(Vector3 pAmount)
		{
			mExtents += pAmount * 0.5f;
		}

		public bool Contains(Vector3 pPoint)
		{
			Vector3 lMin = min;
			Vector3 lMax = max;
			return pPoint.x >= lMin.x && pPoint.x <= lMax.x
				&& pPoint.y >= lMin.y && pPoint.y <= lMax.y
				&& pPoint.z >= lMin.z && pPoint.z <= lMax.z;
		}

		public bool Intersects(Bounds pBounds)
		{
			Vector3 lMin = min;
			Vector3 lMax = max;
			Vector3 lOtherMin = pBounds.min;
			Vector3 lOtherMax = pBounds.max;
			return lMin.x <= lOtherMax.x && lMax.x >= lOtherMin.x
				&& lMin.y <= lOtherMax.y && lMax.y >= lOtherMin.y
				&& lMin.z <= lOtherMax.z && lMax.z >= lOtherMin.z;
		}

		public Vector3 ClosestPoint(Vector3 pPoint)
		{
			return Vector3.Max(min, Vector3.Min(max, pPoint));
		}

		public float SqrDistance(Vector3 pPoint)
		{
			return (ClosestPoint(pPoint) - pPoint).sqrMagnitude;
		}

		public static bool operator ==(Bounds pA, Bounds pB)
		{
			return pA.center == pB.center && pA.extents == pB.extents;
		}

		public static bool operator !=(Bounds pA, Bounds pB)
		{
			return !(pA == pB);
		}

		public override bool Equals(object pOther)
		{
			return pOther is Bounds && Equals((Bounds)pOther);
		}

		public bool Equals(Bounds pOther)
		{
			return mCenter.Equals(pOther.mCenter) && mExtents.Equals(pOther.mExtents);
		}

		public override int GetHashCode()
		{
			return mCenter.GetHashCode() ^ (mExtents.GetHashCode() << 2);
		}

		public override string ToString()
		{
			return "Center: " + mCenter.ToString() + ", Extents: " + mExtents.ToString();
		}
	}
}
