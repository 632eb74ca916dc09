/*
 * Shows the sprite for MedalType's place and hides the object for None, redrawing from Update only
 * when the value differs from the last frame's.
 */
using UnityEngine;
using UnityEngine.UI;

public class LeaderboardMedalScript : MonoBehaviour
{
    public enum eMedalType
    {
        None = 0, _1st = 1, _2nd = 2, _3rd = 3
    }

    public Sprite Medal1st;
    public Sprite Medal2nd;
    public Sprite Medal3rd;

    private Image mImage;

    private eMedalType mLastMedalType;
    public eMedalType MedalType;

    void Awake()
    { 
        this.mImage = GetComponent<Image>();
    }

    // Use this for initialization
    void Start () {
        RefreshMedal();
    }

    void RefreshMedal()
    {
        switch (MedalType)
        {
            case eMedalType.None:
                // Deactivating stops this object's Update, so a later change of MedalType takes
                // effect only after something else reactivates it.
                gameObject.SetActive(false);
                break;
            case eMedalType._1st:
                this.mImage.sprite = Medal1st;
                gameObject.SetActive(true);
                break;
            case eMedalType._2nd:
                this.mImage.sprite = Medal2nd;
                gameObject.SetActive(true);
                break;
            case eMedalType._3rd:
                this.mImage.sprite = Medal3rd;
                gameObject.SetActive(true);
                break;
            default:
                break;
        }
    }

    void Update()
    {
        if (MedalType != mLastMedalType)
        {
            RefreshMedal();
        }

        // Recorded after the comparison, so each change triggers exactly one refresh.
        mLastMedalType = MedalType;
    }
}
