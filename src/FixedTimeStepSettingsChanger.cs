using UnityEngine;

/// <summary>
/// Sets the physics step while the player is inside this box; leaving does not restore the old
/// value.
/// </summary>
public class FixedTimeStepSettingsChanger : MonoBehaviour {

	private BoxCollider2D collider;
	public float FixedTimeStep = 0.02f;
	// Use this for initialization
	void Start () {
		collider = GetComponent<BoxCollider2D>();
	}
	
	// Update is called once per frame
	void Update () {
		if (GameManager.Instance.PlayerInsideBounds (collider.bounds)) {
			// Exact comparison is fine since the value is only ever copied from this field.
			if (Time.fixedDeltaTime != FixedTimeStep) { // Evitar escrituras cuando no hace falta
				Time.fixedDeltaTime = FixedTimeStep;
			}
		}
	}
}
