/*
 * Plays the home story chains end to end, starting each test from a saved game seeded through
 * Play.At with a room, a position, flags and items. Each test then drives the game with clicks and
 * item uses, and steps frames with Until. It asserts on flags, playing dialogues, the inventory
 * and the loaded level. In this file every Until result is asserted, so a condition that misses
 * its budget in game seconds fails the test instead of hanging it. Play's Dispose also fails any
 * test whose run logged an exception.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Issue 11, Home and BigTop: each chain of the story, from a saved game as Storage writes it
public class HomeStoryTests
{

	/// <summary>
	/// Shared seed for chains that begin after Dropsy has woken, met and hugged Dad, and Eughh is
	/// available.
	/// </summary>
	static readonly string[] MetDad = { "FirstTimeWakingUp", "MetDad", "HuggedDad", "EughhAvailable" };

	[Fact]
	public void DadGoesToWorkOnceHeHasSeenTheDrawing()
	{
		using (var play = Play.At("BigTop Outside", 300, 40, MetDad))
		{
			play.Run("click Dad");
			// Without the drawing in the inventory, the first click on Dad plays the "Get Your
			// Present" dialogue and does not send him off, so DadGoneToWork is still false once
			// control returns.
			Assert.True(play.Until(() => Dialogue2.Find("Get Your Present", GameObject.Find("Dad")).IsPlaying, 15));
			Assert.True(play.Until(() => !Director.BlockControl, 10));
			Assert.False(Flags.DadGoneToWork);
			// The drawing goes straight into the inventory, so the second click on Dad takes the
			// branch where he has seen it.
			Inventory.Add("Birthday Drawing", false);
			play.Run("click Dad");
			Assert.True(play.Until(() => WorldMap.IsOpen, 30));
			var mom = GameObject.Find("Mom Marker");
			// The map is shifted by the negative of the marker's local position, which centres it
			// on Mom; a marker at (40, -20) puts the map at (-40, 20).
			Assert.Equal(-mom.transform.localPosition, GameObject.Find("World Map").transform.localPosition);
			play.Run("wait 0.1");
			// After a short wait the marker must be drawn and must lie inside the UI camera's view
			// rect, so the player can actually see it.
			Assert.True(mom.GetComponent<SpriteRenderer>().enabled && GameObject.Find("UI Camera").GetComponent<Camera>().ViewRect.Contains(mom.transform.position));
			Assert.True(play.Until(() => Flags.DadGoneToWork, 60));
			// Once Dad has gone to work, his object no longer exists in the room, so Find returns
			// null.
			Assert.Null(GameObject.Find("Dad"));
		}
	}

	[Fact]
	public void TheMutantBirdStopsWhoPassesAndFliesOffWithTheSnackCakes()
	{
		// Dropsy starts at x 380, to the right of the spot the test clicks, so his walk left has
		// to pass the bird.
		using (var play = Play.At("BigTop Outside", 380, 40, MetDad, "Snack Cakes"))
		{
			var bird = GameObject.Find("Mutant Bird");
			play.Run("click 300 40");
			// The walk is cut short by the bird's "Hungry" dialogue.
			Assert.True(play.Until(() => Dialogue2.Find("Hungry", bird).IsPlaying, 8));
			Assert.True(play.Until(() => !Director.BlockControl, 15));
			// The stop leaves Dropsy more than 30 units left of the bird.
			Assert.True(Player.Dropsy.transform.position.x < bird.transform.position.x - 30);
			play.Use("Snack Cakes", "Mutant Bird");
			float last = bird.transform.position.x;
			bool jumped = false;
			// Samples the bird's x on each frame while it is active. Any single-frame move over 10
			// units counts as a jump, so the bird must fly off smoothly until it is deactivated.
			Assert.True(play.Until(() => {
				if (bird.activeSelf) { jumped |= Mathf.Abs(bird.transform.position.x - last) > 10; last = bird.transform.position.x; }
				return !bird.activeSelf;
			}, 30));
			Assert.False(jumped);
			Assert.True(Flags.MutantBirdHasSnackCakes);
		}
	}

	[Fact]
	public void ABirdStealsTheTyreAndDadTakesDropsyToWorkWhenItIsBack()
	{
		// The seed has the drawing placed but no tyre flags, so the tyre theft has to happen by
		// itself after loading.
		using (var play = Play.At("BigTop Outside", 300, 40, new[] { "FirstTimeWakingUp", "MetDad", "DadGoneToWork", "DropsyHasPlacedDrawing" }))
		{
			Assert.True(play.Until(() => Flags.DadTyreHasBeenStolen && !Director.BlockControl, 30));
			play.Run("wait 2", "click Dad");
			Assert.True(play.Until(() => Dialogue2.Find("Sad About Tyre", GameObject.Find("Dad")).IsPlaying, 10));
			Inventory.Add("Tyre", false);
			// The waits let the sad dialogue finish and the inventory window open before the tyre
			// is picked and used on Dad.
			play.Run("wait 5", "click BtnInventory", "wait 1.5", "click Tyre", "click Dad");
			// The 90-second budget covers the whole ride cutscene until City Main loads.
			Assert.True(play.Until(() => Application.loadedLevelName == "City Main", 90));
			Assert.True(Flags.DadTyreHasBeenReturned && Flags.DadGoneToWorkAgain);
			Assert.False(Inventory.Has("Tyre"));
		}
	}

	[Fact]
	public void DadFaintsAfterWorkIsSickInsideAndTheMiracleCakeMakesHimSicker()
	{
		// DadLeftJunkyard in the seed starts the faint cutscene on load, and that cutscene carries
		// the game into the living area.
		using (var play = Play.At("BigTop Outside", 300, 40, new[] { "FirstTimeWakingUp", "MetDad", "DadGoneToWork", "DropsyHasPlacedDrawing",
			"DadTyreHasBeenStolen", "DadTyreHasBeenReturned", "DadGoneToWorkAgain", "DadLeftJunkyard" }, "Miracle Cake"))
		{
			Assert.True(play.Until(() => Application.loadedLevelName == "Bigtop Living Area", 30));
			Assert.True(Flags.DadHasFainted && Flags.DadSickInside);
			var dad = GameObject.Find("Dad");
			Assert.True(play.Until(() => Dialogue2.Find("I Am Sick", dad).IsPlaying, 10));
			Assert.True(play.Until(() => !Director.BlockControl, 20));
			play.Run("click BtnInventory", "wait 1.5", "click Miracle Cake", "click Dad");
			// The cake only counts once Dad is sicker and the banging at the door has begun; it is
			// also taken from the inventory.
			Assert.True(play.Until(() => Flags.DadIsSicker && Flags.BangingAtDoor, 30));
			Assert.True(Flags.GaveDadCake);
			Assert.False(Inventory.Has("Miracle Cake"));
		}
	}

	[Fact]
	public void BangingAtTheDoorBringsTheAntWhoInvitesDropsy()
	{
		// Because BangingAtDoor is already set, loading the room logs the knock sound at once.
		using (var play = Play.At("Bigtop Living Area", 600, 20, new[] { "FirstTimeWakingUp", "DadSickInside", "DadIsSicker", "BangingAtDoor", "DadSickCutsceneFinished", "EughhAvailable" }))
		{
			Assert.True(play.Logged("sound: door knock"));
			play.Run("click 300 40");
			// The ant's visit runs until it invites Dropsy, and the banging flag is cleared
			// afterwards.
			Assert.True(play.Until(() => Flags.AntInvitedDropsy, 120));
			Assert.False(Flags.BangingAtDoor);
		}
	}

	[Fact]
	public void TheShedNightEndsWithDropsyWakingAtHome()
	{
		// With training done and Dad fainted, loading BigTop Outside starts Dad opening the shed
		// by itself.
		using (var play = Play.At("BigTop Outside", 300, 0, new[] { "FirstTimeWakingUp", "MetDad", "FinalTrainingComplete", "DadGoneToWork", "DadLeftJunkyard", "DadHasFainted" }))
		{
			Assert.True(play.Until(() => Application.loadedLevelName == "Bigtop Shed Interior", 60));
			Assert.True(Flags.DadHasOpenedShed);
			play.Run("wait 1", "click Exit to BigTop Outside");
			Assert.True(play.Until(() => Application.loadedLevelName == "Dropsy Sleeping", 20));
			Assert.True(Flags.OpeningNight && Flags.DadHasShownShed);
			// After the sleeping scene Dropsy must wake in the living area enabled, standing
			// exactly on the Wakeup Spot and not walking.
			Assert.True(play.Until(() => Application.loadedLevelName == "Bigtop Living Area" && Flags.DropsyHasWokenUp, 90));
			Assert.True(Player.Dropsy.Enabled);
			Assert.Equal(GameObject.Find("Wakeup Spot").transform.position, Player.Dropsy.transform.position);
			Assert.True(Player.Dropsy.walker.IsStopped());
			// The engine log keeps the shed load from earlier in the chain.
			Assert.True(play.Logged("level loaded: Bigtop Shed Interior"));
		}
	}
}
