/*
 * Drives a seven-segment race clock for one checkpoint. Until the player enters the checkpoint's
 * box collider, the upper panel mirrors the running race time in white. On the first frame inside,
 * the time is frozen into mRegisteredTime, compared with mLastRecordTime and reported to
 * GameManager, and a beep plays. After that the upper panel holds the frozen time in green or red,
 * and the lower panel shows the gap to the record with a sign. Symbol sprites come from a static
 * cache filled by the first instance to start, and each number is split into digit arrays through
 * the property setters before drawing.
 */
using UnityEngine;
using System.Collections.Generic;

public class TimingStage : MonoBehaviour {

	/// <summary>
	/// Values 0 to 9 match the digits they draw, so a digit int can be cast straight to a key.
	/// </summary>
	public enum eDigitType{
		_0 = 0,
		_1 = 1,
		_2 = 2,
		_3 = 3,
		_4 = 4,
		_5 = 5,
		_6 = 6,
		_7 = 7,
		_8 = 8,
		_9 = 9,
		_Minus,
		_Exclamation,
		_Equal,
		_At,
		_A,
		_B,
		_Block,
		_C,
		_D,
		_Dots,
		_DotsSurface,
		_E,
		_F,
		_LowerDot,
		_O,
		_P,
		_SegmentsSurface,
		_UpperDot
	}

	/// <summary>
	/// Shared by all instances; an instance reading it before any Start has run finds it empty.
	/// </summary>
	public static Dictionary<eDigitType, Sprite> Textures = new Dictionary<eDigitType, Sprite>(); 
	
	public BodyResetter[] ResetBodiesWhenReached;
	AudioSource mBeepSound;
	/// <summary>
	/// Race time in seconds captured when the player first entered; null means the checkpoint is
	/// not reached yet and the live time is shown.
	/// </summary>
	public float? mRegisteredTime = null;
	/// <summary>
	/// Record to compare against; this class only reads it, so it has to be assigned from outside
	/// for a real comparison.
	/// </summary>
	public float? mLastRecordTime = null;
	/// <summary>
	/// Registered time minus record: zero or below means the record was matched or beaten.
	/// </summary>
	public float? mDifToRecordTime = null;
	GameObject HoursDigit1;
	GameObject HoursDigit0;
	GameObject MinutesDigit1;
	GameObject MinutesDigit0;
	GameObject SecondsDigit1;
	GameObject SecondsDigit0;
	GameObject MilisecondsDigit1;
	GameObject MilisecondsDigit0;
	GameObject LowerSecondsDigit1;
	GameObject LowerSecondsDigit0;
	GameObject LowerMilisecondsDigit1;
	GameObject LowerMilisecondsDigit0;
	GameObject LowerPlus;
	GameObject LowerMinus;

	GameObject LowerDots;

	int mHours = 0;
	/// <summary>
	/// Digit arrays are null until the matching property setter runs, which the panel updates do
	/// before reading them.
	/// </summary>
	int[] mHoursDigits;
	int mMinutes = 0;
	int[] mMinutesDigits;
	int mSeconds = 0;
	int[] mSecondsDigits;
	int mMiliSeconds = 0;
	int[] mMiliSecondsDigits;
	int mDiffMinutes = 0;
	int[] mDiffMinutesDigits;
	int mDiffSeconds = 0;
	int[] mDiffSecondsDigits;
	int mDiffMiliSeconds = 0;
	int[] mDiffMiliSecondsDigits;

	public bool RecordBeaten{
		get{
			return mRegisteredTime.HasValue && mDifToRecordTime.HasValue && mDifToRecordTime.Value <= 0f;
		}
	}

	public bool HasTime{
		get{
			return mRegisteredTime.HasValue;
		}
	}

	/// <summary>
	/// Each setter also rebuilds its digit array through GetIntArray, so the array tracks the
	/// stored number.
	/// </summary>
	public int Hours{ get{ return mHours; } set{ mHours = value; mHoursDigits = GetIntArray(mHours); } }
	public int Minutes{ get{ return mMinutes; } set{ mMinutes = value; mMinutesDigits = GetIntArray(mMinutes); } }
	public int Seconds{ get{ return mSeconds; } set{ mSeconds = value; mSecondsDigits = GetIntArray(mSeconds); } }
	public int MiliSeconds{ get{ return mMiliSeconds; } set{ mMiliSeconds = value; mMiliSecondsDigits = GetIntArray(mMiliSeconds); } }
	public int DiffMinutes{ get{ return mDiffMinutes; } set{ mDiffMinutes = value; mDiffMinutesDigits = GetIntArray(mDiffMinutes); } }
	public int DiffSeconds{ get{ return mDiffSeconds; } set{ mDiffSeconds = value; mDiffSecondsDigits = GetIntArray(mDiffSeconds); } }
	public int DiffMiliSeconds{ get{ return mDiffMiliSeconds; } set{ mDiffMiliSeconds = value; mDiffMiliSecondsDigits = GetIntArray(mDiffMiliSeconds); } }

	void Awake(){
		// Expects UpperPanel and LowerPanel children holding digit objects with exactly these
		// names, each with a SpriteRenderer.
		Transform upperPanel = transform.Find("UpperPanel");
		Transform lowerPanel = transform.Find("LowerPanel");
		HoursDigit1 = upperPanel.Find("Hours_1").gameObject;
		HoursDigit0 = upperPanel.Find("Hours_0").gameObject;
		MinutesDigit1 = upperPanel.Find("Min_1").gameObject;
		MinutesDigit0 = upperPanel.Find("Min_0").gameObject;
		SecondsDigit1 = upperPanel.Find("Secs_1").gameObject;
		SecondsDigit0 = upperPanel.Find("Secs_0").gameObject;
		MilisecondsDigit1 = upperPanel.Find("ms_1").gameObject;
		MilisecondsDigit0 = upperPanel.Find("ms_0").gameObject;

		LowerMinus = lowerPanel.Find("Minus").gameObject;
		LowerPlus = lowerPanel.Find("Plus").gameObject;
		LowerSecondsDigit1 = lowerPanel.Find("low_secs_1").gameObject;
		LowerSecondsDigit0 = lowerPanel.Find("low_secs_0").gameObject;
		LowerMilisecondsDigit1 = lowerPanel.Find("low_ms_1").gameObject;
		LowerMilisecondsDigit0 = lowerPanel.Find("low_ms_0").gameObject;

		LowerDots = lowerPanel.Find("LowerDots").gameObject;
		mBeepSound = GetComponent<AudioSource>();
	}

	void Start(){
		// Only the first instance to start loads the sprites; a second pass would hit duplicate
		// keys in Add.
		if(Textures.Count == 0){
			Textures.Add(eDigitType._0, Resources.Load<Sprite>("SevenSegmentDisplay/Textures/0"));
			Textures.Add(eDigitType._1, Resources.Load<Sprite>("SevenSegmentDisplay/Textures/1"));
			Textures.Add(eDigitType._2, Resources.Load<Sprite>("SevenSegmentDisplay/Textures/2"));
			Textures.Add(eDigitType._3, Resources.Load<Sprite>("SevenSegmentDisplay/Textures/3"));
			Textures.Add(eDigitType._4, Resources.Load<Sprite>("SevenSegmentDisplay/Textures/4"));
			Textures.Add(eDigitType._5, Resources.Load<Sprite>("SevenSegmentDisplay/Textures/5"));
			Textures.Add(eDigitType._6, Resources.Load<Sprite>("SevenSegmentDisplay/Textures/6"));
			Textures.Add(eDigitType._7, Resources.Load<Sprite>("SevenSegmentDisplay/Textures/7"));
			Textures.Add(eDigitType._8, Resources.Load<Sprite>("SevenSegmentDisplay/Textures/8"));
			Textures.Add(eDigitType._9, Resources.Load<Sprite>("SevenSegmentDisplay/Textures/9"));
			Textures.Add(eDigitType._Minus, Resources.Load<Sprite>("SevenSegmentDisplay/Textures/-"));
			Textures.Add(eDigitType._Exclamation, Resources.Load<Sprite>("SevenSegmentDisplay/Textures/!"));
			Textures.Add(eDigitType._Equal, Resources.Load<Sprite>("SevenSegmentDisplay/Textures/="));
			Textures.Add(eDigitType._At, Resources.Load<Sprite>("SevenSegmentDisplay/Textures/@"));
			Textures.Add(eDigitType._A, Resources.Load<Sprite>("SevenSegmentDisplay/Textures/a"));
			Textures.Add(eDigitType._B, Resources.Load<Sprite>("SevenSegmentDisplay/Textures/b"));
			Textures.Add(eDigitType._Block, Resources.Load<Sprite>("SevenSegmentDisplay/Textures/block"));
			Textures.Add(eDigitType._C, Resources.Load<Sprite>("SevenSegmentDisplay/Textures/c"));
			Textures.Add(eDigitType._D, Resources.Load<Sprite>("SevenSegmentDisplay/Textures/d"));
			Textures.Add(eDigitType._Dots, Resources.Load<Sprite>("SevenSegmentDisplay/Textures/dots"));
			Textures.Add(eDigitType._DotsSurface, Resources.Load<Sprite>("SevenSegmentDisplay/Textures/dots_surface"));
			Textures.Add(eDigitType._E, Resources.Load<Sprite>("SevenSegmentDisplay/Textures/e"));
			Textures.Add(eDigitType._F, Resources.Load<Sprite>("SevenSegmentDisplay/Textures/f"));
			Textures.Add(eDigitType._LowerDot, Resources.Load<Sprite>("SevenSegmentDisplay/Textures/lower_dot"));
			Textures.Add(eDigitType._O, Resources.Load<Sprite>("SevenSegmentDisplay/Textures/o"));
			Textures.Add(eDigitType._P, Resources.Load<Sprite>("SevenSegmentDisplay/Textures/p"));
			Textures.Add(eDigitType._SegmentsSurface, Resources.Load<Sprite>("SevenSegmentDisplay/Textures/segments_surface"));
			Textures.Add(eDigitType._UpperDot, Resources.Load<Sprite>("SevenSegmentDisplay/Textures/upper_dot"));
		}
		mRegisteredTime = null;
	}

	/// <summary>
	/// Splits pNumber into decimal digits, least significant first, padded to at least two entries: 7
	/// gives [7,0] and 123 gives [3,2,1]. Zero or a negative number skips the loop and gives [0,0].
	/// Callers read only indexes 0 and 1, so only the last two digits of larger values are shown.
	/// </summary>
	int[] GetIntArray(int pNumber){
		List<int> listOfInts = new List<int>();
		while (pNumber > 0){
			listOfInts.Add(pNumber % 10);
			pNumber = pNumber / 10;
		}
		if(listOfInts.Count == 0){
			listOfInts.Add(0);
			listOfInts.Add(0);
		}
		else if(listOfInts.Count == 1){
			listOfInts.Add(0);
		}
		return listOfInts.ToArray();
	}
	
	void SetSpriteColor(GameObject pObj, Color pColor){
		SpriteRenderer spriteRenderer = pObj.GetComponent<SpriteRenderer>();
		spriteRenderer.color = pColor;
	}

	void SetSpriteDigit(int pDigit, GameObject pObj, Color pColor){
		SpriteRenderer spriteRenderer = pObj.GetComponent<SpriteRenderer>();
		spriteRenderer.color = pColor;
		switch(pDigit){
			case 0:
			case 1:
			case 2:
			case 3:
			case 4:
			case 5:
			case 6:
			case 7:
			case 8:
			case 9:
				// Digits 0 to 9 map to their own sprite; any other value, such as a negative,
				// draws the equal sign.
				spriteRenderer.sprite = Textures[(eDigitType)pDigit];
				break;
			default:
				spriteRenderer.sprite = Textures[eDigitType._Equal];
				break;
		}
		
	}

	void Update(){
		BoxCollider2D boxCollider = GetComponent<BoxCollider2D>();
		if(GameManager.Instance.PlayerInsideBounds(boxCollider.bounds)){
			// Registration happens once: later frames inside the collider skip this block, so the
			// captured time and difference stay fixed.
			if(!mRegisteredTime.HasValue){
				GameManager.Instance.CurrentTimingStage = this;
				mRegisteredTime = GameManager.Instance.mRaceTimeSeconds;
				if(mLastRecordTime.HasValue){
					mDifToRecordTime = mRegisteredTime - mLastRecordTime.Value;
				}
				else{
					// With no record, the difference is a random value between -1 and 0, so
					// RecordBeaten is true and the lower panel shows a green minus with that gap.
					mDifToRecordTime = -Random.Range(0f, 1f);
				}
				GameManager.Instance.TimeStageReached(this);
				mBeepSound.Play();
			}

			// Bodies are restored on every frame the player is inside, not only on the frame of
			// registration; null entries are skipped.
			if(ResetBodiesWhenReached != null)
			{
				foreach (BodyResetter bodyToReset in ResetBodiesWhenReached) 
				{
					if(bodyToReset != null)
					{
						bodyToReset.RestorePoses();
					}
				}
			}
		}
		// Both panels redraw every frame, whether or not the player is inside.
		UpdateUpperPanel();
		UpdateLowerPanel();
	}

	/// <summary>
	/// Formats two digits per field with hundredths last, dropping hours when zero: 65.25 gives
	/// 01:05:25 and 3725.5 gives 01:02:05:50.
	/// </summary>
	public static string GetTimeStr(float totalSeconds)
	{
		int hours;
		int miliseconds;
		int seconds;
		int minutes;
		SplitTotalSeconds(totalSeconds, out hours, out minutes, out seconds, out miliseconds);
		
		string timeStr = string.Empty;
		if (hours != 0)
		{
			timeStr = string.Format("{0}:{1}:{2}:{3}",hours.ToString("00"),minutes.ToString("00"),seconds.ToString("00"),miliseconds.ToString("00"));
		}
		else
		{
			timeStr = string.Format("{0}:{1}:{2}",minutes.ToString("00"),seconds.ToString("00"),miliseconds.ToString("00"));
		}
		return timeStr;

	}

	/// <summary>
	/// Casts truncate toward zero, so negative input gives negative parts: -1.25 yields 0 hours, 0
	/// minutes, -1 second and -25. The last field is hundredths of a second, not thousandths.
	/// </summary>
	public static void SplitTotalSeconds(float totalSeconds, out int pHours, out int pMinutes, out int pSeconds, out int pMiliseconds){
		pHours = (int)(totalSeconds/3600);
		pMinutes = (int)((totalSeconds - pHours*3600) / 60);
		pSeconds = (int)(totalSeconds - (pHours*3600) - (pMinutes*60));
		pMiliseconds = (int)((totalSeconds - (pHours*3600) - (pMinutes*60) - pSeconds)*100);
	}

	void UpdateUpperPanel(){
		// Shows the live race time until a time is registered, then the frozen one.
		float totalSeconds = GameManager.Instance.mRaceTimeSeconds;
		if(mRegisteredTime.HasValue){
			totalSeconds = mRegisteredTime.Value;
		}

		int hours;
		int minutes;
		int seconds;
		int miliSeconds;
		SplitTotalSeconds(totalSeconds, out hours, out minutes, out seconds, out miliSeconds);
		Hours = hours;
		Minutes = minutes;
		Seconds = seconds;
		MiliSeconds = miliSeconds;
		Color textColor = Color.white;
		if(HasTime){
			if(RecordBeaten){
				textColor = Color.green;
			}
			else{
				textColor = Color.red;
			}
		}
		// Index 1 is the tens digit and index 0 the units: 50 hundredths is [0,5], drawing 5 then
		// 0.
		SetSpriteDigit(mHoursDigits[1], HoursDigit1, textColor);
		SetSpriteDigit(mHoursDigits[0], HoursDigit0, textColor);
		SetSpriteDigit(mMinutesDigits[1], MinutesDigit1, textColor);
		SetSpriteDigit(mMinutesDigits[0], MinutesDigit0, textColor);
		SetSpriteDigit(mSecondsDigits[1], SecondsDigit1, textColor);
		SetSpriteDigit(mSecondsDigits[0], SecondsDigit0, textColor);
		SetSpriteDigit(mMiliSecondsDigits[1], MilisecondsDigit1, textColor);
		SetSpriteDigit(mMiliSecondsDigits[0], MilisecondsDigit0, textColor);
	}

	void UpdateLowerPanel(){
		Color hide = Color.white;
		// White with zero alpha hides a segment without disabling its object.
		hide.a = 0;
		if(!HasTime){
			SetSpriteColor(LowerPlus, hide);
			SetSpriteColor(LowerMinus, hide);
			SetSpriteColor(LowerSecondsDigit1, hide);
			SetSpriteColor(LowerSecondsDigit0, hide);
			SetSpriteColor(LowerMilisecondsDigit1, hide);
			SetSpriteColor(LowerMilisecondsDigit0, hide);
			SetSpriteColor(LowerDots, hide);
		}
		else{
			if(mDifToRecordTime.HasValue){
				SetSpriteColor(LowerDots, Color.white);
				Color textColor;
				if(RecordBeaten){
					SetSpriteColor(LowerPlus, hide);
					SetSpriteColor(LowerMinus, Color.green);
					textColor = Color.green;
				}
				else{
					SetSpriteColor(LowerMinus, hide);
					SetSpriteColor(LowerPlus, Color.red);
					textColor = Color.red;
				}
				int hours;
				int minutes;
				int seconds;
				int miliSeconds;
				// The plus or minus sprite carries the sign, so Abs strips it from the parts;
				// -0.75 shows a green minus with 00 and 75.
				SplitTotalSeconds(mDifToRecordTime.Value, out hours, out minutes, out seconds, out miliSeconds);
				DiffMinutes = Mathf.Abs(minutes);
				DiffSeconds = Mathf.Abs(seconds);
				DiffMiliSeconds = Mathf.Abs(miliSeconds);
				// Only seconds and hundredths of the difference are drawn.
				SetSpriteDigit(mDiffSecondsDigits[1], LowerSecondsDigit1, textColor);
				SetSpriteDigit(mDiffSecondsDigits[0], LowerSecondsDigit0, textColor);
				SetSpriteDigit(mDiffMiliSecondsDigits[1], LowerMilisecondsDigit1, textColor);
				SetSpriteDigit(mDiffMiliSecondsDigits[0], LowerMilisecondsDigit0, textColor);
			}
		}
	}
	
}
