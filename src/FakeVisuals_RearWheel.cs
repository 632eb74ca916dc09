/*
 * Matches the rear wheel sprite to the bike model and turns it by the angle of the HingeJoint2D on
 * RigidBody. It works like the front-wheel visual, but reads its rotation from jointAngle and, for
 * _450_Quad, raises this wheel's sorting order to 2.
 */
using System;
using UnityEngine;

public class FakeVisuals_RearWheel : MonoBehaviour
{
    private void Start()
    {
        this.RefreshObjs();
    }
    private void RefreshObjs()
    {
        this.joint = this.RigidBody.GetComponent<HingeJoint2D>();
        this.mBackWheel = base.transform.Find("BackWheel").gameObject;
        this.Bike_BikeTypeChanged(null, EventArgs.Empty);
        // Removing before adding keeps a repeated RefreshObjs call from registering the handler
        // twice; removing a handler that is not registered does nothing.
        GameManager.Instance.Bike.BikeTypeChanged -= new EventHandler(this.Bike_BikeTypeChanged);
        GameManager.Instance.Bike.BikeTypeChanged += new EventHandler(this.Bike_BikeTypeChanged);
    }
    private void Bike_BikeTypeChanged(object sender, EventArgs e)
    {
        SpriteRenderer wheelRenderer = base.GetComponent<SpriteRenderer>();
        SpriteRenderer backWheelRenderer = this.mBackWheel.GetComponent<SpriteRenderer>();
        if (GameManager.Instance.Bike.BikeType == BikeScript.eBiketype._450_Quad)
        {
            backWheelRenderer.sprite = this.WheelQuad;
            wheelRenderer.sprite = this.WheelQuad;
            wheelRenderer.sortingOrder = 2;
            this.mBackWheel.SetActive(true);
        }
        else
        {
            backWheelRenderer.sprite = this.WheelNormal;
            wheelRenderer.sprite = this.WheelNormal;
            wheelRenderer.sortingOrder = 0;
            this.mBackWheel.SetActive(false);
        }
    }
    private void Update()
    {
        // Uses the negated joint angle in degrees; as with the front wheel, the child copy is
        // placed at a world offset of (0.15, 0.15) from this wheel.
        Quaternion wheelRotation = Quaternion.Euler(0f, 0f, -this.joint.jointAngle);
        this.mBackWheel.transform.localRotation = wheelRotation;
        base.transform.localRotation = wheelRotation;
        this.mBackWheel.transform.position = base.transform.position + new Vector3(0.15f, 0.15f);
    }
    public Sprite WheelNormal;
    public Sprite WheelQuad;
    public Rigidbody2D RigidBody;
    private HingeJoint2D joint;
    private GameObject mBackWheel;
}
