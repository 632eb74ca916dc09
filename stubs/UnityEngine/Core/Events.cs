// Stand-in for Unity's UnityEngine.Events: the delegates and listener lists that UI controls and scene events use.
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public delegate void UnityAction<T0>(T0 pArg0);

	public delegate void UnityAction<T0, T1>(T0 pArg0, T1 pArg1);

	/// <summary>
	/// Listeners can only be added; Unity's UnityEvent also has RemoveListener and
	/// RemoveAllListeners.
	/// </summary>
	public class UnityEvent
	{
		private readonly List<UnityAction> mListeners = new List<UnityAction>();

		public void AddListener(UnityAction pCall)
		{
			mListeners.Add(pCall);
		}

		public void Invoke()
		{
			foreach (UnityAction lCall in mListeners.ToArray())
			{
				lCall();
			}
		}
	}

	public class UnityEvent<T0>
	{
		private readonly List<UnityAction<T0>> mListeners = new List<UnityAction<T0>>();

		public void AddListener(UnityAction<T0> pCall)
		{
			mListeners.Add(pCall);
		}

		public void Invoke(T0 pArg0)
		{
			foreach (UnityAction<T0> lCall in mListeners.ToArray())
			{
				lCall(pArg0);
			}
		}
	}
}
