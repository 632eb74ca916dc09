/*
 * Each physics step, pushes a hinged 2D body with torque proportional to the gap between the
 * hinge's current angle and the midpoint of its limits.
 */
using UnityEngine;

public class Rama : MonoBehaviour {
	public float ReactionTorqueMultiplier = 0.5f;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	float GetRestAngle() {
		if (GetComponent<HingeJoint2D>() != null) {
			// Midpoint of the hinge limits: min -30 and max 10 give a rest angle of -10.
			return (GetComponent<HingeJoint2D>().limits.min + GetComponent<HingeJoint2D>().limits.max) / 2;
		}
		else {
			return 0;
		}	
	}

	void FixedUpdate() {
		if (GetComponent<HingeJoint2D>() != null) {
			float restAngle = GetRestAngle();
			float angleToRest = restAngle - GetComponent<HingeJoint2D>().jointAngle;
			GetComponent<Rigidbody2D>().AddTorque(-angleToRest * ReactionTorqueMultiplier);
		}
	}
}
