// Stand-in for Unity's GameObject: components, activation, tag, layer, scene membership and prefab assets.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public enum SendMessageOptions
	{
		RequireReceiver,
		DontRequireReceiver
	}

	public sealed class GameObject : Object
	{
		[ThreadStatic]
		internal static GameObject sPendingOwner;

		internal readonly List<Component> mComponents = new List<Component>();
		internal Transform mTransform;
		internal SceneData mScene;
		internal Func<GameObject> mPrefabBuilder;
		private bool mActiveSelf = true;

		/// <summary>
		/// Plain fields here: a tag or layer is never checked, where Unity rejects undefined tags
		/// and layers outside 0 to 31.
		/// </summary>
		public string tag = "Untagged";
		public int layer;

		public GameObject(string pName) : this(pName, new Type[0])
		{
		}

		public GameObject(string pName, params Type[] pComponents)
		{
			name = pName;
			bool lRect = Array.IndexOf(pComponents, typeof(RectTransform)) >= 0;
			mTransform = (Transform)CreateComponent(lRect ? typeof(RectTransform) : typeof(Transform));
			mScene = Engine.SceneForNewObjects;
			mScene.mRoots.Add(this);
			foreach (Type lType in pComponents)
			{
				if (lType != typeof(RectTransform) && lType != typeof(Transform))
				{
					AddComponent(lType);
				}
			}
		}

		private GameObject(string pName, Func<GameObject> pBuilder)
		{
			name = pName;
			mPrefabBuilder = pBuilder;
			mTransform = (Transform)CreateComponent(typeof(Transform));
		}

		internal static GameObject CreatePrefabAsset(string pName, Func<GameObject> pBuilder)
		{
			return new GameObject(pName, pBuilder);
		}

		public Transform transform
		{
			get { return mTransform; }
		}

		public bool activeSelf
		{
			get { return mActiveSelf; }
		}

		public bool activeInHierarchy
		{
			get
			{
				if (mDestroyed || mScene == null || !mActiveSelf)
				{
					return false;
				}
				Transform lParent = mTransform.parent;
				return (object)lParent == null || lParent.gameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool pValue)
		{
			if (mActiveSelf == pValue || mDestroyed)
			{
				return;
			}
			bool lWasActive = activeInHierarchy;
			if (!pValue && lWasActive)
			{
				Engine.DeactivateTree(this);
			}
			mActiveSelf = pValue;
			if (pValue && !lWasActive && activeInHierarchy)
			{
				Engine.ActivateTree(this);
			}
		}

		/// <summary>
		/// Compares strings only; Unity logs an error when the tag is not defined.
		/// </summary>
		public bool CompareTag(string pTag)
		{
			return tag == pTag;
		}

		internal void MoveToScene(SceneData pScene)
		{
			if (mScene != null)
			{
				mScene.mRoots.Remove(this);
			}
			SetSceneRecursive(pScene);
			pScene.mRoots.Add(this);
		}

		internal void SetSceneRecursive(SceneData pScene)
		{
			mScene = pScene;
			foreach (Transform lChild in mTransform.mChildren)
			{
				lChild.gameObject.SetSceneRecursive(pScene);
			}
		}

		private Component CreateComponent(Type pType)
		{
			GameObject lPrevious = sPendingOwner;
			sPendingOwner = this;
			Component lComponent;
			try
			{
				lComponent = (Component)Activator.CreateInstance(pType, true);
			}
			finally
			{
				sPendingOwner = lPrevious;
			}
			lComponent.mGameObject = this;
			mComponents.Add(lComponent);
			return lComponent;
		}

		public Component AddComponent(Type pType)
		{
			if (pType == typeof(RectTransform) && !(mTransform is RectTransform))
			{
				Transform lOld = mTransform;
				mComponents.Remove(lOld);
				mTransform = (Transform)CreateComponent(pType);
				mComponents.Remove(mTransform);
				mComponents.Insert(0, mTransform);
				mTransform.CopyFrom(lOld);
				lOld.mDestroyed = true;
				return mTransform;
			}
			Component lComponent = CreateComponent(pType);
			Engine.ComponentAdded(lComponent);
			return lComponent;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public T GetComponent<T>()
		{
			foreach (Component lComponent in mComponents)
			{
				if (lComponent is T && !lComponent.mDestroyed)
				{
					return (T)(object)lComponent;
				}
			}
			return default(T);
		}

		public T[] GetComponents<T>()
		{
			List<T> lResult = new List<T>();
			CollectComponents(lResult, false, true);
			return lResult.ToArray();
		}

		public T GetComponentInChildren<T>()
		{
			return GetComponentInChildren<T>(false);
		}

		public T GetComponentInChildren<T>(bool pIncludeInactive)
		{
			if (!pIncludeInactive && !activeInHierarchy)
			{
				return default(T);
			}
			T lOwn = GetComponent<T>();
			if (lOwn != null)
			{
				return lOwn;
			}
			foreach (Transform lChild in mTransform.mChildren)
			{
				T lFound = lChild.gameObject.GetComponentInChildren<T>(pIncludeInactive);
				if (lFound != null)
				{
					return lFound;
				}
			}
			return default(T);
		}

		public T[] GetComponentsInChildren<T>()
		{
			return GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool pIncludeInactive)
		{
			List<T> lResult = new List<T>();
			CollectComponents(lResult, pIncludeInactive, false);
			return lResult.ToArray();
		}

		private void CollectComponents<T>(List<T> pResult, bool pIncludeInactive, bool pSelfOnly)
		{
			if (!pSelfOnly && !pIncludeInactive && !activeInHierarchy)
			{
				return;
			}
			foreach (Component lComponent in mComponents)
			{
				if (lComponent is T && !lComponent.mDestroyed)
				{
					pResult.Add((T)(object)lComponent);
				}
			}
			if (pSelfOnly)
			{
				return;
			}
			foreach (Transform lChild in mTransform.mChildren)
			{
				lChild.gameObject.CollectComponents(pResult, pIncludeInactive, false);
			}
		}

		/// <summary>
		/// Searches inactive parents too; Unity's form without an includeInactive argument skips
		/// inactive objects.
		/// </summary>
		public T GetComponentInParent<T>()
		{
			for (Transform lCurrent = mTransform; (object)lCurrent != null; lCurrent = lCurrent.parent)
			{
				T lFound = lCurrent.gameObject.GetComponent<T>();
				if (lFound != null)
				{
					return lFound;
				}
			}
			return default(T);
		}

		/// <summary>
		/// Reaches behaviours even when the object is inactive; Unity sends no messages to inactive
		/// objects.
		/// </summary>
		public void SendMessage(string pMethodName, object pValue, SendMessageOptions pOptions)
		{
			bool lReceived = false;
			foreach (Component lComponent in mComponents.ToArray())
			{
				MonoBehaviour lBehaviour = lComponent as MonoBehaviour;
				if ((object)lBehaviour != null && !lBehaviour.mDestroyed)
				{
					lReceived |= Engine.CallMessage(lBehaviour, pMethodName, pValue);
				}
			}
			if (!lReceived && pOptions == SendMessageOptions.RequireReceiver)
			{
				Debug.LogError("SendMessage " + pMethodName + " has no receiver!");
			}
		}
	}
}
