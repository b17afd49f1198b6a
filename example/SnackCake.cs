// The host's part: the skyscraper, the Snack Cake Co complex and the ending (issue "Characters: Skyscraper and
// Snack Cake Co; Megacircus, opening night and the ending").
using UnityEngine;
using static DropsyExample.Build;

namespace DropsyExample
{
	public static partial class Rooms
	{
		/// <summary>
		/// Shared by the reception and the complex, so both bots get the same animations, dialogue
		/// and behaviour.
		/// </summary>
		static GameObject HydrantBot(float x, float y)
		{
			var bot = Character("Hydrant Bot", x, y, new[] { "Idle", "Talk", "Walk" }, new[] { "Angry Down", "Short Out" }, "New Miracle Cake");
			bot.Add<BehaviourHydrantBot>();
			return bot;
		}

		static void SkyscraperReception()
		{
			// The view is centred on the origin: x -400 to 400, y -90 to 90.
			Room("skyscraper", 800, 180, -400, -90);
			Exit("City Main", -380, -40, -350, -400);
			Exit("Skyscraper Penthouse", 200, -40, 200, 210, Players.Both, false);
			Obj("ReceptionistHugPoint", -40, -40);
			var receptionist = Character("Receptionist", 0, -20, new[] { "Idle", "Talk", "Talk Angry" }, new[] { "Crouch", "Type", "Give", "Hug" },
				"No Dropsy", "Use Gate", "Go To Ant", "Dropsy Is Good", "Heard News", "Take Picture");
			// The strip is set on the sprite child that Character made, found with
			// GetComponentInChildren.
			receptionist.GetComponentInChildren<AnimationController>().Long(11, "Camera");
			receptionist.Add<BehaviourReceptionist>();
			var guard = Character("Snack Guard", 370, -20, new[] { "Idle", "Talk" }, new[] { "Halt" }, "Halt");
			Obj("WalkToPoint", -40, 0, guard.transform);
			guard.Add<UseWalkToPoint>(u => u.arrivalFacing = Directions.Right);
			guard.Add<BehaviourSnackGuard>();
			// The pee point and hug point sit 20 left and 20 right of the bot built at x -200.
			Obj("HydrantBotPeePoint", -220, -40);
			Obj("HydrantBotHugPoint", -180, -40);
			HydrantBot(-200, -20);
		}

		static void SkyscraperPenthouse()
		{
			Room("penthouse", 640, 180, -320, -90);
			Exit("Skyscraper Reception", 300, -40, 270, 320);
			var ant = Character("Ant", -180, -40, new[] { "Idle", "Talk", "Walk", "Idle Suit", "Walk Suit", "Talk Suit", "Vista", "Vista Idle" }, new[] { "Ponder", "Hugged" },
				"Need Help", "New Circus", "Work For Me", "Pay For Dad", "Give Dad Medicine", "Kids Like Dropsy", "Make Deal", "Happy");
			// A second character, separate from the standing Ant, with its own two dialogues.
			Character("Ant Sitting", -100, -20, new[] { "Idle", "Talk" }, new string[0], "Welcome", "Go To Megacircus");
			ant.Add<BehaviourAntPenthouse>();
		}

		static void SnackCakeComplexMain()
		{
			Room("snack cake complex", 800, 180, -400, -90);
			Exit("City Main", -380, -40, -350, -400);
			Exit("Snack Cake Complex Megacircus", 380, -40, 350, 400, Players.Both, false);
			var guard = Character("Theme Park Guard", 100, -20, new[] { "Idle", "Talk", "Halt" }, new string[0], "Proceed", "Have Snack ID", "Halt");
			Obj("WalkToPoint", -50, 0, guard.transform);
			guard.Add<UseWalkToPoint>(u => u.arrivalFacing = Directions.Right);
			guard.Add<BehaviourThemeParkGuard>();
			Character("Snack Cake Man", 250, -20, new[] { "Idle", "Talk" }, new[] { "Hug" }, "Miracle Cakes Coming Soon").Add<BehaviourSnackCakeMan>();
			HydrantBot(-300, -20);
			// The reporter, the afros and the ride are handed to the escort. The ride is found by
			// its child name "Snack Ride" under the track, so that name must stay.
			var reporter = Obj("Reporter", -100, 20).Renderer().gameObject;
			reporter.Animated(new[] { "Idle", "Shocked" });
			var afros = Obj("Afros", -200, 20).Renderer().gameObject;
			afros.Animated(new[] { "Idle", "Turn" });
			var ride = Obj("Snack Ride Track", 0, 60);
			Obj("Snack Ride", 0, 0, ride.transform).Renderer().gameObject.Animated(new[] { "Idle" }, "Fall");
			Character("Robot Escort", -370, -20, new[] { "Idle", "Walk" }, new string[0])
				.Add<BehaviourRobotEscort>(e => { e.reporter = reporter; e.afros = afros; e.snackride = ride.transform.FindChild("Snack Ride"); });
		}

		static void Megacircus()
		{
			Room("megacircus", 800, 180, -400, -90);
			Exit("Snack Cake Complex Main", 380, -40, 350, 400);
			Obj("AntHugPoint", -60, -40);
			var ant = Character("Ant", -100, -20, new[] { "Idle", "Talk", "Walk", "Idle Happy", "Welcome" }, new[] { "Hug", "Ponder" },
				"Go Home, Sleep, and Come Back", "Dropsy!", "Welcome!", "Do You Like It?", "Train Eughh", "Train Mousy", "Train Birdy", "Where Is Birdy?",
				"Where Is Eughh?", "You Found Eughh!", "Train Final", "Good Job", "Opening Night", "Present For Dropsy", "Where Are Your Companions?");
			ant.Add<BehaviourAntCircus>();
			Obj("WalkToPoint", 40, -20, ant.transform);
			ant.Add<UseWalkToPoint>(u => u.arrivalFacing = Directions.Left);
			// A plain object has no Player component, so Talks caps the phrase height at min(70,
			// 90 - 32 - 40) = 18.
			var lost = Obj("<Birdy> Eughh Got Lost!", 200, 40);
			Talks(lost, "Eughh Got Lost!");
			Obj("Eughh Gets Lost").Add<CutsceneEughhGetsLost>();
			// For each companion, its elevator and mutant child are built at y -300, with the
			// cover at y 60. Sprite names are the lower-cased companion name, as in "elevator
			// eughh".
			foreach (var c in new[] { "Eughh", "Birdy", "Mousy" })
			{
				var elevator = Obj("Elevator " + c, 0, -300);
				elevator.Renderer("elevator " + c.ToLower());
				Obj("Cover " + c, 0, 60).Renderer("cover " + c.ToLower());
				Obj("Mutant " + c, 0, 0, elevator.transform).Renderer("mutant " + c.ToLower());
			}
			// The podium also starts at y -300, with the surprised reactions on its Dropsy child.
			var podium = Obj("Podium", 0, -300);
			podium.Renderer("podium");
			Obj("Dropsy On Podium", 0, 0, podium.transform).Renderer().gameObject.Animated(new[] { "Idle" }, "Surprised At Eughh", "Surprised At Birdy", "Surprised At Mousy");
			Obj("Obstacle", 0, 20).Box(100, 20).gameObject.Add<PolyNavObstacle>();
			var show = Obj("Opening Night Show");
			show.Animated(new[] { "Idle" });
			show.Add<CutsceneOpeningNight>();
		}

		static void PlainsObelisks()
		{
			Room("plains", 640, 180, -320, -90);
			Exit("Plains", -300, -40, -270, -320);
			Hotspot("Teleporter", 150, -20, 40, 40).Add<BehaviourHomeworldTeleport>();
		}

		static void Homeworld()
		{
			Room("homeworld", 800, 180, -400, -90);
			Exit("Plains Obelisks", -380, -40, -350, -400);
			Obj("Starship", 300, 200).Renderer("starship");
			Obj("Camera Point", 200, 40);
			Character("Ant", 150, -20, new[] { "Idle", "Talk", "Walk", "Wind" }, new[] { "Raise Gun", "Shoot" }).Add<BehaviourAntFinal>();
		}

		static void Starship()
		{
			// This view is taller: 1200 by 540, spanning x -200 to 1000 and y -90 to 450, with the
			// binder centred at (400, 180). Space Mom at y 386 stands in the upper part.
			var room = Room("starship", 1200, 540, -200, -90).GetComponent<RoomProperties>();
			room.dontAdvanceTime = true;
			Exit("Starship Transporter", -180, -64, -112, -200).GetComponent<Clickable>().enabled = false; // the way in, not out
			Obj("Shaft Obstacle", 533, 0).Box(40, 60).gameObject.Add<PolyNavObstacle>();
			Obj("Elevator Pad", 533, -75, null, 1).Renderer("elevator pad");
			Obj("Upper Deck", 533, 200).Box(600, 20).gameObject.Add<PolyNavObstacle>(); // the deck between the floors: the elevator goes up
			Obj("Starship Cutscene").Add<CutsceneStarship>();
			var mom = Character("Space Mom", 600, 386, new[] { "Idle", "Talk" }, new[] { "Hug" }, "Love Dropsy");
			mom.Add<SpaceMom>();
		}

		static void SkyscraperLab()
		{
			Room("lab", 800, 180, -400, -90);
			Exit("Skyscraper Reception", 380, -40, 350, 400);
			var safe = Obj("Safe Areas", 0, 0);
			// The polygon is a rectangle from x 300 to 400 and y -90 to 0, in the lower right of
			// the lab's -400 to 400 view. The Lab Door at x 380 lies above it.
			safe.Add<PolygonCollider2D>(p => p.points = new[] { new Vector2(300, -90), new Vector2(400, -90), new Vector2(400, 0), new Vector2(300, 0) });
			foreach (var name in new[] { "Computer Door", "Computer Incubator" })
			{
				// The two computers sit at x -250 and 250, each with a 40 by 40 polygon and a
				// Blasted one-shot.
				var c = Obj(name, name == "Computer Door" ? -250 : 250, 40);
				c.Renderer();
				c.Poly(40, 40);
				c.Animated(new[] { "Idle" }, "Blasted");
			}
			Obj("Tube", 0, 60).Renderer().gameObject.Animated(new[] { "Idle" }, "Ascend");
			Obj("Miracle Cake", 0, 40).Renderer("miracle cake");
			foreach (var name in new[] { "Switch Martinis", "Switch Guard" })
				Obj("Visuals", 0, 0, Obj(name, name == "Switch Martinis" ? -100 : -80, 80).transform).Renderer(name.ToLower());
			Obj("Disco Ball 1", -150, 150).Renderer().gameObject.Animated(new string[0], "Ascend", "Descend");
			Obj("Disco Ball 2", 150, 150).Renderer().gameObject.Animated(new string[0], "Ascend", "Descend");
			// The lever reuses Diggable, setting the flag "Lab Robots Martini Mode".
			Hotspot("Martini Lever", -90, 60, 10, 10).Add<Diggable>(d => d.DigFlag = "Lab Robots Martini Mode");
			Hotspot("Robots Computer", 300, 20, 20, 20).Add<BehaviourRobotsComp>();
			Obj("Lab Door", 380, 20).Renderer().gameObject.Animated(new[] { "Door Open", "Door Close" }).gameObject.Add<BehaviourLabDoor>();
			Obj("Obstacle Vent Grate Hasnt Fallen", -380, 80).Box(20, 20).gameObject.Add<PolyNavObstacle>();
			var grate = Obj("Vent Grate", -380, 60);
			grate.Renderer();
			grate.Box(30, 20);
			// The grate loops Idle and plays Shudder once. Its Fall strip is set through Long on
			// what Animated returns.
			grate.Animated(new[] { "Idle" }, "Shudder").Long(8, "Fall");
			grate.Add<BehaviourLabGrate>();
			foreach (var x in new[] { -200, 150 }) // the left and the right patrol
			{
				var robot = Character("Robot Guard", x, -60, new[] { "Idle", "Walk", "Jolt", "Jolt Martini", "Idle Martini" }, new string[0]);
				var strips = robot.GetComponentInChildren<AnimationController>();
				// Both patrol robots get the same strips: eight Shoot directions, then Start Gun
				// and Start Martini.
				strips.Long(12, "Shoot Up", "Shoot UpRight", "Shoot Right", "Shoot DownRight", "Shoot Down", "Shoot DownLeft", "Shoot Left", "Shoot UpLeft");
				strips.Long(30, "Start Gun");
				strips.Long(86, "Start Martini");
				robot.Add<BehaviourLabRoboGuard>();
			}
			Obj("Lab Scene").Add<BehaviourLabScene>();
		}

		static void Dogfall(float x, float y)
		{
			// The renderer starts disabled, with only a looping Fall animation.
			var dogfall = Obj("Dogfall", x, y);
			dogfall.Renderer("dogfall").enabled = false;
			dogfall.Animated(new[] { "Fall" });
		}

		static void FactoryFacade()
		{
			Room("factory", 640, 180, -320, -90).GetComponent<RoomProperties>().dontAdvanceTime = true;
			Dogfall(100, 60);
			var bot = Obj("Hydrant Bot", 200, -20);
			// The bot here is a bare object with a sprite child, not a Character, so it has no
			// navigation, clicking or dialogue.
			Obj("Bot Sprite", 0, 0, bot.transform).Renderer().gameObject.Animated(new[] { "Idle" }).Long(12, "Short Out");
			Obj("Stairs Dropsy Obstacle", 0, -40).Box(20, 40).gameObject.Add<PolyNavObstacle>();
		}

		static void Factory()
		{
			Room("factory", 640, 180, -320, -90).GetComponent<RoomProperties>().dontAdvanceTime = true;
			Dogfall(0, 80);
			Obj("Tram", 0, -40).Renderer("tram");
		}

		static void Credits()
		{
			// Passes 0, 0 explicitly, the same as the defaults, so the view spans 0 to 320 by 0 to
			// 180. The chained assignment sets three flags.
			var room = Room("credits", 320, 180, 0, 0).GetComponent<RoomProperties>();
			room.dontAdvanceTime = room.noMap = room.noInventory = true;
			Obj("Credits", 0, 0).Renderer("credits");
			Obj("Ship", 160, 120).Renderer("ship");
			Obj("Credits Cutscene").Add<CutsceneCredits>();
		}
	}
}
