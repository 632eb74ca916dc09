// Stand-in for Unity's coroutine handles and yield instructions, and the AsyncOperation of a scene load.
using System.Collections;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour mOwner;
		internal readonly IEnumerator mRoutine;
		internal object mWaitingFor;
		internal int mResumeFrame;
		internal float mResumeTime;
		internal bool mDone;

		internal Coroutine(MonoBehaviour pOwner, IEnumerator pRoutine)
		{
			mOwner = pOwner;
			mRoutine = pRoutine;
		}
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float mSeconds;

		public WaitForSeconds(float pSeconds)
		{
			mSeconds = pSeconds;
		}
	}

	/// <summary>
	/// Only isDone exists here; Unity's also has progress and allowSceneActivation.
	/// </summary>
	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
	}
}
