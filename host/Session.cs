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
		public const float FrameTime = 1f / 60f;

		private readonly TextWriter mOut;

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
			Application.QuitRequested = false;
			Game.Register();
			SceneManager.LoadScene("000_Intro");
			Engine.RunFrame(FrameTime);
		}

		public void Wait(float pSeconds)
		{
			int lFrames = Math.Max(1, (int)Math.Round(pSeconds / FrameTime));
			for (int i = 0; i < lFrames && !Finished; i++)
			{
				Engine.RunFrame(FrameTime);
			}
		}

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

		private static T FindComponent<T>(string pName) where T : Component
		{
			GameObject lObject = Find(pName);
			if (lObject == null)
			{
				throw new ArgumentException("nothing named '" + pName + "' is on screen");
			}
			T lComponent = lObject.GetComponent<T>();
			if (lComponent == null)
			{
				throw new ArgumentException("'" + pName + "' is not a " + typeof(T).Name);
			}
			return lComponent;
		}

		/// <summary>Runs one command; returns false when the session has ended.</summary>
		public bool Execute(string pLine)
		{
			string[] lWords = pLine.Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			if (lWords.Length == 0)
			{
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
				mOut.WriteLine("! missing argument for " + lWords[0]);
			}
			catch (FormatException)
			{
				mOut.WriteLine("! bad number in: " + pLine.Trim());
			}
			return !Finished;
		}

		private static float Number(string pText)
		{
			return float.Parse(pText, CultureInfo.InvariantCulture);
		}

		private void Run(string pCommand, string[] pWords)
		{
			switch (pCommand)
			{
				case "wait":
					Wait(pWords.Length > 1 ? Number(pWords[1]) : FrameTime);
					break;
				case "click":
					if (!FindComponent<Button>(pWords[1]).Click())
					{
						throw new ArgumentException("'" + pWords[1] + "' cannot be clicked now");
					}
					Engine.RunFrame(FrameTime);
					break;
				case "key":
					KeyCode lKey = (KeyCode)Enum.Parse(typeof(KeyCode), pWords[1], true);
					Input.SetKey(lKey, true);
					Engine.RunFrame(FrameTime);
					Input.SetKey(lKey, false);
					Engine.RunFrame(FrameTime);
					break;
				case "signin":
					PlayGamesPlatform.SignInEnabled = pWords[1] == "on";
					break;
				case "quit":
					mQuit = true;
					break;
				default:
					throw new ArgumentException("unknown command '" + pCommand + "'");
			}
		}

		/// <summary>The active scene and the texts on screen, as the host prints them after each command.</summary>
		public string Screen()
		{
			StringBuilder lScreen = new StringBuilder();
			lScreen.AppendLine("[" + SceneManager.GetActiveScene().name + "]");
			List<string> lButtons = new List<string>();
			foreach (GameObject lRoot in Engine.RootObjects())
			{
				foreach (Text lText in lRoot.GetComponentsInChildren<Text>())
				{
					if (lText.enabled && !string.IsNullOrEmpty(lText.text))
					{
						GameObject lObject = lText.gameObject;
						string lName = (lObject.name == "Text" && lObject.transform.parent != null) ? lObject.transform.parent.name : lObject.name;
						lScreen.AppendLine("  " + lName + ": " + lText.text.Replace("\n", " / "));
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
			if (lButtons.Count > 0)
			{
				lScreen.AppendLine("  buttons: " + string.Join(", ", lButtons));
			}
			return lScreen.ToString();
		}
	}
}
