/*
 * Shows or hides two sets of objects depending on whether the pass has been bought. It checks on
 * Start, every CheckFrequencySecs seconds, and whenever any code sets the shared
 * RefreshAtNextFrame flag.
 */
using UnityEngine;

public class LockIfNotPurchased : MonoBehaviour
{
	private bool mLocked = true;

	public int CheckFrequencySecs = 2;
	private System.DateTime mLastCheckTime;

	public static bool RefreshAtNextFrame = false;

	public GameObject[] EnabledWhenLocked;
	public GameObject[] DisabledWhenLocked;

	void Start()
	{
		CheckLocked ();
	}

	void CheckLocked()
	{
		mLocked = !Purchaser.LegendsEnduroPassPurchased;
		mLastCheckTime = System.DateTime.Now;

		if (mLocked)
		{
			foreach (GameObject curGo in EnabledWhenLocked)
			{
				curGo.SetActive (true);
			}

			foreach (GameObject curGo in DisabledWhenLocked)
			{
				curGo.SetActive (false);
			}
		}
		else
		{
			foreach (GameObject curGo in EnabledWhenLocked)
			{
				curGo.SetActive (false);
			}

			foreach (GameObject curGo in DisabledWhenLocked)
			{
				curGo.SetActive (true);
			}
		}
	}

	void Update()
	{
		// With CheckFrequencySecs at 2, a check runs once more than two seconds have passed since
		// the last one.
		if ((System.DateTime.Now - mLastCheckTime).TotalSeconds > CheckFrequencySecs || RefreshAtNextFrame)
		{
			CheckLocked ();
		}

		RefreshAtNextFrame = false;
	}
}
