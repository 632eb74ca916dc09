// Stand-in for Unity's Vector4 (UnityEngine).
using System;
using System.Globalization;

namespace UnityEngine
{
	public struct Vector4 : IEquatable<Vector4>
	{
		public const float kEpsilon = 0.00001f;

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

		public Vector4(float pX, float pY, float pZ)
		{
			x = pX;
			y = pY;
			z = pZ;
			w = 0f;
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
				case 3: return w;
				default: throw new IndexOutOfRangeException("Invalid Vector4 index!");
				}
			}
			set
			{
				switch (pIndex)
				{
				case 0: x = value; break;
				case 1: y = value; break;
				case 2: z = value; break;
				case 3: w = value; break;
				default: throw new IndexOutOfRangeException("Invalid Vector4 index!");
				}
			}
		}

		public static Vector4 zero { get { return new Vector4(0f, 0f, 0f, 0f); } }
		public static Vector4 one { get { return new Vector4(1f, 1f, 1f, 1f); } }

		public float sqrMagnitude { get { return x * x + y * y + z * z + w * w; } }
		public float magnitude { get { return (float)Math.Sqrt(sqrMagnitude); } }

		public static float Dot(Vector4 pA, Vector4 pB)
		{
			return pA.x * pB.x + pA.y * pB.y + pA.z * pB.z + pA.w * pB.w;
		}

		public static Vector4 operator +(Vector4 pA, Vector4 pB) { return new Vector4(pA.x + pB.x, pA.y + pB.y, pA.z + pB.z, pA.w + pB.w); }
		public static Vector4 operator -(Vector4 pA, Vector4 pB) { return new Vector4(pA.x - pB.x, pA.y - pB.y, pA.z - pB.z, pA.w - pB.w); }
		public static Vector4 operator -(Vector4 pA) { return new Vector4(-pA.x, -pA.y, -pA.z, -pA.w); }
		public static Vector4 operator *(Vector4 pA, float pD) { return new Vector4(pA.x * pD, pA.y * pD, pA.z * pD, pA.w * pD); }
		public static Vector4 operator *(float pD, Vector4 pA) { return new Vector4(pA.x * pD, pA.y * pD, pA.z * pD, pA.w * pD); }
		public static Vector4 operator /(Vector4 pA, float pD) { return new Vector4(pA.x / pD, pA.y / pD, pA.z / pD, pA.w / pD); }

		public static bool operator ==(Vector4 pA, Vector4 pB)
		{
			return (pA - pB).sqrMagnitude < kEpsilon * kEpsilon;
		}

		public static bool operator !=(Vector4 pA, Vector4 pB)
		{
			return !(pA == pB);
		}

		public static implicit operator Vector4(Vector3 pV)
		{
			return new Vector4(pV.x, pV.y, pV.z, 0f);
		}

		public static implicit operator Vector3(Vector4 pV)
		{
			return new Vector3(pV.x, pV.y, pV.z);
		}

		public static implicit operator Vector4(Vector2 pV)
		{
			return new Vector4(pV.x, pV.y, 0f, 0f);
		}

		public static implicit operator Vector2(Vector4 pV)
		{
			return new Vector2(pV.x, pV.y);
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
