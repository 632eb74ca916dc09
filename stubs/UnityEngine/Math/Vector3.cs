// Stand-in for Unity's Vector3 (UnityEngine).
using System;
using System.Globalization;

namespace UnityEngine
{
	public struct Vector3 : IEquatable<Vector3>
	{
		public const float kEpsilon = 0.00001f;

		public float x;
		public float y;
		public float z;

		public Vector3(float pX, float pY, float pZ)
		{
			x = pX;
			y = pY;
			z = pZ;
		}

		public Vector3(float pX, float pY)
		{
			x = pX;
			y = pY;
			z = 0f;
		}

		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
		public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
		public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }
		public static Vector3 right { get { return new Vector3(1f, 0f, 0f); } }
		public static Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }

		public float sqrMagnitude { get { return x * x + y * y + z * z; } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

		public Vector3 normalized
		{
			get { return Normalize(this); }
		}

		public void Normalize()
		{
			this = Normalize(this);
		}

		public static Vector3 Normalize(Vector3 pValue)
		{
			float lMagnitude = pValue.magnitude;
			if (lMagnitude > kEpsilon)
			{
				return pValue / lMagnitude;
			}
			return zero;
		}

		public static Vector3 Scale(Vector3 pA, Vector3 pB)
		{
			return new Vector3(pA.x * pB.x, pA.y * pB.y, pA.z * pB.z);
		}

		public static Vector3 Lerp(Vector3 pA, Vector3 pB, float pT)
		{
			return LerpUnclamped(pA, pB, Mathf.Clamp01(pT));
		}

		public static Vector3 LerpUnclamped(Vector3 pA, Vector3 pB, float pT)
		{
			return new Vector3(pA.x + (pB.x - pA.x) * pT, pA.y + (pB.y - pA.y) * pT, pA.z + (pB.z - pA.z) * pT);
		}

		public static float Dot(Vector3 pA, Vector3 pB)
		{
			return pA.x * pB.x + pA.y * pB.y + pA.z * pB.z;
		}

		public static Vector3 Cross(Vector3 pA, Vector3 pB)
		{
			return new Vector3(pA.y * pB.z - pA.z * pB.y, pA.z * pB.x - pA.x * pB.z, pA.x * pB.y - pA.y * pB.x);
		}

		public static float Distance(Vector3 pA, Vector3 pB)
		{
			return (pA - pB).magnitude;
		}

		public static Vector3 operator +(Vector3 pA, Vector3 pB) { return new Vector3(pA.x + pB.x, pA.y + pB.y, pA.z + pB.z); }
		public static Vector3 operator -(Vector3 pA, Vector3 pB) { return new Vector3(pA.x - pB.x, pA.y - pB.y, pA.z - pB.z); }
		public static Vector3 operator -(Vector3 pA) { return new Vector3(-pA.x, -pA.y, -pA.z); }
		public static Vector3 operator *(Vector3 pA, float pD) { return new Vector3(pA.x * pD, pA.y * pD, pA.z * pD); }
		public static Vector3 operator *(float pD, Vector3 pA) { return new Vector3(pA.x * pD, pA.y * pD, pA.z * pD); }
		public static Vector3 operator /(Vector3 pA, float pD) { return new Vector3(pA.x / pD, pA.y / pD, pA.z / pD); }

		public static bool operator ==(Vector3 pA, Vector3 pB)
		{
			return (pA - pB).sqrMagnitude < kEpsilon * kEpsilon;
		}

		public static bool operator !=(Vector3 pA, Vector3 pB)
		{
			return !(pA == pB);
		}

		public override bool Equals(object pOther)
		{
			return pOther is Vector3 && Equals((Vector3)pOther);
		}

		public bool Equals(Vector3 pOther)
		{
			return x == pOther.x && y == pOther.y && z == pOther.z;
		}

		public override int GetHashCode()
		{
			return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2);
		}

		public override string ToString()
		{
			return ToString("F2");
		}

		public string ToString(string pFormat)
		{
			return "(" + x.ToString(pFormat, CultureInfo.InvariantCulture) + ", " + y.ToString(pFormat, CultureInfo.InvariantCulture) + ", " + z.ToString(pFormat, CultureInfo.InvariantCulture) + ")";
		}
	}
}
