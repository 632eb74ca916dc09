/*
 * Creates GameObjects with the given components under an optional parent, then adds UI pieces,
 * audio sources, a tagged camera and per-location sprites to them. Label, Button, Image and Child
 * are all built on the Transform overload of Object, so they all parent objects the same way.
 * Button puts a Label named "Text" inside itself. Label adds a LocalizedString only when it is
 * given a string ID other than None.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Host
{
	/// <summary>Small helpers the scene and prefab builders share to make objects, labels and wired controls.</summary>
	public static class Build
	{
		public static GameObject Object(string pName, Transform pParent, params Type[] pComponents)
		{
			GameObject lObject = new GameObject(pName, pComponents);
			if (pParent != null)
			{
				// Passing false keeps the new object's local transform as created, so a child
				// starts at its parent's origin until Child or At moves it.
				lObject.transform.SetParent(pParent, false);
			}
			return lObject;
		}

		public static GameObject Object(string pName, GameObject pParent, params Type[] pComponents)
		{
			// A null GameObject becomes a null Transform, which makes a root object. Callers
			// passing a literal null write (Transform)null because both overloads would accept it.
			return Object(pName, pParent == null ? null : pParent.transform, pComponents);
		}

		/// <summary>An object placed at x y relative to its parent.</summary>
		public static GameObject Child(string pName, GameObject pParent, float pX, float pY, params Type[] pComponents)
		{
			GameObject lChild = Object(pName, pParent, pComponents);
			lChild.transform.localPosition = new Vector3(pX, pY, 0f);
			return lChild;
		}

		public static GameObject At(GameObject pObject, float pX, float pY)
		{
			pObject.transform.position = new Vector3(pX, pY, 0f);
			return pObject;
		}

		public static Text Label(GameObject pParent, string pName, string pText, LocalizedStringCollection.eStringID pStringID = LocalizedStringCollection.eStringID.None)
		{
			GameObject lObject = Object(pName, pParent, typeof(RectTransform));
			Text lText = lObject.AddComponent<Text>();
			lText.text = pText;
			if (pStringID != LocalizedStringCollection.eStringID.None)
			{
				lObject.AddComponent<LocalizedString>().StringID = pStringID;
			}
			return lText;
		}

		public static Button Button(GameObject pParent, string pName, UnityAction pHandler, string pLabel = null, LocalizedStringCollection.eStringID pStringID = LocalizedStringCollection.eStringID.None)
		{
			GameObject lObject = Object(pName, pParent, typeof(RectTransform));
			lObject.AddComponent<Image>();
			Button lButton = lObject.AddComponent<Button>();
			if (pHandler != null)
			{
				lButton.onClick.AddListener(pHandler);
			}
			if (pLabel != null)
			{
				// An empty string still creates the label; only null skips it.
				Label(lObject, "Text", pLabel, pStringID);
			}
			return lButton;
		}

		public static Image Image(GameObject pParent, string pName)
		{
			return Object(pName, pParent, typeof(RectTransform)).AddComponent<Image>();
		}

		/// <summary>Fills a script's location logo fields (IguazuSprite ... ChinaSprite), one per WorldMap location.</summary>
		public static void SetLocationLogos(MonoBehaviour pScript, string pSpritePrefix)
		{
			foreach (WorldMap.eLocation lLocation in Enum.GetValues(typeof(WorldMap.eLocation)))
			{
				if (lLocation != WorldMap.eLocation.None)
				{
					// The script needs a public field named after each location except None. For
					// example, Iguazu fills IguazuSprite with a sprite named pSpritePrefix +
					// "Iguazu". If a field is missing, GetField returns null and SetValue throws.
					pScript.GetType().GetField(lLocation + "Sprite").SetValue(pScript, Sprite.CreatePlaceholder(pSpritePrefix + lLocation));
				}
			}
		}

		public static AudioSource Audio(GameObject pObject, string pClip, float pLength, bool pLoop = false)
		{
			AudioSource lSource = pObject.AddComponent<AudioSource>();
			lSource.clip = new AudioClip(pClip, pLength);
			lSource.playOnAwake = false;
			lSource.loop = pLoop;
			return lSource;
		}

		public static Camera Camera(string pName = "Main Camera")
		{
			GameObject lObject = new GameObject(pName);
			// Camera.main finds cameras by this tag.
			lObject.tag = "MainCamera";
			return lObject.AddComponent<Camera>();
		}
	}
}
