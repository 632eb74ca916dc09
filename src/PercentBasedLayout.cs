using UnityEngine;

/// <summary>
/// Layout the UI element using percentage values (0-100%).
/// Only uses RectTransform
/// </summary>
public class PercentBasedLayout : MonoBehaviour
    {
    /// <summary>
    /// Fractions of the parent rect (0 to 1), not 0 to 100, plus pixel offsets.
    /// </summary>
    public Vector2 PositionPercent01 = Vector2.zero;
    public Vector2 PositionOffsetPx = Vector2.zero;
    public Vector2 SizePercent01 = Vector2.one;
    public Vector2 SizeOffsetPx = Vector2.zero;
	
	// Use this for initialization
	void Start ()
        {

        }
	
	// Update is called once per frame
	void Update ()
        {
        // Without a parent there is nothing to measure against, so the layout is left as it is.
        if (transform.parent == null)
            {
            return;
            }

        RectTransform rectTransformParent = transform.parent.transform as RectTransform;
        RectTransform rectTransform = transform as RectTransform;

        // A zero pivot makes the position the lower-left corner. For example, a 1000 px parent
        // with x 0.25 and offset 10 puts the left edge at 260.
        rectTransform.pivot = Vector2.zero;

        float posX = (rectTransformParent.rect.width * PositionPercent01.x + PositionOffsetPx.x);
        float posY = (rectTransformParent.rect.height * PositionPercent01.y + PositionOffsetPx.y);
        float sizeX = (rectTransformParent.rect.width * SizePercent01.x + SizeOffsetPx.x);
        float sizeY = (rectTransformParent.rect.height * SizePercent01.y + SizeOffsetPx.y);

        // Measured from the parent's lower-left corner, in the parent's own units.
        rectTransform.localPosition = new Vector3(rectTransformParent.rect.xMin + posX, rectTransformParent.rect.yMin + posY, rectTransform.localPosition.z);
        rectTransform.sizeDelta = new Vector2(sizeX, sizeY);
        }
    }
