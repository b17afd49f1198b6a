/*
 * Plays the road, desert, mine and junkyard chains. Awake seeds the story up to Dad's tyre being
 * returned, and With adds flags on top. Several tests set Flags properties or availability
 * directly while running, to work the scene's controls or to set up a rescue. Play.Use waits for
 * control before each item use.
 */
using UnityEngine;
using Xunit;

// Issue 13, roads, desert, plains and mine; the junkyard: each chain of the story
public class RoadStoryTests
{
	/// <summary>
	/// Seed for chains that come after the tyre is back with Dad.
	/// </summary>
	static readonly string[] Awake = { "FirstTimeWakingUp", "EughhAvailable", "MetDad", "DadGoneToWork", "DropsyHasPlacedDrawing", "DadTyreHasBeenStolen", "DadTyreHasBeenReturned" };

	static string[] With(params string[] flags) { return Play.Plus(Awake, flags); }

	[Fact]
	public void DadRidesWithDropsyThroughTheCityAndDesertToTheJunkyard()
	{
		// This seed stops before DadTyreHasBeenReturned, so using the tyre on Dad starts the ride.
		using (var play = Play.At("BigTop Outside", 300, 40, new[] { "FirstTimeWakingUp", "EughhAvailable", "MetDad", "DadGoneToWork", "DropsyHasPlacedDrawing", "DadTyreHasBeenStolen" }, "Tyre"))
		{
			play.Use("Tyre", "Dad");
			Assert.True(play.Until(() => Application.loadedLevelName == "Road North Potty", 120));
			// Within a second of the level loading, Dropsy's sprite must be drawn.
			Assert.True(play.Until(() => Player.Dropsy.spriteRenderer.enabled, 1));
			Assert.True(play.Until(() => Application.loadedLevelName == "Desert Road", 40));
			Assert.True(Flags.DadHasUsedToilet);
			Assert.True(play.Until(() => Application.loadedLevelName == "Junkyard Entrance", 30));
			// The arrival flag is set within a second of the Junkyard Entrance loading.
			Assert.True(play.Until(() => Flags.DadArrivedAtJunkyard, 1));
			// Dropsy gets off the stopped bike and walks ahead of it while Dad waits by it
			Assert.True(play.Until(() => Player.Dropsy.Enabled && Player.Dropsy.transform.position.x < 200, 30));
			Assert.True(GameObject.Find("Dad").transform.position.x > 250);
			// The scene ends by handing control back with Dropsy enabled.
			Assert.True(play.Until(() => Flags.DadArrivedAtJunkyard && !Director.BlockControl, 60));
			Assert.True(Player.Dropsy.Enabled);
		}
	}

	[Fact]
	public void AContinuedGameOnRoadWestBSeesTheAntWalkOff()
	{
		// On a continued game the ant is present on load and AntWalkedToPlains is already set.
		using (var play = Play.At("Road West B", -200, -40, Awake))
		{
			var ant = GameObject.Find("Ant");
			Assert.NotNull(ant);
			Assert.True(Flags.AntWalkedToPlains);
			var last = ant.transform.position;
			// Keeps the ant's last position while it exists; Unity's overloaded == reports a
			// destroyed object as null. The ant must leave past x -300 within 15 seconds.
			Assert.True(play.Until(() => { if (ant != null) last = ant.transform.position; return ant == null; }, 15));
			Assert.True(last.x < -300);
		}
	}

	[Fact]
	public void TheMineDoorOpensWithBothCranksNotTheBrokenOne()
	{
		using (var play = Play.At("Mine Entrance", 100, -40, Awake, "Mine Crank Broken", "Mine Crank 1", "Mine Crank 2"))
		{
			// The exit into the mine stays disabled until the door is open.
			Assert.True(GameObject.Find("Exit to Mine").GetComponent<Clickable>().Disabled);
			// The broken crank sets neither crank flag.
			play.Use("Mine Crank Broken", "Mine Door");
			play.Run("wait 5");
			Assert.False(Flags.MineUsedCrank1 || Flags.MineUsedCrank2);
			play.Use("Mine Crank 1", "Mine Door");
			Assert.True(play.Until(() => Flags.MineUsedCrank1, 8));
			Assert.False(Flags.DropsyHasOpenedMine);
			// The first crank alone does not open the door; only the second one completes it, and
			// then the exit becomes clickable.
			play.Use("Mine Crank 2", "Mine Door");
			Assert.True(play.Until(() => Flags.DropsyHasOpenedMine, 15));
			play.Run("wait 1");
			Assert.False(GameObject.Find("Exit to Mine").GetComponent<Clickable>().Disabled);
		}
	}

	[Fact]
	public void TheGateKeyUnlocksTheMineGate()
	{
		using (var play = Play.At("Mine", 100, -40, Awake, "Gate Key"))
		{
			// The locked gate keeps Birdy's mother out of reach: Dropsy only gets to x > 0 and
			// collects nothing.
			play.Run("click Birdy's Mom", "wait 4");
			Assert.True(Player.Dropsy.transform.position.x > 0);
			Assert.False(Inventory.Has("Birdy's Mom"));
			play.Run("click Mine Gate");
			// Clicking the gate without using the key gets a shrug.
			Assert.True(play.Until(() => Player.Dropsy.manager.customAnimationName == "Shrug", 8));
			play.Run("wait 2", "click BtnInventory", "wait 1.5", "click Gate Key", "click Mine Gate");
			Assert.True(play.Until(() => Flags.DropsyHasUnlockedGate, 10));
			Assert.False(Inventory.Has("Gate Key"));
		}
	}

	[Fact]
	public void WhileBirdyWaitsAtTheMineTheWayOutIsBlocked()
	{
		// While Birdy waits at the mine, the exit leaves Dropsy in the room even after six
		// seconds.
		using (var play = Play.At("Mine Entrance", 100, -40, With("BirdyAvailable", "BirdyAskedForHelp", "BirdyAtMine")))
		{
			Assert.True(play.Until(() => !Director.BlockControl, 30));
			play.Run("click Exit to Desert Road", "wait 6");
			Assert.Equal("Mine Entrance", Application.loadedLevelName);
		}
	}

	[Fact]
	public void BirdyFindsHisMotherInTheMineAndRejoinsAtTheEntrance()
	{
		using (var play = Play.At("Mine", 100, -40, With("BirdyAvailable", "BirdyAskedForHelp", "BirdyAtMine", "DropsyHasUnlockedGate")))
		{
			// With the gate unlocked, Birdy's mother can be collected, and Birdy's crying scene
			// follows.
			play.Run("click Birdy's Mom");
			Assert.True(play.Until(() => Flags.DropsyHasBirdysMom, 10));
			Assert.True(play.Until(() => Flags.BirdyHasCried && !Director.BlockControl, 40));
			play.Run("click Exit to Mine Entrance");
			Assert.True(play.Until(() => Application.loadedLevelName == "Mine Entrance", 10));
			play.Run("wait 2");
			// Walking out to the entrance brings Birdy back into the party.
			Assert.True(Flags.BirdyHasRejoined);
			Assert.True(Player.Birdy.Enabled);
		}
	}

	[Fact]
	public void TheServantCooksTheKingsSoupAndTheGateOpens()
	{
		// The three ingredients are handed to the servant one at a time; each must leave the
		// inventory before the next.
		using (var play = Play.At("Junkyard Entrance", 100, -60, With("DadGoneToWorkAgain", "DadArrivedAtJunkyard", "MousyRescued", "DadLeftJunkyard", "DadHasFainted"), "Tomato", "Garlic", "Animal Bone"))
		{
			foreach (var item in new[] { "Tomato", "Garlic", "Animal Bone" })
			{
				play.Use(item, "Junk Servant");
				Assert.True(play.Until(() => !Inventory.Has(item), 20));
			}
			Assert.True(play.Until(() => Flags.JunkSoupFinished && !Director.BlockControl, 60));
			Assert.True(Flags.JunkyardGateOpen);
			Assert.False(Inventory.Has("Tomato") || Inventory.Has("Garlic") || Inventory.Has("Animal Bone"));
			// The finished soup opens the gate, and Dad walks off past x 480.
			Assert.True(GameObject.Find("Dad").transform.position.x > 480); // he has left
		}
	}

	[Fact]
	public void TheTramLiftBringsEughhBackAndSendsTheTram()
	{
		using (var play = Play.At("Junkyard Tram", 300, -20, With("EughhGotLost", "TramAtJunkyard")))
		{
			// Eughh is made unavailable, so the test can see that the rescue makes him available
			// again.
			Eughh.IsAvailable = false;
			play.Run("click Eughh Lost");
			Assert.True(play.Until(() => Flags.EughhRescued && !Director.BlockControl, 20));
			Assert.True(Eughh.IsAvailable && Player.Eughh.Enabled);
			play.Run("click Button");
			// The tram button sends the tram away, which clears TramAtJunkyard.
			Assert.True(play.Until(() => !Flags.TramAtJunkyard, 10));
		}
	}

	[Fact]
	public void TheRatEatsTheRottenSnackCakeGivenFromBelowIt()
	{
		// The rat chase is already set in the seed, so the rat is in the pit to take the cake.
		using (var play = Play.At("Junkyard Rat Pit", 200, -40, With("DadArrivedAtJunkyard", "MousyAvailable", "JunkyardRatChasedMousy"), "Rotten Snack Cake"))
		{
			play.Use("Rotten Snack Cake", "Mutant Rat");
			Assert.True(play.Until(() => !Inventory.Has("Rotten Snack Cake"), 15));
		}
	}

	[Fact]
	public void TheRatTrapsMousyAndTheFallenTubFreesHim()
	{
		using (var play = Play.At("Junkyard Rat Pit", 200, -40, With("DadArrivedAtJunkyard", "MousyAvailable")))
		{
			// Loading the pit makes the rat chase Mousy, and control has to return before the
			// crane is worked.
			Assert.True(play.Until(() => Flags.JunkyardRatChasedMousy && !Director.BlockControl, 30));
			// the crane's switches, as the scene's controls set them: drop the junk, go left, grab, come back right
			Flags.CraneControlsDown = false;
			Assert.True(play.Until(() => !Flags.CraneIsCarryingJunk, 10));
			Flags.CraneControlsLeft = true;
			// The crane has to reach x -110 or further left before it grabs the tub.
			Assert.True(play.Until(() => GameObject.Find("Crane").transform.position.x <= -110, 10));
			Flags.CraneControlsDown = true;
			Assert.True(play.Until(() => Flags.CraneIsCarryingJunk, 10));
			Flags.CraneControlsLeft = false;
			Assert.True(play.Until(() => Flags.CraneTubHasFallen, 10));
			// The fallen tub leads to Mousy's rescue, and Mousy becomes available again.
			Assert.True(play.Until(() => Flags.MousyRescued, 30));
			Assert.True(Mousy.IsAvailable);
		}
	}
}
