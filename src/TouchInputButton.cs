using UnityEngine;
using UnityEngine.UI;

/// <summary>
///  Controls the touch screen anti/fwd button
/// </summary>
public class TouchInputButton : MonoBehaviour
    {
    #region private

    // the button image
    private Image mImage;

    /// <summary>
    /// Set by pointer events and read in Update; it is cleared whenever input is blocked.
    /// </summary>
    private bool mDown;

    #endregion 

    #region public

    public bool SetValueWhenNotPressed = true;

    public bool EnabledOnlyAtAir;

    public GameInput.eGameAction Action;

    public float ValueWhenPressed = 1.0f;

    public float ValueWhenNotPressed;

    #endregion  

    #region private methods

    private void Awake()
        {
        mImage = GetComponent<Image>();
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

        bool doInputCheck = true;

        // if enabled only at air
        if (EnabledOnlyAtAir)
            {
            // disable input while at ground or fallen
            if (GameManager.Instance.Bike.BikeAtAir && 
                !GameManager.Instance.Rider.HasFallen)
                {
                mImage.color = Color.white;
                }
            else
                {
                mImage.color = new Color(0.3f, 0.3f, 0.3f, 0.9f);
                doInputCheck = false;
                }
            }

        // While blocked, no value is added, and the press is dropped, so the finger has to touch
        // again.
        if (!doInputCheck)
            {
            mDown = false;
            }
        else if (mDown)
            {
            // touch input?  -> add input
            GameInput.TouchInputValues.Add(Action, ValueWhenPressed);
            }
        else
            {
            // if not pressed, then add the not pressed value
            if (SetValueWhenNotPressed)
                {
                GameInput.TouchInputValues.Add(Action, ValueWhenNotPressed);
                }
            }
        }

    #endregion

    #region public methods

    /// <summary>
    /// Call when the pointer has been moved down
    /// </summary>
    public void TouchInput_PointerDown()
        {
        mDown = true;
        }

    /// <summary>
    /// Call when the pointer has been moved up
    /// </summary>
    public void TouchInput_PointerUp()
        {
        mDown = false;
        }

    #endregion
    }
