/*
 * Drives the game from text commands without a player. Start clears shared state, registers
 * content, loads the intro scene and runs one frame. Execute splits a line into words, sends the
 * lowercased first word to Run, and turns argument, index and number-format errors into "! " lines
 * on the output, so a bad command does not end the session. Commands find active objects by name,
 * set simulated input or call UI components, and most then run fixed frames. Screen prints the
 * active scene with its visible texts and interactable buttons. The session ends when quit sets
 * the flag or the application requests a quit.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Host
{
	/// <summary>
	/// Does the engine's part: registers the game's scenes and assets, loads the first scene, runs frames of 1/60 s and
	/// delivers what a player would, one command a line.
	/// </summary>
	public sealed class Session
	{
		/// <summary>
		/// Each frame advances by this step; Wait turns seconds into a count of these frames.
		/// </summary>
		public const float FrameTime = 1f / 60f;

		private readonly TextWriter mOut;

		/// <summary>
		/// Set only by the quit command; Finished also reads Application.QuitRequested.
		/// </summary>
		private bool mQuit;

		public bool Finished
		{
			get { return mQuit || Application.QuitRequested; }
		}

		public Session(TextWriter pOut)
		{
			mOut = pOut;
		}

		/// <summary>Clears the engine and the game's shared state, registers the build list and art, and loads the intro.</summary>
		public void Start()
		{
			GameManager.Instance.OnApplicationQuit();
			Engine.Reset();
			// Cleared here because Finished reads it, so a quit request from an earlier run would
			// otherwise end this session at once.
			Application.QuitRequested = false;
			Game.Register();
			SceneManager.LoadScene("000_Intro");
			Engine.RunFrame(FrameTime);
		}

		public void Wait(float pSeconds)
		{
			// Seconds are rounded to whole frames, at least one: 0.5 s gives 30 frames, and 0.001
			// s gives 0.06, which rounds to 0 and is raised to 1.
			int lFrames = Math.Max(1, (int)Math.Round(pSeconds / FrameTime));
			// Stops early once Finished, so a quit during a long wait runs no further frames.
			for (int i = 0; i < lFrames && !Finished; i++)
			{
				Engine.RunFrame(FrameTime);
			}
		}

		/// <summary>
		/// Searches depth first, root by root, and returns the first active object whose name
		/// matches exactly, or null.
		/// </summary>
		public static GameObject Find(string pName)
		{
			foreach (GameObject lRoot in Engine.RootObjects())
			{
				GameObject lFound = Find(lRoot, pName);
				if (lFound != null)
				{
					return lFound;
				}
			}
			return null;
		}

		private static GameObject Find(GameObject pObject, string pName)
		{
			// An inactive object hides its whole subtree, so the search does not go below it.
			if (!pObject.activeInHierarchy)
			{
				return null;
			}
			if (pObject.name == pName)
			{
				return pObject;
			}
			foreach (Transform lChild in pObject.transform)
			{
				GameObject lFound = Find(lChild.gameObject, pName);
				if (lFound != null)
				{
					return lFound;
				}
			}
			return null;
		}

		/// <summary>
		/// Same as Find, but throws ArgumentException, which Execute reports as a "! " line.
		/// </summary>
		private static GameObject FindOnScreen(string pName)
		{
			GameObject lObject = Find(pName);
			if (lObject == null)
			{
				throw new ArgumentException("nothing named '" + pName + "' is on screen");
			}
			return lObject;
		}

		/// <summary>Delivers an engine event (OnMouseDown, OnCollisionEnter2D...) to every behaviour on the object.</summary>
		private static void SendEvent(GameObject pObject, string pEvent, object pArgument = null)
		{
			foreach (MonoBehaviour lBehaviour in pObject.GetComponents<MonoBehaviour>())
			{
				Engine.SendEvent(lBehaviour, pEvent, pArgument);
			}
		}

		/// <summary>
		/// Only the first active object with the name is checked, so an earlier object with the
		/// same name but without T makes this throw even if a later one has T.
		/// </summary>
		private static T FindComponent<T>(string pName) where T : Component
		{
			T lComponent = FindOnScreen(pName).GetComponent<T>();
			if (lComponent == null)
			{
				throw new ArgumentException("'" + pName + "' is not a " + typeof(T).Name);
			}
			return lComponent;
		}

		/// <summary>Runs one command; returns false when the session has ended.</summary>
		public bool Execute(string pLine)
		{
			// The command word is matched without regard to case, but arguments keep their case,
			// so "on", "off" and "down" must be lowercase.
			string[] lWords = pLine.Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			if (lWords.Length == 0)
			{
				// A blank line runs nothing and only reports whether the session is still running.
				return !Finished;
			}
			try
			{
				Run(lWords[0].ToLowerInvariant(), lWords);
			}
			catch (ArgumentException lException)
			{
				mOut.WriteLine("! " + lException.Message);
			}
			catch (IndexOutOfRangeException)
			{
				// Raised when a command reads a word the line lacks, for example "click" on its
				// own.
				mOut.WriteLine("! missing argument for " + lWords[0]);
			}
			catch (FormatException)
			{
				// Raised by float.Parse or int.Parse on a word that is not a number.
				mOut.WriteLine("! bad number in: " + pLine.Trim());
			}
			return !Finished;
		}

		/// <summary>
		/// The invariant culture makes "0.5" parse the same on every machine; "0,5" throws
		/// FormatException.
		/// </summary>
		private static float Number(string pText)
		{
			return float.Parse(pText, CultureInfo.InvariantCulture);
		}

		private void Run(string pCommand, string[] pWords)
		{
			switch (pCommand)
			{
				case "wait":
					// "wait" on its own runs one frame; "wait 2" runs 120.
					Wait(pWords.Length > 1 ? Number(pWords[1]) : FrameTime);
					break;
				case "click":
					// When Click returns false the command fails; when it succeeds, two frames
					// run.
					if (!FindComponent<Button>(pWords[1]).Click())
					{
						throw new ArgumentException("'" + pWords[1] + "' cannot be clicked now");
					}
					Wait(2 * FrameTime);
					break;
				case "key":
					// The key name is parsed without regard to case. An unknown name makes
					// Enum.Parse throw ArgumentException. The key is down for one frame and up for
					// the next.
					KeyCode lKey = (KeyCode)Enum.Parse(typeof(KeyCode), pWords[1], true);
					Input.SetKey(lKey, true);
					Engine.RunFrame(FrameTime);
					Input.SetKey(lKey, false);
					Engine.RunFrame(FrameTime);
					break;
				case "toggle":
					Toggle lToggle = FindComponent<Toggle>(pWords[1]);
					// With a third word, only "on" sets the toggle on and any other word sets it
					// off; with no third word the toggle flips.
					lToggle.isOn = pWords.Length > 2 ? pWords[2] == "on" : !lToggle.isOn;
					Engine.RunFrame(FrameTime);
					break;
				case "select":
					FindComponent<Dropdown>(pWords[1]).value = int.Parse(pWords[2], CultureInfo.InvariantCulture);
					Engine.RunFrame(FrameTime);
					break;
				case "press":
					// The fraction defaults to 1, the right edge of a slider.
					Press(pWords[1], pWords.Length > 2 ? Number(pWords[2]) : 1f);
					Engine.RunFrame(FrameTime);
					break;
				case "release":
					Release(pWords[1]);
					Engine.RunFrame(FrameTime);
					break;
				case "tap":
					Tap(pWords[1]);
					break;
				case "touch":
					// Owner "touch" keeps this touch apart from press touches, which use the
					// control's name as owner; "touch off" removes only this one.
					SetTouch("touch", pWords[1] == "off" ? (Vector2?)null : new Vector2(Number(pWords[1]), Number(pWords[2])));
					break;
				case "mouse":
					Input.mousePosition = new Vector3(Number(pWords[1]), Number(pWords[2]), 0f);
					// Button 0 is down only when a fourth word is "down", so any other mouse
					// command releases it.
					Input.SetMouseButton(0, pWords.Length > 3 && pWords[3] == "down");
					break;
				case "axis":
					Input.SetAxis(pWords[1], Number(pWords[2]));
					break;
				case "button":
					Input.SetButton(pWords[1], pWords[2] == "down");
					Engine.RunFrame(FrameTime);
					break;
				case "move":
					// With no angle, pAngle is null and Move keeps the bike's rotation.
					Move(Number(pWords[1]), Number(pWords[2]), pWords.Length > 3 ? Number(pWords[3]) : (float?)null);
					Engine.RunFrame(FrameTime);
					break;
				case "hit":
					Hit(pWords[1], Number(pWords[2]));
					Engine.RunFrame(FrameTime);
					break;
				case "gamepads":
					string lNames = string.Join(" ", pWords, 1, pWords.Length - 1);
					// The remaining words are joined and then split on commas, so a name may
					// contain spaces: "gamepads Pad A, Pad B" gives two names, and "gamepads" on
					// its own clears the list.
					Input.JoystickNames = Array.ConvertAll(lNames.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries), pName => pName.Trim());
					break;
				case "tilt":
					// Sets only x; y and z of the acceleration become 0.
					Input.acceleration = new Vector3(Number(pWords[1]), 0f, 0f);
					break;
				case "signin":
					PlayGamesPlatform.SignInEnabled = pWords[1] == "on";
					break;
				case "quit":
					// No frame runs; Execute returns false right after this.
					mQuit = true;
					break;
				default:
					throw new ArgumentException("unknown command '" + pCommand + "'");
			}
		}

		/// <summary>
		/// Holds at most one simulated touch per owner: the name of a pressed control, or "touch".
		/// </summary>
		private readonly Dictionary<string, Touch> mTouches = new Dictionary<string, Touch>();

		private void SetTouch(string pOwner, Vector2? pPosition)
		{
			// The old touch is removed first, so pressing the same owner again replaces its touch
			// instead of adding one.
			mTouches.Remove(pOwner);
			if (pPosition.HasValue)
			{
				// The fingerId is the number of touches held by other owners at this moment.
				mTouches[pOwner] = new Touch { fingerId = mTouches.Count, position = pPosition.Value, phase = TouchPhase.Stationary };
			}
			// Input.touches is rebuilt from the dictionary after every change.
			Input.touches = new List<Touch>(mTouches.Values).ToArray();
		}

		/// <summary>Holds a finger on a touch control: a button goes down, a slider is touched at the fraction of its width.</summary>
		private void Press(string pName, float pFraction)
		{
			GameObject lObject = FindOnScreen(pName);
			TouchInputButton lButton = lObject.GetComponent<TouchInputButton>();
			if (lButton != null)
			{
				lButton.TouchInput_PointerDown();
				return;
			}
			// Mathf.Lerp clamps the fraction to 0..1. On a panel whose corners span x 960 to 1240,
			// fraction 0.5 touches x 1100 at mid height.
			Vector3[] lCorners = new Vector3[4];
			((RectTransform)lObject.transform).GetWorldCorners(lCorners);
			SetTouch(pName, new Vector2(Mathf.Lerp(lCorners[0].x, lCorners[2].x, pFraction), (lCorners[0].y + lCorners[2].y) / 2f));
		}

		private void Release(string pName)
		{
			// Uses Find instead of FindOnScreen, so releasing a control that has gone still
			// removes its touch without an error.
			GameObject lObject = Find(pName);
			TouchInputButton lButton = lObject == null ? null : lObject.GetComponent<TouchInputButton>();
			if (lButton != null)
			{
				lButton.TouchInput_PointerUp();
			}
			SetTouch(pName, null);
		}

		/// <summary>A tap on a world object: the engine's OnMouseDown, then OnMouseUp.</summary>
		private void Tap(string pName)
		{
			GameObject lObject = FindOnScreen(pName);
			SendEvent(lObject, "OnMouseDown");
			// One frame runs between the down and up events, and another after the up event.
			Engine.RunFrame(FrameTime);
			SendEvent(lObject, "OnMouseUp");
			Engine.RunFrame(FrameTime);
		}

		/// <summary>Carries the whole player where the physics would put it: the bike to x y, turned to the angle.</summary>
		public static void Move(float pX, float pY, float? pAngle)
		{
			BikeScript lBike = GameManager.Instance.Bike;
			if (lBike == null || GameManager.Instance.Player == null || !GameManager.Instance.Player.activeInHierarchy)
			{
				throw new ArgumentException("there is no player to move");
			}
			Vector3 lPivot = lBike.transform.position;
			Quaternion lTurn = Quaternion.identity;
			if (pAngle.HasValue)
			{
				// DeltaAngle gives the shortest signed turn from the current angle: from 350 to 10
				// it turns +20 degrees, not -340.
				lTurn = Quaternion.Euler(0f, 0f, Mathf.DeltaAngle(lBike.transform.eulerAngles.z, pAngle.Value));
			}
			Vector3 lTarget = new Vector3(pX, pY, lPivot.z);
			// Only the Player's direct children move: each one's offset from the bike is turned
			// and added to the target, so the parts keep their layout around the bike. The z of
			// each part comes from the bike's z.
			foreach (Transform lPart in GameManager.Instance.Player.transform)
			{
				lPart.position = lTarget + lTurn * (lPart.position - lPivot);
				lPart.rotation = lTurn * lPart.rotation;
			}
		}

		/// <summary>A hit on a body part at the given relative speed, as the physics would deliver it.</summary>
		private static void Hit(string pName, float pSpeed)
		{
			// The speed is the y of the vector passed to the collision, and its x is 0.
			SendEvent(FindOnScreen(pName), "OnCollisionEnter2D", new Collision2D(null, new Vector2(0f, pSpeed)));
		}

		/// <summary>The active scene and the texts on screen, as the host prints them after each command.</summary>
		public string Screen()
		{
			StringBuilder lScreen = new StringBuilder();
			lScreen.AppendLine("[" + SceneManager.GetActiveScene().name + "]");
			List<string> lButtons = new List<string>();
			List<Text> lTexts = new List<Text>();
			foreach (GameObject lRoot in Engine.RootObjects())
			{
				// GetComponentsInChildren skips inactive objects; disabled texts and empty texts
				// are also left out.
				foreach (Text lText in lRoot.GetComponentsInChildren<Text>())
				{
					if (lText.enabled && !string.IsNullOrEmpty(lText.text))
					{
						lTexts.Add(lText);
					}
				}
				foreach (Button lButton in lRoot.GetComponentsInChildren<Button>())
				{
					if (lButton.isActiveAndEnabled && lButton.interactable)
					{
						lButtons.Add(lButton.name);
					}
				}
			}
			// A text named "Text" takes its parent's name, so a button's caption is listed under
			// the button's name.
			List<string> lNames = lTexts.ConvertAll(pText => pText.name == "Text" ? pText.transform.parent.name : pText.name);
			for (int i = 0; i < lTexts.Count; i++)
			{
				string lName = lNames[i];
				// When two entries share a name, a text not named "Text" is prefixed with its
				// parent's name, for example "PanelTime/Label". Texts named "Text" keep only the
				// parent's name.
				if (lNames.FindAll(pName => pName == lName).Count > 1 && lTexts[i].name != "Text")
				{
					lName = lTexts[i].transform.parent.name + "/" + lName;
				}
				// Line breaks become " / " so each text prints on one line.
				lScreen.AppendLine("  " + lName + ": " + lTexts[i].text.Replace("\n", " / "));
			}
			if (lButtons.Count > 0)
			{
				lScreen.AppendLine("  buttons: " + string.Join(", ", lButtons));
			}
			return lScreen.ToString();
		}
	}
}
