// Stand-in for Unity's Animator: plays clips the host registers per state name (length, loop, events sent by name to
// the object as the clip's time passes them) and keeps its parameter names, speed and enabled state. Nothing is animated.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Animator : Behaviour, IEngineTick, IEngineEnable
	{
		private static readonly Dictionary<string, AnimationClip> sClips = new Dictionary<string, AnimationClip>();

		private readonly List<string> mParameterNames = new List<string>();
		private string mState;
		private AnimationClip mClip;
		private float mTime;
		private bool mFresh;
		private int mPlayCount;

		public float speed = 1f;
		public AnimatorUpdateMode updateMode = AnimatorUpdateMode.Normal;

		/// <summary>The state entered, from its start, whenever the object becomes active (the controller's default state); null for none.</summary>
		public string DefaultState;

		/// <summary>Registers the clip that Play(pState) runs: its length in seconds, whether it loops, and its events.</summary>
		public static void RegisterClip(string pState, float pLength, bool pLoop, params AnimationEvent[] pEvents)
		{
			sClips[pState] = new AnimationClip(pState, pLength, pLoop, pEvents ?? new AnimationEvent[0]);
		}

		public static void ClearClips()
		{
			sClips.Clear();
		}

		public string CurrentState
		{
			get { return mState; }
		}

		/// <summary>Seconds into the current state's clip (within the current loop for a looping clip).</summary>
		public float CurrentTime
		{
			get { return mTime; }
		}

		public AnimatorControllerParameter[] parameters
		{
			get
			{
				AnimatorControllerParameter[] lResult = new AnimatorControllerParameter[mParameterNames.Count];
				for (int lIndex = 0; lIndex < lResult.Length; lIndex++)
				{
					lResult[lIndex] = new AnimatorControllerParameter { name = mParameterNames[lIndex] };
				}
				return lResult;
			}
		}

		public void SetBool(string pName, bool pValue)
		{
			AddParameterName(pName);
		}

		public void SetFloat(string pName, float pValue)
		{
			AddParameterName(pName);
		}

		private void AddParameterName(string pName)
		{
			if (!mParameterNames.Contains(pName))
			{
				mParameterNames.Add(pName);
			}
		}

		public void Play(string pStateName)
		{
			Play(pStateName, -1, float.NegativeInfinity);
		}

		/// <summary>Without a normalized time, a state that is already current carries on; otherwise it starts at
		/// pNormalizedTime times the clip's length.</summary>
		public void Play(string pStateName, int pLayer, float pNormalizedTime)
		{
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogWarning("Animator is not playing an AnimatorController");
				return;
			}
			if (float.IsNegativeInfinity(pNormalizedTime))
			{
				if (mState == pStateName)
				{
					return;
				}
				pNormalizedTime = 0f;
			}
			EnterState(pStateName, pNormalizedTime);
		}

		public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int pLayer)
		{
			if (mState == null)
			{
				return new AnimatorClipInfo[0];
			}
			return new AnimatorClipInfo[] { new AnimatorClipInfo(mClip) };
		}

		private void EnterState(string pStateName, float pNormalizedTime)
		{
			mPlayCount++;
			mState = pStateName;
			if (pStateName == null)
			{
				mClip = null;
				mTime = 0f;
				return;
			}
			if (!sClips.TryGetValue(pStateName, out mClip))
			{
				mClip = new AnimationClip(pStateName, 0f, false, new AnimationEvent[0]);
			}
			mTime = Mathf.Max(0f, pNormalizedTime) * mClip.length;
			mFresh = true;
		}

		void IEngineEnable.EngineEnable()
		{
			EnterState(DefaultState, 0f);
		}

		void IEngineTick.EngineTick()
		{
			if (!enabled || mState == null)
			{
				return;
			}
			float lDelta = updateMode == AnimatorUpdateMode.UnscaledTime ? Time.unscaledDeltaTime : Time.deltaTime;
			Advance(Mathf.Max(0f, lDelta * speed));
		}

		private void Advance(float pDelta)
		{
			float lOld = mTime;
			float lNew = mTime + pDelta;
			float lLength = mClip.length;
			bool lLoop = mClip.isLooping && lLength > 0f;
			bool lInclusive = mFresh;
			mFresh = false;
			if (!lLoop && lNew > lLength)
			{
				lNew = Mathf.Max(lLength, lOld);
			}
			mTime = lLoop ? lNew - Mathf.Floor(lNew / lLength) * lLength : lNew;

			int lPlayCount = mPlayCount;
			float lCycle = lLoop ? Mathf.Floor(lOld / lLength) * lLength : 0f;
			while (lCycle <= lNew)
			{
				foreach (AnimationEvent lEvent in mClip.mEvents)
				{
					float lAt = lCycle + lEvent.time;
					if ((lAt > lOld || (lInclusive && lAt == lOld)) && lAt <= lNew)
					{
						gameObject.SendMessage(lEvent.functionName, null, SendMessageOptions.DontRequireReceiver);
						if (lPlayCount != mPlayCount || mDestroyed || !gameObject.activeInHierarchy)
						{
							return;
						}
					}
				}
				if (!lLoop)
				{
					break;
				}
				lCycle += lLength;
			}
		}
	}
}
