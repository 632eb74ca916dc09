/*
 * Shows a signed whole-number bonus, restarts its animation, and passes the exact amount to
 * GiveBonus when BonusAnimationFinished is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class FlipDisplayBonus : MonoBehaviour {

    public delegate void GiveBonusDelegate(float pBonusAmount);
    public event GiveBonusDelegate GiveBonus;

    private float mBonusAmount;
    private Text mText;
    private Animator mAnimator;

    private void Start()
    {
        RefreshObjs();
    }

    public void RefreshObjs()
    {
        this.mText = this.GetComponent<Text>();
        this.mAnimator = this.GetComponent<Animator>();
    }

    public void Show(float pBonusAmount)
    {
        if (this.mText == null)
        {
            RefreshObjs();
        }
        this.gameObject.SetActive(true);
        mBonusAmount = pBonusAmount;
        var sinal = pBonusAmount >= 0 ? "+" : "-";
        // The cast truncates toward zero: 3.9 shows +3 and -2.7 shows -2, while GiveBonus still
        // gets the unrounded value.
        mText.text = sinal + ((int)Mathf.Abs(mBonusAmount)).ToString();
        // Layer -1 with normalized time 0 replays the animation from the start.
        mAnimator.Play("BackFlipBonusAnimation", -1, 0);
    }

    public void BonusAnimationFinished()
    {
        if (this.GiveBonus != null)
        {
            GiveBonus(mBonusAmount);
        }
    }
}
