// Stand-in for Unity's UnityEngine.SceneManagement: the build list the host registers, scene loads completed at the end
// of the frame, the active scene and activeSceneChanged.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
	internal sealed class SceneData
	{
		public readonly string mName;
		public readonly int mBuildIndex;
		public readonly List<GameObject> mRoots = new List<GameObject>();

		public SceneData(string pName, int pBuildIndex)
		{
			mName = pName;
			mBuildIndex = pBuildIndex;
		}
	}

	public struct Scene
	{
		private readonly SceneData mData;

		internal Scene(SceneData pData)
		{
			mData = pData;
		}

		public string name
		{
			get { return mData == null ? null : mData.mName; }
		}

		public int buildIndex
		{
			get { return mData == null ? -1 : mData.mBuildIndex; }
		}

		public GameObject[] GetRootGameObjects()
		{
			// An invalid scene gives an empty array in this stub; Unity throws an
			// ArgumentException for it.
			return mData == null ? new GameObject[0] : mData.mRoots.FindAll(pRoot => !pRoot.mDestroyed).ToArray();
		}

		public override bool Equals(object pOther)
		{
			return pOther is Scene && ((Scene)pOther).mData == mData;
		}

		public override int GetHashCode()
		{
			return mData == null ? 0 : mData.GetHashCode();
		}
	}

	public static class SceneManager
	{
		private class PendingLoad
		{
			public int mIndex;
			public AsyncOperation mOperation;
		}

		private static readonly List<KeyValuePair<string, Action>> sBuildList = new List<KeyValuePair<string, Action>>();
		private static readonly List<PendingLoad> sPending = new List<PendingLoad>();

		internal static SceneData ActiveData;
		internal static SceneData DontDestroyScene;

		public static event UnityAction<Scene, Scene> activeSceneChanged;

		internal static void Reset()
		{
			sPending.Clear();
			activeSceneChanged = null;
			ActiveData = new SceneData("Untitled", -1);
			DontDestroyScene = new SceneData("DontDestroyOnLoad", -1);
		}

		/// <summary>Adds a scene to the build list, in build order, with the builder that creates its root objects.</summary>
		public static void RegisterScene(string pName, Action pBuilder)
		{
			sBuildList.RemoveAll(pEntry => pEntry.Key == pName);
			sBuildList.Add(new KeyValuePair<string, Action>(pName, pBuilder));
		}

		public static void ClearBuildList()
		{
			sBuildList.Clear();
		}

		internal static string GetBuildSceneName(int pIndex)
		{
			return (pIndex >= 0 && pIndex < sBuildList.Count) ? sBuildList[pIndex].Key : null;
		}

		private static int IndexOf(string pName)
		{
			int lIndex = sBuildList.FindIndex(pEntry => pEntry.Key == pName);
			if (lIndex < 0)
			{
				// Unknown names throw in this stub; Unity logs this as an error and loads nothing.
				throw new ArgumentException("Scene '" + pName + "' couldn't be loaded because it has not been added to the build settings.");
			}
			return lIndex;
		}

		public static Scene GetActiveScene()
		{
			return new Scene(ActiveData);
		}

		public static void LoadScene(string pName)
		{
			LoadScene(IndexOf(pName));
		}

		public static void LoadScene(int pIndex)
		{
			Queue(pIndex);
		}

		public static AsyncOperation LoadSceneAsync(string pName)
		{
			return Queue(IndexOf(pName));
		}

		public static AsyncOperation LoadSceneAsync(int pIndex)
		{
			return Queue(pIndex);
		}

		private static AsyncOperation Queue(int pIndex)
		{
			if (pIndex < 0 || pIndex >= sBuildList.Count)
			{
				throw new ArgumentException("Scene with build index " + pIndex + " couldn't be loaded.");
			}
			PendingLoad lLoad = new PendingLoad { mIndex = pIndex, mOperation = new AsyncOperation() };
			sPending.Add(lLoad);
			return lLoad.mOperation;
		}

		internal static void CompletePendingLoads()
		{
			while (sPending.Count > 0)
			{
				PendingLoad lLoad = sPending[0];
				sPending.RemoveAt(0);
				SceneData lOld = ActiveData;
				foreach (GameObject lRoot in lOld.mRoots.ToArray())
				{
					Engine.DestroyNow(lRoot);
				}
				SceneData lNew = new SceneData(sBuildList[lLoad.mIndex].Key, lLoad.mIndex);
				ActiveData = lNew;
				Engine.SceneForNewObjects = lNew;
				Engine.LoadScene(lNew, sBuildList[lLoad.mIndex].Value);
				lLoad.mOperation.isDone = true;
				if (activeSceneChanged != null)
				{
					activeSceneChanged(new Scene(lOld), new Scene(lNew));
				}
			}
		}
	}

	public static class SceneUtility
	{
		public static string GetScenePathByBuildIndex(int pIndex)
		{
			string lName = SceneManager.GetBuildSceneName(pIndex);
			// The path here is always built from the registered name under Assets/Scenes; Unity
			// returns the scene's real project path.
			return lName == null ? "" : "Assets/Scenes/" + lName + ".unity";
		}
	}
}
