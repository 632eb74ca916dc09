/*
 * Makes an object drift randomly around the spot where it started, as a wandering heading with a
 * random speed each frame, kept inside a rectangle around that spot.
 */
using UnityEngine;

public class RandomAnimation : MonoBehaviour {
    public float MaxSpeed = 1.0f;
    public float MinSpeed = 0.25f;

    public float MaxDesplX = 10.0f;
    public float MaxDesplY = 10.0f;

    Vector2     mOriginalPosition;
    Vector2     mOffset;

    float       mAngle;
    Vector2     mDirection;


	// Use this for initialization
	void Start () {
        mOriginalPosition   = transform.position;
        mDirection          = new Vector2(1, 0);
    }

    public Vector2 Vector2FromAngle(float a) {
        a *= Mathf.Deg2Rad;
        return new Vector2(Mathf.Cos(a), Mathf.Sin(a));
    }
	
	// Update is called once per frame
	void Update () {
        // The int overload excludes its upper bound, so the heading turns by a whole step from -5
        // to 5 degrees each frame.
        float angleStep = Random.Range(-5, 6);
        mAngle += angleStep;

        mDirection = Vector2FromAngle(mAngle);
        mOffset += mDirection * Random.Range(MinSpeed, MaxSpeed) * Time.deltaTime;

        // Each axis is clamped on its own, so the object can slide along the edge of the box
        // instead of stopping.
        if (mOffset.x > MaxDesplX) {
            mOffset.x = MaxDesplX;
        }

        if (mOffset.x < -MaxDesplX) {
            mOffset.x = -MaxDesplX;
        }

        if (mOffset.y > MaxDesplY) {
            mOffset.y = MaxDesplY;
        }

        if (mOffset.y < -MaxDesplY) {
            mOffset.y = -MaxDesplY;
        }

        // Assigning a Vector2 sets z to 0, so any starting depth is lost.
        transform.position = mOriginalPosition + mOffset;
	}
}
