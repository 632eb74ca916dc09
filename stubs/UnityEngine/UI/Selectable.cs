// Stand-in for Unity's UI controls (UnityEngine.UI): Selectable, Button, Toggle, Slider, Dropdown and InputField.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class Selectable : MonoBehaviour
	{
		public bool interactable = true;
	}

	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent
		{
		}

		public ButtonClickedEvent onClick = new ButtonClickedEvent();

		/// <summary>Clicks the button as a player would: only an active, enabled and interactable button reacts.</summary>
		public bool Click()
		{
			if (!isActiveAndEnabled || !interactable)
			{
				return false;
			}
			onClick.Invoke();
			return true;
		}
	}

	public class Toggle : Selectable
	{
		public class ToggleEvent : UnityEvent<bool>
		{
		}

		private bool mIsOn;

		public ToggleEvent onValueChanged = new ToggleEvent();

		public bool isOn
		{
			get { return mIsOn; }
			set
			{
				if (mIsOn == value)
				{
					return;
				}
				mIsOn = value;
				onValueChanged.Invoke(mIsOn);
			}
		}
	}

	public class Slider : Selectable
	{
		public class SliderEvent : UnityEvent<float>
		{
		}

		private float mMinValue;
		private float mMaxValue = 1f;
		private float mValue;

		public SliderEvent onValueChanged = new SliderEvent();

		public float minValue
		{
			get { return mMinValue; }
			set
			{
				mMinValue = value;
				Set(mValue);
			}
		}

		public float value
		{
			get { return mValue; }
			set { Set(value); }
		}

		private void Set(float pValue)
		{
			float lValue = Mathf.Clamp(pValue, mMinValue, mMaxValue);
			if (mValue == lValue)
			{
				return;
			}
			mValue = lValue;
			onValueChanged.Invoke(mValue);
		}
	}

	public class Dropdown : Selectable
	{
		public class OptionData
		{
			public string text;

			public OptionData(string pText)
			{
				text = pText;
			}
		}

		public class DropdownEvent : UnityEvent<int>
		{
		}

		private int mValue;

		public List<OptionData> options = new List<OptionData>();
		public DropdownEvent onValueChanged = new DropdownEvent();

		/// <summary>Like Unity's: ignored while there are no options, otherwise clamped to an option's index.</summary>
		public int value
		{
			get { return mValue; }
			set
			{
				if (value == mValue || options.Count == 0)
				{
					return;
				}
				mValue = Mathf.Clamp(value, 0, options.Count - 1);
				onValueChanged.Invoke(mValue);
			}
		}
	}

	/// <summary>
	/// In this stub there is no text and there are no events, unlike Unity's InputField, which
	/// holds the typed text and raises change and end-edit events.
	/// </summary>
	public class InputField : Selectable
	{
	}
}
