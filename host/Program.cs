/*
 * Runs a text session on the console; the "--signed-out" argument turns sign-in off. Each input
 * line is echoed and executed, and the screen is printed again whenever Execute returns true. This
 * repeats until the session finishes or input ends.
 */
using System;
using GooglePlayGames;

namespace Host
{
	public static class Program
	{
		public static int Main(string[] pArgs)
		{
			foreach (string lArg in pArgs)
			{
				if (lArg == "--signed-out")
				{
					PlayGamesPlatform.SignInEnabled = false;
				}
			}
			Session lSession = new Session(Console.Out);
			lSession.Start();
			Console.Write(lSession.Screen());
			string lLine;
			while (!lSession.Finished && (lLine = Console.ReadLine()) != null)
			{
				Console.WriteLine("> " + lLine.Trim());
				if (lSession.Execute(lLine))
				{
					Console.Write(lSession.Screen());
				}
			}
			return 0;
		}
	}
}
