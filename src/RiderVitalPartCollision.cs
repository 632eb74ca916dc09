/*
 * Kills the player when this body part hits something too hard or hits a kinematic body, then
 * plays a blood effect and the next hurt sound. Each instance owns its own blood particle object.
 * Awake creates it, Update moves it to follow the part, and OnDestroy removes it.
 */
using UnityEngine;
using System.Collections.Generic;

public class RiderVitalPartCollision : MonoBehaviour
{

    #region Inspector fields
    public float MaxForce = 5;
    #endregion

    #region Private  fields
    private ParticleSystem mBloodParticleSystem;
    private int mLastOuchSoundIdx;
    private List<AudioSource> mOuchSounds = new List<AudioSource>();
    #endregion

    #region Methods
    private void Awake()
    {
        if (ReferenceEquals(mBloodParticleSystem, null))
        {
            var instance = Instantiate(Resources.Load("PreFABsIsometric/Particles/Blood_Prefab")) as GameObject;
            // The blood effect survives scene loads, follows this part every frame and goes with it
            // in OnDestroy.
            DontDestroyOnLoad(instance);
            // The start position is reset here, though Update moves it every frame anyway.
            instance.transform.localPosition = new Vector3(0, 0, 0);
            mBloodParticleSystem = instance.GetComponent<ParticleSystem>();
        }
        if (mOuchSounds.Count == 0)
        {
            // Every AudioSource on this object becomes a hurt sound.
            var audios = gameObject.GetComponents<AudioSource>();
            mOuchSounds.AddRange(audios);
        }
    }

    private void OnDestroy()
    {
        Destroy(mBloodParticleSystem.gameObject);
    }

    private void Update()
    {
        // The effect sits half a unit along the part's local up.
        mBloodParticleSystem.transform.position = transform.position + transform.up * 0.5f;
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        // With MaxForce 5, a relative speed of 6 kills and 4 does not, unless the other body is
        // kinematic. Every qualifying contact calls KillPlayer again.
        if (collision.relativeVelocity.magnitude > MaxForce || (collision.rigidbody != null && collision.rigidbody.isKinematic))
        {
            GameManager.Instance.KillPlayer();
            mBloodParticleSystem.Play();

            if (mOuchSounds.Count > 0)
            {
                mOuchSounds[mLastOuchSoundIdx].Play();

                // The sounds play round-robin: with three sources the order is 0, 1, 2, 0.
                ++mLastOuchSoundIdx;
                if (mLastOuchSoundIdx >= mOuchSounds.Count)
                    mLastOuchSoundIdx = 0;
            }
        }
    }
    #endregion
}
