/*
 * Destroys its game object lifeTime seconds after Start begins, waiting in a coroutine.
 */
using UnityEngine;
using System.Collections;

public class DecalDestroyer : MonoBehaviour
{
    public float lifeTime = 5.0f; // Times out
    IEnumerator Start()
    {
        yield return new WaitForSeconds(lifeTime);
        Destroy(gameObject);
    }
}
