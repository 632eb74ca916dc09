/*
 * Crossfades engine sounds for the current bike type, driven by gas, brake and speed. Awake groups
 * this object's AudioSources into 125, 250 and 450 families by clip name and maps every bike type
 * to one family. Each Update picks a target sound from the inputs, and ChangeState starts a fade
 * that moves volume from CurState to NextState over the chosen length. A new transition can start
 * only after the previous one ends. Rev-down sounds play outside the fade when a rev-up stops at
 * speed.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class BikeAudioMixer : MonoBehaviour
{
	public enum eBikeSound
	{
		IdleLowSpeed,
		IdleHighSpeed,
		RevUpFullGas,
		RevUpMidGas,
		RevDownHighSpeed,
		RevDownLowSpeed,
		GasOnce,
	};
	
	/// <summary>
	/// CurState and NextState both start at IdleLowSpeed, the first enum value; they differ only
	/// while a crossfade is running.
	/// </summary>
	private eBikeSound CurState;
	private eBikeSound NextState;
	/// <summary>
	/// Seconds left in the running crossfade; ChangeState ignores requests while this is above
	/// zero.
	/// </summary>
	private float mTransitionTime;
	/// <summary>
	/// Starts at the 0.2 second default and is overwritten by each ChangeState.
	/// </summary>
	private float mCurTransitionLength = mTransitionLength;
	private const float mTransitionLength = 0.2f;
	private const float mTransitionLengthShort = 0.1f;
	private const float mTransitionLengthLong = 0.5f;
	
	/// <summary>
	/// Seconds since the last crossfade finished; the two-second loop-stop and one-second stall
	/// checks read it.
	/// </summary>
	private float mTimeInCurState;
	
	private bool mSoundsPaused = false;

	// <BikeType,<SoundID,AudioSource>>
	private Dictionary<BikeScript.eBiketype, Dictionary<eBikeSound, AudioSource>> mAudioSources = new Dictionary<BikeScript.eBiketype, Dictionary<eBikeSound, AudioSource>>();
	
	private float mMinTimeBetweenMidFullChanges = 2.0f;
	
	/// <summary>
	/// Scales every volume through GetVolume.
	/// </summary>
	private float mOverallVolumeMultiplier = 1.0f;
	
	private Dictionary<eBikeSound, float> mVolumeBackups = new Dictionary<eBikeSound, float>();

	private BikeScript.eBiketype mCurrentBikeType = BikeScript.eBiketype._250;
	public BikeScript.eBiketype CurrentBikeType
	{
		get { return mCurrentBikeType; }
		// Switching type stops every source of every type, not only the previous type's.
		set 
		{
			mCurrentBikeType = value;
			StopAllSounds();
		}
	}

	void Awake()
	{
		mAudioSources.Clear();
		
		var lSources = GetComponents<AudioSource>();
		
		Dictionary<string, Dictionary<eBikeSound, AudioSource>> sourcesByFamily = new Dictionary<string, Dictionary<eBikeSound, AudioSource>>();
		
		foreach (var source in lSources)
		{
			string family = string.Empty;
			
			// The family comes from the clip name prefix; any name not starting with 450 or 250
			// lands in 125.
			if(source.clip.name.StartsWith("450"))
			{
				family = "450";
			}
			else if(source.clip.name.StartsWith("250"))
			{
				family = "250";
			}
			else
			{
				family = "125";
			}
			
			Dictionary<eBikeSound, AudioSource> sourceDic;
			
			if (!sourcesByFamily.ContainsKey(family))
			{
				sourceDic = new Dictionary<eBikeSound, AudioSource>();
				sourcesByFamily.Add(family, sourceDic);
			}
			else
			{
				sourceDic = sourcesByFamily[family];
			}
			
			if (source.clip.name.Contains("IdleLowSpeed"))
			{
				// Dictionary.Add throws on a repeated key, so each family may hold only one clip
				// per sound.
				sourceDic.Add(eBikeSound.IdleLowSpeed, source);
			}
			
			if (source.clip.name.Contains("IdleHighSpeed"))
			{
				sourceDic.Add(eBikeSound.IdleHighSpeed, source);
			}
			else if (source.clip.name.Contains("RevUp_FullGas"))
			{
				sourceDic.Add(eBikeSound.RevUpFullGas, source);
			}
			else if (source.clip.name.Contains("RevUp_MidGas"))
			{
				sourceDic.Add(eBikeSound.RevUpMidGas, source);
			}
			else if (source.clip.name.Contains("RevDownLowSpeed"))
			{
				sourceDic.Add(eBikeSound.RevDownLowSpeed, source);
			}
			else if (source.clip.name.Contains("RevDownHighSpeed"))
			{
				sourceDic.Add(eBikeSound.RevDownHighSpeed, source);
			}
			else if (source.clip.name.Contains("GasOnce"))
			{
				sourceDic.Add(eBikeSound.GasOnce, source);
			}
		}
		
		mAudioSources.Clear();

		// The indexer throws if a family got no source, so all three families must be present.
		// Several bike types share one family's dictionary and so drive the same AudioSources.
		mAudioSources.Add(BikeScript.eBiketype._125, sourcesByFamily["125"]);
        mAudioSources.Add(BikeScript.eBiketype._250, sourcesByFamily["250"]);
        mAudioSources.Add(BikeScript.eBiketype._450, sourcesByFamily["450"]);
        mAudioSources.Add(BikeScript.eBiketype._450_Quad, sourcesByFamily["450"]); /**Quad*/
		//4 new Bikes
		mAudioSources.Add(BikeScript.eBiketype._SuzukiRMZ250, sourcesByFamily["450"]);
		mAudioSources.Add(BikeScript.eBiketype._HondaCRF450R, sourcesByFamily["450"]);
		mAudioSources.Add(BikeScript.eBiketype._KTM450EXCSixDays, sourcesByFamily["450"]);
		mAudioSources.Add(BikeScript.eBiketype._HusqvarnaTE300, sourcesByFamily["250"]);
        
	}
	
	public void PauseSounds(bool pPause)
	{
		mSoundsPaused = pPause;
		
		if(pPause)
		{
			mVolumeBackups.Clear();
			// Only the current type's volumes are saved and zeroed; unpausing restores those saved
			// values.
			foreach(BikeAudioMixer.eBikeSound idClip in mAudioSources[mCurrentBikeType].Keys)
			{
				mVolumeBackups.Add(idClip, mAudioSources[mCurrentBikeType][idClip].volume);
				mAudioSources[mCurrentBikeType][idClip].volume = 0;
			}
		}
		else
		{
			foreach(BikeAudioMixer.eBikeSound idClip in mAudioSources[mCurrentBikeType].Keys)
			{
				if(mVolumeBackups.ContainsKey(idClip))
				{
					mAudioSources[mCurrentBikeType][idClip].volume = mVolumeBackups[idClip];
				}
			}
		}
		
	}
	
	public void StopAllSounds()
	{
		foreach(BikeScript.eBiketype type in mAudioSources.Keys)
		{
			foreach(BikeAudioMixer.eBikeSound idClip in mAudioSources[type].Keys)
			{
				mAudioSources[type][idClip].Stop();
			}
		}
	}
	
	float GetVolume(float pMult)
	{
		return pMult * mOverallVolumeMultiplier;
	}
	
	public void Start ()
	{
		if (GameManager.Instance.Bike != null)
		{
			MyStart(GameManager.Instance.Bike.BikeType);
		}
		else
		{
			MyStart(BikeScript.eBiketype._250);
		}
	}
	
		// Use this for initialization
	public void MyStart (BikeScript.eBiketype pBikeType)
	{
		CurrentBikeType = pBikeType;
			
		// Everything starts silent, then GasOnce and IdleLowSpeed play together at full volume.
		foreach(AudioSource aAudioSource in mAudioSources[mCurrentBikeType].Values)
		{
			aAudioSource.volume = GetVolume(0.0f);
		}
		
		mAudioSources[mCurrentBikeType][BikeAudioMixer.eBikeSound.GasOnce].volume = GetVolume(1.0f);
		mAudioSources[mCurrentBikeType][BikeAudioMixer.eBikeSound.GasOnce].Play();
		
		mAudioSources[mCurrentBikeType][BikeAudioMixer.eBikeSound.IdleLowSpeed].volume = GetVolume(1.0f);
		mAudioSources[mCurrentBikeType][BikeAudioMixer.eBikeSound.IdleLowSpeed].Play();
		
		ChangeState(BikeAudioMixer.eBikeSound.IdleLowSpeed, 0);
	}

	
	public void ChangeState(BikeAudioMixer.eBikeSound pNewState, float pTransitionLength)
	{
		// Se a nova state não eh a mesma, nem a que estamos fazendo transitando e não estamos nem chegando na transicao
		if ((pNewState != CurState) && (pNewState != NextState) && (mTransitionTime <= 0))
		{
			NextState = pNewState;
			mTransitionTime = pTransitionLength;
			mCurTransitionLength = pTransitionLength;
			
			if (NextState == BikeAudioMixer.eBikeSound.RevUpFullGas)
			{
				// Full gas always restarts its clip from the beginning.
				mAudioSources[mCurrentBikeType][NextState].time = 0.0f;
			}
			
			// Coming from full gas or high idle, mid gas seeks to two seconds into its clip;
			// coming from low idle it restarts at zero.
			if (NextState == BikeAudioMixer.eBikeSound.RevUpMidGas)
			{
				if (CurState == BikeAudioMixer.eBikeSound.RevUpFullGas)
				{
					mAudioSources[mCurrentBikeType][NextState].time = 2.0f;
				}
				
				if (CurState == BikeAudioMixer.eBikeSound.IdleLowSpeed)
				{
					mAudioSources[mCurrentBikeType][NextState].time = 0.0f;
				}

				if (CurState == BikeAudioMixer.eBikeSound.IdleHighSpeed)
				{
					mAudioSources[mCurrentBikeType][NextState].time = 2.0f;
				}
			}
			
			// Both sources must be playing for the crossfade to be heard, with the old one fading
			// out and the new one fading in.
			if (!mAudioSources[mCurrentBikeType][NextState].isPlaying)
			{
				mAudioSources[mCurrentBikeType][NextState].Play();
			}
			
			if (!mAudioSources[mCurrentBikeType][CurState].isPlaying)
			{
				mAudioSources[mCurrentBikeType][CurState].Play();
			}
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
        if (GameManager.Instance.Bike == null)
		    return;

		// _______________________________________________
		//|												  |
		//|			 HANDLES TRANSITION and vol           |
		//|_______________________________________________|
		
		mTimeInCurState += Time.deltaTime;
		
		// Hace Transicion de sonido
		if (NextState != CurState)
		{
			mTransitionTime -= Time.deltaTime;
			
			// The fade is measured against the length this transition was started with.
			float lCurVolume = (mCurTransitionLength - mTransitionTime) / mCurTransitionLength;
			
			// lCurVolume rises from 0 to 1 as the time runs out. With length 0.1 and 0.05 left, it
			// is 0.5, so both sources sit at half volume.
			mAudioSources[mCurrentBikeType][CurState].volume = GetVolume(1-lCurVolume);
			mAudioSources[mCurrentBikeType][NextState].volume = GetVolume(lCurVolume);
			
			// Si finalizó la transición, resetea
			if (mTransitionTime <= 0)
			{
				// The timer is clamped to zero so the next ChangeState passes its check; the new
				// sound becomes current and the state clock restarts.
				mTransitionTime = 0;
				CurState = NextState;
				mTimeInCurState = 0;
			}
			
		}
		
		// _____________________________________________________
		//|													   |
		//|				DETECCION DE EVENTOS				   |
		//|_____________________________________________________|
		
		
		float gasInput = GameInput.GetAxis(GameInput.eGameAction.Gas);
		float brakeInput = GameInput.GetAxis(GameInput.eGameAction.Brake);
			
		// Override direct user input (in case of bikemount)
		if (GameInput.AutomaticThrottleOverrideValue != -1 )
		{
			// A value of -1 means there is no automatic throttle override.
			gasInput = GameInput.AutomaticThrottleOverrideValue;
		}
			
		// Override further (this is a special case, currently only apply to bike at startup)
		if (!BikeScript.BikeInputEnabled)
		{
			// When bike input is disabled, both inputs count as zero, which leads to the idle
			// branch.
			gasInput = 0.0f;
			brakeInput = 0.0f;
		}
			
		
		// ___________________________________________________
		//|												    |
		//|			   		MOSTRA GAS		       		    |
		//|___________________________________________________|
		
		// Gas input		
		if (gasInput > 0.02f && brakeInput < 0.75) 
		{
			{
				// Full Gas
				if (gasInput > 0.9f)
                {
					// Gas above 0.02 with brake below 0.75 revs the engine. Gas above 0.9 is full
					// gas, above 0.4 while airborne is also full gas, and anything else is mid
					// gas.
					ChangeState(BikeAudioMixer.eBikeSound.RevUpFullGas, mTransitionLengthShort);
				}
				// Full gaas O (!) esta en el aire y el user quiere dar potencia
				else if ((gasInput > 0.4f) && GameManager.Instance.Bike.BikeAtAir) 
				{
					ChangeState(BikeAudioMixer.eBikeSound.RevUpFullGas, mTransitionLengthShort);
				}
				else 
				{
					ChangeState(BikeAudioMixer.eBikeSound.RevUpMidGas, mTransitionLengthShort);
				}
			}
        }
		// ____________________________________________
		//|											   |
		//|				SIN GAS 		  		 	   |
		//|____________________________________________|
		
		else
		{
			// Detiene looping de revup's
			bool lStopFullLoop = (CurState == BikeAudioMixer.eBikeSound.RevUpFullGas) 
								  && (mTimeInCurState > 2.0f)
								  && (GameManager.Instance.Bike.SpeedKmhAbs >= 20.0f);
								
			// A rev-up that has looped for over two seconds ends with a rev-down played at full
			// volume outside the crossfade. This happens at a SpeedKmhAbs of 20 or more after full
			// gas, or 40 or more after mid gas.
			bool lStopMidLoop = (CurState == BikeAudioMixer.eBikeSound.RevUpMidGas) 
								  && (mTimeInCurState > 2.0f) 
						  		  && (GameManager.Instance.Bike.SpeedKmhAbs >= 40.0f);
			
			// Och lo detiene
			if (lStopFullLoop)
			{
				// The sound starts only if it is not already playing, so the rev-down is not
				// restarted every frame.
				if (!mAudioSources[mCurrentBikeType][BikeAudioMixer.eBikeSound.RevDownHighSpeed].isPlaying)
				{
					mAudioSources[mCurrentBikeType][BikeAudioMixer.eBikeSound.RevDownHighSpeed].volume = GetVolume(1.0f);
					mAudioSources[mCurrentBikeType][BikeAudioMixer.eBikeSound.RevDownHighSpeed].Play();
				}
			}
			else if (lStopMidLoop)
			{
				if (!mAudioSources[mCurrentBikeType][BikeAudioMixer.eBikeSound.RevDownLowSpeed].isPlaying)
				{
					mAudioSources[mCurrentBikeType][BikeAudioMixer.eBikeSound.RevDownLowSpeed].volume = GetVolume(1.0f);
					mAudioSources[mCurrentBikeType][BikeAudioMixer.eBikeSound.RevDownLowSpeed].Play();
				}
			}
			
			// Cambia estado Idle
			if (GameManager.Instance.Bike.SpeedKmhAbs > 40.0f )
			{
				// Above a SpeedKmhAbs of 40, the idle sound is the high-speed one.
				ChangeState(BikeAudioMixer.eBikeSound.IdleHighSpeed, mTransitionLengthShort);
			}
			// Evita que parezca que va bajando al bajar la velocidad
			else if (CurState == BikeAudioMixer.eBikeSound.IdleHighSpeed)
			{
				// Leaving high idle uses the long 0.5 second fade.
				ChangeState(BikeAudioMixer.eBikeSound.IdleLowSpeed, mTransitionLengthLong);
			}
			else
			{
				ChangeState(BikeAudioMixer.eBikeSound.IdleLowSpeed, mTransitionLengthShort);
			}
		}
		
		// ___________________________________________________
		//|												    |
		//|		EVENTOS PARA ANULAR CAMBIO DE RPM       	|
		//|___________________________________________________|
		
		// Si está tirando RPM pero está con la moto en el aire... no las tires altas y mantene igual
		if (CurState == BikeAudioMixer.eBikeSound.RevUpFullGas || CurState == BikeAudioMixer.eBikeSound.RevUpMidGas)
		{
			// No espera demasiado antes de bajarlo
			if ((mTimeInCurState > 1) && (GameManager.Instance.Bike.WheelRear.DesiredLinearSpeedAcordingToRotationMs < 5.0f))
			{
				// After one second of revving, if the rear wheel's speed from its rotation is
				// under 5.0, the state drops to low idle. This only takes effect if no crossfade
				// started earlier in the same frame.
				ChangeState(BikeAudioMixer.eBikeSound.IdleLowSpeed, mTransitionLengthShort);
			}
		}
	}
}
