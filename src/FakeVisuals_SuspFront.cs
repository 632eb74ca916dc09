/*
 * Slides the front suspension sprite along a fixed axis to follow the front wheel's body. The
 * movement is measured in the main bike body's local space.
 */
using System;
using UnityEngine;

public class FakeVisuals_SuspFront : MonoBehaviour
{
    private void Start()
    {
        this.SliderJoint = this.RigidBody.GetComponent<SliderJoint2D>();
        Quaternion suspensionRotation = Quaternion.Euler(0f, 0f, this.SuspensionAngle);
        Matrix4x4 suspensionMatrix = Matrix4x4.TRS(Vector3.zero, suspensionRotation, Vector3.one);
        // With the default 115 degrees, -right turns into roughly (0.42, -0.91): downward and
        // slightly toward +x.
        this.mParentCoordsSupensionDir = suspensionMatrix.MultiplyVector(-Vector3.right);
        this.mParentCoordsSupensionDir.Normalize();
        // Rest position of the wheel body in the main body's local frame, taken once at Start.
        this.mOriginalLocalPos = this.MainBikeBody.transform.worldToLocalMatrix.MultiplyPoint(this.RigidBody.transform.position);
    }
    private void Update()
    {
        Vector3 wheelLocalPos = this.MainBikeBody.transform.worldToLocalMatrix.MultiplyPoint(this.RigidBody.transform.position);
        // The movement is measured along the suspension direction and clamped to
        // MinSuspLen..MaxSuspLen.
        float suspTravel = Vector3.Dot(wheelLocalPos - this.mOriginalLocalPos, this.mParentCoordsSupensionDir);
        // Example: a projected travel of 0.3 stays 0.3, -0.2 becomes 0.01 and 1.4 becomes 1.
        suspTravel = Mathf.Min(MaxSuspLen, Mathf.Max(MinSuspLen, suspTravel));
        base.transform.localPosition = this.mOriginalLocalPos + this.mParentCoordsSupensionDir * suspTravel;
    }
    public Rigidbody2D RigidBody;
    public Rigidbody2D MainBikeBody;
    private SliderJoint2D SliderJoint;
    public float MaxSuspLen = 1f;
    public float MinSuspLen = 0.01f;
    public float SuspensionAngle = 115f;
    private Vector3 mParentCoordsSupensionDir;
    private Vector3 mOriginalLocalPos;
}
