// Stand-in for Unity's Renderer, SpriteRenderer and LineRenderer: they keep what is set on them; nothing is drawn.
namespace UnityEngine
{
	public class Renderer : Component
	{
		private Material mSharedMaterial;
		private bool mInstanced;

		public bool enabled = true;
		public int sortingOrder;

		/// <summary>Like Unity, the first read gives this renderer its own copy of the shared material.</summary>
		public Material material
		{
			get
			{
				if (!mInstanced)
				{
					Material lMaterial = mSharedMaterial != null ? new Material(mSharedMaterial) : new Material(new Shader("Sprites/Default"));
					lMaterial.name = (mSharedMaterial != null ? mSharedMaterial.name : "Default-Material") + " (Instance)";
					mSharedMaterial = lMaterial;
					mInstanced = true;
				}
				if (mSharedMaterial.mainTexture == null)
				{
					mSharedMaterial.mainTexture = DefaultTexture;
				}
				return mSharedMaterial;
			}
			set
			{
				mSharedMaterial = value;
				mInstanced = true;
			}
		}

		internal virtual Texture DefaultTexture
		{
			get { return null; }
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
		public bool flipX;

		internal override Texture DefaultTexture
		{
			get { return sprite != null ? sprite.texture : null; }
		}
	}

	public class LineRenderer : Renderer
	{
		private Vector3[] mPositions = new Vector3[0];

		public void SetPositions(Vector3[] pPositions)
		{
			mPositions = (Vector3[])pPositions.Clone();
		}

		public Vector3 GetPosition(int pIndex)
		{
			return mPositions[pIndex];
		}
	}
}
