using UnityEngine;
using Xunit;

// Issue 12, City playground and record store; graveyard, forest and airport: each chain of the story
public class ForestStoryTests
{
	/// <summary>
	/// The flags every test here starts from; With adds more to them through Play.Plus.
	/// </summary>
	static readonly string[] Awake = { "FirstTimeWakingUp", "EughhAvailable" };

	static string[] With(params string[] flags) { return Play.Plus(Awake, flags); }

	[Fact]
	public void TheFlowerGirlsFlowerIsDugAtDuskAndReplantedLive()
	{
		using (var play = Play.At("City Playground", 100, -40, 18, With("GameboyKidRanAway"), "Flower with Soil"))
		{
			play.Run("click Flower Girl");
			Assert.True(play.Until(() => Dialogue2.Find("Dead Flower", GameObject.Find("Flower Girl")).IsPlaying, 8));
			// "wait 5" lets the girl's dialogue end before BtnEughh and the click that digs the
			// flowers.
			play.Run("wait 5", "click BtnEughh", "click Playground Flowers");
			Assert.True(play.Until(() => Flags.FlowerHasBeenDug, 15));
			// Back as Dropsy, the flower is replanted from the inventory and must leave it.
			play.Run("wait 2", "click BtnDropsy", "click BtnInventory", "wait 1.5", "click Flower with Soil", "click Playground Flowers");
			Assert.True(play.Until(() => Flags.FlowerHasBeenPlanted, 15));
			Assert.False(Inventory.Has("Flower with Soil"));
			play.Run("wait 3", "click BtnHug", "click Flower Girl");
			Assert.True(play.Until(() => Flags.HuggedFlowerGirl, 15));
		}
	}

	[Fact]
	public void TheFlowerpotFallsStingsAndIsTakenFromTheGround()
	{
		using (var play = Play.At("City Playground", 380, -40, With("GameboyKidRanAway")))
		{
			play.Run("click Flowerpot");
			Assert.True(play.Until(() => Flags.FlowerpotHasFallen && !Director.BlockControl, 10));
			play.Run("click Fallen Flowerpot");
			// Checked at once, with no Until: the pickup completes within the click command's own
			// frames.
			Assert.True(Inventory.Has("Flower with Soil") && Flags.FlowerpotHasBeenTaken);
		}
	}

	[Fact]
	public void Cassette1OnTheStorePlayerImpressesTheClerkWhoGivesTheBusinessCard()
	{
		using (var play = Play.At("City Record Store", 100, 0, Awake, "Cassette 1"))
		{
			play.Run("click BtnInventory", "wait 1.5", "click Cassette 1", "click Tape Player", "wait 3", "click Play Button");
			Assert.True(play.Until(() => Inventory.Has("Business Card"), 60));
			Assert.True(Flags.RecordClerkImpressed);
		}
	}

	[Fact]
	public void TheStatuePartsGoOnInOrder()
	{
		using (var play = Play.At("Ancient Forest", 150, -40, With("DropsyHasStatuePiece1"), "Statue Part 2", "Statue Part 1"))
		{
			// Part 2 before part 1 is refused, so no flag is set and the item stays.
			play.Run("click BtnInventory", "wait 1.5", "click Statue Part 2", "click Clown Statue", "wait 5");
			Assert.False(Flags.PlacedStatuePiece2);
			Assert.True(Inventory.Has("Statue Part 2"));
			play.Run("click 10 10", "click BtnInventory", "wait 1.5", "click Statue Part 1", "click Clown Statue", "wait 5");
			// After part 1 is placed, the same part 2 attempt succeeds and uses up the item.
			play.Run("click 10 10", "click BtnInventory", "wait 1.5", "click Statue Part 2", "click Clown Statue", "wait 5");
			Assert.True(Flags.PlacedStatuePiece1 && Flags.PlacedStatuePiece2);
			Assert.False(Inventory.Has("Statue Part 2"));
		}
	}

	[Fact]
	public void TheDrawingAndSockOnMomsGraveSendEughhHome()
	{
		using (var play = Play.At("Graveyard", -200, 0, Awake, "Birthday Drawing", "Dirty Sock"))
		{
			play.Run("click BtnInventory", "wait 1.5", "click Birthday Drawing", "click Mom's Grave", "wait 4");
			Assert.True(Flags.DropsyHasPlacedDrawing);
			play.Run("click 10 10", "click BtnInventory", "wait 1.5", "click Dirty Sock", "click Mom's Grave");
			Assert.True(play.Until(() => Flags.DropsyHasPlacedSock, 8));
			play.Run("wait 1", "click 10 10");
			// The sock sets off a sequence that may run up to 60 seconds before Eughh says go home
			// and control returns.
			Assert.True(play.Until(() => Flags.EughhSaidGoHome && !Director.BlockControl, 60));
			Assert.True(play.Logged("sound: incidental-puzzle-somber"));
		}
	}

	[Fact]
	public void BirdysMomIsBuriedInThePetGraveEughhDug()
	{
		using (var play = Play.At("Graveyard", 60, -20, With("BirdyAvailable", "DropsyHasPlacedDrawing", "DropsyHasPlacedSock", "EughhSaidGoHome"), "Birdy's Mom"))
		{
			play.Run("click BtnEughh", "click Pet Grave");
			Assert.True(play.Until(() => Flags.DugPetGrave, 15));
			play.Run("wait 1", "click BtnDropsy", "click BtnInventory", "wait 1.5", "click Birdy's Mom", "click Pet Grave");
			Assert.True(play.Until(() => Flags.BirdysMomIsBuried, 20));
			// The burial then leads to Birdy's "Like Dropsy" dialogue, and the Grave Filled sprite
			// is shown.
			Assert.True(play.Until(() => Dialogue2.Find("Like Dropsy", GameObject.Find("Birdy")).IsPlaying, 10));
			Assert.True(GameObject.Find("Grave Filled").GetComponent<SpriteRenderer>().enabled);
		}
	}

	[Fact]
	public void WithTheBirdMaskTheNestBirdTakesDropsyForItsBaby()
	{
		using (var play = Play.At("Forest Nest", 100, 0, With("DropsyHasSeenStupidBaby"), "Bird Mask"))
		{
			// Using the mask on Dropsy himself puts it on.
			play.Run("click BtnInventory", "wait 1.5", "click Bird Mask", "click Dropsy");
			Assert.True(play.Until(() => Player.Dropsy.IsWearingBirdMask, 5));
			// Dropsy past x 290 and above y 40 means the bird has carried him up to the nest.
			Assert.True(play.Until(() => Player.Dropsy.transform.position.x > 290 && Player.Dropsy.transform.position.y > 40 && !Director.BlockControl, 30));
			play.Run("click BtnHug", "click Nest Bird");
			Assert.True(play.Until(() => Flags.HuggedMutantBird, 15));
		}
	}

	[Fact]
	public void WithoutTheMaskTheNestBirdScreamsAtDropsyOnTheGround()
	{
		using (var play = Play.At("Forest Nest", 100, 0, With("DropsyHasSeenStupidBaby")))
		{
			play.Run("click Nest Bird");
			bool carried = false;
			// carried is ORed on every poll, so a single frame above y 40 before the scream would
			// fail the test.
			Assert.True(play.Until(() => {
				carried |= Player.Dropsy.transform.position.y > 40;
				return Dialogue2.Find("Dropsy Is Not My Baby", GameObject.Find("Nest Bird")).IsPlaying;
			}, 15));
			Assert.False(carried);
		}
	}

	[Fact]
	public void BirdyAsksForHelpAtTheSadTree()
	{
		using (var play = Play.At("Forest Sad Tree", 0, 0, With("AntInvitedDropsy")))
		{
			// No command is given: starting with AntInvitedDropsy set is enough for Birdy to ask
			// for help within 40 seconds.
			Assert.True(play.Until(() => Flags.BirdyAskedForHelp, 40));
			Assert.True(Birdy.IsAvailable && Player.Birdy.Enabled);
			Assert.True(play.Logged("level added: World Map"));
		}
	}

	[Fact]
	public void TheAlienCalledWithTheWhistleEatsTheCrystalsAndLeavesTheRings()
	{
		using (var play = Play.At("Ancient Forest Cavern Passage", 100, -20, Awake, "Alien Call", "Crystals"))
		{
			play.Run("click BtnInventory", "wait 1.5", "click Alien Call", "click Dropsy");
			// The whistle makes the Alien clickable, and only after that can the crystals go to
			// it.
			Assert.True(play.Until(() => !GameObject.Find("Alien").GetComponent<Clickable>().Disabled && !Director.BlockControl, 20));
			play.Run("click BtnInventory", "wait 1.5", "click Crystals", "click Alien");
			Assert.True(play.Until(() => Flags.FedAlien && !Director.BlockControl, 20));
			play.Run("wait 1", "click Glowing Rings");
			Assert.True(play.Until(() => Inventory.Has("Glowing Rings"), 8));
		}
	}

	[Fact]
	public void TheAirportGuardHaltsDropsyUntilHisScooterHasItsTyre()
	{
		using (var play = Play.At("Airport", 700, -20, Awake, "Rascal Tyre"))
		{
			// Screen point (40, 60) lies left of the middle of the 320-pixel-wide screen, so the
			// click sends Dropsy to the left.
			play.Run("click 40 60");
			Assert.True(play.Until(() => Dialogue2.Find("Halt", GameObject.Find("Airport Guard")).IsPlaying, 10));
			Assert.True(play.Until(() => !Director.BlockControl, 15));
			// While halted, Dropsy stays past x 550; once the scooter has its tyre, the same click
			// takes him below x 540.
			Assert.True(Player.Dropsy.transform.position.x > 550);
			play.Run("click BtnInventory", "wait 1.5", "click Rascal Tyre", "click Rascal Scooter");
			Assert.True(play.Until(() => Flags.AttachedRascalTyre, 10));
			play.Run("wait 3", "click 40 60", "wait 6");
			Assert.True(Player.Dropsy.transform.position.x < 540);
		}
	}

	[Fact]
	public void MousyOpensTheTollboothAndTheExitBeyondIt()
	{
		using (var play = Play.At("Airport", 650, -20, With("MousyAvailable", "AttachedRascalTyre")))
		{
			// The runway exit starts disabled, and only the tollbooth opening enables it.
			Assert.True(GameObject.Find("Exit to Airport Runway").GetComponent<Clickable>().Disabled);
			play.Run("click BtnMousy", "click Tollbooth");
			Assert.True(play.Until(() => Flags.TollboothOpen, 10));
			// 0.1 s is six 1/60 s frames, which gives DropsyHasOpenedTollbooth time to follow
			// TollboothOpen.
			play.Run("wait 0.1");
			Assert.True(Flags.DropsyHasOpenedTollbooth);
			Assert.False(GameObject.Find("Exit to Airport Runway").GetComponent<Clickable>().Disabled);
		}
	}
}
