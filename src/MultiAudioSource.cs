using UnityEngine;

// _________________________________________________________________________________________
//|											AUDIO CLIP														|
//|_______________________________________________________________________________________|

// Holds all sounds and has a function (PlayClip) that handles the clip playback

public class MultiAudioSource : MonoBehaviour
{	
	// ________________________________________________
	//|					ENUMERATORS					   |
	
	public enum eAudioClipSelectionMode
	{
		Random,
		IncrementalLoop,
		Manual,
	};
	
	// __________________________________________________
	//|					ATTRIBUTES	INSPECTOR			 |
	
	public AudioClip[] Clips;
	
	public float Volume = 1.0f;
	
	public bool PlayOnAwake = true;
	
	public eAudioClipSelectionMode ClipSelectionMode;
	
	// __________________________
	//|			MEMBERS			 |
	
	private AudioSource mAudioSource;
	
	private int mAudioClipIdx;
	
	
	// ________________________________________
	//|				PROPERTIES				 |
	
	public bool IsPlaying
	{
		get 
		{
			return mAudioSource.isPlaying;
		}
	}
	
	// ______________________________________________
	//|				FUNCTIONS PUBLIC				 |
	
	void Awake()
	{
		// A fresh AudioSource is added on every Awake, so this component owns its own source.
		mAudioSource = this.gameObject.AddComponent<AudioSource>();
		if (PlayOnAwake)
		{
			SelectAndPlayClip();
		}
		
	}
	
	// Select a clip, based on selection mode and history, and play it
	public void SelectAndPlayClip()
	{
		int idx = 0;
		
		switch(ClipSelectionMode)
		{
		case eAudioClipSelectionMode.Random:
			
			// Random.Range with ints excludes the upper bound, so the index stays within Clips.
			idx = Random.Range(0, Clips.Length);
			
			break;
		case eAudioClipSelectionMode.IncrementalLoop:
			
			// The first call after Awake starts at index 1, since mAudioClipIdx begins at 0.
			idx = mAudioClipIdx + 1;
			
			if (idx >= Clips.Length)
			{
				idx = 0;
			}
			break;
		case eAudioClipSelectionMode.Manual:
			
			// Manual replays whatever index PlayClip last stored.
			idx = mAudioClipIdx;
			break;
		}
		
		PlayClip(idx);
	}
	

	
	// Play Clip, based on idx;
	public void PlayClip(int idx)
	{
		// Storing the index first lets IncrementalLoop and Manual continue from a clip played
		// directly.
		mAudioClipIdx = idx;
		mAudioSource.clip = Clips[mAudioClipIdx];
		mAudioSource.volume = Volume;
		mAudioSource.Play();
	}	
}
