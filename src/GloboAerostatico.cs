/*
 * Empty MonoBehaviour; its Start and Update do nothing.
 */
using UnityEngine;

public class GloboAerostatico : MonoBehaviour
{
	void Start ()
	{
	}

	void Update ()
	{
	}
}
