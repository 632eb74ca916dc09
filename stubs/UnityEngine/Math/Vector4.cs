// Stand-in for Unity's Vector4 (UnityEngine).
using System;
using System.Globalization;

namespace UnityEngine
{
	public struct Vector4 : IEquatable<Vector4>
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public Vector4(float pX, float pY, float pZ, float pW)
		{
			x = pX;
			y = pY;
			z = pZ;
			w = pW;
		}

		public override bool Equals(object pOther)
		{
			return pOther is Vector4 && Equals((Vector4)pOther);
		}

		public bool Equals(Vector4 pOther)
		{
			return x == pOther.x && y == pOther.y && z == pOther.z && w == pOther.w;
		}

		public override int GetHashCode()
		{
			return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2) ^ (w.GetHashCode() >> 1);
		}

		public override string ToString()
		{
			return ToString("F2");
		}

		public string ToString(string pFormat)
		{
			return "(" + x.ToString(pFormat, CultureInfo.InvariantCulture) + ", " + y.ToString(pFormat, CultureInfo.InvariantCulture) + ", " + z.ToString(pFormat, CultureInfo.InvariantCulture) + ", " + w.ToString(pFormat, CultureInfo.InvariantCulture) + ")";
		}
	}
}
