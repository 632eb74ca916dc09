/*
 * Resets shared state before each test. The constructor makes a uniquely named temporary folder,
 * points Application.persistentDataPath at it, clears static caches and flags held by game
 * classes, seeds Random and resets the engine, and Dispose deletes the folder again. Parallel runs
 * are turned off for the whole assembly because all of this state is static. StartGame and
 * StartRound give a Session whose output is discarded, and TextOf and LabelOf read UI text from
 * objects found by name.
 */
using System;
using System.IO;
using System.Reflection;
using GooglePlayGames;
using Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	/// <summary>Gives each test its own data folder and a fresh engine, sign-in stand-in and game state.</summary>
	public abstract class GameTest : IDisposable
	{
		protected readonly string mDataPath;

		protected GameTest()
		{
			mDataPath = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(mDataPath);
			// The PlayerPrefs stub reloads its values whenever this path changes, so a test never
			// sees prefs saved by an earlier test.
			Application.persistentDataPath = mDataPath;
			PlayGamesPlatform.Reset();
			GooglePlayWrapper.mPlatform = null;
			GooglePlayWrapper.LeaderBoardsCache.Clear();
			GooglePlayWrapper.UserProfilesCache.Clear();
			UserProgress.mCurrentEventTimesSeconds.Clear();
			UserProgress.mLeaderboardRanks.Clear();
			SetStatic(typeof(UserSettings), "mSettingsLoaded", false);
			SetStatic(typeof(Purchaser), "m_StoreController", null);
			SetStatic(typeof(Purchaser), "m_StoreExtensionProvider", null);
			WorldMap.mIsChangingBetweenStages = false;
			WorldMapPlane.mLocationToSetWhenStart = WorldMap.eLocation.None;
			LocalizedString.CurLanguage = LocalizedStringCollection.eLanguage.English;
			BikeScript.BikeInputEnabled = true;
			PlayerRelocator.mRecoverInNextFrame = false;
			MainCameraScript.TakeScreenShotAtNextFrame_FileName = string.Empty;
			// A fixed seed makes random draws repeat from run to run.
			UnityEngine.Random.InitState(1);
			GameManager.Instance.OnApplicationQuit();
			Engine.Reset();
		}

		protected static void SetStatic(Type pType, string pField, object pValue)
		{
			// GetField gives null for a misspelt or renamed field, and the SetValue call then
			// throws, which fails every test's setup.
			pType.GetField(pField, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).SetValue(null, pValue);
		}

		protected static string TextOf(string pName)
		{
			return Session.Find(pName).GetComponent<Text>().text;
		}

		protected static string LabelOf(string pButton)
		{
			// Reads the child named "Text" of a button, which holds its caption; TextOf reads the
			// Text on the named object itself.
			return Session.Find(pButton).transform.Find("Text").GetComponent<Text>().text;
		}

		protected Session StartGame()
		{
			Session lSession = new Session(TextWriter.Null);
			lSession.Start();
			return lSession;
		}

		/// <summary>Starts the game, goes to the main menu, loads a round as the world map would and waits for green.</summary>
		protected Session StartRound(string pScene = "08_Iguazu_0")
		{
			Session lSession = StartGame();
			lSession.Wait(4f);
			GameManager.Instance.LoadScene(pScene);
			lSession.Wait(5f);
			return lSession;
		}

		public void Dispose()
		{
			// The deletion is recursive, so it removes everything the test wrote there, including
			// the prefs file.
			Directory.Delete(mDataPath, true);
		}
	}
}
