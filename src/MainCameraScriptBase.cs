using UnityEngine;

/// <summary>
/// Base for scene cameras: binds the game manager and forwards Unity's lifecycle to overridable
/// hooks.
/// </summary>
public class MainCameraScriptBase : MonoBehaviour {

	protected GameManager GM;
	public float CameraViewportHeight { 
		get {
			return GetComponent<Camera>().orthographicSize * 2;
		}
	}

	void Awake()
	{
		GM = GameManager.Instance;
		GM.OnStateChange += HandleOnStateChange;
		OnAwake();
	}

	void Start () {
		// The manager gets its start call before the subclass's OnStart, so subclasses may rely on
		// its setup.
		GM.OnStart(); // Hantar al manager la información del viewport. (Use to calculate borders avoiding hud in game state)
		OnStart();
	}
	
	void Update () {
		OnUpdate ();
	}
	
	protected virtual void OnStart() {}
	protected virtual void OnAwake() { }
	/// <summary>
	/// Overrides must call base or the manager stops updating.
	/// </summary>
	protected virtual void OnUpdate() {
		GM.OnUpdate ();
	}

	public void HandleOnStateChange()
	{

	}

}
