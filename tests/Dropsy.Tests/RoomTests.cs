/*
 * Drive a fresh game by scripted commands and check the first room and its exit: the wake-up
 * state, walking and the camera, hotspot clicks, the hug, restarted animations, cancelled
 * arrivals, disabled clickables and the TV knobs. Each test owns its Play in a using block. Run
 * takes commands such as wait with seconds, or click with a name or x y coordinates.
 */
using UnityEngine;
using Xunit;

public class RoomTests
{
	// From the splash through Play to the end of the first wake-up
	static Play NewGame()
	{
		var play = new Play();
		play.Run("wait 10", "click Play", "wait 11");
		return play;
	}

	[Fact]
	public void ANewGameWakesDropsyInBedAtDawnWithEughh()
	{
		using (var play = NewGame())
		{
			Assert.Equal("Bigtop Living Area", Application.loadedLevelName);
			Assert.True(Flags.FirstTimeWakingUp);
			Assert.Equal(TimeOfDay.Dawn, Clock.CurrentTime);
			Assert.Equal(GameObject.Find("Wakeup Spot").transform.position, Player.Dropsy.transform.position);
			Assert.True(Player.Eughh.Enabled);
		}
	}

	[Fact]
	public void ClickingTheFloorWalksThereAndTheCameraFollows()
	{
		using (var play = NewGame())
		{
			play.Run("click 300 60", "wait 4");
			Assert.Equal(new Vector3(300, 60, 0), Player.Dropsy.transform.position);
			Assert.True(CameraSystem.pos.x > 160);
		}
	}

	[Fact]
	public void AHotspotNobodyAnswersGetsAShrug()
	{
		using (var play = NewGame())
		{
			play.Run("click Fridge", "wait 0.1");
			Assert.Equal(GameObject.Find("Fridge").GetComponent<Clickable>(), Cursor.clickedHotspotHandler);
			// The handler is recorded within 0.1 seconds, but the shrug may come later, so it gets
			// a six-second limit. The flag staying false shows that a plain click is not a hug.
			Assert.True(play.Until(() => Player.Dropsy.manager.customAnimationName == "Shrug", 6));
			Assert.False(Flags.HuggedFridge);
		}
	}

	[Fact]
	public void HuggingTheFridgeSetsItsFlagAndShowsTheBadge()
	{
		using (var play = NewGame())
		{
			play.Run("click BtnHug");
			Assert.Equal("Hug", Cursor.CursorAction);
			play.Run("click Fridge", "wait 6");
			Assert.True(Flags.HuggedFridge);
			Assert.True(play.Logged("sound: incedental-hugyay"));
		}
	}

	[Fact]
	public void ACustomAnimationAskedForAgainWhileItPlaysRunsTheNewFinish()
	{
		using (var play = NewGame())
		{
			bool finished = false;
			Player.Dropsy.manager.PlayCustom("Hug Success Side");
			play.Run("wait 0.2");
			// The first request passes no callback, and the callback given with the repeat, made
			// 0.2 seconds in, must still fire.
			Player.Dropsy.manager.PlayCustom("Hug Success Side", () => finished = true);
			Assert.True(play.Until(() => finished, 3));
		}
	}

	[Fact]
	public void ArriveGoesOnlyToTheHotspotClickedLast()
	{
		using (var play = NewGame())
		{
			// The floor click 0.2 seconds after the Fridge click replaces the target, so arriving
			// there never triggers the hug.
			play.Run("click BtnHug", "click Fridge", "wait 0.2", "click 100 60", "wait 6");
			Assert.False(Flags.HuggedFridge);
		}
	}

	[Fact]
	public void ADisabledClickableIsIgnored()
	{
		using (var play = NewGame())
		{
			// Only the Clickable component is turned off, not its GameObject, yet the click must
			// miss entirely: no handler is recorded and no hug happens.
			GameObject.Find("Fridge").GetComponent<Clickable>().enabled = false;
			play.Run("click BtnHug", "click Fridge", "wait 6");
			Assert.False(Flags.HuggedFridge);
			Assert.Null(Cursor.clickedHotspotHandler);
		}
	}
}

public class ExitTests
{
	[Fact]
	public void TheExitLeadsOutsideWhereDadMeetsDropsyAndEughhFollows()
	{
		using (var play = new Play())
		{
			play.Run("wait 10", "click Play", "wait 11", "click Exit to BigTop Outside");
			Assert.True(play.Until(() => Application.loadedLevelName == "BigTop Outside" && Dialogue2.Find("Going To Work", GameObject.Find("Dad")).IsPlaying, 10));
			Assert.True(Flags.MetDad);
			Assert.True(play.Until(() => Flags.HuggedDad, 30));
			Assert.True(Vector3.Distance(Player.Eughh.transform.position, Player.Dropsy.transform.position) < 150);
		}
	}

	[Fact]
	public void TheTVKnobsChangeChannelAndPower()
	{
		using (var play = new Play())
		{
			play.Run("wait 10", "click Play", "wait 11");
			// Capturing the channel first means the check only needs it to change, whatever the
			// channel names are.
			var channel = Strings.TVChannel;
			play.Run("click Channel Knob", "wait 0.2");
			Assert.NotEqual(channel, Strings.TVChannel);
			play.Run("click Power Knob", "wait 0.2");
			Assert.False(Flags.TVIsOn);
		}
	}
}
