// The host's part: the "Interface" and "World Map" scenes that RoomProperties loads on entering the first
// room: cameras, cursor, toolbar, windows, badges, the stage with the four characters, music and sound.
// The interface hangs under the "UI Camera" at (0, 5000), as the game's scripts expect.
using System.Linq;
using UnityEngine;
using static DropsyExample.Build;

namespace DropsyExample
{
	public static class Interface
	{
		/// <summary>
		/// Each name here becomes one inventory object, and its sprites are looked up by name as
		/// item, item + " cursor" and item + " large". Item names granted in the rooms, such as
		/// "Coin" or "Glowing Rings", appear in this list.
		/// </summary>
		public static readonly string[] Items = {
			"Animal Bone", "Bird Mask", "Birdy's Mom", "Birthday Drawing", "Business Card", "Crystals", "Dirty Sock",
			"Flower with Soil", "Flower", "Garlic", "Gate Key", "ID Card", "Mine Crank 1", "Mine Crank 2",
			"Mine Crank Broken", "Miracle Cake", "Pearl Necklace", "Pendant", "Picture Half 1", "Picture Half 2",
			"Rare Album", "Retro Game 1", "Rotten Snack Cake", "Sandwich", "Signature Tape Signed", "Signature Tape",
			"Skeleton Arm", "Snack Cakes", "Tomato", "Tyre", "Rascal Tyre", "Shutter Key", "Vampire Mask", "Alien Call",
			"Thor Amulet", "Coin", "Statue Part 1", "Statue Part 2", "Statue Part 3", "Statue Part 4", "Live Fish",
			"Tome Page 1", "Tome Page 2", "Tome Page 3", "Tome Page 4", "Tome Page 5", "Tome Page 6",
			"Cassette 1", "Cassette 2", "Cassette 3", "Glowing Rings" };

		/// <summary>
		/// These become Dropsy's one-shot strips, after the directional loops passed at his
		/// creation.
		/// </summary>
		static readonly string[] DropsyCustom = {
			"Shrug", "No", "Scared", "Wake Up", "Stunned", "Hug Success Side", "Hug Success Low",
			"Hug Servant", "Hug Mousy", "Hug Eughh", "Hug Squirrel", "Hug SpaceMom", "Mask Hug Low", "Dance", "Shake Hand Low",
			"Sad Sigh", "Vampire", "Put Down", "Sit Down", "Worried", "Train Mousy", "Train Final",
			"Train Eughh", "Train Birdy", "Show Drawing", "ReachInPants", "Crouch", "Tackled", "Zap", "Blasted" };

		/// <summary>
		/// Only the builder delegates are registered here; Build, Map, Audio and Skybox run when
		/// the engine asks for that scene or prefab.
		/// </summary>
		public static void Register()
		{
			Engine.RegisterScene("Interface", Build);
			Engine.RegisterScene("World Map", Map);
			Engine.RegisterPrefab("Prefabs/System/Audio", Audio);
			Engine.RegisterPrefab("Prefabs/System/Skybox", Skybox);
		}

		static GameObject Audio()
		{
			var audio = Obj("Audio");
			// The audio object gets Perpetuate, as the UI camera does below, and its SoundPlayer
			// plays through the source that Audio() returns.
			audio.Add<Perpetuate>();
			audio.Add<SoundPlayer>(s => s.source = audio.Audio());
			return audio;
		}

		static GameObject Skybox()
		{
			var sky = Obj("Skybox");
			Obj("Sky", 0, 0, sky.transform).Renderer();
			Obj("Clouds", 0, 0, sky.transform).Renderer();
			// Only the silhouette layer gets Parallax; sky and clouds are plain renderers.
			Obj("Silhouette", 0, 0, sky.transform).Renderer().gameObject.Add<Parallax>();
			return sky;
		}

		/// <summary>
		/// Each button is a 16 by 16 box whose four sprites are named after the lower-cased object
		/// name. For example, "BtnHug" gives "btnhug", "btnhug hover", "btnhug click" and "btnhug
		/// disabled".
		/// </summary>
		static Button Button(string name, float x, float y, Transform parent, GameObject target, string type, string action, CursorHovers hover = CursorHovers.Hand)
		{
			var go = Obj(name, x, y, parent);
			go.Renderer();
			go.Box(16, 16);
			// Add returns the added component, which is how this helper can hand back the Button.
			return go.Add<global::Button>(b => {
				b.targetObject = target; b.targetEvent = type; b.targetAction = action; b.cursorHoverAnimation = hover;
				b.normalSprite = Sprite(name.ToLower()); b.hoverSprite = Sprite(name.ToLower() + " hover");
				b.clickSprite = Sprite(name.ToLower() + " click"); b.disabledSprite = Sprite(name.ToLower() + " disabled");
			});
		}

		static void Build()
		{
			// Everything in the interface is built under this camera's transform, so Perpetuate on
			// the camera also carries the cursor, toolbar and windows.
			var ui = Camera("UI Camera", 0, 5000);
			ui.gameObject.Add<Perpetuate>();
			Camera("RenderCamera", 0, 0, ui.transform).enabled = true;
			var root = ui.transform;

			var cursor = Obj("Cursor", 0, 0, root);
			var arrow = Obj("Pointer", 0, 0, cursor.transform);
			arrow.Renderer();
			arrow.Animated(new[] { "Cross", "Arrow", "Hand", "Exit", "Hug" });
			// The Cursor component is added after its animated pointer child exists.
			cursor.Add<global::Cursor>();

			var toolbar = Obj("Toolbar", 0, 104, root, 10);
			toolbar.Add<Toolbar>();
			string[] buttons = { "Dropsy", "Eughh", "Birdy", "Mousy", "Hug", "Inventory", "Map", "Settings" };
			// Buttons are spaced 20 apart from x -140, so "BtnDropsy" sits at -140 and
			// "BtnSettings", the eighth, at 0. Each one sends "Click" to the toolbar with its own
			// label as the action.
			for (int i = 0; i < buttons.Length; i++)
				Button("Btn" + buttons[i], -140 + i * 20, 0, toolbar.transform, toolbar, "Click", buttons[i]);
			// Close Map hangs off the root rather than the toolbar, yet it still targets the
			// toolbar with the "Close Map" action.
			Button("Close Map", 140, 80, root, toolbar, "Click", "Close Map");
			Obj("Clock", 132, 88, root).Renderer().gameObject.Add<Clock>();

			// The inventory window is built at x -640, away from the centre.
			var inventory = Obj("Inventory Window", -640, 0, root, 20);
			inventory.Renderer("inventory window");
			var container = Obj("Item Container", 0, 0, inventory.transform);
			foreach (var item in Items)
			{
				// Every item starts at (-1000, -1000) inside the container. Since C# 5, each
				// foreach iteration captures its own item, so each lambda reads the right name.
				var go = Obj(item, -1000, -1000, container.transform);
				go.Renderer(item);
				go.Box(16, 16);
				go.Add<InventoryItem>(n => { n.CursorSprite = Sprite(item + " cursor"); n.LargeSprite = Sprite(item + " large"); });
			}
			var suspenders = Obj("Suspenders Overlay", 0, 0, inventory.transform);
			suspenders.Renderer();
			suspenders.Animated(new string[0], "Snap");
			Button("Prev Page Button", -120, -60, inventory.transform, inventory, "Prev", "");
			Button("Next Page Button", 120, -60, inventory.transform, inventory, "Next", "");
			Button("Close Inventory", 140, 70, inventory.transform, inventory, "Close", "");
			// InventoryWindow is added after its container, overlay and page buttons exist under
			// it.
			inventory.Add<InventoryWindow>();
			Obj("Large Item View", 100, 0, inventory.transform, -1).Renderer().gameObject.Add<LargeItemView>();

			var options = Obj("Options Window", 0, -1000, root, 100);
			options.Renderer("options window");
			// The index lays nine buttons out three to a row: x = -100 + (i % 3) * 100 and y = 40
			// - (i / 3) * 30. "Toggle Clownshoes" (i 2) lands at (100, 40), "Smallscreen" (i 3) at
			// (-100, 10) and "Quit Game" (i 8) at (100, -20). Each button sends its own name as
			// the event.
			foreach (var t in new[] { "Toggle Sound", "Toggle Music", "Toggle Clownshoes", "Smallscreen", "Medscreen", "Fullscreen", "File", "Restart Game", "Quit Game" }
				.Select((name, i) => new { name, i }))
				Button(t.name, -100 + (t.i % 3) * 100, 40 - (t.i / 3) * 30, options.transform, options, t.name, "");
			var confirmQuit = Obj("Confirm Quit Window", 0, 0, options.transform, -1);
			confirmQuit.Renderer("confirm quit");
			// The quit confirmation buttons live under the confirm window but send their events to
			// the options window.
			Button("Cancel Quit", -30, -20, confirmQuit.transform, options, "Cancel Quit", "");
			Button("Confirm Quit", 30, -20, confirmQuit.transform, options, "Confirm Quit", "");
			options.Add<OptionsWindow>();

			var file = Obj("File Window", 0, -1000, root, 100);
			file.Renderer("file window");
			// Slots are 40 apart from x -120, so "File 1" is at -120 and "File 6" at 80, sending
			// "File1" to "File6". ToArray runs the query here, so the slots exist before
			// FileWindow is added. Without it they would be built only when the array is first
			// enumerated.
			var fileButtons = Enumerable.Range(0, 6).Select(i => {
				var slot = Button("File " + (i + 1), -120 + i * 40, 60, file.transform, file, "File" + (i + 1), "");
				slot.normalSprite = slot.hoverSprite = slot.clickSprite = slot.disabledSprite = null; // FileWindow shows the slot's sprite
				Obj("Timestamp" + i, -10, -12, slot.transform).Add<Timestamp>();
				return slot.GetComponent<SpriteRenderer>();
			}).ToArray();
			Button("Load", -40, -70, file.transform, file, "Load", "");
			Button("Save", 40, -70, file.transform, file, "Save", "");
			Obj("Screenshot", 0, 0, file.transform).Renderer();
			var confirm = Obj("Confirm Window", 0, 0, file.transform, -1);
			confirm.Renderer("confirm window");
			Obj("Save Icon", 0, 10, confirm.transform).Renderer("save icon");
			Obj("Load Icon", 0, 10, confirm.transform).Renderer("load icon");
			Button("Confirm", -30, -20, confirm.transform, file, "Confirm", "");
			Button("Cancel", 30, -20, confirm.transform, file, "Cancel", "");
			file.Add<FileWindow>(f => {
				f.fileButtons = fileButtons;
				// Sprite indices start at 0 while slot names start at 1, so fileSprites[0] ("file
				// 0") pairs with "File 1".
				f.fileSprites = Enumerable.Range(0, 6).Select(i => Sprite("file " + i)).ToArray();
				f.filePushedSprites = Enumerable.Range(0, 6).Select(i => Sprite("file " + i + " pushed")).ToArray();
			});

			var fader = Obj("Screen Fader", 0, 0, root, -200);
			// The fader's renderer is created inside the configuring lambda with the "black"
			// sprite.
			fader.Add<ScreenFader>(f => { f.black = Sprite("black"); f.white = Sprite("white"); f.spriteRenderer = fader.Renderer("black"); });
			var hugger = Obj("Hugger", -120, 60, root, -10);
			// Both badges start hidden; Hugger and EughhMark sit on the parents of these
			// renderers.
			Obj("Hug Badge", 0, 0, hugger.transform).Renderer("hug badge").enabled = false;
			hugger.Add<Hugger>();
			var mark = Obj("EughhMark", -90, 60, root, -10);
			Obj("Mark Badge", 0, 0, mark.transform).Renderer("eughh mark badge").enabled = false;
			mark.Add<EughhMark>();
			Obj("Collect Item Animation", 0, -2000, root, -50).Renderer().gameObject.Add<CollectItemAnimation>();
			Obj("Closeup Window", 0, -1000, root, 50).Renderer("closeup window").gameObject.Add<CloseupWindow>();

			var main = Camera("Main Camera", 0, 0);
			main.gameObject.Add<CameraSystem>();
			// The two TV components are added to the main camera from inside the lambda, and Add
			// returns them for RenderSettings to hold.
			main.gameObject.Add<RenderSettings>(r => { r.tvScreen = main.gameObject.Add<OLDTVScreen>(); r.tvTube = main.gameObject.Add<OLDTVTube>(); });
			// This is a 320 by 180 render texture with a 24-bit depth buffer.
			Camera("RenderCamera", 0, 0, main.transform).targetTexture = new RenderTexture(320, 180, 24);
			Camera("TextureDisplayCamera", 0, -10000);

			var stage = Obj("Stage");
			var dropsy = Character<Dropsy>("Dropsy", stage.transform, 90, new[] { "Idle", "Walk", "Talk", "Sad Idle", "Sad Walk", "Mask Idle", "Mask Walk", "Mask Talk" }, DropsyCustom)
				.GetComponentInChildren<AnimationController>();
			// strips as long as the frames their code waits for (Dropsy.cs, Birdy.cs, BehaviourChickenman, BehaviourAntFinal)
			dropsy.Long(6, "Call Alien");
			// Each Long call gives a named strip the frame count stated in the comment above.
			dropsy.Long(8, "Give");
			dropsy.Long(16, "Hug Birdy");
			dropsy.Long(20, "Hug Stumble");
			dropsy.Long(22, "Shot");
			// Character passes every trailing string as a one-shot strip, so dialogues are added
			// separately through Rooms.Talks. Mousy gets none.
			Rooms.Talks(Character<Eughh>("Eughh", stage.transform, 110, new[] { "Idle", "Walk", "Talk", "Sniff" }, "Bark", "Dig", "Pee", "Shrug", "Zap"),
				"I Can Dig!", "Love Dropsy", "Find Birdy", "Place Sock Too", "Place Drawing Too", "Go Home", "Use Toilet");
			Character<Mousy>("Mousy", stage.transform, 120, new[] { "Idle", "Walk", "Talk" }, "Shrug", "Zap");
			Rooms.Talks(Character<Birdy>("Birdy", stage.transform, 100, new[] { "Idle", "Walk", "Talk" }, "Shrug", "Help", "Zap"),
				"Dropsy Help", "Birdy Mom", "Go To Mines", "Like Dropsy", "Mom...", "Sad", "Bury Mom");

			var music = Obj("Music");
			music.Add<MusicPlayer>(m => {
				m.musicSource = Obj("Music Source", 0, 0, music.transform).Audio();
				m.ambience1Source = Obj("Ambience 1", 0, 0, music.transform).Audio();
				m.ambience2Source = Obj("Ambience 2", 0, 0, music.transform).Audio();
			});
		}

		/// <summary>
		/// Each player starts at x -1000 under the stage, with its walking speed as the nav agent's
		/// maxSpeed. Dropsy is set to 90, Eughh 110, Mousy 120 and Birdy 100.
		/// </summary>
		static GameObject Character<T>(string name, Transform stage, float speed, string[] loops, params string[] once) where T : Player
		{
			var go = Obj(name, -1000, 0, stage);
			go.Add<PolyNavAgent>(a => a.maxSpeed = speed);
			// These checks compare exact types, so only Dropsy is clickable, and only Dropsy and
			// Birdy get the 30 by 60 box.
			if (typeof(T) == typeof(Dropsy)) go.Add<Clickable>();
			go.Add<Walker>();
			if (typeof(T) == typeof(Dropsy) || typeof(T) == typeof(Birdy)) go.Box(30, 60, 0, 30);
			go.Audio();
			var sprite = Obj(name + " Sprite", 0, 0, go.transform);
			sprite.Renderer();
			sprite.Animated(Directional(loops), once);
			// The tint keeps full red and lowers the other channels: (1, 0.9, 0.8) in the morning
			// and (1, 0.7, 0.6) in the evening. At night, red and green drop to 0.5 with blue at
			// 0.8.
			sprite.Add<DayNightTint>(t => {
				t.morningColor = new Color(1, 0.9f, 0.8f);
				t.eveningColor = new Color(1, 0.7f, 0.6f);
				t.nightColor = new Color(0.5f, 0.5f, 0.8f);
			});
			go.Add<AnimationManager>(m => m.animationDirections = AnimationManager.DirectionalAnimationType.Octodirectional);
			// The player component T is added last, after the agent, walker, sprite and
			// AnimationManager are all in place.
			go.Add<T>();
			return go;
		}

		static void Map()
		{
			var map = Obj("World Map", 0, 0, null, 30);
			map.Renderer("world map");
			// The map's 800 by 600 box is far larger than the 320 by 180 render target.
			map.Box(800, 600);
			map.Add<WorldMap>();
			foreach (var point in new[] { new { scene = "Bigtop Living Area", x = -60f, y = 0f }, new { scene = "BigTop Outside", x = -40f, y = -10f }, new { scene = "City Main", x = 60f, y = 30f }, new { scene = "City Alley", x = 80f, y = 40f },
				new { scene = "Graveyard", x = 40f, y = 60f }, new { scene = "Skyscraper Reception", x = 120f, y = 20f }, new { scene = "Mine Entrance", x = -160f, y = -120f } })
			{
				var p = Obj(point.scene + " Marker", point.x, point.y, map.transform, -1);
				p.Renderer();
				p.Box(12, 12);
				// Every listed scene is flagged as shown, and only "City Alley" has CarTravel
				// false.
				p.Add<MapPoint>(m => { m.SceneName = point.scene; m.CarTravel = point.scene != "City Alley"; m.ShownOnMap = true; });
			}
			// the markers the story shows the map on: Mom's grave, Snack Cake Co, the mine, the Red Clay valley, the Megacircus
			foreach (var marker in new[] { new { name = "Mom Marker", x = 40f, y = 72f }, new { name = "Snack Cake Co Marker", x = 120f, y = 32f },
				new { name = "Birdy's Mom Marker", x = -160f, y = -108f }, new { name = "Shaman Marker", x = -220f, y = 120f }, new { name = "Megacircus Marker", x = 160f, y = 20f } })
				Obj(marker.name, marker.x, marker.y, map.transform, -2).Renderer("marker");
		}
	}
}
