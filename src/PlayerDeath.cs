/*
 * Kills the player on every frame the player is inside any trigger box collider on this object. It
 * plays the shared death sound once per stay and re-arms after the player leaves.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerDeath : MonoBehaviour
{
    bool mAudioSourceAlreadyPlayed = false;

	private List<BoxCollider2D> mColliders = new List<BoxCollider2D>();

	void Awake()
	{
		mColliders.Clear();

		foreach (BoxCollider2D theCollider in GetComponents<BoxCollider2D>())
		{
			if (theCollider.isTrigger)
			{
				mColliders.Add(theCollider);
			}
		}
	}


    void Update()
    {
		bool theInsideBounds = false;

		foreach (var theCollider in mColliders)
		{
			if (GameManager.Instance.PlayerInsideBounds(theCollider.bounds))
			{
				theInsideBounds = true;
				break;
			}
		}

		if (theInsideBounds)
		{
			GameManager.Instance.KillPlayer ();
			// If the sound is already playing, the flag stays false, so playback is retried on
			// each later frame inside.
			if (!mAudioSourceAlreadyPlayed)
			{
				if (!CanvasGamePlay.CanvasSoundPlayerDeath.isPlaying)
				{
					CanvasGamePlay.CanvasSoundPlayerDeath.Play ();
					mAudioSourceAlreadyPlayed = true;
				}
			}
		}
		else
		{
			mAudioSourceAlreadyPlayed = false;
		}
    }
}
