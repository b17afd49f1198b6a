/*
 * Each test starts a city scene through Play.At with set flags and held items, then issues Host
 * commands such as clicks on named objects.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Issue 11, City streets: each chain of the story, from a saved game as Storage writes it
public class CityStoryTests
{

	[Fact]
	public void ATapeDistractsThePreacherTheSandwichIsTakenAndTheShutterChangesHim()
	{
		using (var play = Play.At("City Church", 100, 0, new[] { "FirstTimeWakingUp" }, "Cassette 1", "Shutter Key"))
		{
			play.Run("click Sandwich Plate");
			// With the preacher not yet distracted, clicking the plate starts his refusal and no
			// sandwich is taken.
			Assert.True(play.Until(() => Dialogue2.Find("No Sandwiches For Clowns", GameObject.Find("Church Preacher")).IsPlaying, 8));
			Assert.False(Inventory.Has("Sandwich"));
			// Inventory items are clicked while the toolbar is open, so "wait 1.5" follows
			// BtnInventory; the tape goes into the player before Play Button starts it.
			play.Run("wait 4", "click BtnInventory", "wait 1.5", "click Cassette 1", "click Tape Player", "wait 3", "click Play Button");
			Assert.True(play.Until(() => GameObject.Find("Church Preacher").GetComponent<BehaviourPreacher>().IsDistracted, 3));
			play.Run("wait 10", "click Sandwich Plate");
			Assert.True(play.Until(() => Inventory.Has("Sandwich"), 8));
			Assert.True(Flags.CollectedSandwich);

			play.Run("click BtnInventory", "wait 1.5", "click Shutter Key", "click Shutter Lock");
			Assert.True(play.Until(() => Flags.ChurchShutterOpened, 8));
			// No command is given here, so the hug must follow from the shutter opening, and the
			// test allows up to 60 seconds for it.
			Assert.True(play.Until(() => Flags.HuggedPreacher, 60));
			Assert.True(Flags.PreacherHasChanged);
			Assert.Equal("City Church", Application.loadedLevelName);
			// The chain passes through City Alley, as the log shows, and ends back in City Church.
			Assert.True(play.Logged("level loaded: City Alley"));
		}
	}

	[Fact]
	public void ATapeLeftInTheChurchPlayerIsFoundOnTheFloor()
	{
		using (var play = Play.At("City Church", 100, 0, new[] { "FirstTimeWakingUp", "PreacherHasChanged" }, "Cassette 1"))
		{
			play.Run("click BtnInventory", "wait 1.5", "click Cassette 1", "click Tape Player", "wait 3", "click Exit to City Main", "wait 4", "click Exit to City Church", "wait 4");
			// Leaving the tape in the player and coming back puts it on the floor under this
			// string, where a Cassette object gives it back.
			Assert.Equal("Cassette 1", Strings.ChurchFloorCassette);
			play.Run("click Cassette");
			Assert.True(play.Until(() => Inventory.Has("Cassette 1"), 8));
		}
	}

	[Fact]
	public void TheBeggarTakesACoinAndWalksOff()
	{
		using (var play = Play.At("City Nightclub", 100, -20, new[] { "FirstTimeWakingUp" }))
		{
			play.Run("click Nightclub Beggar");
			Assert.True(play.Until(() => Dialogue2.Find("Beg", GameObject.Find("Nightclub Beggar")).IsPlaying, 5));
			play.Run("wait 4", "click Dropped Coin", "wait 4", "click BtnInventory", "wait 1.5", "click Coin", "click Nightclub Beggar");
			// GameObject.Find returns null once the beggar is inactive or destroyed, which marks
			// him as walked off.
			Assert.True(play.Until(() => GameObject.Find("Nightclub Beggar") == null, 20));
			Assert.True(Flags.NightclubBeggarWasGivenCoin);
			Assert.False(Inventory.Has("Coin"));
		}
	}

	[Fact]
	public void TheBirdmanArguesInTheShopThenTakesAHugAndDitchesHisMask()
	{
		using (var play = Play.At("City North", 100, -20, new[] { "FirstTimeWakingUp" }))
		{
			play.Run("click BtnHug", "click Birdman");
			Assert.True(play.Until(() => Flags.BirdmanGoneToArgue, 12));
			play.Run("wait 3", "click Exit to City Costume Shop");
			Assert.True(play.Until(() => Flags.BirdmanArgued, 40));
			Assert.True(Dialogue2.Find("Yell At Employee", GameObject.Find("Costume Shop Clerk")).phrases.Length > 0);
			play.Run("wait 2", "click Exit to City North", "wait 6", "click BtnHug", "click Birdman");
			Assert.True(play.Until(() => Flags.BirdmanDitchedMask && Flags.HuggedBirdman, 15));
		}
	}
}
