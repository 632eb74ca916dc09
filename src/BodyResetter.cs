/*
 * Captures each object's position relative to a center point, its rotation, its 2D rigidbody
 * velocities and its joint enabled flags, then later snaps or blends them back around a new
 * center. BodyResetter walks its transform hierarchy recursively to build a dictionary of BodyPose
 * values keyed by object, skipping its own object. InitializePoses must run, directly or through
 * SavePosesInAwake, before RestorePoses or InterpolateTowardsPoses have anything to apply.
 */
using System.Collections.Generic;
using UnityEngine;

public struct BodyPose
{
	public Vector3 OffsetFromPlayerCenter;

	public Quaternion Orientation;

	/// <summary>
	/// Null when the object had no Rigidbody2D at capture time, so restoring skips the velocity
	/// instead of zeroing it.
	/// </summary>
	public Vector2? Velocity;

	/// <summary>
	/// Holds one entry per Joint2D, in the order GetComponents returned them; restoring indexes by
	/// that order, so the object must still have at least as many joints.
	/// </summary>
	public List<bool> JointsEnabled;

	public float? AngularVelocity;

	public BodyPose(GameObject pObj, Vector3 pPlayerCenter)
	{
		OffsetFromPlayerCenter = pObj.transform.position - pPlayerCenter;
		Orientation = pObj.transform.rotation;
		Rigidbody2D rigidBody = pObj.GetComponent<Rigidbody2D>();
		Velocity = null;
		AngularVelocity = null;
		if (rigidBody != null)
		{
			Velocity = rigidBody.velocity;
			AngularVelocity = rigidBody.angularVelocity;
		}
		JointsEnabled = new List<bool>();
		Joint2D[] joints = pObj.GetComponents<Joint2D>();
		if (joints == null)
		{
			return;
		}
		foreach (Joint2D joint2D in joints)
		{
			JointsEnabled.Add(joint2D.enabled);
		}
	}

	public void RestorePose(GameObject pObj, Vector3 pNewWorldPos, bool pRestoreVelocities = true, bool pRestoreJoints = false)
	{
		// Only the x and y of the new center are used, so the restored z is the captured z offset:
		// an object at z = 2 captured around a center at z = 0 comes back at z = 2 whatever the
		// new center's z.
		pObj.transform.position = OffsetFromPlayerCenter + new Vector3(pNewWorldPos.x, pNewWorldPos.y, 0f);
		pObj.transform.rotation = Orientation;
		if (pRestoreVelocities)
		{
			Rigidbody2D rigidBody = pObj.GetComponent<Rigidbody2D>();
			if (rigidBody != null)
			{
				if (Velocity.HasValue)
				{
					rigidBody.velocity = Velocity.Value;
				}
				if (AngularVelocity.HasValue)
				{
					rigidBody.angularVelocity = AngularVelocity.Value;
				}
			}
		}
		if (!pRestoreJoints)
		{
			return;
		}
		Joint2D[] joints = pObj.GetComponents<Joint2D>();
		if (joints == null)
		{
			return;
		}
		for (int i = 0; i < joints.Length; i++)
		{
			joints[i].enabled = JointsEnabled[i];
		}
	}

	public void InterpolateTowardsPose(GameObject pObj, Vector3 pNewWorldPos, float pStep, bool pInterpolateVelocities = true)
	{
		Vector3 targetPosition = OffsetFromPlayerCenter + new Vector3(pNewWorldPos.x, pNewWorldPos.y, 0f);
		// A step of 1 lands exactly on the pose and 0 leaves the object where it is, so calling
		// this each frame with a small step approaches the pose gradually; joint states are not
		// touched here.
		pObj.transform.position = Vector3.Lerp(pObj.transform.position, targetPosition, pStep);
		pObj.transform.rotation = Quaternion.Lerp(pObj.transform.rotation, Orientation, pStep);
		if (pInterpolateVelocities)
		{
			Rigidbody2D rigidBody = pObj.GetComponent<Rigidbody2D>();
			if (rigidBody != null)
			{
				if (Velocity.HasValue)
				{
					rigidBody.velocity = Vector2.Lerp(rigidBody.velocity, Velocity.Value, pStep);
				}
				if (AngularVelocity.HasValue)
				{
					rigidBody.angularVelocity = Mathf.Lerp(rigidBody.angularVelocity, AngularVelocity.Value, pStep);
				}
			}
		}
	}
}

public class BodyResetter : MonoBehaviour
{
	public bool SavePosesInAwake;

	private Vector3 mInitialPosition;

	protected Dictionary<GameObject, BodyPose> BodyPoses = new Dictionary<GameObject, BodyPose>();

	private void Awake()
	{
		// Recorded before any capture, so the parameterless RestorePoses always rebuilds around
		// this spawn position, not around the center passed to InitializePoses.
		mInitialPosition = base.transform.position;
		if (SavePosesInAwake)
		{
			InitializePoses(base.transform.position);
		}
	}

	public void InitializePoses(Vector3 pParentObjectCenter)
	{
		BodyPoses.Clear();
		SavePoses(base.gameObject, pParentObjectCenter, BodyPoses);
	}

	public void RestorePoses()
	{
		RestorePoses(base.gameObject, mInitialPosition, true, true);
	}

	private void SavePoses(GameObject pObj, Vector3 pParentObjectCenter, Dictionary<GameObject, BodyPose> pPoseCollection)
	{
		if (pPoseCollection.ContainsKey(pObj))
		{
			pPoseCollection.Remove(pObj);
		}
		// The root object is excluded, so only descendants get poses, but its children are still
		// visited.
		if (pObj != base.gameObject)
		{
			pPoseCollection.Add(pObj, new BodyPose(pObj, pParentObjectCenter));
		}
		foreach (Transform item in pObj.transform)
		{
			SavePoses(item.gameObject, pParentObjectCenter, pPoseCollection);
		}
	}

	public void RestorePoses(GameObject pObj, Vector3 pNewWorldPosition, bool pRestoreVelocities = true, bool pRestoreJoints = false)
	{
		if (BodyPoses.ContainsKey(pObj) && pObj != base.gameObject)
		{
			BodyPoses[pObj].RestorePose(pObj, pNewWorldPosition, pRestoreVelocities, pRestoreJoints);
		}
		foreach (Transform item in pObj.transform)
		{
			RestorePoses(item.gameObject, pNewWorldPosition, pRestoreVelocities, pRestoreJoints);
		}
	}

	public void InterpolateTowardsPoses(GameObject pObj, Vector3 pNewWorldPosition, float pStep, bool pInterpolateVelocities = true, string pObjName = "", int pLayer = -999)
	{
		if (BodyPoses.ContainsKey(pObj) && pObj != base.gameObject)
		{
			BodyPoses[pObj].InterpolateTowardsPose(pObj, pNewWorldPosition, pStep, pInterpolateVelocities);
		}
		foreach (Transform item in pObj.transform)
		{
			InterpolateTowardsPoses(item.gameObject, pNewWorldPosition, pStep, pInterpolateVelocities, pObjName, pLayer);
		}
	}
}
