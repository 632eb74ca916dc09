// Stand-in for Unity's Vector3 (UnityEngine).
using System;
using System.Globalization;

namespace UnityEngine
{
	public struct Vector3 : IEquatable<Vector3>
	{
		public const float kEpsilon = 0.00001f;
		public const float kEpsilonNormalSqrt = 1e-15f;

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

		public float this[int pIndex]
		{
			get
			{
				switch (pIndex)
				{
				case 0: return x;
				case 1: return y;
				case 2: return z;
				default: throw new IndexOutOfRangeException("Invalid Vector3 index!");
				}
			}
			set
			{
				switch (pIndex)
				{
				case 0: x = value; break;
				case 1: y = value; break;
				case 2: z = value; break;
				default: throw new IndexOutOfRangeException("Invalid Vector3 index!");
				}
			}
		}

		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
		public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
		public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }
		public static Vector3 down { get { return new Vector3(0f, -1f, 0f); } }
		public static Vector3 left { get { return new Vector3(-1f, 0f, 0f); } }
		public static Vector3 right { get { return new Vector3(1f, 0f, 0f); } }
		public static Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }
		public static Vector3 back { get { return new Vector3(0f, 0f, -1f); } }
		public static Vector3 positiveInfinity { get { return new Vector3(float.PositiveInfinity, float.PositiveInfinity, float.PositiveInfinity); } }
		public static Vector3 negativeInfinity { get { return new Vector3(float.NegativeInfinity, float.NegativeInfinity, float.NegativeInfinity); } }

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

		public static float Magnitude(Vector3 pVector)
		{
			return pVector.magnitude;
		}

		public static float SqrMagnitude(Vector3 pVector)
		{
			return pVector.sqrMagnitude;
		}

		public void Set(float pX, float pY, float pZ)
		{
			x = pX;
			y = pY;
			z = pZ;
		}

		public void Scale(Vector3 pScale)
		{
			x *= pScale.x;
			y *= pScale.y;
			z *= pScale.z;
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

		public static Vector3 MoveTowards(Vector3 pCurrent, Vector3 pTarget, float pMaxDistanceDelta)
		{
			Vector3 lDelta = pTarget - pCurrent;
			float lDistance = lDelta.magnitude;
			if (lDistance <= pMaxDistanceDelta || lDistance == 0f)
			{
				return pTarget;
			}
			return pCurrent + lDelta / lDistance * pMaxDistanceDelta;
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

		public static float Angle(Vector3 pFrom, Vector3 pTo)
		{
			float lDenominator = (float)Math.Sqrt(pFrom.sqrMagnitude * pTo.sqrMagnitude);
			if (lDenominator < kEpsilonNormalSqrt)
			{
				return 0f;
			}
			float lDot = Mathf.Clamp(Dot(pFrom, pTo) / lDenominator, -1f, 1f);
			return (float)Math.Acos(lDot) * Mathf.Rad2Deg;
		}

		public static float SignedAngle(Vector3 pFrom, Vector3 pTo, Vector3 pAxis)
		{
			float lSign = Mathf.Sign(Dot(pAxis, Cross(pFrom, pTo)));
			return Angle(pFrom, pTo) * lSign;
		}

		public static Vector3 ClampMagnitude(Vector3 pVector, float pMaxLength)
		{
			if (pVector.sqrMagnitude > pMaxLength * pMaxLength)
			{
				return pVector.normalized * pMaxLength;
			}
			return pVector;
		}

		public static Vector3 Project(Vector3 pVector, Vector3 pOnNormal)
		{
			float lSqrMagnitude = Dot(pOnNormal, pOnNormal);
			if (lSqrMagnitude < Mathf.Epsilon)
			{
				return zero;
			}
			return pOnNormal * (Dot(pVector, pOnNormal) / lSqrMagnitude);
		}

		public static Vector3 ProjectOnPlane(Vector3 pVector, Vector3 pPlaneNormal)
		{
			return pVector - Project(pVector, pPlaneNormal);
		}

		public static Vector3 Reflect(Vector3 pDirection, Vector3 pNormal)
		{
			return pDirection - 2f * Dot(pDirection, pNormal) * pNormal;
		}

		public static Vector3 Min(Vector3 pA, Vector3 pB)
		{
			return new Vector3(Mathf.Min(pA.x, pB.x), Mathf.Min(pA.y, pB.y), Mathf.Min(pA.z, pB.z));
		}

		public static Vector3 Max(Vector3 pA, Vector3 pB)
		{
			return new Vector3(Mathf.Max(pA.x, pB.x), Mathf.Max(pA.y, pB.y), Mathf.Max(pA.z, pB.z));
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
