// The host's part: the Red Clay valley and its island, the band and the bootleg trades (issue "Characters: Red
// Clay valley; the band, the boat and the bootleg trades").
using UnityEngine;
using static DropsyExample.Build;

namespace DropsyExample
{
	public static partial class Rooms
	{
		/// <summary>
		/// Foreman builds a new foreman in the room being built; CityNorth and the island cabin
		/// both call it.
		/// </summary>
		static GameObject Foreman(float x, float y)
		{
			// The first array holds the loops, then Hug and Cry as one-shot strips, and then
			// fourteen dialogue names.
			var foreman = Character("Red Clay Foreman", x, y, new[] { "Idle", "Talk", "Walk" }, new[] { "Hug", "Cry" },
				"Talk To My Brother", "Reopen The Mine", "No Thank You", "Give Crank 1", "Go To RCV", "I Don't Have Crank 2", "Sad",
				"Take Me To My Brother", "Is It Really You?", "I Love You Bro", "Thank You", "Dropsy Needs Crank 2", "Like Dropsy", "Happy");
			// The two sprites are looked up by name and handed to the behaviour.
			foreman.Add<BehaviourRCVForeman>(f => { f.PictureSprite = Sprite("picture"); f.GiveBrokenCrank = Sprite("broken crank"); });
			return foreman;
		}

		/// <summary>
		/// Boat is a shared 60 by 20 hotspot. It is placed in CityNorth, the north valley, the boat
		/// trip, the island's east side and the cabin.
		/// </summary>
		static GameObject Boat(float x, float y)
		{
			var boat = Hotspot("Boat", x, y, 60, 20);
			boat.Add<BehaviourBoat>();
			return boat;
		}

		static void RedClayNorth()
		{
			Room("red clay", 960, 180, -480, -90);
			Exit("Red Clay East", 380, -40, 350, 400);
			Boat(-300, -60);
			// The engine is a separate hotspot 40 to the left of the boat at -300.
			Hotspot("Boat Engine", -340, -40, 20, 20).Add<BehaviourBoatEngine>();
			// The drummer uses "Fix Boat" both as a one-shot strip and as a dialogue name.
			Character("Drummer", -100, -20, new[] { "Idle", "Talk" }, new[] { "Hug", "Fix Boat" }, "Rock On", "Busy", "Get Gig", "Lets Rock", "Fix Boat").Add<BehaviourDrummer>();
			Character("Vocalist", 0, -20, new[] { "Idle", "Talk" }, new[] { "Hug", "Hug Refuse" }, "Rock On", "See Drummer", "Help Get Job").Add<BehaviourVocalist>();
			Character("Bassist", 100, -20, new[] { "Idle", "Talk" }, new[] { "Hug", "Hug Refuse", "Sign Tape" },
				"See Drummer", "Rock On", "Help Get Job", "Signature?", "Okay Signature").Add<BehaviourBassist>();
		}

		static void RedClayEast()
		{
			Room("red clay", 800, 180, -400, -90);
			Exit("Red Clay North", -380, -40, -350, -400);
			Exit("Red Clay Temple", 380, -40, 350, 400, Players.Both, false);
			Exit("Red Clay Market", 0, 60, 0, 10, Players.Both, false);
			// The guard has both a standalone "RCGuardWalkToPoint" and a child "WalkToPoint" 60 to
			// his right, where arrival faces Left toward him.
			Obj("RCGuardWalkToPoint", 140, -60);
			var guard = Character("Red Clay Guard", 100, -40, new[] { "Idle", "Talk", "Talk Happy", "Vampire" }, new[] { "Wave Through", "Hugged" },
				"You Shall Not Pass", "Garlic Is Not Enough", "Shaman Is Wacko", "I Am Convinced", "Enjoy RCV", "No Vampires!!");
			Obj("WalkToPoint", 60, 0, guard.transform);
			guard.Add<UseWalkToPoint>(u => u.arrivalFacing = Directions.Left);
			guard.Add<BehaviourRCVGuard>(g => { g.GiveAmulet = Sprite("amulet"); g.GiveGarlic = Sprite("garlic"); });
		}

		static void RedClayTemple()
		{
			Room("temple", 480, 180, 0, -90);
			Exit("Red Clay East", 20, -40, 50, 0);
			Character("Priestess", 200, -79, new[] { "Idle", "Talk", "Point" }, new[] { "Hug" },
				"Shaman Is Wacko", "Shaman On Island", "Happy", "Thank You", "Default", "No Thank You").Add<BehaviourPriestess>();
		}

		static void RedClayMarket()
		{
			Room("market", 640, 180, -320, -90);
			Exit("Red Clay East", -300, -40, -270, -320);
			Character("Bootlegger", -100, -20, new[] { "Idle", "Talk", "Idle Happy" }, new[] { "Hug" }, "Make Trade", "Dropsy Cool", "Buy Bootlegs")
				.Add<BehaviourBootlegger>(b => b.GiveNecklace = Sprite("necklace"));
			Character("Cop", 60, -20, new[] { "Idle", "Talk", "Walk", "Talk Happy", "Idle Happy" }, new[] { "Hug", "Ponder" }, "Arrest Bootlegger", "Like Dropsy", "Yell At Dropsy")
				.Add<BehaviourCopMain>(c => c.GiveGame = Sprite("retro game"));
			Character("Hipster", 200, -20, new[] { "Idle", "Talk", "Idle Happy", "Talk Happy", "Shock" }, new[] { "Hug" },
				"Thanks For Record", "Clowns Are Awesome!", "Rock 'n Roll", "Hate Clowns").Add<BehaviourHipster>(h => h.GiveAlbum = Sprite("album"));
			Hotspot("Pearl Necklace", 250, -70, 12, 8).Add<GrantInventoryItem>(g => { g.ItemToGrant = "Pearl Necklace"; g.GrantFlag = "DropsyHasPearlNecklace"; });
		}

		static void RedClayBoatTrip()
		{
			// Room returns an object that carries RoomProperties. The chained assignment sets both
			// dontAdvanceTime and noMap to true for the boat trip, which has no exits.
			var room = Room("boat", 640, 180, -320, -90).GetComponent<RoomProperties>();
			room.dontAdvanceTime = room.noMap = true;
			Boat(0, -40);
		}

		static void RedClayIslandEast()
		{
			Room("island", 640, 180, -320, -90);
			Exit("Red Clay Island Cabin", 300, -40, 270, 320, Players.Both, false);
			Boat(-250, -60);
			// The fiddling shaman has no one-shot strips, no dialogues and no behaviour.
			Character("Fiddling Shaman", 0, -20, new[] { "Idle", "Fiddle" }, new string[0]);
			Obj("Lit Cabin", 200, 40).Renderer("lit cabin");
			var generator = Hotspot("Generator", 60, -20, 30, 30);
			generator.Animated(new[] { "On", "Off" });
			// Audio() returns the source whose clip is set here. Resources.Load returns null if
			// the path is missing.
			generator.Audio().clip = Resources.Load<AudioClip>("Audio/Sounds/generator hum");
			generator.Add<BehaviourGenerator>();
		}

		static void RedClayIslandCabin()
		{
			Room("cabin", 640, 180, -320, -90);
			Exit("Red Clay Island East", -300, -40, -270, -320);
			Exit("Red Clay Island West", 300, -40, 270, 320, Players.Both, false);
			var shaman = Character("Red Clay Shaman", -20, -60, new[] { "Idle", "Talk", "Walk", "Idle Scared", "Walk Scared", "Scream" },
				new[] { "Hug", "Hug Brother", "Scream", "Happy" },
				"Are You A Vampire?", "Thank You", "Brother is Dead", "Get Out", "Crazy About Vampires", "Need The Key?", "Here's Crank 2",
				"What", "Thinking", "Happy", "Is It Really You Too?", "I Love You Too Bro");
			// the reunion plays in view of Dropsy's spot (-125, -76): the foreman comes to the WalkToPoint facing Left
			Obj("ScaredPoint", 270, 40, shaman.transform);
			Obj("PicturePoint", 80, 10, shaman.transform);
			// As with the guards, the walk-to point is 40 to the shaman's right and arrival faces
			// Left.
			Obj("WalkToPoint", 40, 0, shaman.transform);
			shaman.Add<UseWalkToPoint>(u => u.arrivalFacing = Directions.Left);
			shaman.Add<BehaviourRCVShaman>(s => s.ShamanPicture = Sprite("picture half 2"));
			Foreman(-240, -60);
			Hotspot("Cabin Picture", -100, 40, 20, 20).Add<BehaviourCabinPicture>();
			var album = Hotspot("Rare Album Shelf", 200, 50, 20, 10);
			// The shelf loops Idle and plays Fall once; BehaviourRareAlbum is added after the
			// strips.
			album.Animated(new[] { "Idle" }, "Fall");
			album.Add<BehaviourRareAlbum>();
			Hotspot("Crystal Vein", -200, 20, 20, 20).Add<BehaviourForemanCrystals>();
			Boat(-1200, -60);
		}
	}
}
