// Stand-in for Unity's Quaternion (UnityEngine).
using System;
using System.Globalization;

namespace UnityEngine
{
	public struct Quaternion : IEquatable<Quaternion>
	{
		public const float kEpsilon = 0.000001f;

		public float x;
		public float y;
		public float z;
		public float w;

		public Quaternion(float pX, float pY, float pZ, float pW)
		{
			x = pX;
			y = pY;
			z = pZ;
			w = pW;
		}

		public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

		public Vector3 eulerAngles
		{
			get
			{
				float lM02 = 2f * (x * z + w * y);
				float lM10 = 2f * (x * y + w * z);
				float lM11 = 1f - 2f * (x * x + z * z);
				float lM12 = 2f * (y * z - w * x);
				float lM20 = 2f * (x * z - w * y);
				float lM22 = 1f - 2f * (x * x + y * y);
				float lM00 = 1f - 2f * (y * y + z * z);

				float lCosX = (float)Math.Sqrt(lM02 * lM02 + lM22 * lM22);
				float lEulerX = (float)Math.Atan2(-lM12, lCosX);
				float lEulerY;
				float lEulerZ;
				if (lCosX > 0.0001f)
				{
					lEulerY = (float)Math.Atan2(lM02, lM22);
					lEulerZ = (float)Math.Atan2(lM10, lM11);
				}
				else
				{
					lEulerY = (float)Math.Atan2(-lM20, lM00);
					lEulerZ = 0f;
				}
				return new Vector3(WrapDegrees(lEulerX * Mathf.Rad2Deg), WrapDegrees(lEulerY * Mathf.Rad2Deg), WrapDegrees(lEulerZ * Mathf.Rad2Deg));
			}
			set
			{
				this = Euler(value);
			}
		}

		public static Quaternion Normalize(Quaternion pQ)
		{
			float lMagnitude = (float)Math.Sqrt(Dot(pQ, pQ));
			if (lMagnitude < Mathf.Epsilon)
			{
				return identity;
			}
			return new Quaternion(pQ.x / lMagnitude, pQ.y / lMagnitude, pQ.z / lMagnitude, pQ.w / lMagnitude);
		}

		public static Quaternion Euler(float pX, float pY, float pZ)
		{
			float lHalfX = pX * Mathf.Deg2Rad * 0.5f;
			float lHalfY = pY * Mathf.Deg2Rad * 0.5f;
			float lHalfZ = pZ * Mathf.Deg2Rad * 0.5f;
			Quaternion lRotX = new Quaternion((float)Math.Sin(lHalfX), 0f, 0f, (float)Math.Cos(lHalfX));
			Quaternion lRotY = new Quaternion(0f, (float)Math.Sin(lHalfY), 0f, (float)Math.Cos(lHalfY));
			Quaternion lRotZ = new Quaternion(0f, 0f, (float)Math.Sin(lHalfZ), (float)Math.Cos(lHalfZ));
			return lRotY * lRotX * lRotZ;
		}

		public static Quaternion Euler(Vector3 pEuler)
		{
			return Euler(pEuler.x, pEuler.y, pEuler.z);
		}

		public static Quaternion AngleAxis(float pAngle, Vector3 pAxis)
		{
			Vector3 lAxis = pAxis.normalized;
			if (lAxis.sqrMagnitude < Mathf.Epsilon)
			{
				return identity;
			}
			float lHalf = pAngle * Mathf.Deg2Rad * 0.5f;
			float lSin = (float)Math.Sin(lHalf);
			return new Quaternion(lAxis.x * lSin, lAxis.y * lSin, lAxis.z * lSin, (float)Math.Cos(lHalf));
		}

		public static Quaternion FromToRotation(Vector3 pFrom, Vector3 pTo)
		{
			Vector3 lFrom = pFrom.normalized;
			Vector3 lTo = pTo.normalized;
			if (lFrom.sqrMagnitude < Mathf.Epsilon || lTo.sqrMagnitude < Mathf.Epsilon)
			{
				return identity;
			}
			float lDot = Vector3.Dot(lFrom, lTo);
			if (lDot >= 1f - kEpsilon)
			{
				return identity;
			}
			if (lDot <= -1f + kEpsilon)
			{
				Vector3 lAxis = Vector3.Cross(Vector3.right, lFrom);
				if (lAxis.sqrMagnitude < 0.000001f)
				{
					lAxis = Vector3.Cross(Vector3.up, lFrom);
				}
				return AngleAxis(180f, lAxis);
			}
			Vector3 lCross = Vector3.Cross(lFrom, lTo);
			return Normalize(new Quaternion(lCross.x, lCross.y, lCross.z, 1f + lDot));
		}

		public static Quaternion Inverse(Quaternion pRotation)
		{
			float lSqr = Dot(pRotation, pRotation);
			if (lSqr < Mathf.Epsilon)
			{
				return pRotation;
			}
			return new Quaternion(-pRotation.x / lSqr, -pRotation.y / lSqr, -pRotation.z / lSqr, pRotation.w / lSqr);
		}

		public static float Dot(Quaternion pA, Quaternion pB)
		{
			return pA.x * pB.x + pA.y * pB.y + pA.z * pB.z + pA.w * pB.w;
		}

		public static Quaternion Lerp(Quaternion pA, Quaternion pB, float pT)
		{
			return LerpUnclamped(pA, pB, Mathf.Clamp01(pT));
		}

		public static Quaternion LerpUnclamped(Quaternion pA, Quaternion pB, float pT)
		{
			if (Dot(pA, pB) < 0f)
			{
				pB = new Quaternion(-pB.x, -pB.y, -pB.z, -pB.w);
			}
			Quaternion lResult = new Quaternion(
				pA.x + (pB.x - pA.x) * pT,
				pA.y + (pB.y - pA.y) * pT,
				pA.z + (pB.z - pA.z) * pT,
				pA.w + (pB.w - pA.w) * pT);
			return Normalize(lResult);
		}

		public static Quaternion operator *(Quaternion pL, Quaternion pR)
		{
			return new Quaternion(
				pL.w * pR.x + pL.x * pR.w + pL.y * pR.z - pL.z * pR.y,
				pL.w * pR.y + pL.y * pR.w + pL.z * pR.x - pL.x * pR.z,
				pL.w * pR.z + pL.z * pR.w + pL.x * pR.y - pL.y * pR.x,
				pL.w * pR.w - pL.x * pR.x - pL.y * pR.y - pL.z * pR.z);
		}

		public static Vector3 operator *(Quaternion pRotation, Vector3 pPoint)
		{
			float lX2 = pRotation.x * 2f;
			float lY2 = pRotation.y * 2f;
			float lZ2 = pRotation.z * 2f;
			float lXX = pRotation.x * lX2;
			float lYY = pRotation.y * lY2;
			float lZZ = pRotation.z * lZ2;
			float lXY = pRotation.x * lY2;
			float lXZ = pRotation.x * lZ2;
			float lYZ = pRotation.y * lZ2;
			float lWX = pRotation.w * lX2;
			float lWY = pRotation.w * lY2;
			float lWZ = pRotation.w * lZ2;
			return new Vector3(
				(1f - (lYY + lZZ)) * pPoint.x + (lXY - lWZ) * pPoint.y + (lXZ + lWY) * pPoint.z,
				(lXY + lWZ) * pPoint.x + (1f - (lXX + lZZ)) * pPoint.y + (lYZ - lWX) * pPoint.z,
				(lXZ - lWY) * pPoint.x + (lYZ + lWX) * pPoint.y + (1f - (lXX + lYY)) * pPoint.z);
		}

		public override bool Equals(object pOther)
		{
			return pOther is Quaternion && Equals((Quaternion)pOther);
		}

		/// <summary>
		/// This stub defines no == operator, so rotations compare only through this exact Equals;
		/// Unity's == counts two rotations as equal once their dot product exceeds 1 - kEpsilon.
		/// </summary>
		public bool Equals(Quaternion pOther)
		{
			return x == pOther.x && y == pOther.y && z == pOther.z && w == pOther.w;
		}

		public override int GetHashCode()
		{
			return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2) ^ (w.GetHashCode() >> 1);
		}

		public override string ToString()
		{
			return ToString("F5");
		}

		public string ToString(string pFormat)
		{
			return "(" + x.ToString(pFormat, CultureInfo.InvariantCulture) + ", " + y.ToString(pFormat, CultureInfo.InvariantCulture) + ", " + z.ToString(pFormat, CultureInfo.InvariantCulture) + ", " + w.ToString(pFormat, CultureInfo.InvariantCulture) + ")";
		}

		private static float WrapDegrees(float pAngle)
		{
			float lResult = pAngle % 360f;
			if (lResult < 0f)
			{
				lResult += 360f;
			}
			if (lResult >= 360f)
			{
				lResult -= 360f;
			}
			return lResult;
		}
	}
}
