// Stand-in for Unity's Sprite: a named placeholder with a blank texture, its pixel rect and its bounds in world units.
namespace UnityEngine
{
	public sealed class Sprite : Object
	{
		private Texture2D mTexture;
		private float mPixelsPerUnit;

		private Sprite()
		{
		}

		/// <summary>A blank sprite for missing art: pWidth x pHeight pixels at 100 pixels per unit, pivot in the centre.</summary>
		public static Sprite CreatePlaceholder(string pName, int pWidth = 100, int pHeight = 100)
		{
			Sprite lSprite = new Sprite();
			lSprite.name = pName;
			lSprite.mTexture = new Texture2D(pWidth, pHeight);
			lSprite.mTexture.name = pName;
			lSprite.mPixelsPerUnit = 100f;
			return lSprite;
		}

		public Texture2D texture
		{
			get { return mTexture; }
		}

		public float pixelsPerUnit
		{
			get { return mPixelsPerUnit; }
		}

		public Rect rect
		{
			get { return new Rect(0f, 0f, mTexture.width, mTexture.height); }
		}

		public Bounds bounds
		{
			get { return new Bounds(Vector3.zero, new Vector3(mTexture.width / mPixelsPerUnit, mTexture.height / mPixelsPerUnit, 0f)); }
		}
	}
}
