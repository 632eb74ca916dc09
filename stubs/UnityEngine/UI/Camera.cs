// Stand-in for Unity's Camera (UnityEngine): projection settings kept as data, and Camera.main.
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public bool orthographic;

		/// <summary>The first enabled camera on an active object tagged "MainCamera", else the first enabled camera.</summary>
		public static Camera main
		{
			get
			{
				List<Camera> lCameras = new List<Camera>();
				AddCameras(SceneManager.ActiveData, lCameras);
				AddCameras(SceneManager.DontDestroyScene, lCameras);
				foreach (Camera lCamera in lCameras)
				{
					if (lCamera.CompareTag("MainCamera"))
					{
						return lCamera;
					}
				}
				return lCameras.Count > 0 ? lCameras[0] : null;
			}
		}

		private static void AddCameras(SceneData pScene, List<Camera> pCameras)
		{
			if (pScene == null)
			{
				return;
			}
			foreach (GameObject lRoot in pScene.mRoots.ToArray())
			{
				if (!lRoot.activeInHierarchy)
				{
					continue;
				}
				foreach (Camera lCamera in lRoot.GetComponentsInChildren<Camera>())
				{
					if (lCamera.isActiveAndEnabled)
					{
						pCameras.Add(lCamera);
					}
				}
			}
		}
	}
}
