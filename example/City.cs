// The host's part: the city streets' rooms (issue "Characters: Home and BigTop; City streets").
using UnityEngine;
using static DropsyExample.Build;

namespace DropsyExample
{
	public static partial class Rooms
	{
		/// <summary>
		/// The church is the only room built here whose first exit goes to City Main without a
		/// second exit. Its layout comes from shared Build helpers, so the numbers below are
		/// positions and sizes passed straight through.
		/// </summary>
		static void CityChurch()
		{
			Room("church", 480, 180, 0, -90);
			Exit("City Main", 20, 0, 50, 0);
			// The first array holds the preacher's looping strips and the second his one-shot
			// strips. The trailing strings are named dialogues. RoadDad passes its dialogues
			// through this same trailing parameter, and every Character call in these rooms uses
			// this layout.
			var preacher = Character("Church Preacher", 250, 10, new[] { "Idle", "Talk", "Walk", "Preach", "Look Out Window" },
				new[] { "Confused", "Fix Tape", "Surprise", "Hug" },
				"Preach1", "Preach2", "Preach3", "No Sandwiches For Clowns", "Hungry Hungry Hobos");
			preacher.Add<BehaviourPreacher>();
			// The radio gets a Poly(20, 20) shape and a Clickable but no behaviour component, so
			// clicks on it fall to whatever handles a plain Clickable.
			var radio = Obj("Radio", 330, 30);
			radio.Renderer("radio");
			radio.Poly(20, 20);
			radio.Add<Clickable>();
			// TapePlayer is a shared builder; the record store calls it too, with its own
			// position.
			TapePlayer(300, 40);
			// Unlike the coin or shutter key hotspots, this GrantInventoryItem gets no item or
			// flag set here, so it keeps the component's own defaults.
			Hotspot("Cassette", 120, -40, 12, 8).Add<GrantInventoryItem>();
			Hotspot("Sandwich Plate", 160, 20, 20, 10).Add<BehaviourChurchSandwich>();
			// Renderer() returns the renderer, and .gameObject goes back to the shutter to attach
			// its strips: Closed and Open loop, and Opening plays once.
			Obj("Shutter", 400, 60).Renderer().gameObject.Animated(new[] { "Closed", "Open" }, "Opening");
			var shutterLock = Obj("Shutter Lock", 420, 20);
			shutterLock.Renderer();
			shutterLock.Poly(12, 12);
			shutterLock.Add<Clickable>();
			// The lock's Locked/Unlocked strips are attached before BehaviourShutterLock, so the
			// animation exists on the object when the behaviour is added.
			shutterLock.Animated(new[] { "Locked", "Unlocked" });
			shutterLock.Add<BehaviourShutterLock>();
			// This makes three rollers 12 apart: "Lock Roller 1" at x 72, "2" at 84 and "3" at 96,
			// all at y 60 and 10 by 10.
			for (int i = 1; i <= 3; i++)
				Hotspot("Lock Roller " + i, 60 + i * 12, 60, 10, 10).Add<BehaviourLockRoller>();
		}

		static void CityNightclub()
		{
			Room("nightclub", 640, 180, 0, -90);
			Exit("City Main", 20, 0, 50, 0);
			Exit("Nightclub Interior", 500, 0, 500, 510, Players.Both, false);
			var beggar = Character("Nightclub Beggar", 200, -20, new[] { "Idle", "Talk", "Walk" }, new[] { "No", "Thank You" },
				"Beg", "Beggar Angry", "Beggar Thank You");
			// The walk-off point is created before the beggar's behaviour so the configuring
			// lambda can hand over its transform.
			var walkoff = Obj("Beggar Walkoff Point", -60, -20);
			beggar.Add<BehaviourNightclubBeggar>(b => { b.WalkoffPoint = walkoff.transform; b.CoinSprite = Sprite("coin"); });
			var bouncer = Character("Bouncer", 440, 0, new[] { "Idle", "Talk" }, new[] { "Hug" }, "Like Dropsy", "Busy");
			// The closeup is a child of the bouncer at (0, -800). It is parented to the bouncer
			// rather than standing alone in the room.
			var closeup = Obj("Closeup", 0, -800, bouncer.transform);
			closeup.Renderer();
			// An empty loop array gives the closeup no looping strip, only the one-shot "Fisting".
			closeup.Animated(new string[0], "Fisting");
			bouncer.Add<BehaviourBouncer>();
			// The item name "Coin" must match an entry in Interface.Items, where every inventory
			// object is built by name.
			Hotspot("Dropped Coin", 320, -60, 8, 8).Add<GrantInventoryItem>(g => { g.ItemToGrant = "Coin"; g.GrantFlag = "DropsyHasNightclubCoin"; });
		}

		static void NightclubInterior()
		{
			Room("disco", 480, 180, 0, -90);
			Exit("City Nightclub", 20, 0, 50, 0);
			Obj("Patrons 1", 200, 20).Renderer().gameObject.Animated(new[] { "Dance" });
			Obj("Patrons 2", 300, 20).Renderer().gameObject.Animated(new[] { "Dance" });
			var floor = Hotspot("Dance Floor", 250, -30, 200, 30);
			floor.Animated(new[] { "Lights" });
			floor.Add<BehaviourDanceFloor>();
		}

		static void CityPlayground()
		{
			Room("playground", 640, 180, 0, -90);
			Exit("City North", 20, 0, 50, 0);
			Exit("Forest Sad Tree", 620, 0, 590, 640, Players.Both, false);
			Exit("City Main", -100, 0, -100, -110, Players.Both, false);
			var flowers = Hotspot("Playground Flowers", 220, -40, 30, 20);
			// This hides the hotspot's own sprite so only the two child sprites below are drawn.
			// GetComponent would return null, and this line would throw, if Hotspot added no
			// SpriteRenderer.
			flowers.GetComponent<SpriteRenderer>().enabled = false;
			Obj("Sprite-Dead", 0, 0, flowers.transform).Renderer("dead flowers");
			Obj("Sprite-Alive", 0, 0, flowers.transform).Renderer("live flowers");
			flowers.Add<BehaviourPlaygroundFlowers>();
			Obj("FlowerGirlHugPoint", 270, -20);
			Character("Flower Girl", 300, -10, new[] { "Idle", "Talk", "Dancing", "Sad", "Talk Sad", "Sobbing" }, new[] { "Pet Doggie", "Ponder", "Hugged" },
				"Happy About Miracle Flower", "Where Is My Flower?", "Dead Flower", "Think About Live Flower", "Yell About Digging Up Flower", "Sad About Given Dead Flower")
				.Add<BehaviourPlaygroundGirl>();
			var pot = Obj("Flowerpot", 420, 70);
			pot.Renderer();
			pot.Box(12, 12);
			pot.Animated(new string[0], "Idle", "Fall", "Taken");
			// Both the pot on the ledge and the fallen pot below send their click to the same pot
			// object, as "Ledge Grab" and "Ground Grab". BehaviourFlowerpot therefore receives
			// both events.
			pot.Add<Button>(b => { b.targetObject = pot; b.targetEvent = "Ledge Grab"; b.cursorHoverAnimation = CursorHovers.Hand; });
			pot.Add<BehaviourFlowerpot>();
			Obj("Fallen Flowerpot", 420, -60).Box(14, 10).gameObject.Add<Button>(b => { b.targetObject = pot; b.targetEvent = "Ground Grab"; b.cursorHoverAnimation = CursorHovers.Hand; });
			Obj("Bee Closeup", 0, -800).Renderer().gameObject.Animated(new string[0], "Sting");
			Hotspot("Flower Patch", 100, -60, 30, 14).Add<BehaviourFlowerPatch>();
			// The empty array gives the kid no one-shot strips, only the looping ones and one
			// dialogue.
			Character("Gameboy Kid", 520, -20, new[] { "Idle", "Walk", "Talk" }, new string[0], "Dropsy Is Scary").Add<BehaviourGameboyKid>();
		}

		static void CityRecordStore()
		{
			Room("record store", 560, 180, -80, -90);
			Exit("City North", 20, 0, 50, 0);
			var clerk = Character("Record Clerk", 200, 0, new[] { "Idle", "Talk" }, new[] { "Hug", "Ponder", "Drum" },
				"Happy Rocker", "Take Business Card To Band", "Buy Record", "No Touching!", "Rockin Band");
			clerk.Add<BehaviourRecordClerk>();
			// The tape rack has no behaviour; its button sends "Yell About Tapes" to the clerk
			// instead.
			Obj("Tape Rack", 350, 40).Box(30, 30).gameObject.Add<Button>(b => { b.targetObject = clerk; b.targetEvent = "Yell About Tapes"; b.cursorHoverAnimation = CursorHovers.Hand; });
			TapePlayer(260, 40);
			Obj("Band", 120, 30).Renderer("band");
			Obj("Background Performance", 240, 60, null, 10).Renderer("background performance");
			// Resources.Load returns null for a missing path, which would leave a null entry in
			// these arrays. The second ambience is an empty array rather than null.
			Obj("Record Store Cutscene").Add<CutsceneRecordStore>(c => {
				c.BandMusic = new[] { Resources.Load<AudioClip>("Audio/Music/Wacky Tacky Smacky") };
				c.PerformanceAmbience1 = new[] { Resources.Load<AudioClip>("Audio/Music/crowd") };
				c.PerformanceAmbience2 = new AudioClip[0];
			});
		}

		/// <summary>
		/// Birdman builds a new character in whichever room is being built; CityNorth and
		/// CityCostumeShop each call it.
		/// </summary>
		static GameObject Birdman(float x, float y)
		{
			var birdman = Character("Birdman", x, y, new[] { "Idle", "Talk", "Walk", "Smoke", "Storm", "Yell" }, new[] { "Avoid", "Sigh", "Hugged", "Angry" },
				"Hate Clown Hugs", "Hate Clowns");
			// GetComponentInChildren returns the first AnimationController on the character or its
			// children, so the tint goes on the sprite object that animates. With no controller
			// this line would throw.
			birdman.GetComponentInChildren<AnimationController>().gameObject.Add<DayNightTint>();
			birdman.Add<BehaviourChickenman>();
			return birdman;
		}

		static void CityNorth()
		{
			Room("city", 640, 180, 0, -90);
			Exit("City Main", 20, 0, 50, 0);
			Exit("City Costume Shop", 560, 0, 540, 600, Players.Both, false);
			Obj("BirdmanExitPoint", 700, -20);
			Birdman(400, -10);
			Hotspot("Shutter Key", 250, -60, 10, 6).Add<GrantInventoryItem>(g => { g.ItemToGrant = "Shutter Key"; g.GrantFlag = "DropsyHasShutterKey"; });
			Exit("City Record Store", 300, 0, 300, 310, Players.Both, false);
			Exit("City Playground", 460, 0, 460, 470, Players.Both, false);
			Character("Stoop Girl", 150, -20, new[] { "Idle", "Talk", "Idle Happy", "Surprised", "Hug Refuse" }, new[] { "Hug" },
				"Receive Flower", "Like Clown", "Gross Clown", "Hate Clowns").Add<BehaviourStoopGirlOne>(g => g.GiveFlower = Sprite("give flower"));
			Obj("Foreman Hug Point", 280, -84); // on the right of the foreman, who turns Right to hug
			Foreman(248, -84);
			Boat(-60, -60);
			// The hospital door is built as a Character, which gives it an Idle loop,
			// Open/Talk/Close strips and a dialogue like any speaker.
			var door = Character("Hospital Door", 520, 0, new[] { "Idle" }, new[] { "Open", "Talk", "Close" }, "Medicine Costs Bub");
			door.Add<BehaviourHospitalDoor>();
		}

		static void CityCostumeShop()
		{
			Room("costume shop", 480, 180, 0, -90);
			// The exit is kept so the clerk can use its child named "WalkToPoint" as his walk-off
			// point. Transform.FindChild returns null if no such child exists.
			var exit = Exit("City North", 440, 0, 400, 480);
			var clerk = Character("Costume Shop Clerk", 40, 10, new[] { "Idle", "Talk", "Yell", "No" }, new[] { "Hug" }, "Hate Clowns", "Thank You", "Yell At Employee");
			clerk.Add<BehaviourCostumeShopOwner>(o => o.WalkOffPoint = exit.transform.FindChild("WalkToPoint"));
			Birdman(200, 20);
		}
	}
}
