/*
 * Brakes the front wheel through a WheelJoint2D that sits on the BikeScript object, not on this
 * wheel. Awake finds the joint, Start copies its motor, and each physics step FixedUpdate either
 * applies a braking motor or switches the motor off.
 */
using UnityEngine;

public class FrontWheel : WheelBase
{

    #region Inspector fields
    public float mBrakingTorque = 499f;
    public float mBrakingMultiplier = 20f;
    public float Retention = 1000f;
    public float EngineTorque = 1000f;
    public float MaxWheelSpeed = 50000f;
    #endregion

    #region Private fields
    private JointMotor2D myMotor;
    private WheelJoint2D mWheelJointToAct;
    #endregion

    #region Private methods
    void Awake()
    {
        // The search starts at this wheel's parent, so the wheel and the BikeScript object must
        // share that parent.
        BikeScript bs = transform.parent.GetComponentInChildren<BikeScript>();
        mWheelJointToAct = bs.GetComponent<WheelJoint2D>();

        if (mWheelJointToAct == null)
            throw new System.Exception("WheelJoint not found initializing FrontWheel.Awake()");

        MyAwake();
    }

    void Start()
    {
        // JointMotor2D is a struct, so myMotor is a copy. Brake has to write it back to the joint
        // before any change takes effect.
        myMotor = mWheelJointToAct.motor;
        myMotor.maxMotorTorque = EngineTorque;
        MyInitialize(mWheelRadius);
    }

    private void Brake(float pBrake)
    {
        float maxBrakeTorque = mBrakingTorque * BikeScript.BikeBrakes[GameManager.Instance.Bike.BikeType];
        float brakeAmount = Mathf.Abs(pBrake);

        // Braking torque grows with the square of the input. With 499 torque, a brake factor of 1
        // and input 0.5, the torque is 499 * 0.25 = 124.75.
        myMotor.maxMotorTorque = maxBrakeTorque * brakeAmount * brakeAmount;
        // The stored target speed moves toward zero each step. Full input 1 sets it to 0 and locks
        // the wheel.
        myMotor.motorSpeed = myMotor.motorSpeed * (1f - brakeAmount);
        mWheelJointToAct.motor = myMotor;
        mWheelJointToAct.useMotor = myMotor.maxMotorTorque > 0;
    }

    private void FixedUpdate()
    {
        MyFixedUpdate();

        float brakeInput = GameInput.GetAxis(GameInput.eGameAction.Brake);

        // With input disabled the wheel is held with full brake.
        if (!BikeScript.BikeInputEnabled)
            brakeInput = 1f;

        if (brakeInput > 0)
        {
            Brake(brakeInput);
        }
        else
        {
            // Without brake input the wheel rolls freely.
            mWheelJointToAct.useMotor = false;
        }
    }
    #endregion
}
