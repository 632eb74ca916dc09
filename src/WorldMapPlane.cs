/*
 * WorldMapPlane moves the plane toward GameManager's current world map location at a fixed speed
 * and turns it to face that point each frame. Start places it at the position and z angle stored
 * in WorldMap.MapLocations for the static mLocationToSetWhenStart. While it is more than 0.1 units
 * away, it plays the AudioSource and HelixAnimator and clears mIsInLocation, which WorldMap polls.
 * On arrival it raises PlaneArrivedToLocation once, fades the sound out and sets mIsInLocation.
 * The arrow keys step the location through WorldMap.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class WorldMapPlane : MonoBehaviour 
{
    // Location to show when game starts.
    public static WorldMap.eLocation mLocationToSetWhenStart = WorldMap.eLocation.None;

    public WorldMap WorldMap;

    AudioSource mAudio;

    public Animator HelixAnimator;

    [HideInInspector]
    public bool mIsInLocation = false;

    void Start()
    {
        // Each eLocation value has an entry in MapLocations, so any start location resolves. The
        // float is the z rotation in degrees.
        transform.position = WorldMap.MapLocations [mLocationToSetWhenStart].Key;
        transform.eulerAngles = new Vector3 (0, 0, WorldMap.MapLocations [mLocationToSetWhenStart].Value);

        mAudio = GetComponent<AudioSource> ();
    }

    void Update()
    {
        KeyValuePair<Vector2, float> loc = WorldMap.MapLocations[GameManager.Instance.CurrentWorldMapLocation];

        this.LookAt2D(loc.Key, -90f);

        Vector2 currentPos = transform.position;
        Vector2 diff = loc.Key - currentPos;

        float distance = diff.magnitude;

        // At 60 fps the plane moves 3 × 1/60 = 0.05 units per frame, which is below the 0.1
        // arrival radius.
        float speed = 3f;

        if (distance > .1f)
        {
            Vector2 nextPos = currentPos + diff.normalized * speed * Time.deltaTime;           
            transform.position = nextPos;

            HelixAnimator.enabled = true;

            if (!mAudio.isPlaying)
            {
                mAudio.Play ();
                mAudio.volume = 1;
            }

            mIsInLocation = false;
        }
        else
        {
            // Raised once, on the frame the plane arrives.
            if (!mIsInLocation && PlaneArrivedToLocation != null)
            {
                PlaneArrivedToLocation(this, EventArgs.Empty);
            }
            mIsInLocation = true;

            // The volume falls by 2 per second, so from 1 it reaches 0 in about half a second and
            // the source is then stopped.
            mAudio.volume -= Time.deltaTime * 2;
            if (mAudio.volume <= 0)
            {
                mAudio.volume = 0;
                mAudio.Stop ();
            }

            HelixAnimator.enabled = false;
        }

        if (Input.GetKeyDown(KeyCode.UpArrow))
        {
            WorldMap.IncWorldMapLocation();
        }
        if (Input.GetKeyDown(KeyCode.DownArrow))
        {
            WorldMap.DecWorldMapLocation();
        }
    }

    public static event System.EventHandler PlaneArrivedToLocation;

}
