// Stand-in for Unity's Mathf (UnityEngine).
using System;

namespace UnityEngine
{
	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public const float Infinity = float.PositiveInfinity;
		public const float NegativeInfinity = float.NegativeInfinity;
		public const float Deg2Rad = PI / 180f;
		public const float Rad2Deg = 180f / PI;
		public static readonly float Epsilon = float.Epsilon;

		public static float Sin(float pF) { return (float)Math.Sin(pF); }
		public static float Cos(float pF) { return (float)Math.Cos(pF); }
		public static float Tan(float pF) { return (float)Math.Tan(pF); }
		public static float Asin(float pF) { return (float)Math.Asin(pF); }
		public static float Acos(float pF) { return (float)Math.Acos(pF); }
		public static float Atan(float pF) { return (float)Math.Atan(pF); }
		public static float Atan2(float pY, float pX) { return (float)Math.Atan2(pY, pX); }
		public static float Sqrt(float pF) { return (float)Math.Sqrt(pF); }
		public static float Pow(float pF, float pP) { return (float)Math.Pow(pF, pP); }
		public static float Exp(float pPower) { return (float)Math.Exp(pPower); }
		public static float Log(float pF) { return (float)Math.Log(pF); }
		public static float Log(float pF, float pP) { return (float)Math.Log(pF, pP); }
		public static float Log10(float pF) { return (float)Math.Log10(pF); }

		public static float Abs(float pF) { return Math.Abs(pF); }
		public static int Abs(int pValue) { return Math.Abs(pValue); }

		public static float Min(float pA, float pB) { return pA < pB ? pA : pB; }
		public static int Min(int pA, int pB) { return pA < pB ? pA : pB; }
		public static float Max(float pA, float pB) { return pA > pB ? pA : pB; }
		public static int Max(int pA, int pB) { return pA > pB ? pA : pB; }

		public static float Min(params float[] pValues)
		{
			if (pValues.Length == 0)
			{
				return 0f;
			}
			float lResult = pValues[0];
			for (int i = 1; i < pValues.Length; i++)
			{
				if (pValues[i] < lResult)
				{
					lResult = pValues[i];
				}
			}
			return lResult;
		}

		public static int Min(params int[] pValues)
		{
			if (pValues.Length == 0)
			{
				return 0;
			}
			int lResult = pValues[0];
			for (int i = 1; i < pValues.Length; i++)
			{
				if (pValues[i] < lResult)
				{
					lResult = pValues[i];
				}
			}
			return lResult;
		}

		public static float Max(params float[] pValues)
		{
			if (pValues.Length == 0)
			{
				return 0f;
			}
			float lResult = pValues[0];
			for (int i = 1; i < pValues.Length; i++)
			{
				if (pValues[i] > lResult)
				{
					lResult = pValues[i];
				}
			}
			return lResult;
		}

		public static int Max(params int[] pValues)
		{
			if (pValues.Length == 0)
			{
				return 0;
			}
			int lResult = pValues[0];
			for (int i = 1; i < pValues.Length; i++)
			{
				if (pValues[i] > lResult)
				{
					lResult = pValues[i];
				}
			}
			return lResult;
		}

		public static float Sign(float pF) { return pF >= 0f ? 1f : -1f; }

		public static float Floor(float pF) { return (float)Math.Floor(pF); }
		public static float Ceil(float pF) { return (float)Math.Ceiling(pF); }
		public static float Round(float pF) { return (float)Math.Round(pF); }
		public static int FloorToInt(float pF) { return (int)Math.Floor(pF); }
		public static int CeilToInt(float pF) { return (int)Math.Ceiling(pF); }
		public static int RoundToInt(float pF) { return (int)Math.Round(pF); }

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

		public static float LerpUnclamped(float pA, float pB, float pT)
		{
			return pA + (pB - pA) * pT;
		}

		public static float LerpAngle(float pA, float pB, float pT)
		{
			float lDelta = Repeat(pB - pA, 360f);
			if (lDelta > 180f)
			{
				lDelta -= 360f;
			}
			return pA + lDelta * Clamp01(pT);
		}

		public static float InverseLerp(float pA, float pB, float pValue)
		{
			if (pA == pB)
			{
				return 0f;
			}
			return Clamp01((pValue - pA) / (pB - pA));
		}

		public static float SmoothStep(float pFrom, float pTo, float pT)
		{
			pT = Clamp01(pT);
			pT = -2f * pT * pT * pT + 3f * pT * pT;
			return pTo * pT + pFrom * (1f - pT);
		}

		public static float Repeat(float pT, float pLength)
		{
			return Clamp(pT - Floor(pT / pLength) * pLength, 0f, pLength);
		}

		public static float PingPong(float pT, float pLength)
		{
			pT = Repeat(pT, pLength * 2f);
			return pLength - Abs(pT - pLength);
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

		public static float MoveTowards(float pCurrent, float pTarget, float pMaxDelta)
		{
			if (Abs(pTarget - pCurrent) <= pMaxDelta)
			{
				return pTarget;
			}
			return pCurrent + Sign(pTarget - pCurrent) * pMaxDelta;
		}

		public static float MoveTowardsAngle(float pCurrent, float pTarget, float pMaxDelta)
		{
			float lDelta = DeltaAngle(pCurrent, pTarget);
			if (-pMaxDelta < lDelta && lDelta < pMaxDelta)
			{
				return pTarget;
			}
			return MoveTowards(pCurrent, pCurrent + lDelta, pMaxDelta);
		}

		public static float SmoothDamp(float pCurrent, float pTarget, ref float pCurrentVelocity, float pSmoothTime, float pMaxSpeed, float pDeltaTime)
		{
			pSmoothTime = Max(0.0001f, pSmoothTime);
			float lOmega = 2f / pSmoothTime;
			float lX = lOmega * pDeltaTime;
			float lExp = 1f / (1f + lX + 0.48f * lX * lX + 0.235f * lX * lX * lX);
			float lOriginalTarget = pTarget;
			float lMaxChange = pMaxSpeed * pSmoothTime;
			float lChange = Clamp(pCurrent - pTarget, -lMaxChange, lMaxChange);
			pTarget = pCurrent - lChange;
			float lTemp = (pCurrentVelocity + lOmega * lChange) * pDeltaTime;
			pCurrentVelocity = (pCurrentVelocity - lOmega * lTemp) * lExp;
			float lOutput = pTarget + (lChange + lTemp) * lExp;
			if ((lOriginalTarget - pCurrent > 0f) == (lOutput > lOriginalTarget))
			{
				lOutput = lOriginalTarget;
				pCurrentVelocity = 0f;
			}
			return lOutput;
		}

		public static bool Approximately(float pA, float pB)
		{
			return Abs(pB - pA) < Max(0.000001f * Max(Abs(pA), Abs(pB)), Epsilon * 8f);
		}
	}
}
