using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Controls the Rotate slider (handle part)
/// </summary>
public class TouchInputSlider : MonoBehaviour
    {
    #region private

    private RectTransform rectTransform;

    #endregion

    #region public

    public Image JoystickImage;

    public GameInput.eGameAction Action;

    public string AxisOrButtonName;

    #endregion
        
    #region private methods

    void Start()
        {
        rectTransform = GetComponent<RectTransform>();
        }
    
    /// <summary>
    /// Returns -1 to 1 from the point's horizontal offset to the rect centre, or null when the
    /// point is too far right.
    /// </summary>
    float? GetValueFromTouchPoint(Rect screenRect, Vector2 pPt)
        {
        float halfWidth = screenRect.width / 2.0f;
        float axisValue = 0;
        
        // Points up to half a width beyond the right edge still count, and there is no left or
        // vertical bound.
        if (pPt.x < screenRect.xMax + halfWidth)
            {
            // check up to 25% to enable full value
            if(pPt.y < screenRect.height * 0.25f)
                {
                float deltaX = pPt.x - (screenRect.x + halfWidth);

                axisValue = deltaX > 0 ? 1 : -1;

                return axisValue;
                }

            float delta = pPt.x - (screenRect.x + halfWidth);

            // The value is clamped, so a point half a width from the centre gives 1, and a quarter
            // width gives 0.5.
            axisValue = Mathf.Max(-1, Mathf.Min(1, delta / halfWidth));

            return axisValue;
            }

        return null;
        }

    // Update is called once per frame
    private void Update()
        {
        // if already includes an action override, remove it since touch has priority
        if (GameInput.TouchInputValues.ContainsKey(Action))
            {
            GameInput.TouchInputValues.Remove(Action);
            }

        // touch input disabled?
        if (!UserSettings.UseTouchInput)
            {
            return;
            }

        // check the screen based on touches
        Vector3[] worldCorners = new Vector3[4];
        rectTransform.GetWorldCorners(worldCorners);
        // Corner 0 is bottom-left and corner 2 is top-right, which gives a screen-space rect for
        // an overlay canvas.
        Rect screenRect = new Rect(worldCorners[0], worldCorners[2] - worldCorners[0]);

        float axisValue = 0;

        bool anyTouch = false;

        // Only the first touch that fits is used.
        foreach (Touch touch in Input.touches)
            {
            float? res = GetValueFromTouchPoint(screenRect, touch.position);

            if (res.HasValue)
                {
                axisValue = res.Value;
                anyTouch = true;
                break;
                }

            }

        // The mouse is checked only when no touch fits, so the editor and desktop can use it.
        if(!anyTouch)
            {
            // check for mouse button instead
            if (Input.GetMouseButton(0))
                {
                // check the mouse position
                float? res = GetValueFromTouchPoint(screenRect, Input.mousePosition);

                if (res.HasValue)
                    {
                    axisValue = res.Value;
                    }
                }
            }

        // touch input detected: add it to the values list
        GameInput.TouchInputValues.Add(Action, axisValue);

        // rotate joystick
        JoystickImage.transform.rotation = Quaternion.Euler(0, 0, GameInput.GetAxis(Action) * -70);
        }
    #endregion
    }
