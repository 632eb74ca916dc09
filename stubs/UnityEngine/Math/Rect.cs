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

		public Rect(Rect pSource)
		{
			mXMin = pSource.mXMin;
			mYMin = pSource.mYMin;
			mWidth = pSource.mWidth;
			mHeight = pSource.mHeight;
		}

		public static Rect zero
		{
			get { return new Rect(0f, 0f, 0f, 0f); }
		}

		public static Rect MinMaxRect(float pXMin, float pYMin, float pXMax, float pYMax)
		{
			return new Rect(pXMin, pYMin, pXMax - pXMin, pYMax - pYMin);
		}

		public void Set(float pX, float pY, float pWidth, float pHeight)
		{
			mXMin = pX;
			mYMin = pY;
			mWidth = pWidth;
			mHeight = pHeight;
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

		public Vector2 position
		{
			get { return new Vector2(mXMin, mYMin); }
			set
			{
				mXMin = value.x;
				mYMin = value.y;
			}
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

		public Vector2 min
		{
			get { return new Vector2(xMin, yMin); }
			set
			{
				xMin = value.x;
				yMin = value.y;
			}
		}

		public Vector2 max
		{
			get { return new Vector2(xMax, yMax); }
			set
			{
				xMax = value.x;
				yMax = value.y;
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

		public bool Contains(Vector2 pPoint)
		{
			return pPoint.x >= xMin && pPoint.x < xMax && pPoint.y >= yMin && pPoint.y < yMax;
		}

		public bool Contains(Vector3 pPoint)
		{
			return Contains(new Vector2(pPoint.x, pPoint.y));
		}

		public bool Contains(Vector3 pPoint, bool pAllowInverse)
		{
			if (!pAllowInverse)
			{
				return Contains(pPoint);
			}
			bool lXAxis = (mWidth < 0f && pPoint.x <= xMin && pPoint.x > xMax) || (mWidth >= 0f && pPoint.x >= xMin && pPoint.x < xMax);
			bool lYAxis = (mHeight < 0f && pPoint.y <= yMin && pPoint.y > yMax) || (mHeight >= 0f && pPoint.y >= yMin && pPoint.y < yMax);
			return lXAxis && lYAxis;
		}

		public bool Overlaps(Rect pOther)
		{
			return pOther.xMax > xMin && pOther.xMin < xMax && pOther.yMax > yMin && pOther.yMin < yMax;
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
