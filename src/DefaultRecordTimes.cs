using UnityEngine;

public class DefaultRecordTimes : MonoBehaviour {

	/// <summary>
	/// Record times per stage, filled in the inspector.
	/// </summary>
	public float[] TimeStagesRecords;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
