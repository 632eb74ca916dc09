/*
 * Keeps a button locked until the condition chosen by LockType is met: a recorded Facebook like
 * date, a recorded app rating date, or the pass purchase. LockEnabled set to false or a bought
 * pass unlocks every type. CheckLocked decides the state at Start, right after the lock action,
 * once more than CheckFrequencySecs seconds have passed, and on any frame where the static
 * RefreshAtNextFrame is set. A locked button is not interactable, hides its text and image and
 * shows the EnabledWhenLocked objects; unlocking reverses all three. The LockType setter swaps the
 * lock panel's message and icon to match.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class DisableButtonIfNotLikedFacebook : MonoBehaviour {

    public event EventHandler OpenShopCanvas;

    /// <summary>
    /// Static, so any code can ask for a re-check; each instance's Update clears it after checking.
    /// </summary>
    public static bool RefreshAtNextFrame = false;

    public bool LockEnabled = true;
    /// <summary>
    /// Starts locked; a lock type the switch does not handle keeps the previous value.
    /// </summary>
    private Boolean mLocked = true;

    public int CheckFrequencySecs = 2;
    private DateTime mLastCheckTime;

    public GameObject[] EnabledWhenLocked;

    private Button mButton;
    private Text mButtonText;

    private Text mLockText2;
    private Image mLockImageFacebook;
    private Image mLockImageRateApp;
    private Image mPurchaseAppImage;
    private Image mButtonImage;

    public enum eLockType
    {
        FacebookLike, RateApp, AppPurchased
    }

    private eLockType mLockType;
    public eLockType LockType
    {
        get { return mLockType; }        
        // Uses the lock panel references cached in Awake, so it must not be set before Awake runs.
        // It does not run CheckLocked, so the button state catches up at the next check.
        set
        {
            mLockType = value;
            LocalizedString locString = mLockText2.GetComponent<LocalizedString>();
            switch (mLockType)
            {
                case eLockType.FacebookLike:
                    locString.StringID = LocalizedStringCollection.eStringID.ID_MSG_LIKE_THIS_BIKE_2;
                    mLockImageFacebook.gameObject.SetActive(true);
                    mLockImageRateApp.gameObject.SetActive(false);
                    mPurchaseAppImage.gameObject.SetActive(false);
                    break;
                case eLockType.RateApp:
                    locString.StringID = LocalizedStringCollection.eStringID.ID_MSG_LIKE_THIS_BIKE_3;
                    mLockImageFacebook.gameObject.SetActive(false);
                    mLockImageRateApp.gameObject.SetActive(true);
                    mPurchaseAppImage.gameObject.SetActive(false);
                    break;
                case eLockType.AppPurchased:
                    locString.StringID = LocalizedStringCollection.eStringID.ID_MSG_LIKE_THIS_BIKE_4;
                    mLockImageFacebook.gameObject.SetActive(false);
                    mLockImageRateApp.gameObject.SetActive(false);
                    mPurchaseAppImage.gameObject.SetActive(true);
                    break;
                default:
                    break;
            }
            locString.RefreshText();
        }
    }

    void Awake()
    {
        this.mButton = this.GetComponent<Button>();
        this.mButtonText = this.mButton.transform.Find("Text").GetComponent<Text>();
        this.mButtonImage = this.mButton.transform.Find("Image").GetComponent<Image>();

        GameObject lockPanel = mButton.transform.Find("LockPanel").gameObject;
        this.mLockText2 = lockPanel.transform.Find("LockText2").GetComponent<Text>();
        this.mLockImageFacebook = lockPanel.transform.Find("FacebookImage").GetComponent<Image>();
        this.mLockImageRateApp = lockPanel.transform.Find("RateAppImage").GetComponent<Image>();
        this.mPurchaseAppImage = lockPanel.transform.Find("PurchaseAppImage").GetComponent<Image>();
    }

    void Start()
    {
        CheckLocked();
    }

    public void GoToFacebookPage()
    {
        // Opens the page or raises OpenShopCanvas for the current type, then checks at once
        // instead of waiting for the timer.
        switch (mLockType)
        {
            case eLockType.FacebookLike:
                UserProgress.GoToFacebookPage();
                break;
            case eLockType.RateApp:
                UserProgress.GoToRateAppPage();
                break;
            case eLockType.AppPurchased:
                if (OpenShopCanvas != null)
                {
                    OpenShopCanvas(this, EventArgs.Empty);
                }
                break;
            default:
                break;
        }
        CheckLocked();
    }

    public void CheckLocked()
    {
        // A purchased pass overrides every lock type, including the Facebook and rating ones.
        if (!LockEnabled || Purchaser.LegendsEnduroPassPurchased)
        {
            mLocked = false;
        }
        else
        {
            switch (mLockType)
            {
                case eLockType.FacebookLike:
                    mLocked = !UserProgress.LikedFacebookPageDate.HasValue;
                    break;
                case eLockType.RateApp:
                    mLocked = !UserProgress.RatedAppDate.HasValue;
                    break;
                case eLockType.AppPurchased:
                    mLocked = !Purchaser.LegendsEnduroPassPurchased;
                    break;
                default:
                    break;
            }
        }

        mLastCheckTime = System.DateTime.Now;
        if (mLocked)
        {
            this.mButton.interactable = false;
            this.mButtonText.enabled =false;
            this.mButtonImage.enabled = false;

            // EnabledWhenLocked must not contain null entries, because each one is activated here.
            foreach (var item in EnabledWhenLocked)
            {
                item.SetActive(true);
            }
        }
        else
        {
            this.mButton.interactable = true;
            this.mButtonText.enabled = true;
            this.mButtonImage.enabled = true;

            foreach (var item in EnabledWhenLocked)
            {
                item.SetActive(false);
            }
        }
    }

    void Update()
    {
        // With CheckFrequencySecs at 2, the check runs on the first frame more than 2 seconds
        // after the last one. DateTime.Now is the local wall clock, so a clock change also shifts
        // the timing.
        if ((System.DateTime.Now - mLastCheckTime).TotalSeconds > CheckFrequencySecs || RefreshAtNextFrame)
        {
            CheckLocked();
        }
        RefreshAtNextFrame = false;
    }
}
