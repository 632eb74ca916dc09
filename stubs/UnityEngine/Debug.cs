// Stand-in for Unity's Debug (UnityEngine).
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static bool Enabled = false;

		public static void Log(object pMessage)
		{
			Write("", pMessage);
		}

		public static void LogWarning(object pMessage)
		{
			Write("Warning: ", pMessage);
		}

		public static void LogError(object pMessage)
		{
			Write("Error: ", pMessage);
		}

		public static void LogException(Exception pException)
		{
			Write("Exception: ", pException);
		}

		private static void Write(string pPrefix, object pMessage)
		{
			// Silent unless Enabled is set; Unity always logs these.
			if (Enabled)
				Console.Error.WriteLine(pPrefix + (pMessage == null ? "Null" : pMessage.ToString()));
		}
	}
}
