// Stand-in for Unity's Transform and RectTransform: hierarchy in child order, Find by path, pose composed through parents.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> mChildren = new List<Transform>();
		private Transform mParent;

		public Vector3 localPosition = Vector3.zero;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		protected Transform()
		{
		}

		internal virtual void CopyFrom(Transform pOther)
		{
			localPosition = pOther.localPosition;
			localRotation = pOther.localRotation;
			localScale = pOther.localScale;
			mParent = pOther.mParent;
			if ((object)mParent != null)
			{
				int lIndex = mParent.mChildren.IndexOf(pOther);
				mParent.mChildren[lIndex] = this;
			}
			mChildren.AddRange(pOther.mChildren);
			foreach (Transform lChild in mChildren)
			{
				lChild.mParent = this;
			}
		}

		public Transform parent
		{
			get { return mParent; }
			set { SetParent(value, true); }
		}

		public void SetParent(Transform pParent, bool pWorldPositionStays)
		{
			if ((object)pParent == (object)mParent)
			{
				return;
			}
			GameObject lObject = gameObject;
			bool lWasActive = lObject.activeInHierarchy;
			Vector3 lPosition = position;
			Quaternion lRotation = rotation;
			Vector3 lScale = lossyScale;
			if ((object)mParent != null)
			{
				mParent.mChildren.Remove(this);
			}
			else if (lObject.mScene != null)
			{
				lObject.mScene.mRoots.Remove(lObject);
			}
			mParent = pParent;
			if ((object)pParent != null)
			{
				pParent.mChildren.Add(this);
				lObject.SetSceneRecursive(pParent.gameObject.mScene);
			}
			else if (lObject.mScene != null)
			{
				lObject.mScene.mRoots.Add(lObject);
			}
			if (pWorldPositionStays)
			{
				position = lPosition;
				rotation = lRotation;
				Vector3 lParentScale = (object)pParent != null ? pParent.lossyScale : Vector3.one;
				localScale = new Vector3(Divide(lScale.x, lParentScale.x), Divide(lScale.y, lParentScale.y), Divide(lScale.z, lParentScale.z));
			}
			bool lIsActive = lObject.activeInHierarchy;
			if (lWasActive && !lIsActive)
			{
				Engine.DeactivateTree(lObject);
			}
			else if (!lWasActive && lIsActive)
			{
				Engine.ActivateTree(lObject);
			}
		}

		private static float Divide(float pA, float pB)
		{
			return pB == 0f ? pA : pA / pB;
		}

		public Transform root
		{
			get
			{
				Transform lCurrent = this;
				while ((object)lCurrent.mParent != null)
				{
					lCurrent = lCurrent.mParent;
				}
				return lCurrent;
			}
		}

		public Transform Find(string pPath)
		{
			Transform lCurrent = this;
			foreach (string lName in pPath.Split('/'))
			{
				Transform lNext = null;
				foreach (Transform lChild in lCurrent.mChildren)
				{
					if (!lChild.mDestroyed && lChild.gameObject.name == lName)
					{
						lNext = lChild;
						break;
					}
				}
				if ((object)lNext == null)
				{
					return null;
				}
				lCurrent = lNext;
			}
			return lCurrent;
		}

		public IEnumerator GetEnumerator()
		{
			// Enumeration walks a copy of the child list, so reparenting inside a foreach does not
			// shift it; Unity enumerates the live children by index.
			return mChildren.ToArray().GetEnumerator();
		}

		public Matrix4x4 localToWorldMatrix
		{
			get
			{
				Matrix4x4 lLocal = Matrix4x4.TRS(localPosition, localRotation, localScale);
				return (object)mParent == null ? lLocal : mParent.localToWorldMatrix * lLocal;
			}
		}

		public Matrix4x4 worldToLocalMatrix
		{
			get { return localToWorldMatrix.inverse; }
		}

		public Vector3 position
		{
			get { return (object)mParent == null ? localPosition : mParent.localToWorldMatrix.MultiplyPoint3x4(localPosition); }
			set { localPosition = (object)mParent == null ? value : mParent.worldToLocalMatrix.MultiplyPoint3x4(value); }
		}

		public Quaternion rotation
		{
			get { return (object)mParent == null ? localRotation : mParent.rotation * localRotation; }
			set { localRotation = (object)mParent == null ? value : Quaternion.Inverse(mParent.rotation) * value; }
		}

		public Vector3 lossyScale
		{
			get { return (object)mParent == null ? localScale : Vector3.Scale(mParent.lossyScale, localScale); }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 up
		{
			get { return rotation * Vector3.up; }
		}

		public Vector3 right
		{
			get { return rotation * Vector3.right; }
		}
	}

	public sealed class RectTransform : Transform
	{
		public Vector2 sizeDelta = new Vector2(100f, 100f);
		public Vector2 pivot = new Vector2(0.5f, 0.5f);

		private RectTransform()
		{
		}

		public Vector2 anchoredPosition
		{
			// This stub takes the x and y of localPosition; Unity measures anchoredPosition from
			// the anchor reference point, and this stub has no anchors.
			get { return new Vector2(localPosition.x, localPosition.y); }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}

		public Rect rect
		{
			// The rect here comes from sizeDelta and pivot alone; Unity also folds the anchors and
			// the parent's size into it.
			get { return new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y); }
		}

		public void GetWorldCorners(Vector3[] pCorners)
		{
			Rect lRect = rect;
			Matrix4x4 lMatrix = localToWorldMatrix;
			pCorners[0] = lMatrix.MultiplyPoint3x4(new Vector3(lRect.xMin, lRect.yMin, 0f));
			pCorners[1] = lMatrix.MultiplyPoint3x4(new Vector3(lRect.xMin, lRect.yMax, 0f));
			pCorners[2] = lMatrix.MultiplyPoint3x4(new Vector3(lRect.xMax, lRect.yMax, 0f));
			pCorners[3] = lMatrix.MultiplyPoint3x4(new Vector3(lRect.xMax, lRect.yMin, 0f));
		}
	}
}
