/*
 * Spins a 2D rigidbody at a steady rate through physics steps, and on its own frame timer blinks
 * every child light on and off in a repeating on-then-off cycle.
 */
using UnityEngine;

public class RotatingPlatform : MonoBehaviour
{
	public float    mSpeedDegPerSec = 20.0f;
    public float    mRedLightsOnTime = 4.0f;
    public float    mRedLightsOFFTime = 1.0f;
    public float    Angle;

    float mAccumtime;

	Light[] RedLights;

	void Start () {
		RedLights = GetComponentsInChildren<Light> ();	
	}

    void FixedUpdate() {
        // Negative because Unity's clockwise definition of rotation is the opposite of Trignonometry
        Angle += mSpeedDegPerSec * Time.fixedDeltaTime;

		// MoveRotation lets the physics engine interpolate the spin instead of teleporting the
		// body.
		GetComponent<Rigidbody2D>().MoveRotation(-Angle);
    }

	void SwitchLights(bool pOn) {
		foreach (Light l in RedLights) {
			// Writes only when the value differs, so steady phases cost no changes.
			if (l.enabled != pOn) {
				l.enabled = pOn;
			}
		}
	}

    void Update() {
        mAccumtime += Time.deltaTime;

        // With 4s on and 1s off the cycle restarts after 5s; any time past that boundary is
        // dropped.
        if (mAccumtime > mRedLightsOnTime + mRedLightsOFFTime) {
            mAccumtime = 0.0f;
        }

        if (mAccumtime < mRedLightsOnTime) {
			SwitchLights(true);
        }
        else {
			SwitchLights(false);
        }
    }
}
