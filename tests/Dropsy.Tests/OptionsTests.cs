/*
 * Tests the settings window and the game controls behind it. It checks that each toggle is saved
 * to Save/settings.cfg at once and applied right away, that Restart Game wipes the run back to the
 * splash, and that Quit asks for confirmation. InBed continues a game in the living area with the
 * clock at the given hour.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class OptionsTests
{
	static Play InBed(int hours = 5)
	{
		var play = new Play(false);
		play.Continue("Bigtop Living Area", 200, 40, new[] { "First Time Waking Up" }, null, null, hours);
		return play;
	}

	[Fact]
	public void EachSettingIsWrittenAtOnceAndInForce()
	{
		using (var play = InBed())
		{
			// "Medscreen" is expected to write "Medium" to the file and to log a 1280x720 windowed
			// screen mode.
			play.Run("click BtnSettings", "click Toggle Clownshoes", "click Medscreen");
			Assert.Contains("\"Clownshoes\" true", File.ReadAllText("Save/settings.cfg"));
			Assert.Contains("\"Fullscreen\" \"Medium\"", File.ReadAllText("Save/settings.cfg"));
			Assert.True(play.Logged("screen: 1280x720 windowed"));
			// These clicks close the settings and make Dropsy walk, so the clown shoe footstep
			// sounds get logged.
			play.Run("click 10 10", "click 250 40", "wait 1");
			Assert.Contains(Engine.Log, l => l.StartsWith("sound: clownshoeb"));

			play.Run("click BtnSettings", "click Toggle Sound", "click Toggle Music", "click 10 10");
			Assert.Contains("\"Sound\" false", File.ReadAllText("Save/settings.cfg"));
			// Counts the logged sounds before the walk; with sound off, walking must add none.
			int heard = Engine.Log.Count(l => l.StartsWith("sound:"));
			play.Run("click 140 10", "wait 1.5");
			Assert.Equal(heard, Engine.Log.Count(l => l.StartsWith("sound:")));
			Assert.False(GameObject.Find("Music Source").GetComponent<AudioSource>().isPlaying);
		}
	}

	[Fact]
	public void RestartGameClearsTheGameAndStartsAgainFromTheSplash()
	{
		// Starting at hour 9 means the clock reading 5 after restart can only come from a reset.
		using (var play = InBed(9))
		{
			// The flag is set directly so the test can see Restart clear it.
			Flags.HuggedFridge = true;
			play.Run("click BtnSettings", "click Restart Game");
			Assert.Equal("Splash", Application.loadedLevelName);
			Assert.Null(GameObject.Find("UI Camera"));
			Assert.Null(GameObject.Find("Stage"));
			Assert.False(Flags.HuggedFridge);
			// Waits out the splash, clicks Restart, then waits for the new game to load.
			play.Run("wait 10", "click Restart", "wait 11");
			Assert.Equal("Bigtop Living Area", Application.loadedLevelName);
			Assert.Equal(GameObject.Find("Wakeup Spot").transform.position, Player.Dropsy.transform.position);
			// the new game's clock, as on a fresh start: the first wake-up is at dawn of the first day
			Assert.Equal(5, Clock.TotalHours);
		}
	}

	[Fact]
	public void QuitAsksAndCancelGoesBack()
	{
		using (var play = InBed())
		{
			play.Run("click BtnSettings", "click Quit Game");
			Assert.NotNull(GameObject.Find("Confirm Quit Window"));
			play.Run("click Cancel Quit");
			Assert.Null(GameObject.Find("Confirm Quit Window"));
			// The host only reports Done after Confirm Quit.
			Assert.False(play.Host.Done);
			play.Run("click Quit Game", "click Confirm Quit");
			Assert.True(play.Host.Done);
		}
	}
}
