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

		public static Color red { get { return new Color(1f, 0f, 0f, 1f); } }
		public static Color green { get { return new Color(0f, 1f, 0f, 1f); } }
		public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
		public static Color black { get { return new Color(0f, 0f, 0f, 1f); } }
		public static Color yellow { get { return new Color(1f, 0.92156863f, 0.015686275f, 1f); } }
		public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f, 1f); } }

		public override bool Equals(object pOther)
		{
			return pOther is Color && Equals((Color)pOther);
		}

		/// <summary>
		/// This stub defines no == operator, so colors compare only through this exact Equals;
		/// Unity's == is approximate.
		/// </summary>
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
