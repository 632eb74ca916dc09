using UnityEngine;
using UnityEngine.UI;

public class DebugSliderInput : MonoBehaviour {

    public GameInput.eGameAction Action;
    public string InputAxisName;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Mirrors the current axis value for Action on this object's Slider.
        float val = GameInput.GetAxis(Action);
        this.GetComponent<Slider>().value = val;
	}
}
