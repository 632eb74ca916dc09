// Stand-in for Unity's player loop: finds the magic methods by name, runs Awake/OnEnable/Start/FixedUpdate/Update/
// coroutines/Invoke/LateUpdate/OnPostRender/OnGUI each frame, destroys at end of frame and completes scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	internal interface IEngineTick
	{
		void EngineTick();
	}

	internal interface IEngineEnable
	{
		void EngineEnable();
	}

	public static class Engine
	{
		private class PendingInvoke
		{
			public MonoBehaviour mOwner;
			public string mMethod;
			public float mTime;
		}

		private static readonly Dictionary<Type, Dictionary<string, MethodInfo>> sMethodCache = new Dictionary<Type, Dictionary<string, MethodInfo>>();
		private static List<MonoBehaviour> sBehaviours = new List<MonoBehaviour>();
		private static List<Component> sTickers = new List<Component>();
		private static List<Coroutine> sCoroutines = new List<Coroutine>();
		private static List<PendingInvoke> sInvokes = new List<PendingInvoke>();
		private static List<KeyValuePair<Object, float>> sDestroyQueue = new List<KeyValuePair<Object, float>>();
		private static float sFixedAccumulator;
		private static int sBuildDepth;

		internal static SceneData SceneForNewObjects;
		internal static bool InFixedUpdate;

		public static readonly List<Exception> Exceptions = new List<Exception>();

		static Engine()
		{
			Reset();
		}

		public static void Reset()
		{
			sBehaviours = new List<MonoBehaviour>();
			sTickers = new List<Component>();
			sCoroutines = new List<Coroutine>();
			sInvokes = new List<PendingInvoke>();
			sDestroyQueue = new List<KeyValuePair<Object, float>>();
			sFixedAccumulator = 0f;
			sBuildDepth = 0;
			Exceptions.Clear();
			Time.Reset();
			Input.Reset();
			SceneManager.Reset();
			SceneForNewObjects = SceneManager.ActiveData;
		}

		public static void RunFrame(float pDeltaTime)
		{
			Time.BeginFrame(pDeltaTime);
			RunStarts();
			sFixedAccumulator += Time.deltaTime;
			while (Time.timeScale > 0f && sFixedAccumulator >= Time.fixedDeltaTime - 1e-6f)
			{
				sFixedAccumulator -= Time.fixedDeltaTime;
				InFixedUpdate = true;
				try
				{
					CallAll("FixedUpdate");
				}
				finally
				{
					InFixedUpdate = false;
				}
			}
			RunStarts();
			CallAll("Update");
			RunCoroutines();
			RunInvokes();
			RunStarts();
			CallAll("LateUpdate");
			foreach (Component lTicker in sTickers.ToArray())
			{
				if (!lTicker.mDestroyed && lTicker.gameObject.activeInHierarchy)
				{
					Guard(((IEngineTick)lTicker).EngineTick);
				}
			}
			foreach (MonoBehaviour lBehaviour in sBehaviours.ToArray())
			{
				if (lBehaviour.mStarted && lBehaviour.isActiveAndEnabled && (object)lBehaviour.GetComponent<Camera>() != null)
				{
					Call(lBehaviour, "OnPostRender");
				}
			}
			GUI.Drawn.Clear();
			// OnGUI runs once per frame here, whereas Unity calls it several times a frame, once
			// per GUI event such as layout and repaint.
			CallAll("OnGUI");
			EndOfFrame();
			Input.EndFrame();
		}

		private static void Guard(Action pAction)
		{
			try
			{
				pAction();
			}
			catch (Exception lException)
			{
				Report(lException);
			}
		}

		private static void Report(Exception pException)
		{
			if (pException is TargetInvocationException && pException.InnerException != null)
			{
				pException = pException.InnerException;
			}
			Exceptions.Add(pException);
			Debug.LogException(pException);
		}

		private static MethodInfo FindMethod(Type pType, string pName)
		{
			Dictionary<string, MethodInfo> lMethods;
			if (!sMethodCache.TryGetValue(pType, out lMethods))
			{
				lMethods = new Dictionary<string, MethodInfo>();
				sMethodCache[pType] = lMethods;
			}
			MethodInfo lMethod;
			if (lMethods.TryGetValue(pName, out lMethod))
			{
				return lMethod;
			}
			for (Type lType = pType; lType != null && lType != typeof(MonoBehaviour); lType = lType.BaseType)
			{
				foreach (MethodInfo lCandidate in lType.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (lCandidate.Name == pName && lCandidate.GetParameters().Length <= 1 && !lCandidate.IsGenericMethod)
					{
						lMethod = lCandidate;
						break;
					}
				}
				if (lMethod != null)
				{
					break;
				}
			}
			lMethods[pName] = lMethod;
			return lMethod;
		}

		internal static object Call(MonoBehaviour pBehaviour, string pName, object pArgument = null)
		{
			MethodInfo lMethod = FindMethod(pBehaviour.GetType(), pName);
			if (lMethod == null)
			{
				return null;
			}
			try
			{
				object[] lArguments = lMethod.GetParameters().Length == 0 ? null : new object[] { pArgument };
				return lMethod.Invoke(pBehaviour, lArguments);
			}
			catch (Exception lException)
			{
				Report(lException);
				return null;
			}
		}

		internal static bool CallMessage(MonoBehaviour pBehaviour, string pName, object pArgument)
		{
			if (FindMethod(pBehaviour.GetType(), pName) == null)
			{
				return false;
			}
			Call(pBehaviour, pName, pArgument);
			return true;
		}

		/// <summary>Calls a message on a behaviour the way the engine does for input and physics events.</summary>
		public static void SendEvent(MonoBehaviour pBehaviour, string pName, object pArgument = null)
		{
			// Only active, enabled behaviours receive the message here; Unity also sends collision
			// messages to disabled MonoBehaviours.
			if (pBehaviour.isActiveAndEnabled)
			{
				Call(pBehaviour, pName, pArgument);
			}
		}

		private static void CallAll(string pName)
		{
			foreach (MonoBehaviour lBehaviour in sBehaviours.ToArray())
			{
				if (lBehaviour.mStarted && lBehaviour.isActiveAndEnabled)
				{
					Call(lBehaviour, pName);
				}
			}
		}

		private static void RunStarts()
		{
			bool lAny = true;
			while (lAny)
			{
				lAny = false;
				foreach (MonoBehaviour lBehaviour in sBehaviours.ToArray())
				{
					if (!lBehaviour.mStarted && lBehaviour.mAwoken && lBehaviour.isActiveAndEnabled)
					{
						lBehaviour.mStarted = true;
						lAny = true;
						IEnumerator lRoutine = Call(lBehaviour, "Start") as IEnumerator;
						if (lRoutine != null)
						{
							lBehaviour.StartCoroutine(lRoutine);
						}
					}
				}
			}
		}

		internal static void ComponentAdded(Component pComponent)
		{
			if (pComponent is IEngineTick)
			{
				sTickers.Add(pComponent);
			}
			MonoBehaviour lBehaviour = pComponent as MonoBehaviour;
			if ((object)lBehaviour == null)
			{
				return;
			}
			sBehaviours.Add(lBehaviour);
			if (sBuildDepth == 0 && lBehaviour.gameObject.activeInHierarchy)
			{
				AwakeBehaviour(lBehaviour);
			}
		}

		private static void AwakeBehaviour(MonoBehaviour pBehaviour)
		{
			if (!pBehaviour.mAwoken)
			{
				pBehaviour.mAwoken = true;
				Call(pBehaviour, "Awake");
			}
			if (pBehaviour.enabled && !pBehaviour.mLive && !pBehaviour.mDestroyed && pBehaviour.gameObject.activeInHierarchy)
			{
				pBehaviour.mLive = true;
				Call(pBehaviour, "OnEnable");
			}
		}

		private static void DisableBehaviour(MonoBehaviour pBehaviour)
		{
			if (pBehaviour.mLive)
			{
				pBehaviour.mLive = false;
				Call(pBehaviour, "OnDisable");
			}
			// Disabling a behaviour also stops its coroutines here; in Unity disabling alone
			// leaves them running, and only deactivating the object or destroying the behaviour
			// stops them.
			StopCoroutines(pBehaviour);
		}

		internal static void ActivateTree(GameObject pObject)
		{
			if (sBuildDepth > 0 || !pObject.activeInHierarchy)
			{
				return;
			}
			foreach (Component lComponent in pObject.mComponents.ToArray())
			{
				if (lComponent is IEngineEnable)
				{
					((IEngineEnable)lComponent).EngineEnable();
				}
			}
			foreach (Component lComponent in pObject.mComponents.ToArray())
			{
				MonoBehaviour lBehaviour = lComponent as MonoBehaviour;
				if ((object)lBehaviour != null && !lBehaviour.mDestroyed)
				{
					AwakeBehaviour(lBehaviour);
				}
			}
			foreach (Transform lChild in pObject.transform.mChildren.ToArray())
			{
				ActivateTree(lChild.gameObject);
			}
		}

		internal static void DeactivateTree(GameObject pObject)
		{
			if (!pObject.activeSelf)
			{
				return;
			}
			foreach (Component lComponent in pObject.mComponents.ToArray())
			{
				MonoBehaviour lBehaviour = lComponent as MonoBehaviour;
				if ((object)lBehaviour != null)
				{
					DisableBehaviour(lBehaviour);
				}
			}
			foreach (Transform lChild in pObject.transform.mChildren.ToArray())
			{
				DeactivateTree(lChild.gameObject);
			}
		}

		internal static void EnabledChanged(Behaviour pBehaviour)
		{
			MonoBehaviour lBehaviour = pBehaviour as MonoBehaviour;
			if ((object)lBehaviour == null || !lBehaviour.mAwoken)
			{
				return;
			}
			if (lBehaviour.enabled)
			{
				AwakeBehaviour(lBehaviour);
			}
			else
			{
				DisableBehaviour(lBehaviour);
			}
		}

		/// <summary>Runs a builder with Awake held back, then awakes what it built that is active.</summary>
		internal static T Build<T>(Func<T> pBuilder, SceneData pScene) where T : class
		{
			SceneData lPreviousScene = SceneForNewObjects;
			SceneForNewObjects = pScene;
			sBuildDepth++;
			T lResult;
			try
			{
				lResult = pBuilder();
			}
			finally
			{
				sBuildDepth--;
				SceneForNewObjects = lPreviousScene;
			}
			return lResult;
		}

		internal static GameObject InstantiatePrefab(GameObject pPrefab)
		{
			GameObject lObject = Build(pPrefab.mPrefabBuilder, SceneManager.ActiveData);
			lObject.name = pPrefab.name + "(Clone)";
			ActivateTree(lObject);
			return lObject;
		}

		internal static void LoadScene(SceneData pScene, Action pBuilder)
		{
			Build<object>(() => { pBuilder(); return null; }, pScene);
			foreach (GameObject lRoot in pScene.mRoots.ToArray())
			{
				ActivateTree(lRoot);
			}
		}

		internal static void ScheduleDestroy(Object pObject, float pDelay)
		{
			sDestroyQueue.Add(new KeyValuePair<Object, float>(pObject, Time.time + pDelay));
		}

		internal static void DestroyNow(Object pObject)
		{
			if (pObject.mDestroyed)
			{
				return;
			}
			GameObject lObject = pObject as GameObject;
			if ((object)lObject != null)
			{
				if (lObject.activeInHierarchy)
				{
					DeactivateTree(lObject);
				}
				Transform lParent = lObject.transform.parent;
				if ((object)lParent != null)
				{
					lParent.mChildren.Remove(lObject.transform);
				}
				else if (lObject.mScene != null)
				{
					lObject.mScene.mRoots.Remove(lObject);
				}
				MarkDestroyed(lObject);
				return;
			}
			Component lComponent = pObject as Component;
			if ((object)lComponent != null)
			{
				MonoBehaviour lBehaviour = lComponent as MonoBehaviour;
				if ((object)lBehaviour != null)
				{
					DisableBehaviour(lBehaviour);
					if (lBehaviour.mAwoken)
					{
						Call(lBehaviour, "OnDestroy");
					}
				}
				lComponent.mDestroyed = true;
				lComponent.gameObject.mComponents.Remove(lComponent);
				return;
			}
			pObject.mDestroyed = true;
		}

		private static void MarkDestroyed(GameObject pObject)
		{
			foreach (Transform lChild in pObject.transform.mChildren.ToArray())
			{
				MarkDestroyed(lChild.gameObject);
			}
			foreach (Component lComponent in pObject.mComponents)
			{
				MonoBehaviour lBehaviour = lComponent as MonoBehaviour;
				if ((object)lBehaviour != null && lBehaviour.mAwoken)
				{
					Call(lBehaviour, "OnDestroy");
				}
				lComponent.mDestroyed = true;
			}
			pObject.mDestroyed = true;
		}

		private static void EndOfFrame()
		{
			float lNow = Time.time;
			foreach (KeyValuePair<Object, float> lEntry in sDestroyQueue.ToArray())
			{
				if (lEntry.Value <= lNow + 1e-6f)
				{
					sDestroyQueue.Remove(lEntry);
					DestroyNow(lEntry.Key);
				}
			}
			SceneManager.CompletePendingLoads();
			sBehaviours.RemoveAll(pBehaviour => pBehaviour.mDestroyed);
			sTickers.RemoveAll(pTicker => pTicker.mDestroyed);
		}

		/// <summary>The root objects of the active scene, then those kept by DontDestroyOnLoad.</summary>
		public static GameObject[] RootObjects()
		{
			List<GameObject> lRoots = new List<GameObject>(SceneManager.ActiveData.mRoots);
			lRoots.AddRange(SceneManager.DontDestroyScene.mRoots);
			return lRoots.FindAll(pRoot => !pRoot.mDestroyed).ToArray();
		}

		internal static Coroutine StartCoroutine(MonoBehaviour pOwner, IEnumerator pRoutine)
		{
			Coroutine lCoroutine = new Coroutine(pOwner, pRoutine);
			sCoroutines.Add(lCoroutine);
			Step(lCoroutine);
			return lCoroutine;
		}

		private static void Step(Coroutine pCoroutine)
		{
			try
			{
				if (pCoroutine.mRoutine.MoveNext())
				{
					pCoroutine.mWaitingFor = pCoroutine.mRoutine.Current;
					pCoroutine.mResumeFrame = Time.frameCount + 1;
					WaitForSeconds lWait = pCoroutine.mWaitingFor as WaitForSeconds;
					if (lWait != null)
					{
						pCoroutine.mResumeTime = Time.time + lWait.mSeconds;
					}
					return;
				}
			}
			catch (Exception lException)
			{
				Report(lException);
			}
			pCoroutine.mDone = true;
			sCoroutines.Remove(pCoroutine);
		}

		private static bool IsReady(Coroutine pCoroutine)
		{
			object lWaitingFor = pCoroutine.mWaitingFor;
			if (lWaitingFor is WaitForSeconds)
			{
				return Time.time >= pCoroutine.mResumeTime - 1e-6f;
			}
			if (lWaitingFor is AsyncOperation)
			{
				return ((AsyncOperation)lWaitingFor).isDone;
			}
			if (lWaitingFor is Coroutine)
			{
				return ((Coroutine)lWaitingFor).mDone;
			}
			return Time.frameCount >= pCoroutine.mResumeFrame;
		}

		private static void RunCoroutines()
		{
			foreach (Coroutine lCoroutine in sCoroutines.ToArray())
			{
				if (lCoroutine.mDone)
				{
					continue;
				}
				if (lCoroutine.mOwner.mDestroyed || !lCoroutine.mOwner.gameObject.activeInHierarchy)
				{
					StopCoroutine(lCoroutine);
				}
				else if (IsReady(lCoroutine))
				{
					Step(lCoroutine);
				}
			}
		}

		internal static void StopCoroutine(Coroutine pCoroutine)
		{
			if (pCoroutine != null)
			{
				pCoroutine.mDone = true;
				sCoroutines.Remove(pCoroutine);
			}
		}

		internal static void StopCoroutines(MonoBehaviour pOwner)
		{
			foreach (Coroutine lCoroutine in sCoroutines.ToArray())
			{
				if ((object)lCoroutine.mOwner == (object)pOwner)
				{
					StopCoroutine(lCoroutine);
				}
			}
		}

		internal static void AddInvoke(MonoBehaviour pOwner, string pMethod, float pDelay)
		{
			sInvokes.Add(new PendingInvoke { mOwner = pOwner, mMethod = pMethod, mTime = Time.time + pDelay });
		}

		private static void RunInvokes()
		{
			foreach (PendingInvoke lInvoke in sInvokes.ToArray())
			{
				if (lInvoke.mOwner.mDestroyed)
				{
					sInvokes.Remove(lInvoke);
				}
				else if (Time.time >= lInvoke.mTime - 1e-6f)
				{
					sInvokes.Remove(lInvoke);
					Call(lInvoke.mOwner, lInvoke.mMethod);
				}
			}
		}
	}
}
