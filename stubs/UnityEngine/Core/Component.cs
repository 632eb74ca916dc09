// Stand-in for Unity's Component, Behaviour and MonoBehaviour: lookups through the owner, enabled state, coroutines, Invoke.
using System.Collections;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject mGameObject;

		protected Component()
		{
			mGameObject = GameObject.sPendingOwner;
		}

		public GameObject gameObject
		{
			get { return mGameObject; }
		}

		public Transform transform
		{
			get { return mGameObject.transform; }
		}

		public override string name
		{
			get { return mGameObject.name; }
			set { mGameObject.name = value; }
		}

		public bool CompareTag(string pTag)
		{
			return mGameObject.CompareTag(pTag);
		}

		public T GetComponent<T>()
		{
			return mGameObject.GetComponent<T>();
		}

		public T[] GetComponents<T>()
		{
			return mGameObject.GetComponents<T>();
		}

		public T GetComponentInChildren<T>()
		{
			return mGameObject.GetComponentInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>()
		{
			return mGameObject.GetComponentsInChildren<T>();
		}

		public T GetComponentInParent<T>()
		{
			return mGameObject.GetComponentInParent<T>();
		}
	}

	public class Behaviour : Component
	{
		private bool mEnabled = true;

		public bool enabled
		{
			get { return mEnabled; }
			set
			{
				if (mEnabled == value)
				{
					return;
				}
				mEnabled = value;
				Engine.EnabledChanged(this);
			}
		}

		public bool isActiveAndEnabled
		{
			get { return mEnabled && !mDestroyed && mGameObject.activeInHierarchy; }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool mAwoken;
		internal bool mStarted;
		internal bool mLive;

		public Coroutine StartCoroutine(IEnumerator pRoutine)
		{
			if (!isActiveAndEnabled)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			return Engine.StartCoroutine(this, pRoutine);
		}

		/// <summary>
		/// If the behaviour has no such method, the call is dropped without a message, while Unity
		/// logs an error.
		/// </summary>
		public void Invoke(string pMethodName, float pTime)
		{
			Engine.AddInvoke(this, pMethodName, pTime);
		}
	}
}
