/*
 * Drives the rear wheel through a HingeJoint2D on the same object. Each physics step reads gas and
 * brake, caps wheel spin at the angular speed matching MaxBikeLinearSpeedKmh, and measures a
 * wheelie angle while only this wheel touches the ground. It then brakes, accelerates or releases
 * the motor, and braking wins over gas. myMotor persists between steps, so gas adds to its target
 * speed over time, and it is written back to the joint only when braking or accelerating.
 */
using UnityEngine;

public class TractionWheel : WheelBase
{

    #region Inspector fields
    public float mBrakingMultiplier = 20f;

    public float mBrakingTorque = 499f;
    public float Retention = 1000f;
    public float EngineTorque = 1000f;
    public float EngineTorqueReductionAtAir = 0.25f;
    public float EngineAgresivity = 3000f;
    public float MaxBikeLinearSpeedKmh = 150f;
    #endregion

    #region Private fields
    private HingeJoint2D mHingeJointToAct;
    private JointMotor2D myMotor;
    /// <summary>
    /// Kept in degrees per second, the unit Unity uses for Rigidbody2D.angularVelocity and
    /// JointMotor2D.motorSpeed.
    /// </summary>
    float MaxBikeWheelAngSpeedDegS;
    #endregion

    #region Public fields
    [HideInInspector]
    public float mWheelieAngleDeg;
    [HideInInspector]
    public float mWheelieAngle01;
    [HideInInspector]
    public float mWheelieTime;
    #endregion

    #region Private methods
    void Awake()
    {
        mHingeJointToAct = GetComponent<HingeJoint2D>();

        if (mHingeJointToAct == null)
            throw new System.Exception("HingeJoint not found initializing TractionWheel.Awake()");

        MyAwake();
    }

    void Start()
    {
        myMotor = mHingeJointToAct.motor;
        myMotor.maxMotorTorque = EngineTorque;
        MyInitialize(mWheelRadius);

        // For example, 150 km/h is 41.67 m/s. With radius 0.5 that is 83.33 rad/s, or about 4775
        // deg/s.
        float MaxBikeLinerSpeedMS = MaxBikeLinearSpeedKmh / 3.6f;
        float MaxBikeWheelAngSpeedRadS = MaxBikeLinerSpeedMS / mWheelRadius;
        MaxBikeWheelAngSpeedDegS = MaxBikeWheelAngSpeedRadS * 180f / Mathf.PI;
    }

    private void Brake(float pBrake)
    {
        float brakeTorque = mBrakingTorque * BikeScript.BikeBrakes[GameManager.Instance.Bike.BikeType];
        float brakeAmount = Mathf.Abs(pBrake);

        myMotor.maxMotorTorque = brakeTorque * brakeAmount * brakeAmount;
        myMotor.motorSpeed = myMotor.motorSpeed * (1f - brakeAmount);
        mHingeJointToAct.motor = myMotor;
        mHingeJointToAct.useMotor = myMotor.maxMotorTorque > 0;
    }

    private void FixedUpdate()
    {
        if (GameManager.Instance.Bike == null)
        {
            return;
        }
        
        MyFixedUpdate();

        float gasInput = GameInput.GetAxis(GameInput.eGameAction.Gas);
        float brakeInput = GameInput.GetAxis(GameInput.eGameAction.Brake);
        // Reset to -1 on every physics step.
        GameInput.AutomaticThrottleOverrideValue = -1f;
        
        if (!BikeScript.BikeInputEnabled)
        {
            gasInput = 0f;
            // With input disabled, gas is ignored and full brake is applied.
            brakeInput = 1f;
        }

        float AngularVeloDegS = mRigidBody.angularVelocity;

        mWheelieAngleDeg = 0f;
        mWheelieAngle01 = 0f;

        // The angle is measured only when this wheel touches, the front wheel does not, and a hit
        // normal exists. Otherwise both wheelie values stay 0.
        if (mTouchingGround01 > 0f && GameManager.Instance.Bike.WheelFront.mTouchingGround01 <= 0f && mHitNormal.HasValue)
        {
            Vector2 targetVec = new Vector2(GameManager.Instance.Bike.transform.up.x, GameManager.Instance.Bike.transform.up.y);
            Vector2 hitNormal = mHitNormal.Value;
            // Vector2.Angle returns an unsigned angle from 0 to 180. For example, 30 degrees gives
            // 0.33, and 90 or more gives 1.
            mWheelieAngleDeg = Vector2.Angle(targetVec, hitNormal);

            if (mWheelieAngleDeg <= 0)
                mWheelieAngle01 = 0f;

            if (mWheelieAngleDeg >= 90f)
                mWheelieAngle01 = 1f;
            else
                mWheelieAngle01 = mWheelieAngleDeg / 90f;
        }

        // Counts the seconds spent above 5 degrees. The count restarts as soon as the angle drops,
        // including whenever the front wheel touches the ground.
        if (mWheelieAngleDeg > 5f)
        {
            mWheelieTime += Time.fixedDeltaTime;
        }
        else
        {
            mWheelieTime = 0f;
        }

        // Both clamps use the angular velocity sampled at the start of the step.
        if (AngularVeloDegS > MaxBikeWheelAngSpeedDegS)
            mRigidBody.angularVelocity = MaxBikeWheelAngSpeedDegS;

        if (AngularVeloDegS < -MaxBikeWheelAngSpeedDegS)
            mRigidBody.angularVelocity = -MaxBikeWheelAngSpeedDegS;

        // The motor target is capped as well, because gas adds to it every step.
        if (myMotor.motorSpeed > MaxBikeWheelAngSpeedDegS)
            myMotor.motorSpeed = MaxBikeWheelAngSpeedDegS;

        if (myMotor.motorSpeed < -MaxBikeWheelAngSpeedDegS)
            myMotor.motorSpeed = -MaxBikeWheelAngSpeedDegS;

        if (brakeInput > 0)
        {
            Brake(brakeInput);
        }
        else if (gasInput > 0)
        {
            var agressivity = EngineAgresivity * BikeScript.BikeEngineAgresivity[GameManager.Instance.Bike.BikeType];
            // In the air the torque drops, for example from 1000 to 1000 * 0.25 = 250.
            var torque = mTouchingGround01 > 0f ? EngineTorque : (EngineTorque * EngineTorqueReductionAtAir);
            myMotor.maxMotorTorque = torque * BikeScript.BikePower[GameManager.Instance.Bike.BikeType];

            if (AngularVeloDegS <= MaxBikeWheelAngSpeedDegS)
            {
                // With gas 1, aggressivity 3000, factor 1 and a 0.02 s step, the target rises by
                // 60 deg/s each step.
                myMotor.motorSpeed += gasInput * agressivity * Time.fixedDeltaTime;
            }

            if (BikeScript.mHelperPreventOverWheeling && mWheelieAngle01 > 0.5f)
            {
                // The factor is 2 * (0.75 - angle01), clamped to 0..1. Angle01 0.6 gives 0.3, and
                // 0.75 or more gives 0. The stored speed is multiplied again every step, so the
                // cut compounds.
                float speedFactor = Mathf.Min(1f, Mathf.Max(0f, 2f * (1f - mWheelieAngle01 - 0.25f)));
                myMotor.motorSpeed *= speedFactor;
            }

            mHingeJointToAct.motor = myMotor;
            mHingeJointToAct.useMotor = true;

            // Above 0.4, roughly 36 degrees, the helper switches the motor off. So every step that
            // was scaled above also ends with the motor off, and only the stored speed carries the
            // cut.
            if (BikeScript.mHelperPreventOverWheeling && mWheelieAngle01 > 0.4f)
            {
                mHingeJointToAct.useMotor = false;
            }
        }
        else
        {
            // With neither gas nor brake the motor is off, but myMotor keeps its last target
            // speed.
            mHingeJointToAct.useMotor = false;
        }
    }
    #endregion
}
