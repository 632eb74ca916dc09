// Stand-in for Unity's UnityEngine.Object: names, Unity's null semantics, Destroy, DontDestroyOnLoad, Instantiate.
using System;

namespace UnityEngine
{
	public class Object
	{
		private static int sNextInstanceID = 1;

		internal bool mDestroyed;
		private string mName = "";
		private readonly int mInstanceID = sNextInstanceID++;

		public virtual string name
		{
			get { return mName; }
			set { mName = value; }
		}

		private static bool IsNull(Object pObject)
		{
			return ((object)pObject == null) || pObject.mDestroyed;
		}

		public static bool operator ==(Object pA, Object pB)
		{
			bool lANull = IsNull(pA);
			bool lBNull = IsNull(pB);
			if (lANull || lBNull)
			{
				return lANull && lBNull;
			}
			return ReferenceEquals(pA, pB);
		}

		public static bool operator !=(Object pA, Object pB)
		{
			return !(pA == pB);
		}

		public static implicit operator bool(Object pObject)
		{
			return !IsNull(pObject);
		}

		public override bool Equals(object pOther)
		{
			Object lOther = pOther as Object;
			if (pOther != null && (object)lOther == null)
			{
				return false;
			}
			return this == lOther;
		}

		public override int GetHashCode()
		{
			return mInstanceID;
		}

		public override string ToString()
		{
			return name + " (" + GetType().Name + ")";
		}

		public static void Destroy(Object pObject)
		{
			Destroy(pObject, 0f);
		}

		public static void Destroy(Object pObject, float pDelay)
		{
			if (IsNull(pObject))
			{
				return;
			}
			Engine.ScheduleDestroy(pObject, pDelay);
		}

		public static void DontDestroyOnLoad(Object pTarget)
		{
			GameObject lObject = pTarget as GameObject;
			if ((object)lObject == null && pTarget is Component)
			{
				lObject = ((Component)pTarget).gameObject;
			}
			if (IsNull(lObject))
			{
				return;
			}
			// This stub moves the hierarchy's root; Unity applies DontDestroyOnLoad only to root
			// objects and warns for a child.
			lObject.transform.root.gameObject.MoveToScene(SceneManagement.SceneManager.DontDestroyScene);
		}

		public static Object Instantiate(Object pOriginal)
		{
			if (IsNull(pOriginal))
			{
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			GameObject lObject = pOriginal as GameObject;
			if ((object)lObject != null && lObject.mPrefabBuilder != null)
			{
				return Engine.InstantiatePrefab(lObject);
			}
			// Only registered prefabs can be instantiated here; Unity clones any object, including
			// scene objects and components.
			throw new NotSupportedException("Only registered prefabs can be instantiated: " + pOriginal.name);
		}
	}
}
