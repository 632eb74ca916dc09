/*
 * Keeps the front wheel's sprite matched to the bike model and turning with its physics body. For
 * _450_Quad, both this wheel and a BackWheel child get the quad sprite and the child is shown;
 * other models get the normal sprite and the child is hidden.
 */
using System;
using UnityEngine;

public class FakeVisuals_FrontWheel : MonoBehaviour
{
    private void Start()
    {
        this.mBackWheel = base.transform.Find("BackWheel").gameObject;
        // Applies the current model once before subscribing, since the event fires only on later
        // assignments.
        this.Bike_BikeTypeChanged(null, EventArgs.Empty);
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
            this.mBackWheel.SetActive(true);
        }
        else
        {
            backWheelRenderer.sprite = this.WheelNormal;
            wheelRenderer.sprite = this.WheelNormal;
            this.mBackWheel.SetActive(false);
        }
    }
    private void Update()
    {
        // Copies the physics body's local rotation to both sprites, then places the child at a
        // world offset of (0.15, 0.15) from this wheel every frame, so it keeps that offset
        // whatever the parent's rotation.
        Quaternion localRotation = this.RigidBody.transform.localRotation;
        this.mBackWheel.transform.localRotation = localRotation;
        base.transform.localRotation = localRotation;
        this.mBackWheel.transform.position = base.transform.position + new Vector3(0.15f, 0.15f);
    }
    public Sprite WheelNormal;
    public Sprite WheelQuad;
    public Rigidbody2D RigidBody;
    private GameObject mBackWheel;
}
