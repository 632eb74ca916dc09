// Stand-in for Unity's Mathf (UnityEngine).
using System;

namespace UnityEngine
{
	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public const float Deg2Rad = PI / 180f;
		public const float Rad2Deg = 180f / PI;
		public static readonly float Epsilon = float.Epsilon;

		public static float Sin(float pF) { return (float)Math.Sin(pF); }
		public static float Cos(float pF) { return (float)Math.Cos(pF); }
		public static float Atan2(float pY, float pX) { return (float)Math.Atan2(pY, pX); }

		public static float Abs(float pF) { return Math.Abs(pF); }
		public static int Abs(int pValue) { return Math.Abs(pValue); }

		public static float Min(float pA, float pB) { return pA < pB ? pA : pB; }
		public static int Min(int pA, int pB) { return pA < pB ? pA : pB; }
		public static float Max(float pA, float pB) { return pA > pB ? pA : pB; }

		public static float Floor(float pF) { return (float)Math.Floor(pF); }
		public static float Round(float pF) { return (float)Math.Round(pF); }

		public static float Clamp(float pValue, float pMin, float pMax)
		{
			if (pValue < pMin)
			{
				return pMin;
			}
			if (pValue > pMax)
			{
				return pMax;
			}
			return pValue;
		}

		public static int Clamp(int pValue, int pMin, int pMax)
		{
			if (pValue < pMin)
			{
				return pMin;
			}
			if (pValue > pMax)
			{
				return pMax;
			}
			return pValue;
		}

		public static float Clamp01(float pValue)
		{
			return Clamp(pValue, 0f, 1f);
		}

		public static float Lerp(float pA, float pB, float pT)
		{
			return pA + (pB - pA) * Clamp01(pT);
		}

		public static float Repeat(float pT, float pLength)
		{
			return Clamp(pT - Floor(pT / pLength) * pLength, 0f, pLength);
		}

		public static float DeltaAngle(float pCurrent, float pTarget)
		{
			float lDelta = Repeat(pTarget - pCurrent, 360f);
			if (lDelta > 180f)
			{
				lDelta -= 360f;
			}
			return lDelta;
		}
	}
}
