/*
 * Shows a backflip or frontflip badge with an optional multiplier for three seconds, adding to
 * mBonusCounter on each Show. When the time runs out it raises FlipDisplayFinished and then hides
 * itself, which zeroes the counter. Listeners therefore read the total before it is cleared.
 */
using UnityEngine;
using UnityEngine.UI;

using System;

public class FlipDisplay : MonoBehaviour {

    public event EventHandler FlipDisplayFinished;

    public AudioClip mMultiplierAudioClip;
    private AudioSource mMultiplierAudioSource;

    public Sprite SpriteBackFlip;
    public Sprite SpriteFrontFlip;

    private Image mImage;
    private Text mMultiplierText;

    private float mTimeCounter;
    public float mBonusCounter;

    void Awake()
    {
        RefreshObjs();
        this.mMultiplierAudioSource = this.gameObject.AddComponent<AudioSource>();
        this.mMultiplierAudioSource.playOnAwake = false;
        this.mMultiplierAudioSource.volume = 1.0f;
        this.mMultiplierAudioSource.clip = this.mMultiplierAudioClip;
    }

    private void RefreshObjs()
    {
        this.mImage = this.GetComponent<Image>();
        foreach (Transform child in transform)
        {
            if(child.gameObject.name=="TextMultiplier")
            {
                this.mMultiplierText = child.gameObject.GetComponent<Text>();
            }
        }
    }

    public void Hide()
    {
        this.mBonusCounter = 0;
        this.gameObject.SetActive(false);
    }

    public void Show(bool pIsBackflip, int pCounter)
    {
        // Show can be called before the object has ever been active, when Awake has not yet cached
        // these.
        if (this.mImage == null || this.mMultiplierText == null)
        {
            RefreshObjs();
        }

        if (pIsBackflip)
        {
            // Each flip's counter is capped at 3 and front flips count double: a backflip with
            // counter 5 adds 3, and a front flip with counter 2 adds 4.
            this.mBonusCounter += Mathf.Min(3, pCounter);
        }
        else
        {
            this.mBonusCounter += Mathf.Min(3, pCounter)*2;
        }

        this.mImage.sprite = pIsBackflip ? SpriteBackFlip : SpriteFrontFlip;
        // Activated before the sound plays, so Awake has created the audio source.
        this.gameObject.SetActive(true);
        if (pCounter > 1)
        {
            mMultiplierText.text = string.Format("{0}x", pCounter);
            this.mMultiplierAudioSource.Play();
        }
        else
        {
            mMultiplierText.text = string.Empty;
        }

        // Each Show restarts the three-second timer, so flips in quick succession keep the badge
        // up and keep adding to the counter.
        this.mTimeCounter = 3;
    }
	
	// Update is called once per frame
	void Update () {
        mTimeCounter -= Time.deltaTime;
        if (mTimeCounter <= 0)
        {
            mTimeCounter = 0;
            if (FlipDisplayFinished != null)
            {
                FlipDisplayFinished(this, EventArgs.Empty);
            }
            Hide();
        }
	}
}
