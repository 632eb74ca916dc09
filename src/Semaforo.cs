/*
 * Drives a traffic light: on start it finds the red, green and yellow lens flares among its
 * children by name, then each frame turns them on or off to match State. Subclasses change the
 * sequence by overriding OnStart and OnUpdate, calling the base versions to keep the lookup and
 * the per-frame refresh.
 */
using UnityEngine;

public class Semaforo : MonoBehaviour
{
	public enum eTrafficLightState
	{
		OFF,
		Green,
		Yellow,
		Red,
		RedYellow,
		YellowGreen
	}

    public eTrafficLightState State = eTrafficLightState.Red;

	/// <summary>
	/// All three must be found in OnStart, or RefreshState will dereference null.
	/// </summary>
	protected LensFlare mLightRed, mLightGreen, mLightYellow;
    
	void Start ()
    {
		OnStart ();
	}

	virtual public void OnStart()
	{
		LensFlare[] children = GetComponentsInChildren<LensFlare>();
		foreach (LensFlare child in children) {
			// Names must match exactly; if two children share a name, the last one found wins.
			if (child.name == "RedLight") {
				mLightRed = child;
			} else if (child.name == "GreenLight") {
				mLightGreen = child;
			} else if (child.name == "YellowLight") {
				mLightYellow = child;
			}
		}
		RefreshState ();
    }


	void RefreshState ()
	{
		// The combined states light two lamps at once, such as red with yellow for RedYellow.
		switch (State) {
		case eTrafficLightState.OFF:
			mLightGreen.enabled = false;
			mLightYellow.enabled = false;
			mLightRed.enabled = false;
			break;
		case eTrafficLightState.Red:
			mLightGreen.enabled = false;
			mLightYellow.enabled = false;
			mLightRed.enabled = true;
			break;
		case eTrafficLightState.Green:
			mLightGreen.enabled = true;
			mLightYellow.enabled = false;
			mLightRed.enabled = false;
			break;
		case eTrafficLightState.Yellow:
			mLightGreen.enabled = false;
			mLightYellow.enabled = true;
			mLightRed.enabled = false;
			break;
		case eTrafficLightState.RedYellow:
			mLightGreen.enabled = false;
			mLightYellow.enabled = true;
			mLightRed.enabled = true;
			break;
		case eTrafficLightState.YellowGreen:
			mLightGreen.enabled = true;
			mLightYellow.enabled = true;
			mLightRed.enabled = false;
			break;
		}
	}
    
	// Update is called once per frame
	void Update ()
    {
		OnUpdate();
	}

	virtual public void OnUpdate()
    {
		// State is reapplied every frame, so a change made from outside shows on the next Update.
		RefreshState ();
    }
}
