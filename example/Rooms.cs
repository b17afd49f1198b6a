// The host's part: the rooms of the game, each with what its scripts look up by name, and the Inspector values
// a scene would give them. The RoomProperties object comes first, as its Awake loads the interface.
using System.Linq;
using UnityEngine;
using static DropsyExample.Build;

namespace DropsyExample
{
	public static partial class Rooms
	{
		/// <summary>
		/// Each scene name is mapped to the method that builds it. The exits in this class name
		/// their target scenes with these same strings, including the differing capitals in "Bigtop
		/// Living Area" and "BigTop Outside".
		/// </summary>
		public static void Register()
		{
			Engine.RegisterScene("Bigtop Living Area", LivingArea);
			Engine.RegisterScene("Bigtop Shed Interior", ShedInterior);
			Engine.RegisterScene("Dropsy Sleeping", DropsySleeping);
			Engine.RegisterScene("BigTop Outside", BigTopOutside);
			Engine.RegisterScene("Car Trip", CarTrip);
			// Registers four names, "Dream 2" to "Dream 5", all built by the single Dream method.
			// Dream tells them apart by Application.loadedLevelName.
			for (int i = 2; i <= 5; i++) Engine.RegisterScene("Dream " + i, Dream);
			Engine.RegisterScene("City Main", CityMain);
			Engine.RegisterScene("City Alley", CityAlley);
			Engine.RegisterScene("City Church", CityChurch);
			Engine.RegisterScene("City Nightclub", CityNightclub);
			Engine.RegisterScene("Nightclub Interior", NightclubInterior);
			Engine.RegisterScene("City North", CityNorth);
			Engine.RegisterScene("City Costume Shop", CityCostumeShop);
			Engine.RegisterScene("City Playground", CityPlayground);
			Engine.RegisterScene("City Record Store", CityRecordStore);
			Engine.RegisterScene("Graveyard", Graveyard);
			Engine.RegisterScene("Forest Sad Tree", ForestSadTree);
			Engine.RegisterScene("Forest Path", ForestPath);
			Engine.RegisterScene("Forest Nest", ForestNest);
			Engine.RegisterScene("Ancient Forest", AncientForest);
			Engine.RegisterScene("Ancient Forest Cavern Passage", CavernPassage);
			Engine.RegisterScene("Road West A", RoadWestA);
			Engine.RegisterScene("Airport", Airport);
			Engine.RegisterScene("Road North Potty", RoadNorthPotty);
			Engine.RegisterScene("Desert Road", DesertRoad);
			Engine.RegisterScene("Junkyard Entrance", JunkyardEntrance);
			Engine.RegisterScene("Junkyard Tram", JunkyardTram);
			Engine.RegisterScene("Junkyard Rat Pit", JunkyardRatPit);
			Engine.RegisterScene("Mine Entrance", MineEntrance);
			Engine.RegisterScene("Mine", Mine);
			Engine.RegisterScene("Mine Interior", MineInterior);
			Engine.RegisterScene("Mine Tram Station", MineTramStation);
			Engine.RegisterScene("Plains", Plains);
			Engine.RegisterScene("Plains South", PlainsSouth);
			Engine.RegisterScene("Road West B", RoadWestB);
			Engine.RegisterScene("Red Clay North", RedClayNorth);
			Engine.RegisterScene("Red Clay East", RedClayEast);
			Engine.RegisterScene("Red Clay Temple", RedClayTemple);
			Engine.RegisterScene("Red Clay Market", RedClayMarket);
			Engine.RegisterScene("Red Clay Boat Trip", RedClayBoatTrip);
			Engine.RegisterScene("Red Clay Island East", RedClayIslandEast);
			Engine.RegisterScene("Red Clay Island Cabin", RedClayIslandCabin);
			Engine.RegisterScene("Skyscraper Reception", SkyscraperReception);
			Engine.RegisterScene("Skyscraper Penthouse", SkyscraperPenthouse);
			Engine.RegisterScene("Snack Cake Complex Main", SnackCakeComplexMain);
			Engine.RegisterScene("Snack Cake Complex Megacircus", Megacircus);
			Engine.RegisterScene("Plains Obelisks", PlainsObelisks);
			Engine.RegisterScene("Homeworld", Homeworld);
			Engine.RegisterScene("Starship", Starship);
			Engine.RegisterScene("Credits", Credits);
			Engine.RegisterScene("Skyscraper Lab", SkyscraperLab);
			Engine.RegisterScene("Snack Cake Factory Facade", FactoryFacade);
			Engine.RegisterScene("Snack Cake Factory", Factory);
			// Each prefab is registered as a factory under a resource-style path, so every call of
			// its lambda builds a new object. The Lazer Blast lambda returns the GameObject after
			// adding its behaviour. The other three return the gameObject of what Renderer gives
			// back.
			Engine.RegisterPrefab("Prefabs/Effects/Lazer Blast", () => { var b = Obj("Lazer Blast"); b.Renderer("lazer blast"); b.Add<BehaviourLabLazerblast>(); return b; });
			Engine.RegisterPrefab("Prefabs/Effects/Robot Reticule", () => Obj("Robot Reticule").Renderer("robot reticule").gameObject);
			Engine.RegisterPrefab("Prefabs/Effects/Lazer Hit", () => Obj("Lazer Hit").Renderer("lazer hit").gameObject);
			Engine.RegisterPrefab("Prefabs/Effects/Smoke Puff", () => Obj("Smoke Puff").Renderer("smoke puff").gameObject);
		}

		/// <summary>The room's frame: RoomProperties, Tracks and the CameraBinder of the given width.</summary>
		public static GameObject Room(string music, float width, float height = 180, float left = 0, float bottom = 0)
		{
			var room = Obj("Room Properties");
			room.Add<RoomProperties>();
			room.Add<Tracks>(t => {
				// Each track slot gets a one-element array loaded by the music name, with the
				// ambience clips named by suffix. For example, Room("home", 820) loads
				// "Audio/Music/home" and "Audio/Music/home ambience dawn". Resources.Load returns
				// null for a clip it cannot find.
				t.Music = new[] { Resources.Load<AudioClip>("Audio/Music/" + music) };
				t.Ambience1Dawn = new[] { Resources.Load<AudioClip>("Audio/Music/" + music + " ambience dawn") };
				t.Ambience1Day = new[] { Resources.Load<AudioClip>("Audio/Music/" + music + " ambience day") };
				t.Ambience1Dusk = new[] { Resources.Load<AudioClip>("Audio/Music/" + music + " ambience dusk") };
				t.Ambience1Night = new[] { Resources.Load<AudioClip>("Audio/Music/" + music + " ambience night") };
			});
			// The binder is centred on the view rectangle: the left/bottom corner plus half the
			// size, with a width by height box. Room("shed", 480, 180, -240, -90) centres it at
			// (0, 0). Room("home", 820) centres it at (410, 90). Talks finds it by the name
			// "CameraBinder", so the name matters.
			Obj("CameraBinder", left + width / 2, bottom + height / 2, null, 100).Box(width, height).gameObject.Add<CameraBinder>();
			return room;
		}

		/// <summary>
		/// Passes the lower-cased name to Renderer, so "Fallen Tomato" uses "fallen tomato". The
		/// box is w by h, and the Clickable shows the given hover, Hand by default.
		/// </summary>
		public static GameObject Hotspot(string name, float x, float y, float w, float h, CursorHovers hover = CursorHovers.Hand)
		{
			var go = Obj(name, x, y);
			go.Renderer(name.ToLower());
			go.Box(w, h);
			go.Add<Clickable>(c => c.cursorHoverAnimation = hover);
			return go;
		}

		/// <summary>A tape player with its tape slot and Play, Stop and Eject buttons.</summary>
		public static void TapePlayer(float x, float y)
		{
			var deck = Hotspot("Tape Player", x, y, 30, 16);
			deck.Animated(new[] { "Playing", "Stopped", "Ejected" });
			Obj("Tape Area", 0, 0, deck.transform).Renderer("tape area");
			// The three buttons sit 12 above the deck at local x -10, 0 and 10. Each one sends its
			// own label as the event name to the deck. Since C# 5 each foreach pass captures its
			// own b, so the lambdas do not all see "Eject".
			foreach (var b in new[] { "Play", "Stop", "Eject" })
				Obj(b + " Button", b == "Play" ? -10 : b == "Stop" ? 0 : 10, 12, deck.transform, -1).Box(8, 8).gameObject
					.Add<Button>(t => { t.targetObject = deck; t.targetEvent = b; t.cursorHoverAnimation = CursorHovers.Hand; });
			// global:: picks the TapePlayer type from the global namespace, set apart from this
			// method of the same name.
			deck.Add<global::TapePlayer>();
		}

		/// <summary>An exit: walked to at WalkToPoint, left through WalkOffPoint.</summary>
		public static SceneBridge Exit(string toScene, float x, float y, float walkToX, float walkOffX, Players usableBy = Players.Both, bool isDefault = true)
		{
			// The child points subtract x, so they land at the absolute x values given, at the
			// exit's own height. For Exit("BigTop Outside", 600, 40, 560, 640), WalkToPoint sits
			// at local -40 and WalkOffPoint at local 40. The SceneBridge is returned so callers
			// can rename the exit and set bridgePoint.
			var go = Obj("Exit to " + toScene, x, y);
			go.Poly(40, 80);
			go.Add<Clickable>(c => c.cursorHoverAnimation = CursorHovers.Exit);
			Obj("WalkToPoint", walkToX - x, 0, go.transform);
			Obj("WalkOffPoint", walkOffX - x, 0, go.transform);
			return go.Add<SceneBridge>(b => { b.toScene = toScene; b.usableBy = usableBy; b.isDefaultEntryPoint = isDefault; });
		}

		/// <summary>A character who walks and animates, with the Dialogue2s its code plays (a phrase of two icons each).</summary>
		public static GameObject Character(string name, float x, float y, string[] loops, string[] once, params string[] dialogues)
		{
			// The root gets a 30 by 60 box, a Clickable, a nav agent with maxSpeed 80 and a
			// Walker. The animated sprite lives on the child "<name> Sprite". That child is where
			// GetComponentInChildren<AnimationController> finds the strips in the snack cake
			// rooms. Looping names pass through Directional; one-shot names pass as given.
			var go = Obj(name, x, y);
			go.Box(30, 60);
			go.Add<Clickable>();
			go.Add<PolyNavAgent>(a => a.maxSpeed = 80);
			go.Add<Walker>();
			var sprite = Obj(name + " Sprite", 0, 0, go.transform);
			sprite.Renderer();
			sprite.Animated(Directional(loops), once);
			go.Add<AnimationManager>(m => m.animationDirections = AnimationManager.DirectionalAnimationType.Octodirectional);
			Talks(go, dialogues);
			return go;
		}

		/// <summary>The Dialogue2s of a character, a phrase of two icons each, above the character and, in a room,
		/// below the top of the room's view.</summary>
		public static void Talks(GameObject go, params string[] dialogues)
		{
			// For an object without a Player, the phrase height is capped: the binder's top edge
			// (centre y plus half height) minus 32, less the object's own y. In BigTopOutside the
			// binder's top is 90, so Dad at y 43 gets min(70, 90 - 32 - 43) = 15. A Player, or a
			// room with no CameraBinder, keeps 70. Room must therefore run before any character is
			// built.
			var binder = go.GetComponent<Player>() == null ? GameObject.Find("CameraBinder") : null;
			float height = binder == null ? 70 : System.Math.Min(70, binder.transform.position.y + binder.GetComponent<BoxCollider2D>().size.y / 2 - 32 - go.transform.position.y);
			foreach (var dialogue in dialogues)
			{
				// Each dialogue gets a Phrase child named after it, holding the icons " 1" and "
				// 2". Their single cel is the lower-cased name plus that suffix, so "Hungry" uses
				// "hungry 1" and "hungry 2". The Dialogue2 carries the same name; BigTopOutside
				// relies on this with FindChild("Ponder") and Dialogue2.Find.
				var phrase = Obj(dialogue, 0, height, go.transform).Add<Phrase>();
				foreach (var icon in new[] { " 1", " 2" })
				{
					var i = Obj(dialogue + icon, 0, 0, phrase.transform);
					i.Renderer();
					i.Add<AnimatedSprite>(a => a.Cels = new[] { Sprite(dialogue.ToLower() + icon) });
				}
				go.Add<Dialogue2>(d => { d.name = dialogue; d.phrases = new[] { phrase }; });
			}
		}

		static void LivingArea()
		{
			// The view spans x 0 to 820 and y 0 to 180.
			Room("home", 820);
			var bed = Hotspot("Bed", 120, 30, 80, 40);
			bed.Add<Bed>(b => { b.wakeup = Resources.Load<AudioClip>("Audio/Music/wakeup"); });
			Obj("Wakeup Spot", -20, 0, bed.transform);
			Obj("Companion Spot", 60, -10, bed.transform);
			Obj("Blanket", 120, 40, null, -1).Renderer("blanket");
			Hotspot("Fridge", 400, 50, 40, 80).Add<BehaviourHuggableFridge>();
			Hotspot("Bathroom Mirror", 500, 70, 20, 30).Add<BehaviourBathroomMirror>();
			// Placed at y -800, below the 0 to 180 view this room sets.
			var mirror = Obj("Mirror Closeup", 0, -800);
			mirror.Renderer();
			mirror.Animated(new[] { "Mirror Idle" }, "Goofy1", "Goofy2", "Spooky");
			var tv = Obj("TV", 260, 50);
			tv.Audio().clip = Resources.Load<AudioClip>("Audio/Sounds/tv hum");
			tv.Add<ProximitySound>();
			TapePlayer(330, 60);
			var screen = Obj("TV Screen", 0, 10, tv.transform).Renderer();
			// The value Animated returns is kept as the TV's controller. The same screen renderer
			// becomes its small-screen renderer.
			var controller = screen.gameObject.Animated(new[] { "SnackAd", "News", "Cartoon" });
			foreach (var knob in new[] { "Channel Knob", "Power Knob" })
			{
				// The knobs sit 12 either side below the TV. Both target the tv object: the Power
				// Knob sends "Power" and the Channel Knob sends "Change Channel".
				var k = Obj(knob, knob == "Power Knob" ? 12 : -12, -10, tv.transform);
				k.Renderer();
				k.Box(8, 8);
				k.Add<Button>(b => { b.targetObject = tv; b.targetEvent = knob == "Power Knob" ? "Power" : "Change Channel"; b.cursorHoverAnimation = CursorHovers.Hand; });
			}
			tv.Add<BehaviourTV>(t => {
				t.controller = controller;
				t.smallScreenRenderer = screen;
				t.fullScreenRenderer = Obj("TV Fullscreen", 0, 0, tv.transform, 50).Renderer();
				t.knobOn = Sprite("knob on");
				t.knobOff = Sprite("knob off");
				// Three channel knob sprites, the same count as the screen's looping animations.
				t.knobChannels = new[] { Sprite("knob channel 1"), Sprite("knob channel 2"), Sprite("knob channel 3") };
			});
			Exit("BigTop Outside", 600, 40, 560, 640);
			var dad = Character("Dad", 440, 20, new[] { "Idle", "Talk", "Sick", "Sicker", "Sick Talk", "Sleep", "Eat Cake" }, new string[0], "I Am Sick");
			dad.Add<BehaviourDadSick>();
			Hotspot("Toilet", 680, 40, 30, 40).Add<BehaviourBathroomToilet>();
			var keypad = Obj("Phone Keypad", 200, 120);
			keypad.Renderer("phone keypad");
			keypad.Box(40, 30);
			// Twelve digits in a grid four wide: column i % 4 gives x -15, -5, 5 or 15, and row i
			// / 4 gives y 10, 0 or -10. Digit 6, for example, sits at (5, 0). ToArray builds every
			// digit object at once, here.
			keypad.Add<BehaviourPhoneMasher>(m => m.digits = Enumerable.Range(0, 12)
				.Select(i => Obj("Digit " + i, -15 + (i % 4) * 10, 10 - (i / 4) * 10, keypad.transform, -1).Renderer().gameObject.Animated(new[] { "Digit" })).ToArray());
			keypad.Add<Button>(b => { b.targetObject = keypad; b.targetEvent = "Mash"; b.cursorHoverAnimation = CursorHovers.Hand; });
			var door = Obj("Door to Main Ring", 790, 40);
			door.Renderer();
			door.Animated(new[] { "Closed", "Bang" }, "Open");
			// The blocker is a separate 20 by 80 navigation obstacle, 15 left of the door's
			// centre.
			Obj("Door Blocker", 775, 40).Box(20, 80).gameObject.Add<PolyNavObstacle>();
			Obj("Door Overlay", 790, 40, null, -5).Renderer("door overlay");
			// Ant, Cop and Robot Guard start at x 900 to 940, past the right edge of the 820-wide
			// view.
			var ant = Character("Ant", 900, 20, new[] { "Idle", "Talk", "Walk", "Idle Suit", "Walk Suit", "Talk Suit", "Ponder" }, new string[0],
				"Caught Dropsy", "Cake", "Dad Sick", "Idea", "Send Away Goons", "Come To Skyscraper", "Talk To Receptionist");
			Character("Cop", 920, 20, new[] { "Idle", "Walk", "Bust In", "Sprint" }, new string[0]);
			Character("Robot Guard", 940, 20, new[] { "Idle", "Walk" }, new string[0]);
			Obj("Robot Chest", 940, 40).Renderer().gameObject.Animated(new string[0], "Idle");
			Obj("Busted").Add<CutsceneBusted>(c => c.doorknock = Resources.Load<AudioClip>("Audio/Sounds/door knock"));
		}

		static void ShedInterior()
		{
			// The view is centred on the origin, from -240 to 240. The exit walks to 170 and
			// leaves at 240, the right edge.
			Room("shed", 480, 180, -240, -90);
			Exit("BigTop Outside", 200, -20, 170, 240);
			Obj("Door", -40, -10).Renderer().gameObject.Animated(new[] { "Closed", "Robot" });
			Character("Dad", 100, -20, new[] { "Idle", "Talk", "Walk" }, new string[0], "Let's Go To Bed").Add<BehaviourDadShed>();
		}

		static void DropsySleeping()
		{
			var room = Room("night", 320).GetComponent<RoomProperties>();
			// The chained assignment sets all four room flags to true.
			room.dontAdvanceTime = room.noMap = room.noInventory = room.noHug = true;
			Obj("Dropsy Asleep", 160, 90).Renderer("dropsy asleep");
		}
	
		static void BigTopOutside()
		{
			// The view spans x -320 to 1100 and y -90 to 90.
			Room("bigtop", 1420, 180, -320, -90);
			Exit("Bigtop Living Area", 40, 40, 80, 0);
			// This exit and the mouse-sized ones pass isDefault false. Only the Living Area exit
			// keeps the default true.
			Exit("City Main", 920, 40, 880, 960, Players.Both, false);
			var motorcycle = Obj("Motorcycle", 300, 40);
			motorcycle.Renderer();
			motorcycle.Animated(new[] { "Idle Trailer", "Idle Broken", "Idle No Trailer" }, "Dad Work Start", "Dad Dropsy Work Start");
			var junk = Obj("Junk", 0, 10, motorcycle.transform);
			junk.Renderer();
			junk.Animated(new[] { "Junk Idle" }, "Junk Added");
			Obj("Thieving Mutant Bird", 700, 120).Renderer("thieving mutant bird");
			var dad = Character("Dad", 348, 43,
				new[] { "Idle", "Talk", "Walk", "Work Idle", "Work Talk", "Work Walk", "Sick Idle" },
				new[] { "Faint", "Hug Success Side", "Hugged Work", "Hugged", "Show Drawing", "Bird Fight", "Cough Bad", "Crouch", "Dance", "Junk Toss" },
				"Going To Work", "Got A Present For Mom?", "Get Your Present", "Go To Grave", "Sad About Tyre", "Thanks For Tyre", "Happy", "Come With Me To Work?");
			// The point lies 60 to Dad's right and arrival faces left, so the walker ends up
			// facing him. The bird (-45, facing right) and the squirrel (+40, facing left) follow
			// the same pattern.
			Obj("WalkToPoint", 60, 0, dad.transform);
			dad.Add<UseWalkToPoint>(u => u.arrivalFacing = Directions.Left);
			dad.Add<BehaviourDadOutside>();
			var squirrel = Squirrel(150, 30);
			// The options are looked up by name among the Dialogue2s that Squirrel's Character
			// call added. Both names must stay in that list.
			squirrel.Add<DialogueRandomBanter>(b => b.options = new[] { Dialogue2.Find("Ponder", squirrel), Dialogue2.Find("Nuts", squirrel) });
			// The thought phrase takes the same local height as the Ponder phrase, which Talks
			// named after its dialogue, so it inherits that capped height.
			var content = Obj("Content", 0, squirrel.transform.FindChild("Ponder").localPosition.y, squirrel.transform).Add<Phrase>(p => p.IsThought = true);
			Obj("Content 1", 0, 0, content.transform).Renderer().gameObject.Add<AnimatedSprite>(a => a.Cels = new[] { Sprite("content 1") });
			squirrel.Add<DialogueDefault>(d => { d.phrase = content; d.EnabledByFlag = "Hugged Squirrel"; });
			Obj("Squirrel Cutscene").Add<CutsceneBigtopSquirrel>();
			Character("Scarf Dad", 60, 0, new[] { "Idle", "Talk", "Walk" }, new[] { "Hug" }, "Proud Of Dropsy", "Tell Secret");
			Obj("Shed Cutscene").Add<CutsceneDadShowsShed>();
			Character("Nurse", 220, 30, new[] { "Idle", "Talk", "Walk" }, new[] { "Hug" }, "Cure Your Dad").Add<BehaviourNurseBigTop>();
			// the mutant bird guards the road east until it has its cakes
			var bird = Character("Mutant Bird", 470, 30, new[] { "Idle", "Talk" }, new[] { "Scream", "Scream Long", "Fly Cakes" }, "Hungry");
			// The bird's cake-giving sprite is handed to its behaviour.
			bird.Add<BehaviourMutantBirdBigTop>(b => b.GiveCake = Sprite("give cake"));
			Obj("WalkToPoint", -45, 0, bird.transform);
			bird.Add<UseWalkToPoint>(u => u.arrivalFacing = Directions.Right);
		}
	
		static GameObject Squirrel(float x, float y)
		{
			var squirrel = Character("Philosophy Squirrel", x, y, new[] { "Idle", "Walk", "Talk" }, new string[0],
				"Work Hard Play Hard", "Help Birdy", "Ponder", "Nuts");
			Obj("WalkToPoint", 40, 0, squirrel.transform);
			squirrel.Add<UseWalkToPoint>(u => u.arrivalFacing = Directions.Left);
			squirrel.Add<BehaviourSquirrel>();
			return squirrel;
		}

		static void Dream()
		{
			// The view spans x -720 to 0 and y -120 to 60.
			var room = Room("dream", 720, 180, -720, -120).GetComponent<RoomProperties>();
			room.dontAdvanceTime = room.noMap = room.noUsingCar = true;
			// The loaded scene name picks both the song and the fog. In "Dream 3" they are
			// "Audio/Music/dream 3" and the sprite "dream 3 fog".
			Obj("Dream Music").Add<PlayMusicLoop>(m => m.song = Resources.Load<AudioClip>("Audio/Music/" + Application.loadedLevelName.ToLower()));
			Obj("Nightmare").Add<CutsceneNightmare>();
			Obj("Dream Fog", -400, 0, null, 5).Renderer(Application.loadedLevelName.ToLower() + " fog");
		}

		static void CarTrip()
		{
			Room("car trip", 320).GetComponent<RoomProperties>().dontAdvanceTime = true;
			var car = Obj("Clown Car Trip", 160, 60);
			car.Renderer();
			car.Animated(new[] { "Drive" });
		}

		static void CityMain()
		{
			// The view spans x 0 to 1280.
			Room("city", 1280);
			Exit("BigTop Outside", 40, 40, 80, 0);
			Exit("City Alley", 1240, 40, 1200, 1280, Players.Both, false);
			var car = Hotspot("Clown Car", 300, 40, 80, 50);
			Obj("WalkToPoint", 0, -20, car.transform);
			car.Add<ClownCar>();
			Obj("Motorcycle", -500, 0).Renderer().gameObject.Animated(new[] { "Idle" }, "Dad Dropsy Start");
			Obj("City Main Motorcycle Cutscene").Add<CutsceneMotorcycleCityMain>();
			// A Mousy-only exit, renamed Drain, with bridgePoint "Hole". CityAlley's MouseHole
			// uses the same bridgePoint and leads back here.
			var drain = Exit("City Alley", 1100, 10, 1100, 1110, Players.Mousy, false);
			drain.name = "Drain";
			drain.bridgePoint = "Hole";
			Hotspot("Dirt Pile", 600, 30, 30, 20).Add<Diggable>(d => d.DigFlag = "DugCityMainDirt");
			Hotspot("Hydrant", 800, 30, 16, 30).Add<Hydrant>();
			Obj("Sniff Spot", 1000, 30).Add<SniffPoint>(p => {
				// All four flag lists are set to empty arrays, not null.
				p.FlagsMustBeOn = new string[0]; p.FlagsMustBeOff = new string[0];
				p.BarkerFlagsMustBeOn = new string[0]; p.BarkerFlagsMustBeOff = new string[0];
				p.Direction = Directions.Down;
			});
			Obj("Lamp Sky", 700, 120).Box(200, 80).gameObject.Add<FlyZone>();
			// The chained assignment makes the ledge an obstacle for both companions.
			Obj("Ledge", 400, 150).Box(400, 20).gameObject.Add<CompanionObstacle>(o => o.obstacleForDropsy = o.obstacleForEughh = true);
			// For these doorways, WalkToPoint sits at the exit itself and WalkOffPoint 10 to its
			// right, for example 460 and 470.
			Exit("City Church", 460, 40, 460, 470, Players.Both, false);
			Exit("City North", 900, 40, 900, 910, Players.Both, false);
			Exit("City Nightclub", 1160, 40, 1160, 1170, Players.Both, false);
			Exit("Graveyard", 160, 40, 160, 170, Players.Both, false);
			Character("Opening Ant", 380, 20, new[] { "Idle", "Talk", "Walk", "Idle Happy", "Welcome" }, new string[0],
				"Today Is Opening Day", "Get Your Shit Together").Add<BehaviourAntOutside>();
		}

		static void CityAlley()
		{
			// The view spans x -320 to 320 and y -120 to 60.
			Room("city", 640, 180, -320, -120);
			Exit("City Main", 280, -80, 240, 320);
			var hole = Exit("City Main", -140, -70, -140, -150, Players.Mousy, false);
			hole.name = "MouseHole";
			hole.bridgePoint = "Hole";
			Obj("Bed", -56, -40).Renderer("alley bed");
			var blocker = Hotspot("Bed Blocker", -56, -32, 60, 30);
			// Hotspot gave the blocker a sprite, which is switched off here. The visible bed is
			// the separate "Bed" object above, and the blocker stays as the click area.
			blocker.GetComponent<SpriteRenderer>().enabled = false;
			blocker.Add<BehaviourAlleyBedBlocker>();
			Hotspot("Trash Can", 150, -60, 30, 40);
			// Picking up the tomato grants the item "Tomato" and sets the flag
			// DropsyHasAlleyTomato.
			Hotspot("Fallen Tomato", 100, -100, 12, 12).Add<GrantInventoryItem>(g => { g.ItemToGrant = "Tomato"; g.GrantFlag = "DropsyHasAlleyTomato"; });
			// Built now but hidden; its renderer starts disabled.
			Obj("Church Preacher Happy", 0, -60).Renderer("church preacher happy").enabled = false;
			var lady = Character("Homeless Lady", 0, -75, new[] { "Idle", "Walk", "Talk", "Sit Hungry", "Eat", "Sleep" }, new[] { "Hugged" },
				"Hungry", "Love Dropsy", "Want Sandwich", "No Dropsy");
			Obj("WalkToPoint", 40, 0, lady.transform);
			lady.Add<UseWalkToPoint>(u => u.arrivalFacing = Directions.Left);
			lady.Add<BehaviourHomelessLady>();
		}
	}
}
