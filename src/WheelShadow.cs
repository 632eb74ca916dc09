/*
 * Keeps a ground shadow sprite under the front or rear wheel chosen in the inspector. Awake finds
 * that wheel among the parent's children and throws if there is none. Start records the shadow's
 * starting offset. Each frame the shadow is placed at the wheel's floor contact, tilted to the
 * normal, faded with hit distance and narrowed on slopes, and its visibility and position are
 * written back to the wheel.
 */
using System;
using UnityEngine;

public class WheelShadow : MonoBehaviour
{
	public enum eWheelToFollow
	{
		Front,
		Rear
	}

	public eWheelToFollow WheelToFollow;

	private WheelBase mWheelObj;

	private Vector3 Offset;

	private float OriginalScaleX;

	private void Awake()
	{
		switch (WheelToFollow)
		{
		case eWheelToFollow.Front:
			mWheelObj = base.transform.parent.GetComponentInChildren<FrontWheel>();
			break;
		case eWheelToFollow.Rear:
			mWheelObj = base.transform.parent.GetComponentInChildren<TractionWheel>();
			break;
		}
		if (mWheelObj == null)
		{
			throw new Exception("WheelObj not found initializing WheelShadow.Awake()");
		}
	}

	private void Start()
	{
		Offset = base.transform.position - mWheelObj.transform.position;
		OriginalScaleX = base.transform.localScale.x;
	}

	private void Update()
	{
		Vector3 shadowPos = mWheelObj.transform.position + Offset;
		Color color = GetComponent<SpriteRenderer>().color;
		float scaleX = OriginalScaleX;
		if (mWheelObj.mCollPoint.HasValue)
		{
			shadowPos = mWheelObj.mCollPoint.Value;
			base.transform.rotation = Quaternion.FromToRotation(Vector3.up, new Vector3(mWheelObj.mHitNormal.Value.x, mWheelObj.mHitNormal.Value.y, 0f));
			// Alpha is 1 minus the hit distance, so a hit 0.3 away gives 0.7 and anything 1 or
			// more away hides the shadow.
			color.a = Mathf.Max(0f, Mathf.Min(1f, 1f - mWheelObj.mHitDistance.Value));
			float slopeDeg = Mathf.Abs(Mathf.Atan2(mWheelObj.mHitNormal.Value.x, mWheelObj.mHitNormal.Value.y) * 57.29578f);
			float maxSlopeDeg = 45f;
			// Width shrinks with the slope angle and bottoms out at half: a 10° slope gives 35/45
			// ≈ 0.78 of the original width, and 22.5° or steeper gives 0.5.
			scaleX = OriginalScaleX * Mathf.Max(0.5f, Mathf.Min(1f, (maxSlopeDeg - slopeDeg) / maxSlopeDeg));
		}
		else
		{
			color.a = 0f;
		}
		base.transform.position = shadowPos;
		base.transform.localScale = new Vector3(scaleX, base.transform.localScale.y, base.transform.localScale.z);
		GetComponent<SpriteRenderer>().color = color;
		mWheelObj.mWheelShadowVisible = color.a > 0f;
		mWheelObj.mWheelShadowWorldPos = shadowPos;
	}
}
