/*
 * Moves a sprite back and forth horizontally within a band set around its starting x. It drifts
 * slowly up or down at a random rate that is re-picked every three seconds, and it flips the
 * sprite to face the way it is moving.
 */
using UnityEngine;

public class BirdPatrol : MonoBehaviour
{
	public float Speed;

	private float mCurSpeed;

	private float mCurVerticalSpeed;

	public float MaxXOffset = 10f;

	public float MinXOffset = -10f;

	private float MaxX = 9999f;

	private float MinX = -9999f;

	private SpriteRenderer mRender;

	private float timeSinceLastVertSpeedChange;

	private void Start()
	{
		mCurSpeed = Speed;
		// The bounds are fixed at Start from the spawn position, so with the default offsets a
		// bird starting at x = 4 patrols between -6 and 14.
		MaxX = base.transform.position.x + MaxXOffset;
		MinX = base.transform.position.x + MinXOffset;
		mRender = GetComponent<SpriteRenderer>();
	}

	private void Update()
	{
		float x = base.transform.position.x + mCurSpeed * Time.deltaTime;
		float y = base.transform.position.y + mCurVerticalSpeed * Time.deltaTime;
		if (x > MaxX)
		{
			mCurSpeed = 0f - Mathf.Abs(mCurSpeed);
		}
		if (x < MinX)
		{
			mCurSpeed = Mathf.Abs(mCurSpeed);
		}
		timeSinceLastVertSpeedChange -= Time.deltaTime;
		if (timeSinceLastVertSpeedChange <= 0f)
		{
			mCurVerticalSpeed = UnityEngine.Random.Range(-0.3f, 0.3f);
			timeSinceLastVertSpeedChange = 3f;
		}
		base.transform.position = new Vector3(x, y, base.transform.position.z);
		if (mCurSpeed >= 0f)
		{
			mRender.flipX = true;
		}
		else
		{
			mRender.flipX = false;
		}
	}
}
