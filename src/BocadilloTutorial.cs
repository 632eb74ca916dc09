/*
 * Shows a tutorial message, taken from the localized string table when StringID has an entry and
 * from Text otherwise. On the player's first entry into the box collider it plays the sound and
 * recolors the message. If PauseTime is positive it also pauses the game and runs a countdown in
 * ResetCounter before unpausing.
 */
using UnityEngine;
using UnityEngine.UI;

public class BocadilloTutorial : MonoBehaviour {

	public float PauseTime = 3f;

	public string Text;
	public LocalizedStringCollection.eStringID StringID;
	public Color TextHighLightColor;

	BoxCollider2D mBoxCollider;
	bool mLastPlayerInside;
	bool mPlayerInside;
	float mPauseTime = 0;
	AudioSource mAudioSource;
	public GameObject ResetCounter;
	public Canvas Canvas;
	Image mResetCounterFiller;
	Text mResetCounterText;
	Text mMessageText;
	bool mPlayedThisTime;

	// Use this for initialization
	void Awake () {
		mBoxCollider = GetComponent<BoxCollider2D>();
		mAudioSource = GetComponent<AudioSource>();
		// ResetCounter needs children named Filler and Text, and Canvas needs a Text component;
		// the counter starts hidden.
		GameObject fillerObj = ResetCounter.transform.Find("Filler").gameObject;
		mResetCounterFiller = fillerObj.GetComponent<Image>();
		GameObject textObj = ResetCounter.transform.Find("Text").gameObject;
		mResetCounterText = textObj.GetComponent<Text>();
		ResetCounter.SetActive(false);
		mMessageText = Canvas.GetComponent<Text>();
	}

	void Start(){
		mPlayedThisTime = false;
		if(LocalizedStringCollection.Translations.ContainsKey(StringID)){
			mMessageText.text = LocalizedStringCollection.GetString(StringID);
		}
		else{
			mMessageText.text = Text;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(mPauseTime > 0f){
			mResetCounterFiller.fillAmount = mPauseTime/3f;
			// Rounds the remaining time up for display: 2.5 shows 3 and 0.3 shows 1.
			mResetCounterText.text = ((int)(mPauseTime + 0.99f)).ToString();
			// Unscaled time keeps the countdown running while the game is paused.
			mPauseTime -= Time.unscaledDeltaTime;
			// When the countdown ends inside the pause menu, the game is left paused until the
			// menu closes it, and the counter is hidden all the same.
			if(mPauseTime <= 0f){
				if(!GameManager.Instance.InPauseMenu)
					GameManager.Instance.PauseGame(false);
				ResetCounter.SetActive(false);
			}
		}
		else{
			mPlayerInside = GameManager.Instance.PlayerInsideBounds(mBoxCollider.bounds);
			if(mPlayerInside && !mLastPlayerInside && !mPlayedThisTime){
				if(PauseTime > 0f){
					mPauseTime = PauseTime;
					GameManager.Instance.PauseGame(true);
					ResetCounter.SetActive(true);
				}
				else{
					// A tiny positive value sends the next frame through the countdown branch,
					// which ends at once, so no pause is seen.
					mPauseTime = 0.000000001f;
				}
				mPlayedThisTime = true;
				mAudioSource.Play();
				mMessageText.color = TextHighLightColor;
			}
			mLastPlayerInside = mPlayerInside;
		}
	}
	
}
