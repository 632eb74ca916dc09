// Stand-in for Unity's Application, RuntimePlatform and SystemLanguage (UnityEngine).
using System;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXPlayer,
		WindowsPlayer,
		IPhonePlayer,
		Android,
		LinuxPlayer
	}

	public enum SystemLanguage
	{
		English,
		Spanish,
		French,
		German,
		Portuguese,
		Italian
	}

	public static class Application
	{
		private static string mPersistentDataPath;
		private static RuntimePlatform mPlatform = DesktopPlatform();

		public static bool QuitRequested = false;

		public static event Action Quitting;

		/// <summary>
		/// Settable here, unlike Unity's read-only platform; it starts from the host OS.
		/// </summary>
		public static RuntimePlatform platform
		{
			get { return mPlatform; }
			set { mPlatform = value; }
		}

		public static SystemLanguage systemLanguage
		{
			get
			{
				CultureInfo lCulture = CultureInfo.CurrentUICulture;
				if (lCulture == null || lCulture.TwoLetterISOLanguageName == "iv")
					lCulture = CultureInfo.CurrentCulture;
				switch (lCulture.TwoLetterISOLanguageName)
				{
				case "es":
					return SystemLanguage.Spanish;
				case "fr":
					return SystemLanguage.French;
				case "de":
					return SystemLanguage.German;
				case "pt":
					return SystemLanguage.Portuguese;
				case "it":
					return SystemLanguage.Italian;
				default:
					return SystemLanguage.English;
				}
			}
		}

		public static string persistentDataPath
		{
			get
			{
				if (string.IsNullOrEmpty(mPersistentDataPath))
					mPersistentDataPath = DefaultDataPath();
				Directory.CreateDirectory(mPersistentDataPath);
				return mPersistentDataPath;
			}
			set { mPersistentDataPath = value; }
		}

		/// <summary>
		/// Only prints the URL; Unity opens it.
		/// </summary>
		public static void OpenURL(string pUrl)
		{
			Console.WriteLine("OpenURL: " + pUrl);
		}

		/// <summary>
		/// Does not end the process as Unity does; it sets QuitRequested and raises Quitting at
		/// once.
		/// </summary>
		public static void Quit()
		{
			QuitRequested = true;
			Action lHandlers = Quitting;
			if (lHandlers != null)
				lHandlers();
		}

		private static RuntimePlatform DesktopPlatform()
		{
			if (OperatingSystem.IsWindows())
				return RuntimePlatform.WindowsPlayer;
			if (OperatingSystem.IsMacOS())
				return RuntimePlatform.OSXPlayer;
			return RuntimePlatform.LinuxPlayer;
		}

		private static string DefaultDataPath()
		{
			string lBase = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.DoNotVerify);
			if (string.IsNullOrEmpty(lBase))
				lBase = Path.GetTempPath();
			return Path.Combine(lBase, "motorbike-trial");
		}
	}
}
