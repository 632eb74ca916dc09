/*
 * Marks itself as the game's current camera zone on any frame the player is inside its box
 * collider bounds; when zones overlap, the one updating last that frame wins.
 */
using UnityEngine;

public class CameraManager : MonoBehaviour
{
	public float Size;

	/// <summary>
	/// The lowest camera center that keeps a viewport of the desired height from dipping below this
	/// object's scaled bottom edge.
	/// </summary>
	public float MinY => base.transform.position.y - base.transform.localScale.y / 2f + GameManager.Instance.MainCamera.DesiredCameraViewportHeight / 2f;

	public float MinX = float.MinValue;

	public float MaxX = float.MaxValue;

	public float TimeToAdaptPositions = 1f;

	public float TimeToAdaptSize = 1f;

	private void Start()
	{
	}

	private void Update()
	{
		BoxCollider2D boxCollider = GetComponent<BoxCollider2D>();
		if (GameManager.Instance.PlayerInsideBounds(boxCollider.bounds))
		{
			GameManager.Instance.CurrentCameraManager = this;
		}
	}
}
