/*
 * While the player stays in the trigger, a child traffic light shows red, yellow and green for
 * mSemaforoPeriodTime each. Then the Anchor's fixed joint is released and its slider joint enabled
 * so it slides. Leaving the trigger turns the light off and restarts the sequence. FixedUpdate
 * brakes the anchor near the end of its travel, with sparks and sound above speed 20.
 */
using UnityEngine;

public class Tirolina : MonoBehaviour {

	bool mTriggerEnabled = true;
	float mTimeInTrigger = 0;
	
	public float mSemaforoPeriodTime = 1.5f;
	Semaforo mSemaforo;

	BoxCollider2D mTrigger;
	Rigidbody2D mAnchorRigidBody;
	FixedJoint2D mFixedJoint;
	SliderJoint2D mSliderJoint;
	GameObject mSparks;
	bool mBraking = false;

	AudioSource mBrakingSound;
	AudioSource mZipLineSound;

	// Use this for initialization
	void Start () {
		mZipLineSound = GetComponent<AudioSource>();
		mSemaforo = GetComponentInChildren<Semaforo>();
		mSemaforo.State = Semaforo.eTrafficLightState.OFF;

		mTrigger = GetComponent<BoxCollider2D>();
		foreach (Transform child in this.gameObject.transform) {
			// Takes the first child named Anchor; the joints, braking sound and Sparks object all
			// come from it.
			if(child.gameObject.name == "Anchor"){
				mAnchorRigidBody = child.gameObject.GetComponent<Rigidbody2D>();
				mBrakingSound = mAnchorRigidBody.GetComponent<AudioSource>();
				mFixedJoint = mAnchorRigidBody.gameObject.GetComponent<FixedJoint2D>();
				mSliderJoint = mAnchorRigidBody.gameObject.GetComponent<SliderJoint2D>();
				foreach (Transform subChild in mAnchorRigidBody.gameObject.transform) {
					if(subChild.gameObject.name == "Sparks"){
						mSparks = subChild.gameObject;
					}
				}
				break;
			}
		}
	}

	void FixedUpdate () {
		if(mSliderJoint.enabled){
			// Brakes with the joint motor once translation passes 60% of the lower limit; a limit
			// of -100 gives -60.
			if(mSliderJoint.jointTranslation < mSliderJoint.limits.min * 0.6f){
				mSliderJoint.useMotor = true;
				mBraking = true;
			}
			else{
				mSliderJoint.useMotor = false;
				mBraking = false;
				mSparks.SetActive(false);
				mBrakingSound.Stop();
			}
			if(mBraking){
				if(Mathf.Abs(mSliderJoint.jointSpeed) > 20){
					mSparks.SetActive(true);
					if(!mBrakingSound.isPlaying){
						mBrakingSound.Play();
					}
				}
				else{
					mSparks.SetActive(false);
					mBrakingSound.Stop();
				}
			}
		}
	}

	void Update () {
		// Volume is full at joint speed 1300 or more and scales linearly below it.
		mZipLineSound.volume = Mathf.Clamp01(Mathf.Abs(mSliderJoint.jointSpeed) / 1300f);
		if(!GameManager.Instance.PlayerInsideBounds(mTrigger.bounds)){
			mSemaforo.State = Semaforo.eTrafficLightState.OFF;
			mTriggerEnabled = true;
			mTimeInTrigger = 0;
		}
		else{
			if(!mTriggerEnabled){
				mSemaforo.State = Semaforo.eTrafficLightState.OFF;
			}
			else{
				mTimeInTrigger += Time.deltaTime;
				// With the default 1.5 s: red up to 1.5, yellow to 3, green to 4.5, then release.
				if(mTimeInTrigger < mSemaforoPeriodTime){
					mSemaforo.State = Semaforo.eTrafficLightState.Red;
				}
				else if(mTimeInTrigger < mSemaforoPeriodTime*2){
					mSemaforo.State = Semaforo.eTrafficLightState.Yellow;
				}
				else if(mTimeInTrigger < mSemaforoPeriodTime*3){
					mSemaforo.State = Semaforo.eTrafficLightState.Green;
				}
				else{
					// Pins the timer past the last threshold so it stops growing; the release
					// lines rerun each frame while the player stays.
					mTimeInTrigger = mSemaforoPeriodTime*3 + 0.1f;
					mFixedJoint.enabled = false;
					mSliderJoint.enabled = true;
				}
			}
		}
	}
}
