/*
 * Check each chain of the late story, the lab, opening night and the lost-Eughh scene by starting
 * straight in a room with Play.At. Play.At takes the level, a start x and y, the flags to set, and
 * sometimes more. Most tests wait with Until for a flag, a level name or a log line. This is often
 * paired with Director.BlockControl being off, which shows the scripted scene has handed control
 * back.
 */
using UnityEngine;
using Xunit;

// Issue 14, Skyscraper and Snack Cake Co; Megacircus and the ending: each chain of the story
public class SnackCakeStoryTests
{
	static readonly string[] Awake = { "FirstTimeWakingUp", "EughhAvailable" };

	/// <summary>
	/// Play.Plus joins the Awake flags with the ones given, so each story test starts awake with
	/// Eughh available.
	/// </summary>
	static string[] With(params string[] flags) { return Play.Plus(Awake, flags); }

	[Fact]
	public void TheReceptionistMakesAnIDCardThatTheThemeParkGuardAccepts()
	{
		using (var play = Play.At("Skyscraper Reception", 100, -40, With("AntInvitedDropsy")))
		{
			play.Run("click Receptionist");
			Assert.True(play.Until(() => Inventory.Has("ID Card"), 40));
			Assert.True(Flags.DropsyHasIDCard);
			Assert.True(play.Until(() => !Director.BlockControl, 40));
			play.Run("click Exit to Skyscraper Penthouse");
			Assert.True(play.Until(() => Application.loadedLevelName == "Skyscraper Penthouse", 20));
		}
		// The trailing ID Card argument accompanies the DropsyHasIDCard flag, since play.Use below
		// hands that item to the guard.
		using (var play = Play.At("Snack Cake Complex Main", -200, -40, With("AntInvitedDropsy", "DropsyHasIDCard"), "ID Card"))
		{
			play.Run("click 300 40", "wait 3", "click 300 40");
			Assert.True(play.Until(() => Dialogue2.Find("Halt", GameObject.Find("Theme Park Guard")).IsPlaying, 10));
			play.Use("ID Card", "Theme Park Guard");
			Assert.True(play.Until(() => Flags.DropsyHasShownID, 20));
		}
	}

	[Fact]
	public void TheAntMakesTheDealInHisPenthouse()
	{
		using (var play = Play.At("Skyscraper Penthouse", 50, -40, With("AntInvitedDropsy", "DropsyHasIDCard")))
		{
			play.Run("click 10 40");
			Assert.True(play.Until(() => Dialogue2.Find("Make Deal", GameObject.Find("Ant")).IsPlaying, 60));
			// The deal counts as done only once the job flag is set and control is free again, so
			// that Close Map can then be clicked.
			Assert.True(play.Until(() => Flags.DropsyHasTakenJob && !Director.BlockControl, 60));
			play.Run("click Close Map", "wait 5");
			Assert.Null(GameObject.Find("World Map"));
		}
	}

	[Fact]
	public void TheAntTrainsTheCompanionsAndSendsDropsyToSleep()
	{
		using (var play = Play.At("Snack Cake Complex Megacircus", 0, -40, With("DropsyHasTakenJob", "MousyAvailable", "BirdyAvailable")))
		{
			play.Run("click Ant");
			// All three training flags and the end of the scene are checked together, with a limit
			// of 120 for the whole sequence.
			Assert.True(play.Until(() => Flags.TrainedEughh && Flags.TrainedMousy && Flags.TrainedBirdy && !Director.BlockControl, 120));
		}
	}

	[Fact]
	public void TheHydrantBotIsMarkedByEughhEvenWhereItHasNoPoints()
	{
		using (var play = Play.At("Snack Cake Complex Main", -380, -40, Awake))
		{
			play.Run("click BtnEughh", "click Hydrant Bot");
			// The flag name is built from Marked Hydrant plus the room name, so each room keeps
			// its own mark.
			Assert.True(play.Until(() => Flags.Get("Marked Hydrant Snack Cake Complex Main"), 15));
		}
	}

	[Fact]
	public void TheTeleporterLeadsHomeWhereTheAntShootsDropsyOntoTheStarshipAndMomsHugEndsInTheCredits()
	{
		using (var play = Play.At("Plains Obelisks", 0, -40, With("PoliceChase")))
		{
			// With PoliceChase set, the main camera's OLDTVScreen effect is already on when this
			// room starts.
			Assert.True(GameObject.Find("Main Camera").GetComponent<OLDTVScreen>().enabled);
			play.Run("click Teleporter");
			Assert.True(play.Until(() => Application.loadedLevelName == "Homeworld", 20));
			play.Run("wait 8", "click BtnHug", "click Ant");
			Assert.True(play.Until(() => Application.loadedLevelName == "Starship", 60));
			Assert.True(play.Until(() => !Director.BlockControl, 60));
			Assert.True(Player.Dropsy.spriteRenderer.enabled);
			// Three clicks at the same point, three seconds apart, must end with Dropsy's y above
			// 400 once control returns.
			play.Run("click 315 60", "wait 3", "click 315 60", "wait 3", "click 315 60");
			Assert.True(play.Until(() => Player.Dropsy.transform.position.y > 400 && !Director.BlockControl, 30));
			play.Run("click BtnHug", "click Space Mom");
			// The ending music must already be logged when the hug click returns, before any wait.
			Assert.True(play.Logged("music: Endgame-Ascension on Music Source"));
			Assert.True(play.Until(() => Application.loadedLevelName == "Credits", 60));
			Assert.True(play.Until(() => play.Logged("music: Credits on Music Source"), 2));
			Assert.True(play.Until(() => Application.loadedLevelName == "Splash", 200));
		}
	}
}

public class LabStoryTests
{
	[Fact]
	public void MousyStandsInTheVentGrateWhichFallsWhenHeLeaves()
	{
		// These lab and mine tests list their flags directly instead of using Awake, so only the
		// companions named are available.
		using (var play = Play.At("Skyscraper Lab", 340, -60, new[] { "FirstTimeWakingUp", "MousyAvailable" }))
		{
			play.Run("click BtnMousy", "click Vent Grate", "wait 5", "click 200 30");
			Assert.True(play.Until(() => Flags.LabVentGrateFallen, 10));
		}
	}

	[Fact]
	public void TheRobotGuardShootsDropsyBackToTheReception()
	{
		using (var play = Play.At("Skyscraper Lab", 340, -60, new[] { "FirstTimeWakingUp" }))
		{
			play.Run("click 20 30");
			Assert.True(play.Until(() => play.Logged("sound: robot--shoot-fire"), 30));
			Assert.True(play.Until(() => Application.loadedLevelName == "Skyscraper Reception", 20));
		}
	}

	[Fact]
	public void EughhPullsTheLeverAndTheRobotsMixMartinis()
	{
		using (var play = Play.At("Skyscraper Lab", 340, -60, new[] { "FirstTimeWakingUp", "EughhAvailable" }))
		{
			play.Run("click BtnEughh", "click Martini Lever");
			Assert.True(play.Until(() => Flags.LabRobotsMartiniMode, 20));
			Assert.True(play.Until(() => play.Logged("music: Martini Mode on Music Source"), 5));
		}
	}

	[Fact]
	public void TheMineTurretFiresUntilChewed()
	{
		using (var play = Play.At("Mine Interior", 0, -50, new[] { "FirstTimeWakingUp" }))
		{
			Assert.True(play.Until(() => play.Logged("sound: robot-warning"), 5));
			// Setting the flag by hand, without playing the chewing, must be enough for the turret
			// to switch to Cut within a second.
			Flags.MineTurretChewed = true;
			play.Run("wait 1");
			Assert.Equal("Cut", GameObject.Find("Turret Gun").GetComponent<AnimationController>().Playing);
		}
	}
}

public class OpeningNightTests
{
	[Fact]
	public void OnOpeningNightTheAntTakesTheClownCarAndTheActBeginsAtTheMegacircus()
	{
		using (var play = Play.At("City Main", 500, 40, new[] { "FirstTimeWakingUp", "OpeningNight", "DropsyHasClownCar", "FinalTrainingComplete" }))
		{
			Assert.True(play.Until(() => Flags.AntToldDropsyToPerform && !Director.BlockControl, 30));
			// Taking the car clears its flag and removes its object from the room.
			Assert.False(Flags.DropsyHasClownCar);
			Assert.Null(GameObject.Find("Clown Car"));
		}
		using (var play = Play.At("Snack Cake Complex Megacircus", 0, -40, new[] { "FirstTimeWakingUp", "OpeningNight", "FinalTrainingComplete", "EughhAvailable", "MousyAvailable", "BirdyAvailable" }))
		{
			Assert.True(play.Until(() => Flags.DoneCircusAct, 5));
			Assert.True(play.Until(() => Player.Dropsy.transform.position.x > -5, 30)); // walked to the stage
			Assert.True(play.Until(() => Application.loadedLevelName == "Video Circus", 120));
			Assert.True(Flags.PoliceChase);
			Assert.True(play.Until(() => Application.loadedLevelName == "Plains", 10));
		}
	}
}

public class EughhLostTests
{
	[Fact]
	public void AtNightAfterTheTrainingEughhWandersOffAndIsCarriedAwayByTheTram()
	{
		// Starting with TramAtJunkyard set lets the test see the scene clear it as Eughh is
		// carried off.
		using (var play = Play.At("Snack Cake Complex Megacircus", 0, -40, 21, new[] { "FirstTimeWakingUp", "EughhAvailable", "MousyAvailable", "BirdyAvailable",
			"TrainedEughh", "TrainedMousy", "TrainedBirdy", "DropsyHasBirdysMom", "TramAtJunkyard" }))
		{
			Assert.True(play.Until(() => Flags.EughhGotLost, 5));
			Assert.False(Flags.TramAtJunkyard);
			Assert.True(play.Until(() => play.Logged("level loaded: Snack Cake Factory"), 120));
			Assert.True(play.Until(() => Application.loadedLevelName == "Snack Cake Complex Megacircus" && !Director.BlockControl, 120));
			// After the factory trip, Dropsy is back in control while Eughh stays disabled.
			Assert.True(Player.Dropsy.Enabled);
			Assert.False(Player.Eughh.Enabled);
		}
	}
}

public class RobotEscortTests
{
	[Fact]
	public void OnOpeningNightARobotLeadsDropsyToTheTent()
	{
		using (var play = Play.At("Snack Cake Complex Main", -300, -40, new[] { "FirstTimeWakingUp", "OpeningNight", "FinalTrainingComplete" }))
		{
			Assert.True(play.Until(() => Application.loadedLevelName == "Snack Cake Complex Megacircus", 60));
			// The escort must also have brought the clock to Night by the time the Megacircus
			// loads.
			Assert.Equal(TimeOfDay.Night, Clock.CurrentTime);
		}
	}
}
