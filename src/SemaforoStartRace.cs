/*
 * Runs the race start countdown. Bike input stays off until the sequence ends. With the defaults,
 * nothing changes for 1.5s. The light then stays off until 2.5s, with one low beep. It shows red
 * until 3.5s and yellow until 4.5s, each change giving a low beep. Green then follows with a high
 * beep, and input comes back on.
 */
using UnityEngine;

public class SemaforoStartRace : Semaforo
{
    float mTimeCounter;

    float mSemaforoPeriodTime = 1.0f;
	float mInitialDelay = 1.5f;

    AudioSource mBeepLow, mBeepHigh;

    bool mFinished;

	bool mFirstTime = true;

    public override void OnStart()
    {
        base.OnStart();

        // Set after base.OnStart, which has already refreshed with the inspector's State, so OFF
        // appears on the first Update.
        State           = eTrafficLightState.OFF;
        mTimeCounter    = 0.0f;

        // A static flag, so every bike is blocked until green.
        BikeScript.BikeInputEnabled = false;

        AudioSource[] audios = GetComponents<AudioSource>();

        foreach (AudioSource audio in audios)
        {
            // Every AudioSource here needs a clip, since its name is read without a null check.
            if (audio.clip.name == "Beep_Start_Low")
            {
                mBeepLow = audio;
            }
            else if (audio.clip.name == "Beep_Start_High")
            {
                mBeepHigh = audio;
            }
        }

        mFinished = false;

		mFirstTime = true;
    }

	public override void OnUpdate()
    {
        if (mFinished)
        {
            // Once finished, green and enabled input are forced every frame, overriding outside
            // changes.
            State                       = eTrafficLightState.Green;
            BikeScript.BikeInputEnabled = true;
            return;
        }

        mTimeCounter += Time.deltaTime;

        

		if (mTimeCounter > mInitialDelay)
		{
			bool dBeep = false;
				Semaforo.eTrafficLightState dCurrentState = State;

				if (mTimeCounter < mInitialDelay + mSemaforoPeriodTime)
				{
					State = eTrafficLightState.OFF;
					if (mFirstTime)
					{
						// The light is already OFF, so without this flag the first phase would
						// never beep.
						dBeep = true;
					}
					mFirstTime = false;
				}
				else if (mTimeCounter < mInitialDelay + mSemaforoPeriodTime * 2.0f)
				{
					State = eTrafficLightState.Red;
				}
				else if (mTimeCounter < mInitialDelay + mSemaforoPeriodTime * 3.0f)
				{
					State = eTrafficLightState.Yellow;
				}
				else
				{
					// Pins the counter far past every threshold; the mFinished check then skips
					// all timing.
					mTimeCounter = 999.0f;
					State = eTrafficLightState.Green;
					BikeScript.BikeInputEnabled = true;
					mFinished = true;
				}

				// A beep plays only when the state changes or on the one forced first beep, not on
				// every frame of a phase.
				if (State != dCurrentState || dBeep)
				{
					if (State == Semaforo.eTrafficLightState.Green)
					{
						mBeepHigh.Play();
					}
					else
					{
						// those a re low beeps
						mBeepLow.Play();
					}
				}
		}
		base.OnUpdate();
	}
}
