// The host's part: roads, desert, plains, mine and junkyard rooms (issue "Characters: Roads, desert, plains and
// mine; the junkyard").
using System.Linq;
using UnityEngine;
using static DropsyExample.Build;

namespace DropsyExample
{
	public static partial class Rooms
	{
		/// <summary>
		/// The motorcycle root has no sprite of its own; the animated child carries three idle
		/// loops and four one-shot start strips.
		/// </summary>
		static GameObject Motorcycle(float x, float y)
		{
			var motorcycle = Obj("Motorcycle", x, y);
			Obj("Motorcycle Sprite", 0, 0, motorcycle.transform).Renderer().gameObject.Animated(
				new[] { "Idle Trailer", "Idle Broken", "Idle No Trailer" }, "Dad Work Start", "Dad Dropsy Work Start", "Dad Dropsy Start", "Dad Dropsy Work Slow");
			return motorcycle;
		}

		/// <summary>
		/// RoadDad always names the character "Dad" and forwards its dialogues as the trailing
		/// dialogue names.
		/// </summary>
		static GameObject RoadDad(float x, float y, params string[] dialogues)
		{
			return Character("Dad", x, y, new[] { "Idle", "Talk", "Walk", "Work Sick Walk", "Work Sick Talk", "Work Sick Idle" },
				new[] { "Exit Potty", "Work Cough", "Cough Bad" }, dialogues);
		}

		/// <summary>A gate's two obstacle sides at x ±offset, open for good once the flag is set.</summary>
		static void ObstacleGate(float offset, float w, float h, string flag)
		{
			// The sides sit at (-offset, -40) and (offset, -40). For example, ObstacleGate(20, 20,
			// 60, ...) gives two 20 by 60 obstacles at x -20 and 20.
			var sideA = Obj("Obstacle Gate Side A", -offset, -40).Box(w, h).gameObject.Add<PolyNavObstacle>();
			var sideB = Obj("Obstacle Gate Side B", offset, -40).Box(w, h).gameObject.Add<PolyNavObstacle>();
			// The gate component receives both obstacles and the flag name. Each call makes a new
			// object named "ObstacleGate" in the room being built.
			Obj("ObstacleGate").Add<global::ObstacleGate>(g => { g.SideA = sideA; g.SideB = sideB; g.DisableBothFlag = flag; });
		}

		static void AntSighting(float x, float y, float exitX)
		{
			// The ant's exit sits at the same y as the ant, only at exitX. In the desert the ant
			// starts at 300 and exits at -500.
			var exit = Obj("Ant Exit", exitX, y);
			Character("Ant", x, y, new[] { "Idle", "Walk", "Talk" }, new string[0]).Add<BehaviourAntSighting>(a => a.Exit = exit.transform);
		}

		static void RoadNorthPotty()
		{
			// This room passes 60 where the others pass -90, and its objects sit around y 120 to
			// 150. It sets dontAdvanceTime but not noMap.
			var room = Room("road", 640, 180, -320, 60).GetComponent<RoomProperties>();
			room.dontAdvanceTime = true;
			Exit("City Main", -300, 120, -270, -320);
			Exit("Desert Road", 300, 120, 270, 320, Players.Both, false);
			Motorcycle(-40, 131);
			RoadDad(60, 149, "Sick");
			// The potty is placed at Dad's spot, one unit higher.
			Obj("Potty", 60, 150, null, 1).Renderer("potty");
			Obj("Potty Cutscene").Add<CutsceneMotorcyleToilet>();
		}

		static void DesertRoad()
		{
			Room("desert", 960, 180, -480, -90);
			Exit("Mine Entrance", -460, -40, -430, -480);
			Exit("Junkyard Entrance", 460, -40, 430, 480, Players.Both, false);
			Motorcycle(2000, -46);
			Obj("Desert Motorcycle Cutscene").Add<CutsceneMotorcycleDesertRoad>();
			// The elevator's last argument is 5.85, where other objects pass whole numbers.
			Obj("Desert Elevator", 0, 0, null, 5.85f).Renderer("desert elevator").gameObject.Add<BehaviourDesertElevator>();
			AntSighting(300, -40, -500);
			Obj("AlienCallPoint", 100, -40);
			var sign = Obj("Fake Alien Sign", 160, 0);
			Obj("Sign Sprite", 0, 0, sign.transform).Renderer().gameObject.Animated(new[] { "Idle" }, "Appear");
			// As with the pet grave, the sign's strips sit on its child sprite and the
			// AnimationManager on the parent.
			sign.Add<AnimationManager>();
		}

		static void JunkyardEntrance()
		{
			Room("junkyard", 960, 180, -480, -90);
			Exit("Desert Road", 460, -60, 430, 480);
			Exit("Junkyard Tram", -460, -40, -430, -480, Players.Both, false);
			Exit("Junkyard Rat Pit", -300, 20, -300, -290, Players.Both, false);
			Motorcycle(560, -55); // off the room, where the drive-in starts; the arrival places Dad and the bike
			RoadDad(600, -35, "I Got Fired");
			var gate = Obj("Gate", 0, -60);
			// The gate sprite is a child 40 above the gate, between the obstacle sides built next.
			Obj("Gate Sprite", 0, 40, gate.transform, -1).Renderer("gate");
			// This puts the two 20 by 60 sides at x -20 and 20, y -40, around the gate at x 0.
			ObstacleGate(20, 20, 60, "Junkyard Gate Open");
			Obj("Arrive Junkyard").Add<CutsceneArriveJunkyard>();
			Obj("JunkKingHugPoint", -200, 20);
			Character("Junk King", -240, 30, new[] { "Idle", "Talk", "Yell", "Idle Happy", "Talk Happy" }, new[] { "Hug", "Drink Soup" },
				"Yell1", "Yell2", "Yell3", "Like Dropsy", "Delicious Soup!", "Good Soup", "Awful Soup").Add<BehaviourJunkyardJunkKing>();
			var servant = Character("Junk Servant", 200, 10, new[] { "Idle", "Talk", "Walk", "Walk Up", "Walk Down Soup", "Walk Down" }, new[] { "Hug", "Cook", "Drink Soup" },
				"Needs Tomato", "Needs Garlic", "Needs Bone", "Happy", "Like Dropsy", "Troll", "Tomato?", "Garlic?", "Bone?", "Soup Accepted", "Soup Rejected");
			Obj("WalkToPoint", 40, -16, servant.transform);
			servant.Add<UseWalkToPoint>();
			// The servant's banter starts with an empty options array rather than null.
			servant.Add<DialogueRandomBanter>(b => b.options = new Dialogue2[0]);
			servant.Add<BehaviourJunkServant>(s => { s.TomatoSprite = Sprite("tomato"); s.GarlicSprite = Sprite("garlic"); s.BoneSprite = Sprite("bone"); s.ArmSprite = Sprite("arm"); });
		}

		static void JunkyardTram()
		{
			Room("junkyard", 640, 180, 0, -90);
			Exit("Junkyard Entrance", 620, 0, 590, 640);
			var lift = Obj("Tram Lift", 156, 30);
			lift.Renderer("tram lift");
			Obj("Waste", 0, 10, lift.transform, -1).Renderer("waste");
			Obj("Loading", 300, 80).Renderer("loading");
			Obj("Tram Computer", 300, 20).Renderer().gameObject.Animated(new[] { "Tram At Junkyard", "Tram At Mine" });
			var controls = Obj("Tram Controls");
			controls.Add<BehaviourJunkTramLift>();
			// Both the button and the lost dog send their events to "Tram Controls", which holds
			// BehaviourJunkTramLift and has no position of its own.
			Obj("Button", 320, 20).Box(10, 10).gameObject.Add<Button>(b => { b.targetObject = controls; b.targetEvent = "Send Tram"; b.cursorHoverAnimation = CursorHovers.Hand; });
			var lost = Obj("Eughh Lost", 156, 50);
			lost.Renderer("eughh lost");
			lost.Box(30, 20);
			lost.Add<Button>(b => { b.targetObject = controls; b.targetEvent = "Rescue Dog"; b.cursorHoverAnimation = CursorHovers.Hand; });
		}

		static void JunkyardRatPit()
		{
			Room("junkyard", 640, 180, -320, -90);
			Exit("Junkyard Entrance", 300, -40, 270, 320);
			var crane = Obj("Crane", 110, 60);
			Obj("Crane Sprite", 0, 0, crane.transform).Renderer().gameObject.Animated(new[] { "Idle" },
				"Grab", "Drop", "Stop Left", "Stop Right", "Stop Left Junk", "Stop Right Junk");
			Obj("Tub", 36, 40).Renderer().gameObject.Animated(new[] { "Idle" }, "Teeter", "Fall");
			var overlay = Obj("Control Overlay", 0, 100);
			// The four switch sprites are named "switch left", "switch right", "switch down" and
			// "switch up".
			foreach (var s in new[] { "Left", "Right", "Down", "Up" }) Obj(s, 0, 0, overlay.transform).Renderer("switch " + s.ToLower());
			Obj("Control Container", 0, 100).Renderer("control container");
			crane.Add<BehaviourJunkyardCrane>();
			var rat = Character("Mutant Rat", 100, -10, new[] { "Idle", "Walk", "Talk" }, new[] { "Eat", "Hiss", "Snap" }, "Hungry");
			// This throws if Character added no BoxCollider2D; here it raises the rat's box by 30.
			rat.GetComponent<BoxCollider2D>().offset = new Vector2(0, 30);
			Obj("WalkToPoint", 0, -20, rat.transform);
			rat.Add<UseWalkToPoint>();
			rat.Add<BehaviourJunkyardRat>();
			Hotspot("Plate Left", -60, -40, 20, 10);
			Hotspot("Plate Right", 200, -40, 20, 10);
			// The tub blocker is added with its PolyNavObstacle switched off, while the junk
			// blocker stays on.
			Obj("Tub Blocker", 36, -20).Box(40, 20).gameObject.Add<PolyNavObstacle>().enabled = false;
			Obj("Junk Blocker", 5, 10).Box(20, 20).gameObject.Add<PolyNavObstacle>();
			// The pipe collider is a box only, with no obstacle component.
			Obj("Pipe Collider", 5, 29).Box(30, 20);
			Obj("Mouse Trap").Add<CutsceneMouseTrap>();
		}

		static void MineEntrance()
		{
			Room("mine", 640, 180, -320, -90);
			Exit("Desert Road", 300, -40, 270, 320);
			// The mine exit is kept so its Clickable can go to the crank hole's behaviour.
			var mine = Exit("Mine", -60, 0, -60, -50, Players.Both, false);
			var door = Obj("Door", -60, 10);
			var doorSprite = Obj("Door Sprite", 0, 0, door.transform).Renderer().gameObject.Animated(new[] { "Closed", "Half Open" }, "Open Fail");
			// Animated returns the controller, and "Fully Open" is appended after the door's other
			// strips. Concat and ToArray build a new array and assign it back to Library.
			doorSprite.Library = doorSprite.Library.Concat(new[] { Strip("Fully Open", 38, 30, -1, 37) }).ToArray();
			var crankHole = Obj("Mine Door", -20, 0);
			crankHole.Renderer("crank hole");
			crankHole.Poly(20, 20);
			crankHole.Add<Clickable>();
			crankHole.Add<BehaviourMineDoor>(d => d.exit = mine.GetComponent<Clickable>());
			var exitBlocker = Obj("Exit Blocker", 285, -40);
			exitBlocker.Renderer("exit blocker");
			// The exit blocker both draws a sprite and blocks navigation with a 20 by 100 box.
			exitBlocker.Box(20, 100).gameObject.Add<PolyNavObstacle>();
			Obj("Car Blocker", 100, -60).Renderer("car blocker");
			Obj("Birdy Mine").Add<CutsceneBirdyMine>();
			Hotspot("Broken Crank", 150, -70, 12, 8).Add<GrantInventoryItem>(g => { g.ItemToGrant = "Mine Crank Broken"; g.GrantFlag = "DropsyHasBrokenCrank"; });
		}

		static void Mine()
		{
			Room("mine", 640, 180, -320, -90);
			Exit("Mine Entrance", 300, -40, 270, 320);
			Exit("Mine Interior", -300, -40, -270, -320, Players.Both, false);
			var gate = Hotspot("Mine Gate", 0, 0, 30, 60);
			Obj("WalkToPoint", 40, -40, gate.transform);
			gate.Add<UseWalkToPoint>(u => u.arrivalFacing = Directions.Left);
			gate.Add<BehaviourMineGate>();
			// The sides sit at x -15 and 15, y -40, each 10 by 100, and they open for good with
			// the unlocked-gate flag.
			ObstacleGate(15, 10, 100, "Dropsy Has Unlocked Gate");
			Hotspot("Birdy's Mom", -150, -60, 16, 10).Add<GrantInventoryItem>(g => { g.ItemToGrant = "Birdy's Mom"; g.GrantFlag = "Dropsy Has Birdy's Mom"; });
			Obj("Birdy Sees Mom").Add<CutsceneBirdySeesMom>();
		}

		static void MineInterior()
		{
			Room("mine", 640, 180, -320, -90);
			Exit("Mine", 300, -40, 270, 320);
			Exit("Mine Tram Station", -300, -40, -270, -320, Players.Both, false);
			foreach (var vent in new[] { "Left Vent", "Right Vent" })
			{
				// The left vent is at x -120 and the right at 120, both at y 80.
				var v = Hotspot(vent, vent == "Left Vent" ? -120 : 120, 80, 20, 14);
				Obj(vent + " Sprite", 0, 0, v.transform).Renderer().gameObject.Animated(new[] { "Idle" }).Long(6, "Fall");
				// The blocker takes the vent's x through transform.position and sits lower, at y
				// 60, blocking Birdie only.
				Obj(vent + " Birdblocker", v.transform.position.x, 60).Box(30, 10).gameObject.Add<CompanionObstacle>(o => o.obstacleForBirdie = true);
			}
			var tramDoor = Obj("Tramway Door", -200, 0);
			Obj("Tramway Door Sprite", 0, 0, tramDoor.transform).Renderer().gameObject.Animated(new[] { "Closed" }, "Open");
			Hotspot("Door Lever", -160, 10, 10, 20);
			Obj("Door Blocker", -200, -20).Box(20, 60).gameObject.Add<PolyNavObstacle>();
			// The door zone blocks Dropsy, Eughh and Birdie; the Mousy is not among the flags set.
			Obj("Door Mouse Zone", -230, -20).Box(20, 60).gameObject.Add<CompanionObstacle>(o => o.obstacleForDropsy = o.obstacleForEughh = o.obstacleForBirdie = true);
			Obj("Vents").Add<BehaviourMineVents>();
			var turret = Obj("Mine Turret", 0, 60);
			// The points are local to the turret, a rectangle 120 wide from y -150 to -60 below
			// its origin at (0, 60).
			turret.Add<PolygonCollider2D>(p => p.points = new[] { new Vector2(-60, -150), new Vector2(60, -150), new Vector2(60, -60), new Vector2(-60, -60) });
			var gun = Obj("Turret Gun", 0, 0, turret.transform).Renderer().gameObject.Animated(new[] { "Idle", "Cut" });
			gun.Long(8, "Shoot");
			var siren = Obj("Turret Siren", 10, 10, turret.transform).Renderer().gameObject.Animated(new[] { "On", "Off" });
			// The behaviour gets the gun's controller, which carries the 8-frame "Shoot" strip,
			// along with the siren and a single loaded bark.
			turret.Add<BehaviourMineTurret>(t => { t.controller = gun; t.siren = siren; t.Barks = new[] { Resources.Load<AudioClip>("Audio/Sounds/turret bark") }; });
		}

		static void MineTramStation()
		{
			Room("mine", 640, 180, -320, -90);
			Exit("Mine Interior", 300, -40, 270, 320);
			Obj("Waste Cars", 0, 0).Renderer("waste cars");
			Obj("Send Car Button", 60, 20).Renderer("send car button");
			var controls = Obj("Tram Controls", 100, 20);
			// The closeup uses the same two strip names as the junkyard's tram computer, "Tram At
			// Junkyard" and "Tram At Mine".
			Obj("Closeup", 0, -800, controls.transform).Renderer().gameObject.Animated(new[] { "Tram At Junkyard", "Tram At Mine" });
			controls.Add<BehaviourTramControls>();
		}

		static void Plains()
		{
			Room("plains", 640, 180, -320, -90);
			Exit("Plains South", 300, -40, 270, 320);
			Exit("Road West B", -300, -40, -270, -320, Players.Both, false);
			Character("Ant", 0, -20, new[] { "Idle", "Talk", "Walk" }, new[] { "Hug" }, "Like Clown", "Talk About Snacks", "Clowns Are Bad").Add<BehaviourAntPlains>();
			Obj("Chase Cop").Add<BehaviourChaseCop>();
		}

		static void PlainsSouth()
		{
			Room("plains", 640, 180, -320, -90);
			Exit("Plains", -300, -40, -270, -320);
			// This sighting matches the road's: the ant starts at x 100 and exits at -360.
			AntSighting(100, -40, -360);
		}

		static void RoadWestB()
		{
			Room("road", 640, 180, -320, -90);
			Exit("Plains", -300, -40, -270, -320);
			AntSighting(100, -40, -360);
		}
	}
}
