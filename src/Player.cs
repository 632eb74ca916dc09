/// <summary>
/// Player mono behaviour class
/// Attached to the player
/// </summary>
/// 

using UnityEngine;

public class Player : MonoBehaviour
{
	public float MaxHorizontalSpeed = 1f;

	bool mJumpPressed;

    // Use this for initialization
    void Start()
    {
    }

	// The key press is read every frame and kept for the next physics step.
	void Update ()
	{
		if (Input.GetKeyDown(KeyCode.UpArrow))
		{
			mJumpPressed = true;
		}
	}

	// Update is called once per frame
	void FixedUpdate ()
	{
		// Taking Input axis
		float theAxis = GameInput.GetAxis( GameInput.eGameAction.StickLeftRight );

        if (mJumpPressed)
        {
            mJumpPressed = false;
            GetComponent<Animator>().SetBool("JumpMoving", true);
            // The impulse is 4 per unit of mass, so the jump always adds 4 to vertical velocity
            // whatever the mass.
            GetComponent<Rigidbody2D>().AddForce(new Vector2(0, 1) * ( 4 * GetComponent<Rigidbody2D>().mass), ForceMode2D.Impulse);
        }
        else
        {
            // JumpMoving is true only on the physics step that sees the key press.
            GetComponent<Animator>().SetBool("JumpMoving", false);
        }
		
		// Flipping sprite accordingly
        if (theAxis < 0)
        {
            GetComponent<SpriteRenderer>().flipX = true;
        }
        else if (theAxis > 0)
        {
            GetComponent<SpriteRenderer>().flipX = false;
        }
		
		// Applying forces for the axis
		GetComponent<Rigidbody2D>().AddForce(new Vector2(1, 0) * theAxis * 200 * GetComponent<Rigidbody2D>().mass );
		
		// Capping the velocity based on a number
		Vector2 vel = GetComponent<Rigidbody2D>().velocity;
		// Only horizontal speed is clamped, to ±MaxHorizontalSpeed, after the force is applied;
		// vertical speed is untouched.
        if (vel.x > MaxHorizontalSpeed)
            vel.x = MaxHorizontalSpeed;
        if (vel.x < -MaxHorizontalSpeed)
            vel.x = -MaxHorizontalSpeed;
        GetComponent<Rigidbody2D>().velocity = vel;

		// Feeding the values to animator
        GetComponent<Animator>().SetFloat("PlayerSpeedX", GetComponent<Rigidbody2D>().velocity.x);
        GetComponent<Animator>().SetFloat("InputX", theAxis);
		
		// The rotation of the physics object is constantly zeroed
        GetComponent<Rigidbody2D>().transform.rotation = Quaternion.identity;
    }
}
