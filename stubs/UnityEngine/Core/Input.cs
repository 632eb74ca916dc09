// Stand-in for Unity's Input: axes, buttons, keys, mouse, touches, tilt and joystick names, all set by the host.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None,
		Escape,
		R,
		UpArrow,
		DownArrow,
		LeftArrow,
		RightArrow,
		Space,
		Return
	}

	public enum TouchPhase
	{
		Stationary
	}

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		private static readonly Dictionary<string, float> sAxes = new Dictionary<string, float>();
		private static readonly HashSet<string> sButtons = new HashSet<string>();
		private static readonly HashSet<string> sButtonsDown = new HashSet<string>();
		private static readonly HashSet<string> sButtonsUp = new HashSet<string>();
		private static readonly HashSet<KeyCode> sKeys = new HashSet<KeyCode>();
		private static readonly HashSet<KeyCode> sKeysDown = new HashSet<KeyCode>();
		private static readonly HashSet<KeyCode> sKeysUp = new HashSet<KeyCode>();
		private static readonly HashSet<int> sMouseButtons = new HashSet<int>();

		public static Vector3 mousePosition;
		public static Vector3 acceleration;
		public static Touch[] touches = new Touch[0];
		public static string[] JoystickNames = new string[0];

		internal static void Reset()
		{
			sAxes.Clear();
			sButtons.Clear();
			sButtonsDown.Clear();
			sButtonsUp.Clear();
			sKeys.Clear();
			sKeysDown.Clear();
			sKeysUp.Clear();
			sMouseButtons.Clear();
			mousePosition = Vector3.zero;
			acceleration = Vector3.zero;
			touches = new Touch[0];
			JoystickNames = new string[0];
		}

		internal static void EndFrame()
		{
			sButtonsDown.Clear();
			sButtonsUp.Clear();
			sKeysDown.Clear();
			sKeysUp.Clear();
		}

		public static void SetAxis(string pName, float pValue)
		{
			sAxes[pName] = pValue;
		}

		public static void SetButton(string pName, bool pPressed)
		{
			if (pPressed && sButtons.Add(pName))
			{
				sButtonsDown.Add(pName);
			}
			else if (!pPressed && sButtons.Remove(pName))
			{
				sButtonsUp.Add(pName);
			}
		}

		public static void SetKey(KeyCode pKey, bool pPressed)
		{
			if (pPressed && sKeys.Add(pKey))
			{
				sKeysDown.Add(pKey);
			}
			else if (!pPressed && sKeys.Remove(pKey))
			{
				sKeysUp.Add(pKey);
			}
		}

		public static void SetMouseButton(int pButton, bool pPressed)
		{
			if (pPressed)
			{
				sMouseButtons.Add(pButton);
			}
			else
			{
				sMouseButtons.Remove(pButton);
			}
		}

		/// <summary>
		/// Returns the value last set, with no smoothing, and 0 for an axis never set; Unity
		/// smooths keyboard axes and throws for an axis not set up in its input settings.
		/// </summary>
		public static float GetAxis(string pName)
		{
			float lValue;
			return sAxes.TryGetValue(pName, out lValue) ? lValue : 0f;
		}

		/// <summary>
		/// A button never set reads false here; Unity throws for a button not set up.
		/// </summary>
		public static bool GetButton(string pName)
		{
			return sButtons.Contains(pName);
		}

		public static bool GetButtonDown(string pName)
		{
			return sButtonsDown.Contains(pName);
		}

		public static bool GetButtonUp(string pName)
		{
			return sButtonsUp.Contains(pName);
		}

		public static bool GetKeyDown(KeyCode pKey)
		{
			return sKeysDown.Contains(pKey);
		}

		public static bool GetKeyUp(KeyCode pKey)
		{
			return sKeysUp.Contains(pKey);
		}

		public static bool GetMouseButton(int pButton)
		{
			return sMouseButtons.Contains(pButton);
		}

		public static string[] GetJoystickNames()
		{
			return JoystickNames;
		}
	}
}
