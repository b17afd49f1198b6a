// The host's part: graveyard, forest and airport rooms (issue "Characters: City playground and record store;
// graveyard, forest and airport").
using UnityEngine;
using static DropsyExample.Build;

namespace DropsyExample
{
	public static partial class Rooms
	{
		static void Graveyard()
		{
			// The graveyard passes -320, half of its 640 width, where many other rooms pass 0.
			Room("graveyard", 640, 180, -320, -90);
			Exit("City Main", 300, 0, 270, 320);
			Hotspot("Mom's Grave", -240, 0, 40, 30).Add<BehaviourMomsGrave>();
			Obj("Grave Closeup", 0, -800).Renderer("grave closeup");
			var pet = Hotspot("Pet Grave", 100, -20, 30, 20);
			// The animated sprite is a child, and the AnimationManager goes on the hotspot above
			// it. This is the same split Interface.Character uses for the player characters.
			Obj("Pet Grave Sprite", 0, 0, pet.transform).Renderer().gameObject.Animated(new[] { "Idle" });
			pet.Add<AnimationManager>();
			pet.Add<BehaviourPetGrave>();
			// The three grave states share the pet grave's position (100, -20) and differ only in
			// their last argument, -1, -2 and -3.
			Obj("Grave Open", 100, -20, null, -1).Renderer("grave open");
			Obj("Grave Mom", 100, -20, null, -2).Renderer("grave mom");
			Obj("Grave Filled", 100, -20, null, -3).Renderer("grave filled");
			Character("Costume Guy", 220, 0, new[] { "Idle", "Talk", "Idle Happy", "Talk Happy" }, new[] { "Hug" },
				"My Pocketwatch?", "Reaction Birdy's Mom", "Reaction Eughh").Add<BehaviourCostumeGuyGraveyard>();
			Obj("Graveyard Eughh").Add<CutsceneGraveyardEughh>();
		}

		static void ForestSadTree()
		{
			Room("forest", 640, 180, -160, -90);
			Exit("City Playground", -140, 0, -110, -160);
			Exit("Forest Path", 460, 0, 430, 480, Players.Both, false);
			Squirrel(-32, 0);
			Obj("Birdy Help").Add<CutsceneBirdyHelp>();
			var tree = Hotspot("Sad Tree", 300, 40, 40, 80);
			// The four tree sprites are handed over in order, "sad tree 0" to "sad tree 3", so
			// array index 0 is the first of them.
			tree.Add<BehaviourTreeHugger>(t => t.sprites = new[] { Sprite("sad tree 0"), Sprite("sad tree 1"), Sprite("sad tree 2"), Sprite("sad tree 3") });
		}

		static void ForestPath()
		{
			// The path reuses the "forest" room name with a 0 offset, where the sad-tree room
			// passes -160.
			Room("forest", 640, 180, 0, -90);
			Exit("Forest Sad Tree", 20, 0, 50, 0);
			Exit("Forest Nest", 200, 40, 200, 210, Players.Both, false);
			Exit("Ancient Forest", 400, 0, 400, 410, Players.Both, false);
			Exit("Road West A", 620, 0, 590, 640, Players.Both, false);
		}

		static void ForestNest()
		{
			Room("forest", 480, 270, 0, -90);
			Exit("Forest Path", 20, 0, 50, 0);
			Obj("Stupid Baby", 289, 128, null, 2).Renderer("stupid baby");
			var bird = Hotspot("Nest Bird", 296, 78, 40, 40);
			// The bird's walk-to point is a child named "BirdWalkToPoint" and is passed through
			// u.point. Other rooms instead leave a child named "WalkToPoint" and set no point.
			var walkTo = Obj("BirdWalkToPoint", -55, -84, bird.transform);
			bird.Add<UseWalkToPoint>(u => u.point = walkTo.transform);
			// Every entry after the loop array is a one-shot strip, including the three carrying
			// strips.
			bird.Animated(new[] { "Idle", "Fly", "Fly Turn" }, "Scream", "Hugged", "Carry Dropsy Masked", "Carry Dropsy Unmasked", "Carry Stupid Baby");
			// Talks must run before the next line, which finds the dialogue's child by the same
			// name and would throw on a null result.
			Talks(bird, "Dropsy Is Not My Baby");
			bird.transform.FindChild("Dropsy Is Not My Baby").localPosition = new Vector3(0, 24, 0); // in view from the ground
			bird.Add<BehaviourMutantBirdNest>();
			Hotspot("Nest Branch", 240, 60, 40, 10).Add<BlockedReaction>();
		}

		static void AncientForest()
		{
			Room("ancient forest", 640, 180, -160, -90);
			Exit("Forest Path", -140, 0, -110, -160);
			Exit("Ancient Forest Cavern Passage", 460, 0, 430, 480, Players.Both, false);
			Obj("Ancient Forest Eughh").Add<CutsceneEughhAncientForest>();
			var closeup = Obj("Statue Closeup", 0, -800);
			closeup.Renderer("statue closeup");
			Hotspot("Clown Statue", 250, 30, 40, 80).Add<BehaviourClownStatue>(s => s.closeup = closeup.transform);
			// The flag string here uses spaces, unlike the camel-case flags in the city rooms.
			// Whatever reads a flag must use exactly this spelling.
			Hotspot("Statue Part", 70, -60, 12, 12).Add<GrantInventoryItem>(g => { g.ItemToGrant = "Statue Part 1"; g.GrantFlag = "Dropsy Has Statue Piece 1"; });
		}

		static void CavernPassage()
		{
			Room("cavern", 480, 180, 0, -90);
			Exit("Ancient Forest", 20, 0, 50, 0);
			Obj("AlienCallPoint", 200, -20);
			Obj("AlienHugPoint", 290, -20);
			var alien = Character("Alien", 330, -10, new[] { "Idle", "Talk", "Idle Happy", "Walk" }, new[] { "Appear", "Eat", "Poop", "Hug" },
				"Crystals!", "Like Dropsy", "Hungry");
			alien.Add<BehaviourAlien>(a => a.GiveCrystals = Sprite("give crystals"));
			// Dialogue2.Find looks up "Hungry" on the alien, so it has to run after the Character
			// call above has given the alien that dialogue.
			alien.Add<DialogueRandomBanter>(b => b.options = new[] { Dialogue2.Find("Hungry", alien) });
			Hotspot("Glowing Rings", 380, -50, 12, 12).Add<GrantInventoryItem>(g => { g.ItemToGrant = "Glowing Rings"; g.GrantFlag = "Dropsy Has Rings"; });
		}

		static void RoadWestA()
		{
			Room("road", 640, 180, 0, -90);
			Exit("Forest Path", 20, 0, 50, 0);
			Exit("Airport", 620, 0, 590, 640, Players.Both, false);
			Obj("Road West A Eughh").Add<CutsceneEughhRoadWestA>();
		}

		static void Airport()
		{
			Room("airport", 800, 180, 0, -90);
			Exit("Road West A", 20, 0, 50, 0);
			Obj("GuardHugPoint", 560, -20);
			var guard = Character("Airport Guard", 500, -10, new[] { "Idle", "Talk", "Walk", "Yell", "Idle Awake", "Idle Hat", "Talk Hat", "Idle Awake Hat", "Yell Hat" },
				new[] { "Wake Up", "Hug", "Wake Up Hat", "Hug Hat" }, "Halt", "Accident", "You Found My Tyre?", "Like Dropsy", "Thank You", "Fix My Scooter?");
			// The guard's walk-to point sits 60 to the right of him, and arrival faces Left,
			// toward the guard.
			Obj("WalkToPoint", 60, 0, guard.transform);
			guard.Add<UseWalkToPoint>(u => u.arrivalFacing = Directions.Left);
			guard.Add<BehaviourAirportGuard>(g => g.GiveTyre = Sprite("give tyre"));
			// The scooter has two loops, Broken and Fixed, and an empty one-shot array.
			Character("Rascal Scooter", 620, -20, new[] { "Broken", "Fixed" }, new string[0]).Add<BehaviourRascalScooter>();
			var arm = Obj("Tollbooth Arm", 720, 20);
			// The arm's sprite is a child of "Tollbooth Arm" and has three looping strips, one of
			// them "Close", and no one-shot strip.
			Obj("Arm", 0, 0, arm.transform).Renderer().gameObject.Animated(new[] { "Closed", "Open", "Close" });
			// The runway exit is kept so its Clickable can be passed to the tollbooth.
			// GetComponent returns null if Exit adds no Clickable.
			var runway = Exit("Airport Runway", 770, 0, 760, 800, Players.Both, false);
			Hotspot("Tollbooth", 700, 0, 20, 40).Add<BehaviourTollbooth>(t => t.exit = runway.GetComponent<Clickable>());
			Hotspot("Hangar Door", 300, 10, 30, 50).Add<BehaviourLockedDoor>();
		}
	}
}
