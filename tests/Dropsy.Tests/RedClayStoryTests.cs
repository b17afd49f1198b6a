/*
 * Plays the Red Clay valley chains: the guard's entry check, scaring the shaman, the foreman and
 * crank exchanges with the brothers' reunion, the priestess's tome, the band and the boat, and the
 * market trades. Awake is the minimal seed, and With extends it through Play.Plus. Play.Use waits
 * for control before each item use, so several uses in one test happen one after another, in story
 * order.
 */
using UnityEngine;
using Xunit;

// Issue 15, the Red Clay valley; the band, the boat and the bootleg trades: each chain of the story
public class RedClayStoryTests
{
	static readonly string[] Awake = { "FirstTimeWakingUp" };

	static string[] With(params string[] flags) { return Play.Plus(Awake, flags); }

	[Fact]
	public void TheGuardStopsGarlicAndVampiresButLetsTheAmuletThrough()
	{
		// Dropsy carries all three items; the garlic and the vampire mask each draw a refusal, and
		// only the amulet lets him enter.
		using (var play = Play.At("Red Clay East", 300, -40, Awake, "Garlic", "Vampire Mask", "Thor Amulet"))
		{
			var guard = GameObject.Find("Red Clay Guard");
			play.Use("Garlic", "Red Clay Guard");
			Assert.True(play.Until(() => Dialogue2.Find("Garlic Is Not Enough", guard).IsPlaying, 10));
			// The mask is used on Dropsy himself, so he arrives wearing it.
			play.Use("Vampire Mask", "Dropsy");
			Assert.True(play.Until(() => Dialogue2.Find("No Vampires!!", guard).IsPlaying, 10));
			Assert.False(Flags.DropsyCanEnterRCV);
			play.Use("Thor Amulet", "Red Clay Guard");
			Assert.True(play.Until(() => Flags.DropsyCanEnterRCV && Flags.HuggedRCVGuard, 30));
		}
	}

	[Fact]
	public void TheGeneratorOffTheVampireMaskScaresTheShamanAndThePictureHalfIsFound()
	{
		// Starts at hour 21 instead of Play.At's default of 12, with the generator already seen.
		using (var play = Play.At("Red Clay Island Cabin", -200, -40, 21, With("HasSeenGenerator"), "Vampire Mask"))
		{
			play.Use("Vampire Mask", "Dropsy");
			Assert.True(play.Until(() => Flags.ShamanIsScared, 20));
			// The wait lets the scare finish before the picture is clicked.
			play.Run("wait 3", "click Cabin Picture");
			Assert.True(play.Until(() => Inventory.Has("Picture Half 1"), 10));
			Assert.True(Flags.DropsyHasPictureHalf1);
		}
	}

	[Fact]
	public void TheForemanGivesCrankOneAndIsReunitedWithHisBrotherWhoGivesCrankTwo()
	{
		using (var play = Play.At("City North", 600, -20, With("MineUsedCrank1"), "Mine Crank Broken", "Picture Half 1"))
		{
			play.Use("Mine Crank Broken", "Red Clay Foreman");
			Assert.True(play.Until(() => Inventory.Has("Mine Crank 1"), 20));
			play.Use("Picture Half 1", "Red Clay Foreman");
			// The picture half sends Dropsy by boat trip to the cabin, where the reunion takes
			// place.
			Assert.True(play.Until(() => Application.loadedLevelName == "Red Clay Boat Trip", 30));
			Assert.True(play.Until(() => Application.loadedLevelName == "Red Clay Island Cabin", 30));
			// the reunion plays in view of Dropsy's spot
			var shaman = GameObject.Find("Red Clay Shaman");
			var hugHim = Dialogue2.Find("Is It Really You Too?", shaman);
			Assert.True(play.Until(() => hugHim.IsPlaying, 60));
			// The first phrase's first child has to lie inside the main camera's view rect.
			Assert.True(Camera.main.ViewRect.Contains(hugHim.phrases[0].transform.GetChild(0).position));
			Assert.True(play.Until(() => shaman.GetComponent<AnimationManager>().controller.Playing == "Hug Brother", 20));
			Assert.True(Camera.main.ViewRect.Contains(shaman.transform.position));
			Assert.True(play.Until(() => Flags.BrothersReunited, 90));
			Assert.True(Inventory.Has("Mine Crank 2"));
			// Talking to the shaman afterwards gives Dropsy the crank 2 flag, and then the crystal
			// vein can be mined.
			play.Run("wait 3", "click Red Clay Shaman", "wait 6");
			Assert.True(Flags.DropsyHasCrank2);
			play.Run("click Crystal Vein");
			Assert.True(play.Until(() => Inventory.Has("Crystals"), 10));
		}
	}

	[Fact]
	public void TheReunitedForemanHugsDropsyFaceToFace()
	{
		// Once the brothers are reunited, the foreman accepts a hug from Dropsy standing at the
		// hug point.
		using (var play = Play.At("City North", 200, -84, With("BrothersReunited")))
		{
			play.Run("click BtnHug", "click Red Clay Foreman");
			Assert.True(play.Until(() => Player.Dropsy.controller.Playing == "Hug Success Side", 15));
			Assert.Equal(GameObject.Find("Foreman Hug Point").transform.position, Player.Dropsy.transform.position);
			// The hug point lies to the right of the foreman, so the two face each other.
			Assert.True(Player.Dropsy.transform.position.x > GameObject.Find("Red Clay Foreman").transform.position.x);
		}
	}

	[Fact]
	public void ThePriestessRepairsTheTomeWithAllSixPages()
	{
		using (var play = Play.At("Red Clay Temple", 200, -20, Awake, "Tome Page 1", "Tome Page 2", "Tome Page 3", "Tome Page 4", "Tome Page 5", "Tome Page 6"))
		{
			// Pages are given one at a time; each must leave the inventory before the next is
			// used.
			for (int i = 1; i <= 6; i++)
			{
				play.Use("Tome Page " + i, "Priestess");
				// The copy gives the lambda its own value for this pass.
				int page = i;
				Assert.True(play.Until(() => !Inventory.Has("Tome Page " + page), 15));
			}
			// The tome counts as repaired only after all six pages, and the hug waits until
			// control returns.
			Assert.True(play.Until(() => Flags.RedClayTempleTomeRepaired && !Director.BlockControl, 20));
			play.Run("click BtnHug", "click Priestess");
			Assert.True(play.Until(() => Flags.HuggedPriestess, 15));
		}
	}

	[Fact]
	public void TheCheckedEngineLeadsToTheBandsGigAndTheDrummerFixesTheBoat()
	{
		using (var play = Play.At("Red Clay North", -200, -40, Awake, "Business Card"))
		{
			// The engine is checked first, then the drummer is talked to, and only after that does
			// the business card get the band its job.
			play.Run("click Boat Engine");
			Assert.True(play.Until(() => Flags.DropsyCheckedEngine && !Director.BlockControl, 15));
			play.Run("click Drummer");
			Assert.True(play.Until(() => Flags.DropsyTalkedToDrummer, 10));
			play.Use("Business Card", "Drummer");
			Assert.True(play.Until(() => Flags.BandHasJob, 20));
			// The band's gig carries the game to the record store.
			Assert.True(play.Until(() => Application.loadedLevelName == "City Record Store", 40));
		}
	}

	[Fact]
	public void TheFixedBoatCarriesDropsyToTheIslandAndBack()
	{
		// With the engine fixed, clicking the boat starts the trip.
		using (var play = Play.At("Red Clay North", -200, -40, With("BandHasJob", "DrummerFixedEngine")))
		{
			play.Run("click Boat");
			Assert.True(play.Until(() => Application.loadedLevelName == "Red Clay Boat Trip", 15));
			Assert.True(play.Until(() => Application.loadedLevelName == "Red Clay Island East", 30));
			// Landing on the island sets HasSeenGenerator, and control has to return before the
			// boat can be clicked again.
			Assert.True(play.Until(() => Flags.HasSeenGenerator && !Director.BlockControl, 40));
			play.Run("click Boat");
			Assert.True(play.Until(() => Application.loadedLevelName == "Red Clay North", 60));
			play.Run("wait 1");
			Assert.True(Player.Dropsy.Enabled);
		}
	}

	[Fact]
	public void TheNecklaceBuysAGameThatGetsTheBootleggerArrested()
	{
		using (var play = Play.At("Red Clay Market", -200, -40, Awake))
		{
			// The necklace lies in the market and has to be picked up first.
			play.Run("click Pearl Necklace");
			Assert.True(play.Until(() => Inventory.Has("Pearl Necklace"), 10));
			play.Use("Pearl Necklace", "Bootlegger");
			Assert.True(play.Until(() => Inventory.Has("Retro Game 1"), 20));
			Assert.True(Flags.PatronizedBootlegger);
			// Showing the bootleg game to the cop gets the bootlegger arrested and uses up the
			// game.
			play.Use("Retro Game 1", "Cop");
			Assert.True(play.Until(() => Flags.BootleggerArrested, 20));
			Assert.False(Inventory.Has("Retro Game 1"));
		}
	}

	[Fact]
	public void TheHipsterTakesTheRareAlbum()
	{
		using (var play = Play.At("Red Clay Market", 100, -40, Awake, "Rare Album"))
		{
			play.Use("Rare Album", "Hipster");
			Assert.True(play.Until(() => Flags.HipsterHasRareAlbum, 20));
			Assert.False(Inventory.Has("Rare Album"));
		}
	}
}
