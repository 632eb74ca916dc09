/*
 * Rotates the rear suspension sprite to follow the first HingeJoint2D on RigidBody whose connected
 * body is named Bike1_Main.
 */
using UnityEngine;

public class FakeVisuals_SuspBack : MonoBehaviour
{
    private void Start()
    {
        foreach (HingeJoint2D hingeJoint in this.RigidBody.GetComponents<HingeJoint2D>())
        {
            if (hingeJoint.connectedBody.gameObject.name == "Bike1_Main")
            {
                this.HingeJoint = hingeJoint;
                break;
            }
        }
        // The start angle and rotation are the rest pose, and Update rotates relative to them.
        this.mJointStartAngle = this.HingeJoint.jointAngle;
        this.mStartRotation = base.transform.rotation;
    }
    private void Update()
    {
        float jointAngle = this.HingeJoint.jointAngle;
        if (jointAngle > this.HingeJoint.limits.max)
        {
            jointAngle = this.HingeJoint.limits.max;
        }
        if (jointAngle < this.HingeJoint.limits.min)
        {
            jointAngle = this.HingeJoint.limits.min;
        }
        // Example: after clamping to the joint limits, a start angle of 10 and a current angle of
        // 25 turn the sprite -15 degrees from its starting rotation.
        float spriteAngle = -jointAngle;
        spriteAngle += this.mJointStartAngle;
        base.transform.localRotation = this.mStartRotation * Quaternion.Euler(0f, 0f, spriteAngle);
    }
    public Rigidbody2D RigidBody;
    private HingeJoint2D HingeJoint;
    private float mJointStartAngle;
    private Quaternion mStartRotation;
}
