// Stand-in for Unity's Material: keeps its shader, colours, textures and texture offsets/scales by property name.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		private const string MainTex = "_MainTex";

		private readonly Dictionary<string, Color> mColors = new Dictionary<string, Color>();
		private readonly Dictionary<string, Texture> mTextures = new Dictionary<string, Texture>();
		private readonly Dictionary<string, Vector2> mOffsets = new Dictionary<string, Vector2>();
		private readonly Dictionary<string, Vector2> mScales = new Dictionary<string, Vector2>();

		public Shader shader;

		public Material(Shader pShader)
		{
			shader = pShader;
		}

		public Material(Material pSource)
		{
			name = pSource.name;
			shader = pSource.shader;
			mColors = new Dictionary<string, Color>(pSource.mColors);
			mTextures = new Dictionary<string, Texture>(pSource.mTextures);
			mOffsets = new Dictionary<string, Vector2>(pSource.mOffsets);
			mScales = new Dictionary<string, Vector2>(pSource.mScales);
		}

		public Texture mainTexture
		{
			get
			{
				Texture lTexture;
				return mTextures.TryGetValue(MainTex, out lTexture) ? lTexture : null;
			}
			set { mTextures[MainTex] = value; }
		}

		public Vector2 mainTextureOffset
		{
			get { return GetTextureOffset(MainTex); }
			set { SetTextureOffset(MainTex, value); }
		}

		public Vector2 mainTextureScale
		{
			get { return GetTextureScale(MainTex); }
			set { mScales[MainTex] = value; }
		}

		public void SetColor(string pName, Color pValue)
		{
			mColors[pName] = pValue;
		}

		public Color GetColor(string pName)
		{
			Color lValue;
			return mColors.TryGetValue(pName, out lValue) ? lValue : new Color(0f, 0f, 0f, 0f);
		}

		/// <summary>
		/// This stub ignores its arguments, whereas Unity's Material keeps the float as a property
		/// of the material.
		/// </summary>
		public void SetFloat(string pName, float pValue)
		{
		}

		public void SetTextureOffset(string pName, Vector2 pValue)
		{
			mOffsets[pName] = pValue;
		}

		public Vector2 GetTextureOffset(string pName)
		{
			Vector2 lValue;
			return mOffsets.TryGetValue(pName, out lValue) ? lValue : Vector2.zero;
		}

		public Vector2 GetTextureScale(string pName)
		{
			Vector2 lValue;
			return mScales.TryGetValue(pName, out lValue) ? lValue : Vector2.one;
		}
	}
}
