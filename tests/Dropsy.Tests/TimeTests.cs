/*
 * Check the clock rules directly, then the in-game effects of time: an hour per room entered; sky,
 * ambience and tint at dusk; dreams on sleeping; repeating room music; and a tape player that
 * keeps its state in its room. The rule tests use no Play and set the static Clock.TotalHours by
 * hand.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ClockRuleTests
{
	[Fact]
	public void HoursMakeDawnDayDuskAndNight()
	{
		// Each pair marks a boundary hour: Night runs from 20 to 4, Dawn from 5 to 7, Day from 8
		// to 16 and Dusk from 17 to 19.
		var expected = new[] { (0, TimeOfDay.Night), (4, TimeOfDay.Night), (5, TimeOfDay.Dawn), (7, TimeOfDay.Dawn), (8, TimeOfDay.Day),
			(16, TimeOfDay.Day), (17, TimeOfDay.Dusk), (19, TimeOfDay.Dusk), (20, TimeOfDay.Night), (23, TimeOfDay.Night) };
		foreach (var (hour, time) in expected)
		{
			// Adding 48 puts each hour two days in, so only the hour of day decides the time.
			Clock.TotalHours = 48 + hour;
			Assert.Equal(time, Clock.CurrentTime);
		}
	}

	[Fact]
	public void SkipForwardToEndsAtTheFirstHourOfThatTime()
	{
		Clock.TotalHours = 30;
		Clock.SkipForwardTo(TimeOfDay.Night);
		// Hour 30 is 6 of the second day, which is Dawn. The next Night begins at 20, giving 44.
		// From 44, the next Dawn begins at 5 of the third day, giving 53, and asking for Dawn
		// again at 53 stays put.
		Assert.Equal(44, Clock.TotalHours);
		Clock.SkipForwardTo(TimeOfDay.Dawn);
		Assert.Equal(53, Clock.TotalHours);
		Clock.SkipForwardTo(TimeOfDay.Dawn);
		Assert.Equal(53, Clock.TotalHours);
	}

	[Fact]
	public void SkipBackwardToGoesPastHourZero()
	{
		Clock.TotalHours = -1;
		Assert.Equal(TimeOfDay.Night, Clock.CurrentTime);
		Clock.TotalHours = 2;
		Clock.SkipBackwardTo(TimeOfDay.Dusk);
		// From hour 2, the search goes back past zero and stops at 19 of the previous day, which
		// is the last hour of Dusk, not its first.
		Assert.Equal(19, Clock.HourOfDay);
	}
}

public class TimeTests
{
	static readonly string[] AtWork = { "First Time Waking Up", "Met Dad", "Dad Gone To Work", "Dropsy Has Dirty Sock", "Eughh Available" };

	[Fact]
	public void EachRoomEnteredIsAnHourAndTheSkyMusicAndTintFollow()
	{
		using (var play = new Play(false))
		{
			// 24 * 40 + 16 is hour 16 of a day, still Day. Entering the next room adds one hour,
			// reaching 17, the first Dusk hour.
			play.Continue("BigTop Outside", 60, 40, AtWork, null, null, 24 * 40 + 16);
			Assert.Equal("sky-day", GameObject.Find("Sky").GetComponent<SpriteRenderer>().sprite.name);
			play.Run("click Exit to Bigtop Living Area", "wait 3");
			Assert.Equal(TimeOfDay.Dusk, Clock.CurrentTime);
			Assert.Equal("sky-dusk", GameObject.Find("Sky").GetComponent<SpriteRenderer>().sprite.name);
			Assert.True(play.Logged("music: home ambience dusk on Ambience 1"));
			Assert.Equal(new Color(1, 0.7f, 0.6f).g, Player.Dropsy.spriteRenderer.color.g, 3);
			Assert.True(GameObject.Find("Clock").transform.localPosition.y < 80);
		}
	}

	[Fact]
	public void TheFirstSleepIsADreamAndTheNextAPlainSleep()
	{
		using (var play = new Play(false))
		{
			play.Continue("Bigtop Living Area", 200, 40, AtWork, null, null, 24 * 50 + 12);
			play.Run("click Bed");
			Assert.True(play.Until(() => play.Logged("music: dream 2 (loop) on Music Source"), 10));
			Assert.True(play.Until(() => Flags.FirstDreamSequence && Application.loadedLevelName == "Bigtop Living Area", 30));
			Assert.True(play.Until(() => Flags.DropsyHasWokenUp && !Director.BlockControl, 10));
			Assert.Equal(GameObject.Find("Wakeup Spot").transform.position, Player.Dropsy.transform.position);
			Flags.DropsyHasWokenUp = false;
			play.Run("click Bed");
			Assert.True(play.Until(() => Flags.DropsyHasWokenUp, 20));
			Assert.Equal("Bigtop Living Area", Application.loadedLevelName);
			Assert.Equal(1, Engine.Log.Count(l => l == "level loaded: Dream 2"));
			// Dream 2 is loaded once even though the bed is used twice, and the Dream counter
			// reads 3 afterwards.
			Assert.Equal(3, GameState.Numbers["Dream"]);
		}
	}

	[Fact]
	public void RoomTracksRepeatAndProximitySoundsStart()
	{
		using (var play = new Play(false))
		{
			play.Continue("Bigtop Living Area", 200, 40, AtWork);
			Assert.True(play.Logged("music: tv hum on TV"));
			play.Run("wait 75");
			Assert.Equal(2, Engine.Log.Count(l => l == "music: home on Music Source"));
		}
	}

	[Fact]
	public void ATapePlaysStopsEjectsAndStaysInItsRoom()
	{
		using (var play = new Play(false))
		{
			play.Continue("Bigtop Living Area", 300, 40, AtWork, new System.Collections.Generic.List<string> { "Cassette 1" });
			play.Run("click BtnInventory", "wait 1.5", "click Cassette 1", "click Tape Player", "wait 2");
			Assert.False(Inventory.Has("Cassette 1"));
			play.Run("click Play Button", "wait 0.5");
			Assert.True(play.Logged("music: Cassette 1 (loop) on Music Source"));
			play.Run("click Stop Button", "wait 0.5");
			Assert.Equal("Stopped", GameObject.Find("Tape Player").GetComponent<AnimationController>().Playing);
			play.Run("click Play Button", "click Exit to BigTop Outside", "wait 5", "click Exit to Bigtop Living Area", "wait 5");
			Assert.Equal("Bigtop Living Area", Application.loadedLevelName);
			Assert.Equal("Playing", GameObject.Find("Tape Player").GetComponent<AnimationController>().Playing);
			play.Run("click Eject Button", "wait 0.5");
			Assert.True(Inventory.Has("Cassette 1"));
			Assert.Equal("Ejected", GameObject.Find("Tape Player").GetComponent<AnimationController>().Playing);
		}
	}
}
