/*
 * Drives a reusable dialog. Awake finds its OK and Cancel buttons, text and icon among its direct
 * children by name. ShowMessageBox sets the layout, button labels, icon and text, and stores the
 * callbacks. The button handlers run the stored callback before raising the matching event, and
 * OK-only dialogs move the OK button to the midpoint between the two buttons' original positions.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class MessageBox : MonoBehaviour
{
	public enum eButtons
	{
		OkCancel,
		YesNo,
		Ok
	}

	public enum eIcon
	{
		Warning,
		Info
	}

	private Action mActionOk = null;
	private Action mActionCancel = null;

	private GameObject mOkButton = null;
	private GameObject mCancelButton = null;

	private float mOkButtonOriginalX;
	private float mOkButtonCenteredX;

	public event EventHandler CancelButtonClicked;
	public event EventHandler OkButtonClicked;

	private Text mMainText;
	private Image mIcon;

	public Sprite IconWarning;
	public Sprite IconInfo;

	void Awake()
	{
		// Only direct children are searched, and both buttons must be found here, because the
		// centred position below reads both of them.
		foreach (Transform child in transform)
		{
			if (child.gameObject.name == "ButtonPauseMenuMBOk")
			{
				mOkButton = child.gameObject;
				mOkButtonOriginalX = mOkButton.transform.position.x;
			}
			else if (child.gameObject.name == "ButtonPauseMenuMBCancel")
				mCancelButton = child.gameObject;
			else if (child.gameObject.name == "MainText")
			{
				mMainText = child.gameObject.GetComponent<Text> ();
			}
			else if (child.gameObject.name == "Icon")
			{
				mIcon = child.gameObject.GetComponent<Image> ();
			}
		}

		// With OK at x 100 and Cancel at x 300, a lone OK button is placed at x 200.
		mOkButtonCenteredX = (mOkButton.transform.position.x + mCancelButton.transform.position.x) / 2;
	}

	// Update is called once per frame
	void Update()
	{

	}

	private void SetButtonText(GameObject pButton, string pText)
	{
		Text lText = pButton.GetComponentInChildren<Text> ();
		lText.text = pText;
	}

	/// <summary>
	/// Wired to the OK button; the stored action runs first, then the event subscribers.
	/// </summary>
	public void OKClicked()
	{
		if (mActionOk != null)
			mActionOk ();
		if (OkButtonClicked != null)
			OkButtonClicked (this, EventArgs.Empty);
	}

	public void CancelClicked()
	{
		if (mActionCancel != null)
			mActionCancel ();
		if (CancelButtonClicked != null)
			CancelButtonClicked (this, EventArgs.Empty);
	}

	public void ShowMessageBox(string pText, eButtons pButtons = eButtons.Ok, eIcon pIcon = eIcon.Info, Action pActionOk = null, Action pActionCancel = null)
	{  
		// Each call replaces the callbacks of the previous one; passing null leaves that button
		// with only its event.
		mActionOk = pActionOk;
		mActionCancel = pActionCancel;

		switch (pButtons)
		{
			case eButtons.OkCancel:
				// Two-button layouts put OK back at its original x, undoing the centring done by
				// an earlier OK-only call.
				mOkButton.transform.position = new Vector3 (mOkButtonOriginalX, mOkButton.transform.position.y);
				mOkButton.SetActive (true);
				mCancelButton.SetActive (true);
				SetButtonText (mOkButton, "OK");
				SetButtonText (mCancelButton, "CANCEL");
				break;
			case eButtons.YesNo:
				mOkButton.transform.position = new Vector3 (mOkButtonOriginalX, mOkButton.transform.position.y);
				mOkButton.SetActive (true);
				mCancelButton.SetActive (true);
				SetButtonText (mOkButton, "YES");
				SetButtonText (mCancelButton, "NO");
				break;
			case eButtons.Ok:
				mOkButton.transform.position = new Vector3 (mOkButtonCenteredX, mOkButton.transform.position.y);
				mOkButton.SetActive (true);
				mCancelButton.SetActive (false);
				SetButtonText (mOkButton, "OK");
				break;
		}
			
		switch (pIcon)
		{
			case eIcon.Info:
				mIcon.sprite = IconInfo;
				break;
			case eIcon.Warning:
				mIcon.sprite = IconWarning;
				break;
		}

		mMainText.text = pText;
	}
}
