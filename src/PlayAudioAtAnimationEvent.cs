using UnityEngine;

/// <summary>
/// Allows to assign an animation event to play an audio.
/// Need to call the PlayAudioAtAnimationEvent_Trigger()
/// function as the animation event.
/// </summary>
public class PlayAudioAtAnimationEvent : MonoBehaviour
    {

    /// <summary>
    /// The sound to play
    /// </summary>
    public AudioClip Audio;

    /// <summary>
    /// The audio source playing the sound
    /// </summary>
    private AudioSource mAudioSource;

    private void Awake()
        {
        // The clip is assigned only once here, so changing Audio later has no effect.
        if(mAudioSource == null)
            {
            mAudioSource = gameObject.AddComponent<AudioSource>();
            mAudioSource.clip = Audio;
            mAudioSource.volume = 1.0f;
            mAudioSource.playOnAwake = false;
            }
        }

    /// <summary>
    /// Function to trigger from an animation event
    /// </summary>
    public void PlayAudioAtAnimationEvent_Trigger()
        {
        // Null only if this is triggered before Awake has run.
        if (mAudioSource != null)
            {
            mAudioSource.Play();
            }
        }
    }
