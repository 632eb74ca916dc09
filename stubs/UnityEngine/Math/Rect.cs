// Stand-in for Unity's Rect (UnityEngine).
using System;
using System.Globalization;

namespace UnityEngine
{
	public struct Rect : IEquatable<Rect>
	{
		private float mXMin;
		private float mYMin;
		private float mWidth;
		private float mHeight;

		public Rect(float pX, float pY, float pWidth, float pHeight)
		{
			mXMin = pX;
			mYMin = pY;
			mWidth = pWidth;
			mHeight = pHeight;
		}

		public Rect(Vector2 pPosition, Vector2 pSize)
		{
			mXMin = pPosition.x;
			mYMin = pPosition.y;
			mWidth = pSize.x;
			mHeight = pSize.y;
		}

		public float x
		{
			get { return mXMin; }
			set { mXMin = value; }
		}

		public float y
		{
			get { return mYMin; }
			set { mYMin = value; }
		}

		public float width
		{
			get { return mWidth; }
			set { mWidth = value; }
		}

		public float height
		{
			get { return mHeight; }
			set { mHeight = value; }
		}

		public Vector2 size
		{
			get { return new Vector2(mWidth, mHeight); }
			set
			{
				mWidth = value.x;
				mHeight = value.y;
			}
		}

		public Vector2 center
		{
			get { return new Vector2(mXMin + mWidth / 2f, mYMin + mHeight / 2f); }
			set
			{
				mXMin = value.x - mWidth / 2f;
				mYMin = value.y - mHeight / 2f;
			}
		}

		public float xMin
		{
			get { return mXMin; }
			set
			{
				float lXMax = xMax;
				mXMin = value;
				mWidth = lXMax - mXMin;
			}
		}

		public float yMin
		{
			get { return mYMin; }
			set
			{
				float lYMax = yMax;
				mYMin = value;
				mHeight = lYMax - mYMin;
			}
		}

		public float xMax
		{
			get { return mWidth + mXMin; }
			set { mWidth = value - mXMin; }
		}

		public float yMax
		{
			get { return mHeight + mYMin; }
			set { mHeight = value - mYMin; }
		}

		public static bool operator ==(Rect pA, Rect pB)
		{
			return pA.mXMin == pB.mXMin && pA.mYMin == pB.mYMin && pA.mWidth == pB.mWidth && pA.mHeight == pB.mHeight;
		}

		public static bool operator !=(Rect pA, Rect pB)
		{
			return !(pA == pB);
		}

		public override bool Equals(object pOther)
		{
			return pOther is Rect && Equals((Rect)pOther);
		}

		public bool Equals(Rect pOther)
		{
			return this == pOther;
		}

		public override int GetHashCode()
		{
			return mXMin.GetHashCode() ^ (mWidth.GetHashCode() << 2) ^ (mYMin.GetHashCode() >> 2) ^ (mHeight.GetHashCode() >> 1);
		}

		public override string ToString()
		{
			return ToString("F2");
		}

		public string ToString(string pFormat)
		{
			return "(x:" + mXMin.ToString(pFormat, CultureInfo.InvariantCulture) + ", y:" + mYMin.ToString(pFormat, CultureInfo.InvariantCulture) + ", width:" + mWidth.ToString(pFormat, CultureInfo.InvariantCulture) + ", height:" + mHeight.ToString(pFormat, CultureInfo.InvariantCulture) + ")";
		}
	}
}
