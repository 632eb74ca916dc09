/*
 * Pushes a Rigidbody2D with a wind force whose strength and direction are re-rolled every
 * ChangePeriod seconds. Update counts elapsed time and calls CalculateNewForce when the period has
 * passed. FixedUpdate applies the current Direction times Magnitude on each physics step.
 */
using UnityEngine;

public class WindForce : MonoBehaviour {

    public enum ePrimaryDirection
    {
        Right,
        Left,
        Up,
        Down
    };

    Vector2 Direction = Vector2.right;
    float Magnitude = 1f;
    public ePrimaryDirection PrimaryDirection;
    public float ChangePeriod = 1f;
    public float MaxForce = 10f;
    public float MinForce = 0f;

    float mTimeSinceLastChange;

	// Use this for initialization
	void Start ()
    {
        // Starting past the period makes the first Update pick a force at once, instead of blowing
        // right at strength 1 for a whole period.
        mTimeSinceLastChange = ChangePeriod + 1;
	}

    void CalculateNewForce()
    {
        Magnitude = UnityEngine.Random.Range(MinForce, MaxForce);

        Vector2 lVector = Vector2.right;
        switch (PrimaryDirection)
        {
            case ePrimaryDirection.Right:
                lVector = Vector2.right;
                break;
            case ePrimaryDirection.Left:
                lVector = Vector2.left;
                break;
            case ePrimaryDirection.Up:
                lVector = Vector2.up;
                break;
            case ePrimaryDirection.Down:
                lVector = Vector2.down;
                break;
        }

        Vector2 lRandom = new Vector2(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f));

        // A random unit vector is added to the primary axis and the sum is renormalized, so the
        // wind leans toward that axis; e.g. Right plus (0, 1) gives (1, 1), which normalizes to
        // about (0.71, 0.71).
        Direction = lRandom.normalized + lVector;
        Direction.Normalize();
    }

	// Update is called once per frame
	void Update ()
    {
        mTimeSinceLastChange += Time.deltaTime;
        if (mTimeSinceLastChange >= ChangePeriod)
        {
            // Resetting to 0 drops any time that ran past the period.
            mTimeSinceLastChange = 0;
            CalculateNewForce();
        }
	}

	void FixedUpdate ()
    {
        // The force is added every physics step, whatever the frame rate; the object needs a
        // Rigidbody2D.
        GetComponent<Rigidbody2D>().AddForce(Direction * Magnitude);
	}
}
