// Stand-in for Unity's Vector2 (UnityEngine).
using System;
using System.Globalization;

namespace UnityEngine
{
	public struct Vector2 : IEquatable<Vector2>
	{
		public const float kEpsilon = 0.00001f;
		public const float kEpsilonNormalSqrt = 1e-15f;

		public float x;
		public float y;

		public Vector2(float pX, float pY)
		{
			x = pX;
			y = pY;
		}

		public float this[int pIndex]
		{
			get
			{
				switch (pIndex)
				{
				case 0: return x;
				case 1: return y;
				default: throw new IndexOutOfRangeException("Invalid Vector2 index!");
				}
			}
			set
			{
				switch (pIndex)
				{
				case 0: x = value; break;
				case 1: y = value; break;
				default: throw new IndexOutOfRangeException("Invalid Vector2 index!");
				}
			}
		}

		public static Vector2 zero { get { return new Vector2(0f, 0f); } }
		public static Vector2 one { get { return new Vector2(1f, 1f); } }
		public static Vector2 up { get { return new Vector2(0f, 1f); } }
		public static Vector2 down { get { return new Vector2(0f, -1f); } }
		public static Vector2 left { get { return new Vector2(-1f, 0f); } }
		public static Vector2 right { get { return new Vector2(1f, 0f); } }

		public float sqrMagnitude { get { return x * x + y * y; } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y); } }

		public Vector2 normalized
		{
			get
			{
				Vector2 lResult = this;
				lResult.Normalize();
				return lResult;
			}
		}

		public void Normalize()
		{
			float lMagnitude = magnitude;
			if (lMagnitude > kEpsilon)
			{
				this = this / lMagnitude;
			}
			else
			{
				this = zero;
			}
		}

		public static Vector2 Scale(Vector2 pA, Vector2 pB)
		{
			return new Vector2(pA.x * pB.x, pA.y * pB.y);
		}

		public static Vector2 Lerp(Vector2 pA, Vector2 pB, float pT)
		{
			return LerpUnclamped(pA, pB, Mathf.Clamp01(pT));
		}

		public static Vector2 LerpUnclamped(Vector2 pA, Vector2 pB, float pT)
		{
			return new Vector2(pA.x + (pB.x - pA.x) * pT, pA.y + (pB.y - pA.y) * pT);
		}

		public static float Dot(Vector2 pA, Vector2 pB)
		{
			return pA.x * pB.x + pA.y * pB.y;
		}

		public static float Distance(Vector2 pA, Vector2 pB)
		{
			return (pA - pB).magnitude;
		}

		public static float Angle(Vector2 pFrom, Vector2 pTo)
		{
			float lDenominator = (float)Math.Sqrt(pFrom.sqrMagnitude * pTo.sqrMagnitude);
			if (lDenominator < kEpsilonNormalSqrt)
			{
				return 0f;
			}
			float lDot = Mathf.Clamp(Dot(pFrom, pTo) / lDenominator, -1f, 1f);
			return (float)Math.Acos(lDot) * Mathf.Rad2Deg;
		}

		public static Vector2 Min(Vector2 pA, Vector2 pB)
		{
			return new Vector2(Mathf.Min(pA.x, pB.x), Mathf.Min(pA.y, pB.y));
		}

		public static Vector2 Max(Vector2 pA, Vector2 pB)
		{
			return new Vector2(Mathf.Max(pA.x, pB.x), Mathf.Max(pA.y, pB.y));
		}

		public static Vector2 operator +(Vector2 pA, Vector2 pB) { return new Vector2(pA.x + pB.x, pA.y + pB.y); }
		public static Vector2 operator -(Vector2 pA, Vector2 pB) { return new Vector2(pA.x - pB.x, pA.y - pB.y); }
		public static Vector2 operator -(Vector2 pA) { return new Vector2(-pA.x, -pA.y); }
		public static Vector2 operator *(Vector2 pA, float pD) { return new Vector2(pA.x * pD, pA.y * pD); }
		public static Vector2 operator *(float pD, Vector2 pA) { return new Vector2(pA.x * pD, pA.y * pD); }
		public static Vector2 operator /(Vector2 pA, float pD) { return new Vector2(pA.x / pD, pA.y / pD); }

		public static bool operator ==(Vector2 pA, Vector2 pB)
		{
			return (pA - pB).sqrMagnitude < kEpsilon * kEpsilon;
		}

		public static bool operator !=(Vector2 pA, Vector2 pB)
		{
			return !(pA == pB);
		}

		public static implicit operator Vector2(Vector3 pV)
		{
			return new Vector2(pV.x, pV.y);
		}

		public static implicit operator Vector3(Vector2 pV)
		{
			return new Vector3(pV.x, pV.y, 0f);
		}

		public override bool Equals(object pOther)
		{
			return pOther is Vector2 && Equals((Vector2)pOther);
		}

		public bool Equals(Vector2 pOther)
		{
			return x == pOther.x && y == pOther.y;
		}

		public override int GetHashCode()
		{
			return x.GetHashCode() ^ (y.GetHashCode() << 2);
		}

		public override string ToString()
		{
			return ToString("F2");
		}

		public string ToString(string pFormat)
		{
			return "(" + x.ToString(pFormat, CultureInfo.InvariantCulture) + ", " + y.ToString(pFormat, CultureInfo.InvariantCulture) + ")";
		}
	}
}
