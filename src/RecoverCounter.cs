/*
 * Each frame while GameManager's dying time is positive, shows a rounded-up number and a radial
 * fill shrinking in proportion to that time; once the time is zero or less, the object deactivates
 * itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class RecoverCounter : MonoBehaviour
    {
    #region privates

    private Text mText;
    private Image mFillerImage;

    #endregion

    #region private methods

    private void Awake()
        {
        // get all controls
        foreach (Transform child in transform)
            {
            if (child.gameObject.name == "filler")
                {
                // assign filler image
                mFillerImage = child.gameObject.GetComponent<Image>();
                }
            else if (child.gameObject.name == "Label")
                {
                // assign label
                mText = child.gameObject.GetComponent<Text>();
                }
            }
        }

    // Update is called once per frame
    private void Update()
        {
        // At zero or below, the object switches itself off, which also stops this Update until it
        // is activated again.
        if (GameManager.Instance.mPlayerDyingTime > 0)
            {
            // Adding 0.99 before truncating rounds up in most cases: 2.3 shows 3 and 0.5 shows 1,
            // while 2.005 shows 2.
            mText.text = ((int)(GameManager.Instance.mPlayerDyingTime + 0.99f)).ToString();

            const float duration = GameManager.mPlayerRecoverAfterDeathTime;
            // Fraction of the recover duration already used; for example, a dying time at half the
            // duration gives 0.5, so the fill is 0.5.
            float elapsed = (duration - GameManager.Instance.mPlayerDyingTime) / duration;
            elapsed = Mathf.Clamp01(elapsed);

            mFillerImage.fillAmount = 1.0f - elapsed;
            }
        else
            {
            gameObject.SetActive(false);
            }
        }

    #endregion
    }
