using UnityEngine;
using UnityEngine.UI;

public class TouchInputSlider01 : MonoBehaviour
{
    public float InitialValue01;
    float mLastValue01;


    // Image showing the progress of the slider
    public Image ProgressImage;

    // Action which fills
    public GameInput.eGameAction Action;

    // Does the slider has an extra area which is a Binary button? (like the brake button on the right)
    public bool HasBinaryButton = true;

    // Does value returns to zero when user stops touched it? (or it remains with his last input value)
    public bool ValueReturnsToZeroAutomatically = true;

    RectTransform rectTransform;

    void Start()
    {
        rectTransform = GetComponent<RectTransform>();

        mLastValue01 = InitialValue01;
    }

    // Return null if input not inside rect
    float? GetValue01FromTouchPoint(Rect screenRect, Vector2 pPt)
    {
        float retValue01;
        float verticalInset = 50.0f;
        float horizontalInset = 50.0f;

        // A touch may land up to 50 units outside the rect on each side and still count, which
        // gives fingers some slack at the edges.
        if (pPt.x > (screenRect.xMin - horizontalInset) &&
            pPt.x < (screenRect.xMax + horizontalInset) &&
            pPt.y > (screenRect.yMin - verticalInset) &&
            pPt.y < (screenRect.yMax + verticalInset))
        {
            float binaryButtonWidth = 0.0f;
            if (HasBinaryButton)
            {
                // The rightmost 37% of the width is the binary button, and any touch there reads
                // as a full 1.
                binaryButtonWidth = screenRect.width * 0.37f;
                float binaryButtonX = screenRect.xMax - binaryButtonWidth;

                if (pPt.x > binaryButtonX)
                {
                    return 1.0f;
                }
            }
               
            float xInsideRect = pPt.x - screenRect.x;
            // The value is scaled over the width left of the binary button and clamped to 0..1.
            // Example: a 200-wide rect with the button gives 126 usable units, so a touch at x
            // offset 63 reads 0.5, and one in the left inset reads 0.
            retValue01 = Mathf.Max(0.0f, Mathf.Min(1.0f, xInsideRect / (screenRect.width-binaryButtonWidth)));
            return retValue01;
        }

        return null;
    }

    void Update()
    {
        // Remove first, so the Add at the end never throws on a duplicate key and a disabled
        // slider leaves no stale value behind.
        if (GameInput.TouchInputValues.ContainsKey(Action))
        {
            GameInput.TouchInputValues.Remove(Action);
        }

        // With touch input off, the action has no entry in TouchInputValues at all.
        if (!UserSettings.UseTouchInput)
        {
            return;
        }

        Vector3[] corners = new Vector3[4];
        rectTransform.GetWorldCorners(corners);

        // World rect (already transformed by the UI rect transform anchor)
        Rect worldScreenRect = new Rect(corners[0], corners[2] - corners[0]);

        // default
        float currentValue01 = 0.0f;

        if (!ValueReturnsToZeroAutomatically)
            currentValue01 = mLastValue01;

        // Only the first touch inside the rect is used; any later touches are ignored.
        foreach (Touch touch in Input.touches)
        {
            float? value01 = GetValue01FromTouchPoint(worldScreenRect, touch.position);
            if (value01.HasValue)
            {
                currentValue01 = value01.Value;
                break;
            }   
        }

        // Get mouse position and show it on image
        if (Input.GetMouseButton(0))
        {
            var value01 = GetValue01FromTouchPoint(worldScreenRect, Input.mousePosition);
            if (value01.HasValue)
            {
                currentValue01 = value01.Value;
            }
        }

        // Kept for the next frame, so a slider that doesn't auto-return holds its last value when
        // released.
        mLastValue01 = currentValue01;

        if (ProgressImage != null)
            ProgressImage.fillAmount = currentValue01;


        GameInput.TouchInputValues.Add(Action, currentValue01);
    }
}
