// The host's part: the rooms of the game, each with what its scripts look up by name, and the Inspector values
// a scene would give them. The RoomProperties object comes first, as its Awake loads the interface.
using UnityEngine;
using static DropsyExample.Build;

namespace DropsyExample
{
	public static class Rooms
	{
		public static void Register()
		{
			Engine.RegisterScene("Bigtop Living Area", LivingArea);
			Engine.RegisterScene("BigTop Living Area", LivingArea);
		}

		/// <summary>The room's frame: RoomProperties, Tracks and the CameraBinder of the given width.</summary>
		public static GameObject Room(string music, float width, float height = 180)
		{
			var room = Obj("Room Properties");
			room.Add<RoomProperties>();
			room.Add<Tracks>(t => t.Music = new[] { Resources.Load<AudioClip>("Audio/Music/" + music) });
			Obj("CameraBinder", width / 2, height / 2, null, 100).Box(width, height).gameObject.Add<CameraBinder>();
			return room;
		}

		public static GameObject Hotspot(string name, float x, float y, float w, float h, CursorHovers hover = CursorHovers.Hand)
		{
			var go = Obj(name, x, y);
			go.Renderer(name.ToLower());
			go.Box(w, h);
			go.Add<Clickable>(c => c.cursorHoverAnimation = hover);
			return go;
		}

		/// <summary>An exit: walked to at WalkToPoint, left through WalkOffPoint.</summary>
		public static SceneBridge Exit(string toScene, float x, float y, float walkToX, float walkOffX, Players usableBy = Players.Both, bool isDefault = true)
		{
			var go = Obj("Exit to " + toScene, x, y);
			go.Poly(40, 80);
			go.Add<Clickable>(c => c.cursorHoverAnimation = CursorHovers.Exit);
			Obj("WalkToPoint", walkToX - x, 0, go.transform);
			Obj("WalkOffPoint", walkOffX - x, 0, go.transform);
			return go.Add<SceneBridge>(b => { b.toScene = toScene; b.usableBy = usableBy; b.isDefaultEntryPoint = isDefault; });
		}

		static void LivingArea()
		{
			Room("home", 640);
			var bed = Hotspot("Bed", 120, 30, 80, 40);
			bed.Add<Bed>(b => { b.wakeup = Resources.Load<AudioClip>("Audio/Music/wakeup"); });
			Obj("Wakeup Spot", -20, 0, bed.transform);
			Obj("Companion Spot", 60, -10, bed.transform);
			Obj("Blanket", 120, 40, null, -1).Renderer("blanket");
			Hotspot("Fridge", 400, 50, 40, 80).Add<BehaviourHuggableFridge>();
			Exit("BigTop Outside", 600, 40, 560, 640);
		}
	}
}
