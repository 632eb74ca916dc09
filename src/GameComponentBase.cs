/*
 * Base component whose overridable GetDebugText returns an empty string by default.
 */
using UnityEngine;

public class GameComponentBase : MonoBehaviour
{
	public virtual string GetDebugText()
	{
		return string.Empty;
	}
}
