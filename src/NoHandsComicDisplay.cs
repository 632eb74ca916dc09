/*
 * While the rider does a no-hands stunt more than two seconds into the race, shows this sprite
 * upright beside the rider's head and plays its clip unless it is already playing; otherwise it
 * hides the sprite.
 */
using UnityEngine;

public class NoHandsComicDisplay : MonoBehaviour
{
	private SpriteRenderer mRender;

	public AudioClip YahooClip;
	private AudioSource mAudioSource;

	void Awake()
	{
		mRender = GetComponent<SpriteRenderer> ();

		mAudioSource = gameObject.AddComponent<AudioSource>();
		mAudioSource.playOnAwake = false;
		mAudioSource.volume = 1.0f;
		mAudioSource.clip = YahooClip;

	}

	void Update()
	{
		if (GameManager.Instance.Rider == null)
			return;
			if (GameManager.Instance.Rider.IsDoingStuntNoHands && GameManager.Instance.mRaceTimeSeconds > 2)
			{
				mRender.enabled = true;

				transform.rotation = Quaternion.identity;
				// Offset 3 units right and 1 unit up from the head.
				transform.position = GameManager.Instance.Rider.mHead.transform.position + new Vector3 (3, 1);

				if (!mAudioSource.isPlaying)
				{
					mAudioSource.Play ();
				}
			}
			else
			{
				mRender.enabled = false;
			}


	}
}
