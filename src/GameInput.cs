/*
 * Maps game actions to touch values or Unity Input Manager axes and buttons, chosen by
 * UserSettings.UseTouchInput. A touch lookup falls back to the gamepad path for any action that
 * has no entry in TouchInputValues, so a touch UI only has to write the actions it offers. The
 * gamepad path picks an axis or button name by controller family and by whether the game runs on
 * Android. Both XBox mappings share one set of names; every other mapping uses the PS names.
 * Steering can add an accelerometer tilt, and the result is clamped to -1..1.
 */
using UnityEngine;
using System.Collections.Generic;

public static class GameInput
{
	public enum eGamePadMappings
	{
		XBoxOne,
		PS4,
		XBox360,
		PS3
	}
	public enum eGameAction
	{
		None,
		StickLeftRight,
		Gas,
		Brake,
		ButtonStuntSuperman,
		ButtonStuntNoHands,
		ButtonRecover
	}

	public static float AutomaticThrottleOverrideValue = -1f;
	
	/// <summary>
	/// This shared state is written outside this class. Values are returned directly as axes, and a
	/// value above 0.5 counts as a pressed button.
	/// </summary>
	public static Dictionary<eGameAction, float> TouchInputValues = new Dictionary<eGameAction, float>();
	
	public static float GetAxis(eGameAction pAction)
	{
		if (UserSettings.UseTouchInput) return GetAxisTouch(pAction);
		else return GetAxisGamePad(pAction);
	}
	
	public static bool GetButtonUp(eGameAction pAction)
	{
		if (UserSettings.UseTouchInput) return GetButtonUpTouch(pAction);
		else return GetButtonUpGamePad(pAction);
	}
	
	public static bool GetButtonDown(eGameAction pAction)
	{
		if (UserSettings.UseTouchInput) return GetButtonDownTouch(pAction);
		else return GetButtonDownGamePad(pAction);
	}
	
	public static bool GetButton(eGameAction pAction)
	{
		if (UserSettings.UseTouchInput) return GetButtonTouch(pAction);
		else return GetButtonGamePad(pAction);
	}
	
	static float GetAxisGamePad(eGameAction pAction)
	{
		switch (pAction)
		{
		case eGameAction.StickLeftRight:
			// "Horizontal" is an Input Manager axis name.
			float val = Input.GetAxis("Horizontal");
			
			if (UserSettings.UseGyroscopeToControlBike)
			{
				// Stick 0.6 plus tilt 0.7 gives 1.3, which is clamped to 1.
				val += GetGyroscope();
				val = Mathf.Clamp(val, -1f, 1f);
			}
			return val;
		case eGameAction.Brake:
			if (UserSettings.GamePadMappings == eGamePadMappings.XBox360 || UserSettings.GamePadMappings == eGamePadMappings.XBoxOne)
			{
				// Android has its own axis names, and every other platform uses the Windows ones.
				switch (Application.platform)
				{	
				case RuntimePlatform.Android:
					return Input.GetAxis("BrakeXBox_Android");
				default:
					return Input.GetAxis("BrakeXBox_Windows");
				}
			}
			else
			{
				switch (Application.platform)
				{
				case RuntimePlatform.Android:
					return Input.GetAxis("BrakePS_Android");
				default:
					return Input.GetAxis("BrakePS_Windows");
				}
			}
		case eGameAction.Gas:
			if (UserSettings.GamePadMappings == eGamePadMappings.XBox360 || UserSettings.GamePadMappings == eGamePadMappings.XBoxOne)
			{
				switch (Application.platform)
				{
				case RuntimePlatform.Android:
					return Input.GetAxis("GasXBox_Android");
				default:
					return Input.GetAxis("GasXBox_Windows");
				}
			}
			else
			{
				switch (Application.platform)
				{
				case RuntimePlatform.Android:
					return Input.GetAxis("GasPS_Android");
				default:
					return Input.GetAxis("GasPS_Windows");
				}
			}
		}
		// Actions without an axis, None and the button actions, read as 0.
		return 0f;
	}

	public static float GetGyroscope()
	{
		// The accelerometer x is scaled by the sensitivity. With x 0.2 and sensitivity 3 the
		// result is 0.6; with x 0.5 it is 1.5, clamped to 1.
		return Mathf.Clamp(Input.acceleration.x * UserSettings.GyroscopeSensitivity, -1f, 1f);
	}

	static float GetAxisTouch(eGameAction pAction)
	{
		// A touch entry takes precedence over the gamepad axis for the same action.
		if (TouchInputValues.ContainsKey(pAction))
		{
			float val = TouchInputValues[pAction];
			
			if (pAction == eGameAction.StickLeftRight)
			{
				if (UserSettings.UseGyroscopeToControlBike)
				{
					val += GetGyroscope();
					val = Mathf.Clamp(val, -1f, 1f);
				}
			}	
			return val;
		}
		
		return GetAxisGamePad (pAction);
	}
	
	static bool GetButtonTouch(eGameAction pAction)
	{
		// For touch, held, up and down all use the same level test. Each returns true in every
		// frame the value stays above 0.5, not only on the frame it changes.
		if (TouchInputValues.ContainsKey(pAction)) return TouchInputValues[pAction] > 0.5f;
		return GetButtonGamePad(pAction);
	}

	static bool GetButtonUpTouch(eGameAction pAction)
	{
		if (TouchInputValues.ContainsKey(pAction)) return TouchInputValues[pAction] > 0.5f;
		return GetButtonUpGamePad(pAction);
	}
	
	static bool GetButtonDownTouch(eGameAction pAction)
	{
		if (TouchInputValues.ContainsKey(pAction)) return TouchInputValues[pAction] > 0.5f;
		return GetButtonDownGamePad(pAction);
	}
	
	/// <summary>
	/// Returns Input Manager button names. Only the PS Superman stunt differs by platform.
	/// </summary>
	static string GetButtonName(eGameAction pAction)
	{
		if (UserSettings.GamePadMappings == eGamePadMappings.XBox360 || UserSettings.GamePadMappings == eGamePadMappings.XBoxOne)
		{
			switch (pAction)
			{
			case eGameAction.ButtonRecover:
				return "RecoverPlayerXBox";
			case eGameAction.ButtonStuntNoHands:
				return "StuntHandsUpXBox";
			case eGameAction.ButtonStuntSuperman:
				return "StuntSupermanXBox";
			}
		}
		else
		{
			switch (pAction)
			{
			case eGameAction.ButtonRecover:
				return "RecoverPlayerPS";
			case eGameAction.ButtonStuntNoHands:
				return "StuntHandsUpPS";
			case eGameAction.ButtonStuntSuperman:
				if (Application.platform == RuntimePlatform.Android)
					return "StuntSupermanPS_Android";
				else
					return "StuntSupermanPS_Windows";
			}
		}
		// An empty name tells the gamepad helpers that the action has no button, so they return
		// false instead of querying Input.
		return string.Empty;
	}
	
	static bool GetButtonGamePad(eGameAction pAction)
	{
		string name = GetButtonName(pAction);
		
		if (string.IsNullOrEmpty (name))
			return false;
		
		return Input.GetButton(name);
	}
	
	static bool GetButtonUpGamePad(eGameAction pAction)
	{
		string name = GetButtonName(pAction);
		
		if (string.IsNullOrEmpty (name))
			return false;
		
		return Input.GetButtonUp(name);
	}
	
	static bool GetButtonDownGamePad(eGameAction pAction)
	{
		string name = GetButtonName(pAction);
		
		if (string.IsNullOrEmpty (name))
			return false;
		
		return Input.GetButtonDown(name);
	}
}
