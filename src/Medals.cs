/*
 * Keeps three medal objects in step with CurrentMedal, which the inspector or other code sets;
 * Update changes the objects only when the value differs from the one seen on the last frame.
 */
using UnityEngine;

public class Medals : MonoBehaviour
{
	public enum eCurrentMedal
	{
		Gold,
		Bronze,
		Silver,
		None
	}

	public eCurrentMedal CurrentMedal = eCurrentMedal.None;
	private eCurrentMedal mLastCurrentMedal = eCurrentMedal.None;

	public GameObject GoldMedal;
	public GameObject SilverMedal;
	public GameObject BronzeMedal;

	void Start()
	{
		GoldMedal.SetActive (false);
		SilverMedal.SetActive (false);
		BronzeMedal.SetActive (false);
	}

	// Update is called once per frame
	void Update()
	{
		// Gold shows all three objects, Silver shows silver and bronze, and Bronze shows only
		// bronze. Because the last value starts as None, a CurrentMedal of None changes nothing
		// after Start has hidden all three.
		if (mLastCurrentMedal != CurrentMedal)
		{
			switch (CurrentMedal)
			{
				case eCurrentMedal.Gold:
					GoldMedal.SetActive (true);
					SilverMedal.SetActive (true);
					BronzeMedal.SetActive (true);
					break;
				case eCurrentMedal.Silver:
					GoldMedal.SetActive (false);
					SilverMedal.SetActive (true);
					BronzeMedal.SetActive (true);
					break;
				case eCurrentMedal.Bronze:
					GoldMedal.SetActive (false);
					SilverMedal.SetActive (false);
					BronzeMedal.SetActive (true);
					break;
				case eCurrentMedal.None:
					GoldMedal.SetActive (false);
					SilverMedal.SetActive (false);
					BronzeMedal.SetActive (false);
					break;
			}
		}

		mLastCurrentMedal = CurrentMedal;
	}
}
