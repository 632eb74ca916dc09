/*
 * Debug overlay that fills three named children every frame. SpeedText gets the bike's speed,
 * SpinRate gets the rear wheel's wheelie angle and ground contact, and Camera gets the camera
 * manager's name, its MinY and the frame rate; other children are left alone.
 */
using UnityEngine;
using UnityEngine.UI;

public class HUD : MonoBehaviour {

    protected GameManager GM;

    void Awake()
    {
        GM = GameManager.Instance;

    }


    // Use this for initialization
    void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update () {

        foreach (Transform child in transform)
        {
            switch (child.gameObject.name)
            {
                case "SpeedText":
                    child.gameObject.GetComponent<Text>().text = "Speed: " + GM.Bike.SpeedKmhAbs.ToString("f0") + " Km/h";
                    break;
                case "SpinRate":
                    // Requires the rear wheel to be a TractionWheel; otherwise the cast gives null
                    // and this line throws.
                    child.gameObject.GetComponent<Text>().text = "Wheelie Deg: " + (GM.Bike.WheelRear as TractionWheel).mWheelieAngleDeg.ToString("f0") + "  -- Ground: " + (GM.Bike.WheelRear as TractionWheel).mTouchingGround01.ToString("f2");
                    break;
                case "Camera":
                    float curFPS = 0.0f;
                    // The frame rate comes from this frame's time alone, so 0.02 seconds gives 50.
                    // A zero frame time leaves it at 0 instead of infinity.
                    if (Time.deltaTime != 0)
                    {
                        curFPS = 1f / Time.deltaTime;
                    }

                    if (GM.CurrentCameraManager == null)
                        child.gameObject.GetComponent<Text>().text = "CameraManager: NONE";
                    else
                        child.gameObject.GetComponent<Text>().text = "CameraManager: " + GM.CurrentCameraManager.name + " MinY: " + GM.CurrentCameraManager.MinY.ToString("f1") + " FPS: " + ((int)curFPS).ToString();
                    break;
                default:
                    break;
            }
        }
    }
}
