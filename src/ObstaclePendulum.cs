using UnityEngine;

public class ObstaclePendulum : MonoBehaviour
{
    public float ForceMultiplier = 9.8f;
    public float InitialOffsetX = -4;
    public float InitialOffsetY = 2;
    public float DistanceJointVerticalDistance = 2.165f;
    float mStartX;
    void Start()
    {
        // Works as storing the starting position so initial offset forces could be applied
        mStartX = transform.position.x;
        // The anchor is set from the start position before the body is moved, so the pivot stays
        // DistanceJointVerticalDistance above the original spot.
        GetComponent<DistanceJoint2D>().connectedAnchor = transform.position + new Vector3(0, DistanceJointVerticalDistance);
        // The body starts displaced by the offsets, so it swings from the first step.
        transform.position = new Vector3(transform.position.x + InitialOffsetX, transform.position.y + InitialOffsetY, transform.position.z);
    }

    void FixedUpdate()
    {
		// Using physics force caliculation to add forces based on it's linear speed and difference between start position
		float theRange = 8.0f;

		// Horizontal displacement from the start, scaled and clamped to [-1,1]. For example, 4
		// units right gives 0.5.
		float displacement = ( transform.position.x - mStartX ) / theRange;
		if( displacement > 1.0f )
			displacement = 1.0f;
        if (displacement < -1.0f)
            displacement = -1.0f;

        float force = 0.0f;
        // Force is applied only while moving away from centre, pushing outward to keep the swing
        // going. For example, displacement 0.5, mass 2 and multiplier 9.8 give 9.8 along the body's own right
        // axis.
        if (displacement > 0)
        {
            if (GetComponent<Rigidbody2D>().velocity.x > 0.0f)
            {
                force = (displacement * GetComponent<Rigidbody2D>().mass * ForceMultiplier);
            }
        }
        else if (displacement < 0)
        {
            if (GetComponent<Rigidbody2D>().velocity.x < 0.0f)
            {
                force = (displacement * GetComponent<Rigidbody2D>().mass * ForceMultiplier);
            }
        }
		
		if( force != 0.0f )
			GetComponent<Rigidbody2D>().AddForce( force * transform.right );
    }

    void Update()
    {
        LineRenderer line = GetComponent<LineRenderer>();
        // The anchor is local and converted to world space. The connected anchor is used as set in
        // Start, from a world position. Both ends take z -1.
        Vector3 first = transform.localToWorldMatrix.MultiplyPoint(new Vector3(GetComponent<DistanceJoint2D>().anchor.x, GetComponent<DistanceJoint2D>().anchor.y, -1));
        Vector3 second = new Vector3(GetComponent<DistanceJoint2D>().connectedAnchor.x, GetComponent<DistanceJoint2D>().connectedAnchor.y, -1);
        line.SetPositions(new Vector3[] { first, second });
    }
}
