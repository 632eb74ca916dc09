/*
 * Covers the start of the game through a host Session: the intro, the Google Play Games sign-in
 * and the main menu. Signed in, the intro gives way to the main menu within about four seconds;
 * with PlayGamesPlatform.SignInEnabled cleared it waits about six, and the menu shows a sign-in
 * prompt that succeeds once sign-in is turned back on.
 */
using System;
using GooglePlayGames;
using Host;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	/// <summary>The intro, the Google Play sign-in and the main menu.</summary>
	public class StartTests : GameTest
	{
		[Fact]
		public void IntroSignsInAndGoesToTheMainMenu()
		{
			Session lSession = StartGame();
			lSession.Wait(2.9f);
			Assert.Equal("000_Intro", SceneManager.GetActiveScene().name);
			lSession.Wait(1f);
			Assert.Equal("000_MainMenuFinal", SceneManager.GetActiveScene().name);
			Assert.Equal("User: " + PlayGamesPlatform.Instance.localUser.userName, TextOf("TextUserData"));
			Assert.Null(Session.Find("PanelUserNotLoggedIn"));
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void MainMenuHidesThePassAndItsButtonsLeadOn()
		{
			Session lSession = StartGame();
			lSession.Wait(4f);
			Assert.Null(Session.Find("ImageLegendsPass"));

			lSession.Execute("click ButtonFollowUs");
			// Follow Us stores today's date as the page like.
			Assert.Equal(DateTime.Today, UserProgress.LikedFacebookPageDate);

			lSession.Execute("click ButtonOptions");
			Assert.Equal("000_OptionsMenu", SceneManager.GetActiveScene().name);
			lSession.Execute("click ButtonMainMenu");
			lSession.Execute("click ButtonQuit");
			// Quit ends the session instead of loading a scene.
			Assert.True(lSession.Finished);
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void SignedOutTheIntroWaitsItsFullTime()
		{
			PlayGamesPlatform.SignInEnabled = false;
			Session lSession = StartGame();
			lSession.Wait(5.9f);
			Assert.Equal("000_Intro", SceneManager.GetActiveScene().name);
			lSession.Wait(0.5f);
			Assert.Equal("000_MainMenuFinal", SceneManager.GetActiveScene().name);
			Assert.Equal("Sign in...", TextOf("TextUserData"));
			Assert.NotNull(Session.Find("PanelUserNotLoggedIn"));
		}

		[Fact]
		public void SignInCanBeTriedAgainFromTheMenu()
		{
			PlayGamesPlatform.SignInEnabled = false;
			Session lSession = StartGame();
			lSession.Wait(6.5f);
			lSession.Execute("click ButtonSignIn");
			// While sign-in is still off, a retry leaves the prompt text unchanged.
			Assert.Equal("Sign in...", TextOf("TextUserData"));

			lSession.Execute("signin on");
			lSession.Execute("click ButtonSignIn");
			Assert.StartsWith("User: ", TextOf("TextUserData"));
			Assert.Null(Session.Find("PanelUserNotLoggedIn"));
		}
	}
}
