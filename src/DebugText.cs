using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Copies the target's debug text into this object's Text every frame.
/// </summary>
public class DebugText : MonoBehaviour {

	public GameComponentBase GameObject;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		Text t = GetComponent<Text> ();
		// Throws each frame if the target field is unset.
		t.text = GameObject.GetDebugText ();
	}
}
