// Stand-in for Unity's Bounds (UnityEngine).
using System;

namespace UnityEngine
{
	public struct Bounds : IEquatable<Bounds>
	{
		private Vector3 mCenter;
		/// <summary>
		/// Half the size; Unity exposes this as the public extents property, which this stub does
		/// not.
		/// </summary>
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
