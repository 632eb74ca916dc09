// Stand-in for Unity's Matrix4x4 (UnityEngine).
using System;
using System.Globalization;

namespace UnityEngine
{
	public struct Matrix4x4 : IEquatable<Matrix4x4>
	{
		public float m00;
		public float m10;
		public float m20;
		public float m30;
		public float m01;
		public float m11;
		public float m21;
		public float m31;
		public float m02;
		public float m12;
		public float m22;
		public float m32;
		public float m03;
		public float m13;
		public float m23;
		public float m33;

		public Matrix4x4(Vector4 pColumn0, Vector4 pColumn1, Vector4 pColumn2, Vector4 pColumn3)
		{
			m00 = pColumn0.x; m01 = pColumn1.x; m02 = pColumn2.x; m03 = pColumn3.x;
			m10 = pColumn0.y; m11 = pColumn1.y; m12 = pColumn2.y; m13 = pColumn3.y;
			m20 = pColumn0.z; m21 = pColumn1.z; m22 = pColumn2.z; m23 = pColumn3.z;
			m30 = pColumn0.w; m31 = pColumn1.w; m32 = pColumn2.w; m33 = pColumn3.w;
		}

		public static Matrix4x4 zero
		{
			get { return new Matrix4x4(); }
		}

		public float this[int pRow, int pColumn]
		{
			get { return this[pRow + pColumn * 4]; }
			set { this[pRow + pColumn * 4] = value; }
		}

		public float this[int pIndex]
		{
			get
			{
				switch (pIndex)
				{
				case 0: return m00;
				case 1: return m10;
				case 2: return m20;
				case 3: return m30;
				case 4: return m01;
				case 5: return m11;
				case 6: return m21;
				case 7: return m31;
				case 8: return m02;
				case 9: return m12;
				case 10: return m22;
				case 11: return m32;
				case 12: return m03;
				case 13: return m13;
				case 14: return m23;
				case 15: return m33;
				default: throw new IndexOutOfRangeException("Invalid matrix index!");
				}
			}
			set
			{
				switch (pIndex)
				{
				case 0: m00 = value; break;
				case 1: m10 = value; break;
				case 2: m20 = value; break;
				case 3: m30 = value; break;
				case 4: m01 = value; break;
				case 5: m11 = value; break;
				case 6: m21 = value; break;
				case 7: m31 = value; break;
				case 8: m02 = value; break;
				case 9: m12 = value; break;
				case 10: m22 = value; break;
				case 11: m32 = value; break;
				case 12: m03 = value; break;
				case 13: m13 = value; break;
				case 14: m23 = value; break;
				case 15: m33 = value; break;
				default: throw new IndexOutOfRangeException("Invalid matrix index!");
				}
			}
		}

		public Vector4 GetColumn(int pIndex)
		{
			return new Vector4(this[0, pIndex], this[1, pIndex], this[2, pIndex], this[3, pIndex]);
		}

		public static Matrix4x4 TRS(Vector3 pPosition, Quaternion pRotation, Vector3 pScale)
		{
			Vector3 lRight = pRotation * new Vector3(pScale.x, 0f, 0f);
			Vector3 lUp = pRotation * new Vector3(0f, pScale.y, 0f);
			Vector3 lForward = pRotation * new Vector3(0f, 0f, pScale.z);
			return new Matrix4x4(
				new Vector4(lRight.x, lRight.y, lRight.z, 0f),
				new Vector4(lUp.x, lUp.y, lUp.z, 0f),
				new Vector4(lForward.x, lForward.y, lForward.z, 0f),
				new Vector4(pPosition.x, pPosition.y, pPosition.z, 1f));
		}

		public Matrix4x4 inverse
		{
			get { return Inverse(this); }
		}

		public static Matrix4x4 Inverse(Matrix4x4 pM)
		{
			float[] lCofactors = Cofactors(pM);
			float lDeterminant = pM.m00 * lCofactors[0] + pM.m01 * lCofactors[4] + pM.m02 * lCofactors[8] + pM.m03 * lCofactors[12];
			if (lDeterminant == 0f || float.IsNaN(lDeterminant))
			{
				return zero;
			}
			Matrix4x4 lResult = new Matrix4x4();
			float lInvDeterminant = 1f / lDeterminant;
			for (int lRow = 0; lRow < 4; lRow++)
			{
				for (int lColumn = 0; lColumn < 4; lColumn++)
				{
					lResult[lRow, lColumn] = lCofactors[lRow * 4 + lColumn] * lInvDeterminant;
				}
			}
			return lResult;
		}

		// Adjugate of pM in row-major order: entry (row r, column c) at r * 4 + c.
		private static float[] Cofactors(Matrix4x4 pM)
		{
			float[] lA = new float[16];
			for (int i = 0; i < 16; i++)
			{
				lA[i] = pM[i / 4, i % 4];
			}
			float[] lInv = new float[16];
			lInv[0] = lA[5] * lA[10] * lA[15] - lA[5] * lA[11] * lA[14] - lA[9] * lA[6] * lA[15] + lA[9] * lA[7] * lA[14] + lA[13] * lA[6] * lA[11] - lA[13] * lA[7] * lA[10];
			lInv[4] = -lA[4] * lA[10] * lA[15] + lA[4] * lA[11] * lA[14] + lA[8] * lA[6] * lA[15] - lA[8] * lA[7] * lA[14] - lA[12] * lA[6] * lA[11] + lA[12] * lA[7] * lA[10];
			lInv[8] = lA[4] * lA[9] * lA[15] - lA[4] * lA[11] * lA[13] - lA[8] * lA[5] * lA[15] + lA[8] * lA[7] * lA[13] + lA[12] * lA[5] * lA[11] - lA[12] * lA[7] * lA[9];
			lInv[12] = -lA[4] * lA[9] * lA[14] + lA[4] * lA[10] * lA[13] + lA[8] * lA[5] * lA[14] - lA[8] * lA[6] * lA[13] - lA[12] * lA[5] * lA[10] + lA[12] * lA[6] * lA[9];
			lInv[1] = -lA[1] * lA[10] * lA[15] + lA[1] * lA[11] * lA[14] + lA[9] * lA[2] * lA[15] - lA[9] * lA[3] * lA[14] - lA[13] * lA[2] * lA[11] + lA[13] * lA[3] * lA[10];
			lInv[5] = lA[0] * lA[10] * lA[15] - lA[0] * lA[11] * lA[14] - lA[8] * lA[2] * lA[15] + lA[8] * lA[3] * lA[14] + lA[12] * lA[2] * lA[11] - lA[12] * lA[3] * lA[10];
			lInv[9] = -lA[0] * lA[9] * lA[15] + lA[0] * lA[11] * lA[13] + lA[8] * lA[1] * lA[15] - lA[8] * lA[3] * lA[13] - lA[12] * lA[1] * lA[11] + lA[12] * lA[3] * lA[9];
			lInv[13] = lA[0] * lA[9] * lA[14] - lA[0] * lA[10] * lA[13] - lA[8] * lA[1] * lA[14] + lA[8] * lA[2] * lA[13] + lA[12] * lA[1] * lA[10] - lA[12] * lA[2] * lA[9];
			lInv[2] = lA[1] * lA[6] * lA[15] - lA[1] * lA[7] * lA[14] - lA[5] * lA[2] * lA[15] + lA[5] * lA[3] * lA[14] + lA[13] * lA[2] * lA[7] - lA[13] * lA[3] * lA[6];
			lInv[6] = -lA[0] * lA[6] * lA[15] + lA[0] * lA[7] * lA[14] + lA[4] * lA[2] * lA[15] - lA[4] * lA[3] * lA[14] - lA[12] * lA[2] * lA[7] + lA[12] * lA[3] * lA[6];
			lInv[10] = lA[0] * lA[5] * lA[15] - lA[0] * lA[7] * lA[13] - lA[4] * lA[1] * lA[15] + lA[4] * lA[3] * lA[13] + lA[12] * lA[1] * lA[7] - lA[12] * lA[3] * lA[5];
			lInv[14] = -lA[0] * lA[5] * lA[14] + lA[0] * lA[6] * lA[13] + lA[4] * lA[1] * lA[14] - lA[4] * lA[2] * lA[13] - lA[12] * lA[1] * lA[6] + lA[12] * lA[2] * lA[5];
			lInv[3] = -lA[1] * lA[6] * lA[11] + lA[1] * lA[7] * lA[10] + lA[5] * lA[2] * lA[11] - lA[5] * lA[3] * lA[10] - lA[9] * lA[2] * lA[7] + lA[9] * lA[3] * lA[6];
			lInv[7] = lA[0] * lA[6] * lA[11] - lA[0] * lA[7] * lA[10] - lA[4] * lA[2] * lA[11] + lA[4] * lA[3] * lA[10] + lA[8] * lA[2] * lA[7] - lA[8] * lA[3] * lA[6];
			lInv[11] = -lA[0] * lA[5] * lA[11] + lA[0] * lA[7] * lA[9] + lA[4] * lA[1] * lA[11] - lA[4] * lA[3] * lA[9] - lA[8] * lA[1] * lA[7] + lA[8] * lA[3] * lA[5];
			lInv[15] = lA[0] * lA[5] * lA[10] - lA[0] * lA[6] * lA[9] - lA[4] * lA[1] * lA[10] + lA[4] * lA[2] * lA[9] + lA[8] * lA[1] * lA[6] - lA[8] * lA[2] * lA[5];
			return lInv;
		}

		public Vector3 MultiplyPoint(Vector3 pPoint)
		{
			float lX = m00 * pPoint.x + m01 * pPoint.y + m02 * pPoint.z + m03;
			float lY = m10 * pPoint.x + m11 * pPoint.y + m12 * pPoint.z + m13;
			float lZ = m20 * pPoint.x + m21 * pPoint.y + m22 * pPoint.z + m23;
			float lW = m30 * pPoint.x + m31 * pPoint.y + m32 * pPoint.z + m33;
			lW = 1f / lW;
			return new Vector3(lX * lW, lY * lW, lZ * lW);
		}

		public Vector3 MultiplyPoint3x4(Vector3 pPoint)
		{
			return new Vector3(
				m00 * pPoint.x + m01 * pPoint.y + m02 * pPoint.z + m03,
				m10 * pPoint.x + m11 * pPoint.y + m12 * pPoint.z + m13,
				m20 * pPoint.x + m21 * pPoint.y + m22 * pPoint.z + m23);
		}

		public Vector3 MultiplyVector(Vector3 pVector)
		{
			return new Vector3(
				m00 * pVector.x + m01 * pVector.y + m02 * pVector.z,
				m10 * pVector.x + m11 * pVector.y + m12 * pVector.z,
				m20 * pVector.x + m21 * pVector.y + m22 * pVector.z);
		}

		public static Matrix4x4 operator *(Matrix4x4 pL, Matrix4x4 pR)
		{
			Matrix4x4 lResult = new Matrix4x4();
			for (int lRow = 0; lRow < 4; lRow++)
			{
				for (int lColumn = 0; lColumn < 4; lColumn++)
				{
					lResult[lRow, lColumn] =
						pL[lRow, 0] * pR[0, lColumn] +
						pL[lRow, 1] * pR[1, lColumn] +
						pL[lRow, 2] * pR[2, lColumn] +
						pL[lRow, 3] * pR[3, lColumn];
				}
			}
			return lResult;
		}

		public override bool Equals(object pOther)
		{
			return pOther is Matrix4x4 && Equals((Matrix4x4)pOther);
		}

		public bool Equals(Matrix4x4 pOther)
		{
			for (int i = 0; i < 16; i++)
			{
				if (this[i] != pOther[i])
				{
					return false;
				}
			}
			return true;
		}

		public override int GetHashCode()
		{
			return GetColumn(0).GetHashCode() ^ (GetColumn(1).GetHashCode() << 2) ^ (GetColumn(2).GetHashCode() >> 2) ^ (GetColumn(3).GetHashCode() >> 1);
		}

		public override string ToString()
		{
			return ToString("F5");
		}

		public string ToString(string pFormat)
		{
			string lResult = "";
			for (int lRow = 0; lRow < 4; lRow++)
			{
				for (int lColumn = 0; lColumn < 4; lColumn++)
				{
					lResult += this[lRow, lColumn].ToString(pFormat, CultureInfo.InvariantCulture);
					lResult += lColumn < 3 ? "\t" : "\n";
				}
			}
			return lResult;
		}
	}
}
