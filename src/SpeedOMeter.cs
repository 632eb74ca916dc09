/*
 * Turns the speedometer needle to match the bike's speed and shows the race time. Awake finds the
 * gauge image and time text by child name. Each frame, Update turns the needle and refreshes the
 * label.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Controls the Speedometer UI item.
/// </summary>
public class SpeedOMeter : MonoBehaviour
    {
    #region private

    // speed needle image
    private Image mImageGauge;

    // race time
    private Text mTextTime;

    #endregion

    #region private methods

    private void Awake()
        {
        // get all controls
        Text[] texts = GetComponentsInChildren<Text>();

        // Keeps the last child text named "TextTime"; if none is found, the field stays null and
        // the label update throws.
        foreach (Text text in texts)
            {
            if (text.gameObject.name == "TextTime")
                {
                mTextTime = text;
                }
            }

        Image[] panels = GetComponentsInChildren<Image>();

        foreach (Image panel in panels)
            {
            if (panel.gameObject.name == "Gauge")
                {
                mImageGauge = panel;
                }
            }
                   
        }

    private void Update()
        {
        // compute angle according to speed
        const float MaxSpeed = 100;
        // Needle angles in degrees at zero speed and at MaxSpeed.
        const float From = 114;
        const float To = -113;

        // Speed as a fraction of MaxSpeed, clamped to 0–1; for example, 50 km/h gives 0.5, which
        // Lerp turns into 114 + (−227 × 0.5) = 0.5°.
        float perc = Mathf.Max(0, Mathf.Min(1, GameManager.Instance.Bike.SpeedKmhAbs/MaxSpeed));

        // When reversing, the needle rests at the zero speed angle.
        if(GameManager.Instance.Bike.GoingBackwards)
            {
            perc = 0;
            }

        float angle = Mathf.Lerp(From, To, perc);
        
        // apply rotation to gauge image
        mImageGauge.transform.rotation = Quaternion.Euler(0,0,angle);

        // refresh race time label
        RefreshRaceTimeLabel();
        }

    #endregion

    public void RefreshRaceTimeLabel()
        {
        float raceTimeSeconds = GameManager.Instance.mRaceTimeSeconds;

        int mins;
        int seconds;
        int tenths;
        int hundredths;
        TimingStage.SplitTotalSeconds(raceTimeSeconds, out mins, out seconds, out tenths, out hundredths);

        // The label shows only seconds, tenths and hundredths, each padded to two digits.
        mTextTime.text = string.Format("{0}:{1}:{2}", seconds.ToString("00"), tenths.ToString("00"), hundredths.ToString("00"));
        }
    }
