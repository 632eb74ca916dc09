// Stand-in for Unity's AnimationClip, AnimationEvent, AnimatorClipInfo, AnimatorControllerParameter and AnimatorUpdateMode.
using System;

namespace UnityEngine
{
	public sealed class AnimationEvent
	{
		public float time;
		public string functionName;

		public AnimationEvent(float pTime, string pFunctionName)
		{
			time = pTime;
			functionName = pFunctionName;
		}
	}

	/// <summary>
	/// Exposes only length and isLooping, and clips are made only through the internal constructor.
	/// </summary>
	public sealed class AnimationClip : Object
	{
		private readonly float mLength;
		private readonly bool mLooping;
		internal readonly AnimationEvent[] mEvents;

		internal AnimationClip(string pName, float pLength, bool pLooping, AnimationEvent[] pEvents)
		{
			name = pName;
			mLength = Math.Max(0f, pLength);
			mLooping = pLooping;
			mEvents = (AnimationEvent[])pEvents.Clone();
			Array.Sort(mEvents, (pA, pB) => pA.time.CompareTo(pB.time));
		}

		public float length
		{
			get { return mLength; }
		}

		public bool isLooping
		{
			get { return mLooping; }
		}
	}

	public struct AnimatorClipInfo
	{
		private readonly AnimationClip mClip;

		internal AnimatorClipInfo(AnimationClip pClip)
		{
			mClip = pClip;
		}

		public AnimationClip clip
		{
			get { return mClip; }
		}
	}

	public class AnimatorControllerParameter
	{
		public string name { get; set; }
	}

	/// <summary>
	/// Unity's value 1, for physics-step updates, is not defined here.
	/// </summary>
	public enum AnimatorUpdateMode
	{
		Normal = 0,
		UnscaledTime = 2
	}
}
