using UnityEngine;
using System.IO;

/// <summary>
/// Gameplay camera: eases zoom, keeps the rider left of centre and rests the view bottom on the
/// ground found under it.
/// </summary>
public class MainCameraScript : MainCameraScriptBase {
	public float MinX = -3.56f;
	public float MaxX = 3f;

	public float MinY = -0.5f;
	public float MaxY = float.MaxValue;

	/// <summary>
	/// Reset to float.MinValue whenever no ground is hit, so readers can tell "no ground" from a
	/// real height.
	/// </summary>
	[HideInInspector] public float mMinHeightDummyMinY = float.MinValue;

	public bool mFollowPlayerEnabled = true;
	private GameObject mGameObjectToFollow;

	public float DesiredOrthographicSize;
	public float DesiredCameraViewportHeight { 
		get {
			return DesiredOrthographicSize * 2;
		}
	}

	public float CameraBounds_Bottom {
		get {
			return this.transform.position.y - (DesiredCameraViewportHeight / 2);
		}
	}

	private int mMinHeightDummyLayerMask;
	// Use this for initialization
	protected override void OnStart () {
		base.OnStart();

		mGameObjectToFollow = GM.Rider.gameObject;
		mMinHeightDummyLayerMask = LayerMask.GetMask("MinHeightDummy");
		mMinHeightDummyMinY = float.MinValue;
	}


	/// <summary>
	/// Returns the per-frame change toward pDesired; zero or negative time jumps the whole
	/// distance.
	/// </summary>
	private float GetStepTowards(float pCurrent, float pDesired, float pTimeToReachDestination) {
		float diff = (pDesired - pCurrent);
		if (pTimeToReachDestination>0) {
			// Check for objetos que tienen un bounding box muy grande
			if (Mathf.Abs(diff)<10)
				return diff * (Time.deltaTime / pTimeToReachDestination);
			else 
				return diff*0.999f; // No puedo dar el paso completo porque entonces se pone pelin chiquitito y por debajo del terreno.
		}
		return diff;
	}

	// Update is called once per frame
	protected override void OnUpdate () {
		base.OnUpdate();

		if (!mFollowPlayerEnabled)
			return;

		Camera thisCamera = this.gameObject.GetComponent<Camera>();

		DesiredOrthographicSize = thisCamera.orthographicSize;

        // Normal easing when following players.
        {
            // Hacer el raycast para ver cuál es el suelo
            RaycastHit2D raycastHit = Physics2D.Raycast(new Vector2(mGameObjectToFollow.transform.position.x, 999f), Vector2.down, float.MaxValue, mMinHeightDummyLayerMask);

            if (GM.CurrentCameraManager != null) {
                DesiredOrthographicSize = GM.CurrentCameraManager.Size;
                float step_size = GetStepTowards(thisCamera.orthographicSize, DesiredOrthographicSize, GM.CurrentCameraManager.TimeToAdaptSize);
                thisCamera.orthographicSize += step_size;
            }

            float cameraxPosition, cameraYPosition;

            // Leading by the orthographic size puts the rider half a viewport height ahead of
            // centre.
            cameraxPosition = mGameObjectToFollow.transform.position.x + thisCamera.orthographicSize; // Show camera a little bit ahead of the player
            cameraYPosition = transform.position.y;

            // Head camera to bottom with ground.
            mMinHeightDummyMinY = float.MinValue; // Workarrown para el MainCameraDebugGizmos
            if (raycastHit) {
                // Adding the half-height puts the view's bottom edge exactly on the hit point.
                cameraYPosition = raycastHit.point.y + thisCamera.orthographicSize;
                mMinHeightDummyMinY = raycastHit.point.y;
            }

            // X is clamped to [MinX, MaxX]; Y has only a lower bound since MaxY is not applied.
            cameraxPosition = Mathf.Min(MaxX, Mathf.Max(MinX, cameraxPosition));
            cameraYPosition = Mathf.Max(MinY, cameraYPosition);

            transform.position = new Vector3(cameraxPosition, cameraYPosition, transform.position.z);
        }

	}

	public static string TakeScreenShotAtNextFrame_FileName = string.Empty;
	void OnPostRender() {
		// Runs after the camera renders so ReadPixels captures the finished frame; the name is
		// always cleared afterwards, so one request gives one capture.
		if (!string.IsNullOrEmpty(TakeScreenShotAtNextFrame_FileName)) {
			string filePath = Path.Combine(Application.persistentDataPath, TakeScreenShotAtNextFrame_FileName); 
			Texture2D image = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
			image.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0, false );
			image.Apply();
			byte[] bytes = image.EncodeToPNG();
			File.WriteAllBytes(filePath, bytes);
			Destroy(image);

			// Try to copy to pictures
			try {
				// Copy to public folder
				string dir = "/sdcard/Pictures/Screenshots/";
				try {
					if (!Directory.Exists(dir))
						Directory.CreateDirectory(dir);
				} catch {}
				dir += TakeScreenShotAtNextFrame_FileName;
				// Moving, not copying, leaves no file in the data folder when it succeeds; any
				// failure keeps the original there.
				if (File.Exists(filePath)) File.Move(filePath, dir);
			} catch { }
		}
		TakeScreenShotAtNextFrame_FileName = string.Empty;
	}
	public static string GenerateScreenshotFileName() {
		System.DateTime time = System.DateTime.Now;
		// Fields are not zero-padded, so 1 Nov and 11 Jan can give the same digits.
		string fileName = string.Format("WorldEnduroRally_{0}{1}{2}{3}{4}{5}{6}.png",time.Year,time.Month, time.Day, time.Hour, time.Minute, time.Second, time.Millisecond);
		return fileName;
	}
}
