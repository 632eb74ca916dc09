// Stand-in for Unity's Texture, Texture2D and TextureFormat: sizes kept, EncodeToPNG gives a valid blank (black) image.
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
	public enum TextureFormat
	{
		RGB24 = 3
	}

	public class Texture : Object
	{
		protected int mWidth;
		protected int mHeight;

		protected Texture()
		{
		}

		public virtual int width
		{
			get { return mWidth; }
		}

		public virtual int height
		{
			get { return mHeight; }
		}
	}

	public class Texture2D : Texture
	{
		private static uint[] sCrcTable;

		public Texture2D(int pWidth, int pHeight) : this(pWidth, pHeight, TextureFormat.RGB24, true)
		{
		}

		public Texture2D(int pWidth, int pHeight, TextureFormat pFormat, bool pMipChain)
		{
			mWidth = Math.Max(1, pWidth);
			mHeight = Math.Max(1, pHeight);
		}

		/// <summary>
		/// This stub copies nothing, whereas Unity's ReadPixels copies pixels from the active
		/// render target into the texture.
		/// </summary>
		public void ReadPixels(Rect pSource, int pDestX, int pDestY, bool pRecalculateMipMaps)
		{
		}

		/// <summary>
		/// This stub does nothing, whereas Unity's Apply uploads the changed pixels to the graphics
		/// card.
		/// </summary>
		public void Apply()
		{
		}

		public byte[] EncodeToPNG()
		{
			MemoryStream lOut = new MemoryStream();
			lOut.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);

			byte[] lHeader = new byte[13];
			WriteBigEndian(lHeader, 0, (uint)mWidth);
			WriteBigEndian(lHeader, 4, (uint)mHeight);
			lHeader[8] = 8;
			lHeader[9] = 2;
			WriteChunk(lOut, "IHDR", lHeader);

			MemoryStream lPixels = new MemoryStream();
			using (ZLibStream lZip = new ZLibStream(lPixels, CompressionLevel.Fastest, true))
			{
				byte[] lRow = new byte[1 + 3 * mWidth];
				for (int lY = 0; lY < mHeight; lY++)
				{
					lZip.Write(lRow, 0, lRow.Length);
				}
			}
			WriteChunk(lOut, "IDAT", lPixels.ToArray());
			WriteChunk(lOut, "IEND", new byte[0]);
			return lOut.ToArray();
		}

		private static void WriteBigEndian(byte[] pBuffer, int pOffset, uint pValue)
		{
			pBuffer[pOffset] = (byte)(pValue >> 24);
			pBuffer[pOffset + 1] = (byte)(pValue >> 16);
			pBuffer[pOffset + 2] = (byte)(pValue >> 8);
			pBuffer[pOffset + 3] = (byte)pValue;
		}

		private static void WriteChunk(Stream pOut, string pType, byte[] pData)
		{
			byte[] lNumber = new byte[4];
			WriteBigEndian(lNumber, 0, (uint)pData.Length);
			pOut.Write(lNumber, 0, 4);
			byte[] lType = Encoding.ASCII.GetBytes(pType);
			pOut.Write(lType, 0, 4);
			pOut.Write(pData, 0, pData.Length);
			uint lCrc = UpdateCrc(0xFFFFFFFFu, lType);
			lCrc = UpdateCrc(lCrc, pData) ^ 0xFFFFFFFFu;
			WriteBigEndian(lNumber, 0, lCrc);
			pOut.Write(lNumber, 0, 4);
		}

		private static uint UpdateCrc(uint pCrc, byte[] pData)
		{
			if (sCrcTable == null)
			{
				uint[] lTable = new uint[256];
				for (uint lN = 0; lN < 256; lN++)
				{
					uint lC = lN;
					for (int lK = 0; lK < 8; lK++)
					{
						lC = (lC & 1) != 0 ? 0xEDB88320u ^ (lC >> 1) : lC >> 1;
					}
					lTable[lN] = lC;
				}
				sCrcTable = lTable;
			}
			uint lCrc = pCrc;
			foreach (byte lByte in pData)
			{
				lCrc = sCrcTable[(lCrc ^ lByte) & 0xFF] ^ (lCrc >> 8);
			}
			return lCrc;
		}
	}
}
