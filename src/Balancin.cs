/*
 * Snaps a seesaw platform to a fixed tilt. When the player is inside the collider left of the
 * platform, it is rotated +12 degrees; right of it, -12 degrees; either way its rigidbody is put
 * to sleep. Awake finds the child named BalancinPlatform and sorts this object's box colliders by
 * which side of it their centers lie.
 */
using UnityEngine;

public class Balancin : MonoBehaviour {
	
	Rigidbody2D mBalancinRB;
	BoxCollider2D mBoxColliderLeft;
	BoxCollider2D mBoxColliderRight;
	
	float mBalancinOriginalRotation = 12;

	// Use this for initialization
	void Awake () {
		
		foreach(Transform child in transform)
		{
			if(child.gameObject.name == "BalancinPlatform")
			{
				mBalancinRB = child.gameObject.GetComponent<Rigidbody2D>();
			}
		}
		
		BoxCollider2D[] boxColliders = GetComponents<BoxCollider2D>();
		
		foreach(BoxCollider2D boxCollider in boxColliders)
		{
			if(boxCollider.bounds.center.x < mBalancinRB.transform.position.x)
			{
				mBoxColliderLeft = boxCollider;
			}
			else if(boxCollider.bounds.center.x > mBalancinRB.transform.position.x)
			{
				mBoxColliderRight = boxCollider;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		if(GameManager.Instance.PlayerInsideBounds(mBoxColliderLeft.bounds))
		{
			mBalancinRB.transform.rotation = Quaternion.Euler(0, 0, mBalancinOriginalRotation);
			mBalancinRB.Sleep();
		}
		else if(GameManager.Instance.PlayerInsideBounds(mBoxColliderRight.bounds))
		{
			mBalancinRB.transform.rotation = Quaternion.Euler(0, 0, -mBalancinOriginalRotation);
			mBalancinRB.Sleep();
		}
	}
}
