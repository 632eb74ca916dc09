// Stand-in for Unity's UI graphics (UnityEngine.UI): Graphic, Text and Image keep what is set on them.
namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color = Color.white;

		public RectTransform rectTransform
		{
			get
			{
				RectTransform lRect = transform as RectTransform;
				if ((object)lRect == null)
				{
					lRect = gameObject.AddComponent<RectTransform>();
				}
				return lRect;
			}
		}
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Image : Graphic
	{
		/// <summary>
		/// This value is a constant here, whereas Unity takes the reference pixels per unit from
		/// the canvas the Image belongs to.
		/// </summary>
		private const float kReferencePixelsPerUnit = 100f;

		private float mFillAmount = 1f;

		public Sprite sprite;

		public float fillAmount
		{
			get { return mFillAmount; }
			set { mFillAmount = Mathf.Clamp01(value); }
		}

		public float pixelsPerUnit
		{
			get { return sprite == null ? 1f : sprite.pixelsPerUnit / kReferencePixelsPerUnit; }
		}

		public float preferredWidth
		{
			get { return sprite == null ? 0f : sprite.rect.width / pixelsPerUnit; }
		}

		public float preferredHeight
		{
			get { return sprite == null ? 0f : sprite.rect.height / pixelsPerUnit; }
		}
	}
}
