// Stand-in for Unity's Color (UnityEngine).
using System;
using System.Globalization;

namespace UnityEngine
{
	public struct Color : IEquatable<Color>
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float pR, float pG, float pB, float pA)
		{
			r = pR;
			g = pG;
			b = pB;
			a = pA;
		}

		public Color(float pR, float pG, float pB)
		{
			r = pR;
			g = pG;
			b = pB;
			a = 1f;
		}

		public float this[int pIndex]
		{
			get
			{
				switch (pIndex)
				{
				case 0: return r;
				case 1: return g;
				case 2: return b;
				case 3: return a;
				default: throw new IndexOutOfRangeException("Invalid Color index(" + pIndex + ")!");
				}
			}
			set
			{
				switch (pIndex)
				{
				case 0: r = value; break;
				case 1: g = value; break;
				case 2: b = value; break;
				case 3: a = value; break;
				default: throw new IndexOutOfRangeException("Invalid Color index(" + pIndex + ")!");
				}
			}
		}

		public static Color red { get { return new Color(1f, 0f, 0f, 1f); } }
		public static Color green { get { return new Color(0f, 1f, 0f, 1f); } }
		public static Color blue { get { return new Color(0f, 0f, 1f, 1f); } }
		public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
		public static Color black { get { return new Color(0f, 0f, 0f, 1f); } }
		public static Color yellow { get { return new Color(1f, 0.92156863f, 0.015686275f, 1f); } }
		public static Color cyan { get { return new Color(0f, 1f, 1f, 1f); } }
		public static Color magenta { get { return new Color(1f, 0f, 1f, 1f); } }
		public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f, 1f); } }
		public static Color grey { get { return new Color(0.5f, 0.5f, 0.5f, 1f); } }
		public static Color clear { get { return new Color(0f, 0f, 0f, 0f); } }

		public float grayscale
		{
			get { return 0.299f * r + 0.587f * g + 0.114f * b; }
		}

		public static Color Lerp(Color pA, Color pB, float pT)
		{
			return LerpUnclamped(pA, pB, Mathf.Clamp01(pT));
		}

		public static Color LerpUnclamped(Color pA, Color pB, float pT)
		{
			return new Color(pA.r + (pB.r - pA.r) * pT, pA.g + (pB.g - pA.g) * pT, pA.b + (pB.b - pA.b) * pT, pA.a + (pB.a - pA.a) * pT);
		}

		public static Color operator +(Color pA, Color pB) { return new Color(pA.r + pB.r, pA.g + pB.g, pA.b + pB.b, pA.a + pB.a); }
		public static Color operator -(Color pA, Color pB) { return new Color(pA.r - pB.r, pA.g - pB.g, pA.b - pB.b, pA.a - pB.a); }
		public static Color operator *(Color pA, Color pB) { return new Color(pA.r * pB.r, pA.g * pB.g, pA.b * pB.b, pA.a * pB.a); }
		public static Color operator *(Color pA, float pB) { return new Color(pA.r * pB, pA.g * pB, pA.b * pB, pA.a * pB); }
		public static Color operator *(float pB, Color pA) { return new Color(pA.r * pB, pA.g * pB, pA.b * pB, pA.a * pB); }
		public static Color operator /(Color pA, float pB) { return new Color(pA.r / pB, pA.g / pB, pA.b / pB, pA.a / pB); }

		public static bool operator ==(Color pA, Color pB)
		{
			float lDR = pA.r - pB.r;
			float lDG = pA.g - pB.g;
			float lDB = pA.b - pB.b;
			float lDA = pA.a - pB.a;
			return lDR * lDR + lDG * lDG + lDB * lDB + lDA * lDA < Vector4.kEpsilon * Vector4.kEpsilon;
		}

		public static bool operator !=(Color pA, Color pB)
		{
			return !(pA == pB);
		}

		public override bool Equals(object pOther)
		{
			return pOther is Color && Equals((Color)pOther);
		}

		public bool Equals(Color pOther)
		{
			return r == pOther.r && g == pOther.g && b == pOther.b && a == pOther.a;
		}

		public override int GetHashCode()
		{
			return r.GetHashCode() ^ (g.GetHashCode() << 2) ^ (b.GetHashCode() >> 2) ^ (a.GetHashCode() >> 1);
		}

		public override string ToString()
		{
			return ToString("F3");
		}

		public string ToString(string pFormat)
		{
			return "RGBA(" + r.ToString(pFormat, CultureInfo.InvariantCulture) + ", " + g.ToString(pFormat, CultureInfo.InvariantCulture) + ", " + b.ToString(pFormat, CultureInfo.InvariantCulture) + ", " + a.ToString(pFormat, CultureInfo.InvariantCulture) + ")";
		}
	}
}
