using UnityEngine;

public class BikeAngularDragReducer : MonoBehaviour {
	BoxCollider2D mBoxCollider;
	public float NewAngularDrag = 0.05f;
	public float ReductionTimeSecs = 5f;

	// Use this for initialization
	void Start () {
		mBoxCollider = GetComponent<BoxCollider2D>();
	}
	
	// Update is called once per frame
	void Update () {
		if(GameManager.Instance.PlayerInsideBounds(mBoxCollider.bounds))
		{
			// This is called every frame while the player is inside, so the reduction time
			// restarts each frame.
			GameManager.Instance.Bike.ReduceAngularDrag(NewAngularDrag,ReductionTimeSecs);
		}
	}
}
