/*
 * Animates the round time table shown at the end of a race. Each frame it reads the round index
 * from the current scene's name. When the index changes, it moves the marks and highlights that
 * row. A displayed time counts up from zero to the race time in about two seconds, and a sound
 * plays once when the count-up ends. Earlier rounds show their stored times from UserProgress, and
 * the event total adds up all three rows. RaceStarted resets the count-up.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Refresh the panel displaying the round times at the end of a race
/// </summary>
public class RaceFinishedPanelRoundTimes : MonoBehaviour
    {
    #region private

    /// <summary>
    /// Starts at -1, so the first Update with a real round index of 0 to 2 goes through the setter
    /// and refreshes the marks.
    /// </summary>
    private int mCurrentRoundIdx = -1;
    private AudioSource mAudioSource;
    /// <summary>
    /// Limits the end sound to one play per count-up; reset on Start, on RaceStarted and on a round
    /// change.
    /// </summary>
    private bool mAudioSourcePlayedOnce;

    private Image mCurrentRoundMarkL;
    private Image mCurrentRoundMarkR;
    private Text mLabelValueRound1;
    private Text mLabelValueRound2;
    private Text mLabelValueRound3;
    private Text mLabelEventTime;

    /// <summary>
    /// The animated time on display, not the real race time it counts up to.
    /// </summary>
    private float mTimeValue;

    #endregion

    #region public

    /// <summary>
    /// The setter calls CurrentIdxChanged on every assignment, even with the same value, and that
    /// also restarts the count-up.
    /// </summary>
    public int CurrentRoundIdx
        {
        get
            {
            return mCurrentRoundIdx;
            }
        set
            {
            mCurrentRoundIdx = value;
            CurrentIdxChanged();
            }
        }

    #endregion

    #region private methods

    private void Awake()
        {
        // Children are found by exact name; if one is missing, Find returns null and the
        // GetComponent call throws.
        mCurrentRoundMarkL = transform.Find("ImageRoundMarkL").GetComponent<Image>();
        mCurrentRoundMarkR = transform.Find("ImageRoundMarkR").GetComponent<Image>();
        mLabelValueRound1 = transform.Find("TextRound1Value").GetComponent<Text>();
        mLabelValueRound2 = transform.Find("TextRound2Value").GetComponent<Text>();
        mLabelValueRound3 = transform.Find("TextRound3Value").GetComponent<Text>();
        mLabelEventTime = transform.Find("TextEventTimeValue").GetComponent<Text>();

        // Expects an AudioSource on the same GameObject; Update plays it when the count-up ends.
        mAudioSource = GetComponent<AudioSource>();

        // Removing before adding keeps the handler on the static event once; OnDestroy removes it.
        UserProgress.RaceStarted -= UserProgress_RaceStarted;
        UserProgress.RaceStarted += UserProgress_RaceStarted;
        }

    private void OnDestroy()
        {
        // Without this, the static event would keep calling a destroyed component.
        UserProgress.RaceStarted -= UserProgress_RaceStarted;
        }

    // Use this for initialization
    private void Start()
        {
        mTimeValue = 0;
        mAudioSourcePlayedOnce = false;

        mLabelValueRound1.text = "00:00:00";
        mLabelValueRound2.text = "00:00:00";
        mLabelValueRound3.text = "00:00:00";
        mLabelEventTime.text = string.Empty;
        }

    // Called when a race starts
    private void UserProgress_RaceStarted(object sender, System.EventArgs e)
        {
        // reset count down
        mTimeValue = 0;
        // Resetting both lets the table count up again and play the sound again for the next race.
        mAudioSourcePlayedOnce = false;
        }

    // Update is called once per frame
    private void Update()
        {
        // check according to the current scene
        int newIdx = GameManager.Instance.GetSceneRoundIdx(GameManager.Instance.CurrentScene.name);

        // if the round idx has changed -> refresh
        if (newIdx != mCurrentRoundIdx)
            {
            // Assigned through the property so the marks and colors refresh and the count
            // restarts.
            CurrentRoundIdx = newIdx;
            }

        string timeText = string.Empty;

        // Each frame adds delta times raceTime/2, so the count takes about 2 s of unscaled time
        // whatever the race length. The delta is capped at 0.2 s. For example, a 60 s race at
        // 0.016 s frames adds 0.48 per frame.
        mTimeValue += (Mathf.Min(0.2f, Time.unscaledDeltaTime) * GameManager.Instance.mRaceTimeSeconds / 2f);
        // Clamps to the exact race time. With a race time of 0, this is true on the first frame,
        // so the sound plays at once.
        if (mTimeValue >= GameManager.Instance.mRaceTimeSeconds)
            {
            mTimeValue = GameManager.Instance.mRaceTimeSeconds;
            if (!mAudioSourcePlayedOnce)
                {
                mAudioSource.Play();
                mAudioSourcePlayedOnce = true;
                }
            }

        float time1 = 0;
        float time2 = 0;
        float time3 = 0;

        // Apply current elapsed time according to the round playing
        timeText = TimingStage.GetTimeStr(mTimeValue);
        // Round indices 0 and 1 map to stored keys 0 and 1; a missing key shows 0. An index
        // outside 0 to 2 leaves the three labels unchanged and makes the total 0.
        switch (mCurrentRoundIdx)
            {
            case 0:
                time1 = mTimeValue;
                mLabelValueRound1.text = timeText;
                mLabelValueRound2.text = "00:00:00";
                mLabelValueRound3.text = "00:00:00";
                break;
            case 1:
                if (UserProgress.mCurrentEventTimesSeconds.ContainsKey(0))
                    {
                    time1 = UserProgress.mCurrentEventTimesSeconds[0];
                    }
                mLabelValueRound1.text = TimingStage.GetTimeStr(time1);

                time2 = mTimeValue;
                mLabelValueRound2.text = timeText;
                mLabelValueRound3.text = "00:00:00";
                break;
            case 2:
                if (UserProgress.mCurrentEventTimesSeconds.ContainsKey(0))
                    {
                    time1 = UserProgress.mCurrentEventTimesSeconds[0];
                    }
                mLabelValueRound1.text = TimingStage.GetTimeStr(time1);

                if (UserProgress.mCurrentEventTimesSeconds.ContainsKey(1))
                    {
                    time2 = UserProgress.mCurrentEventTimesSeconds[1];
                    }
                mLabelValueRound2.text = TimingStage.GetTimeStr(time2);

                time3 = mTimeValue;
                mLabelValueRound3.text = timeText;
                break;
            }

        // Sums up the time and displays the resulting total time for the event
        float eventTime = time1 + time2 + time3;
        // For example, in round index 2 with stored times of 40.5 and 42 and a count at 10, the
        // total shows 92.5 s.
        timeText = TimingStage.GetTimeStr(eventTime);
        mLabelEventTime.text = timeText;
        }

    /// <summary>
    /// Refresh the round marks and colors according to the Current Round Idx
    /// </summary>
    private void CurrentIdxChanged()
        {
        // A round change restarts the count-up from zero.
        mTimeValue = 0;

        // Both marks keep their x and move to a fixed anchored y for the active row; that row
        // turns green and the others white. Other indices leave the marks and colors as they were.
        switch (mCurrentRoundIdx)
            {
            case 0:
                mCurrentRoundMarkL.rectTransform.anchoredPosition = new Vector2(
                    mCurrentRoundMarkL.rectTransform.anchoredPosition.x, 46);
                mCurrentRoundMarkR.rectTransform.anchoredPosition = new Vector2(
                    mCurrentRoundMarkR.rectTransform.anchoredPosition.x, 46);

                mLabelValueRound1.color = Color.green;
                mLabelValueRound2.color = Color.white;
                mLabelValueRound3.color = Color.white;
                break;
            case 1:
                mCurrentRoundMarkL.rectTransform.anchoredPosition = new Vector2(
                    mCurrentRoundMarkL.rectTransform.anchoredPosition.x, -15);
                mCurrentRoundMarkR.rectTransform.anchoredPosition = new Vector2(
                    mCurrentRoundMarkR.rectTransform.anchoredPosition.x, -15);

                mLabelValueRound1.color = Color.white;
                mLabelValueRound2.color = Color.green;
                mLabelValueRound3.color = Color.white;
                break;
            case 2:
                mCurrentRoundMarkL.rectTransform.anchoredPosition = new Vector2(
                    mCurrentRoundMarkL.rectTransform.anchoredPosition.x, -69);
                mCurrentRoundMarkR.rectTransform.anchoredPosition = new Vector2(
                    mCurrentRoundMarkR.rectTransform.anchoredPosition.x, -69);

                mLabelValueRound1.color = Color.white;
                mLabelValueRound2.color = Color.white;
                mLabelValueRound3.color = Color.green;
                break;
            }

        }

    #endregion
    }
