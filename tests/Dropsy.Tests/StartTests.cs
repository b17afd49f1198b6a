/*
 * Check the start of the program: the splash, the title buttons with and without an autosave, the
 * intro video and its skip delay, quitting, and reading settings back. Tests that need files in
 * Save before launch build Play with false and call Host.Start themselves.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void SplashShowsTheLogosWithTheirSoundThenTheTitle()
	{
		using (var play = new Play())
		{
			play.Run("wait 10");
			Assert.True(play.Logged("sound: intro-official"));
			Assert.Equal("Title", Application.loadedLevelName);
			Assert.True(GameObject.Find("Play").activeInHierarchy);
			Assert.Null(GameObject.Find("Restart"));
			Assert.True(File.Exists("Save/settings.cfg"));
		}
	}

	[Fact]
	public void PlayWithNoAutosavePlaysTheIntroThenTheFirstRoom()
	{
		using (var play = new Play())
		{
			play.Run("wait 10", "click Play", "wait 1");
			Assert.Equal("Video Intro", Application.loadedLevelName);
			Assert.True(play.Logged("video: intro"));
			play.Run("wait 7");
			Assert.Equal("Bigtop Living Area", Application.loadedLevelName);
		}
	}

	[Fact]
	public void RestartWithAnAutosaveStartsANewGame()
	{
		using (var play = new Play(false))
		{
			Directory.CreateDirectory("Save");
			// An autosave holding only an empty object is enough for a Restart button to be
			// clicked, and Restart must still lead to the intro.
			File.WriteAllText("Save/auto.sav", "{ }");
			play.Host.Start();
			play.Run("wait 10", "click Restart", "wait 1");
			Assert.Equal("Video Intro", Application.loadedLevelName);
		}
	}

	[Fact]
	public void AClickAfterTheSkipDelaySkipsTheIntro()
	{
		using (var play = new Play())
		{
			play.Run("wait 10", "click Play", "wait 1", "click 160 90");
			Assert.Equal("Video Intro", Application.loadedLevelName);
			// The first click, one second into the intro, is ignored. After 5.5 more seconds, the
			// same click skips it.
			play.Run("wait 5.5", "click 160 90");
			Assert.Equal("Bigtop Living Area", Application.loadedLevelName);
		}
	}

	[Fact]
	public void QuitOnTheTitleEndsTheProgram()
	{
		using (var play = new Play())
		{
			play.Run("wait 10", "click Quit");
			Assert.True(play.Host.Done);
		}
	}

	[Fact]
	public void SettingsAreReadBackOnTheNextStart()
	{
		using (var play = new Play(false))
		{
			Directory.CreateDirectory("Save");
			// The settings file uses key value pairs without colons or commas, and Fullscreen
			// holds the size name Small.
			File.WriteAllText("Save/settings.cfg", "{ \"Music\" false \"Sound\" true \"Clownshoes\" true \"Fullscreen\" \"Small\" }");
			play.Host.Start();
			Assert.False(Settings.Music);
			Assert.True(Settings.Clownshoes);
			Assert.Equal(Settings.ScreenSizes.Small, Settings.ScreenSize);
		}
	}
}
