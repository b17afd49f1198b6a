// The example host: plays Unity's part. It registers the scenes, starts "Splash", runs frames at 60 a second
// and reads commands, one a line, from a file named as its argument or from standard input:
//   wait SECONDS | click X Y | click NAME | rclick X Y | key K | look | quit
// Screen positions are the game's pixels, 320x180, with (0, 0) at the bottom left as in Unity.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

namespace DropsyExample
{
	public class Host
	{
		public const float Frame = 1f / 60;
		Dictionary<string, bool> flags = new Dictionary<string, bool>();
		Dictionary<string, string> strings = new Dictionary<string, string>();
		Dictionary<string, int> numbers = new Dictionary<string, int>();
		public readonly TextWriter Output;

		public Host(TextWriter output)
		{
			Output = output;
		}

		/// <summary>A fresh start of the game: the engine emptied, the game's statics as at launch, "Splash" loaded.</summary>
		public void Start()
		{
			Engine.Reset();
			Engine.OnLog = line => Output.WriteLine("  " + line);
			Director.Cancel();
			Scenes.Register();
			Engine.Start("Splash");
		}

		public bool Done { get { return Engine.QuitRequested; } }

		public void Wait(float seconds)
		{
			// Steps whole frames; the 1e-4 margin keeps float build-up from adding a frame, so
			// "wait 0.5" runs 30 steps, not 31. Stops early once the game quits.
			for (float t = 0; t < seconds - 1e-4f && !Done; t += Frame) Engine.Step(Frame);
		}

		public void Click(Vector3 screen, int button = 0)
		{
			// The press and the release fall on separate frames, so the game sees the button go
			// down and then come up.
			Input.SetMouse(screen);
			Input.SetButton(button, true);
			Engine.Step(Frame);
			Input.SetButton(button, false);
			Engine.Step(Frame);
		}

		/// <summary>Where the named active object shows on screen: through the camera whose view holds it, else the
		/// camera it hangs under, else the main camera (it may lie off the screen's edge).</summary>
		public Vector3? ScreenOf(string name)
		{
			var go = GameObject.Find(name);
			if (go == null) return null;
			var p = go.transform.position;
			// Cameras are tried in this order: one whose view holds the point, then a parent
			// camera, then Camera.main. Null only when none exists.
			var cam = Cameras().FirstOrDefault(c => c.ViewRect.Contains(p)) ?? go.transform.GetComponentInParent<Camera>() ?? Camera.main;
			return cam == null ? (Vector3?)null : cam.WorldToScreenPoint(p);
		}

		/// <summary>Points at the named object, or at the screen's edge toward it, for a moment (a toolbar slides open),
		/// then clicks it where it shows; an object off the screen is not clicked.</summary>
		public bool ClickOn(string name, int button)
		{
			var at = ScreenOf(name);
			if (at == null) return false;
			Input.SetMouse(OnScreen(at.Value));
			Wait(0.5f);
			// Re-read after the pause because a sliding toolbar moves its buttons; if the object
			// is gone by then, the first position is used.
			at = ScreenOf(name) ?? at;
			// Clicks only when the object lies within 2 pixels of the screen, e.g. a button at the
			// top edge.
			if (Vector3.Distance(OnScreen(at.Value), at.Value) <= 2) Click(OnScreen(at.Value), button); // a toolbar button shows at the top edge
			else Output.WriteLine("  (not on screen)");
			return true;
		}

		/// <summary>The point of the screen nearest to a screen position.</summary>
		public static Vector3 OnScreen(Vector3 p)
		{
			// Clamps each axis to the screen, e.g. (-10, 200) on 320x180 becomes (0, 180); z is
			// kept.
			return new Vector3(p.x < 0 ? 0 : p.x > Screen.width ? Screen.width : p.x, p.y < 0 ? 0 : p.y > Screen.height ? Screen.height : p.y, p.z);
		}

		static IEnumerable<Camera> Cameras()
		{
			// Only enabled cameras that draw to the screen and are not nested under another
			// camera.
			return UnityEngine.Object.FindObjectsOfType<Camera>().Where(c => c.enabled && c.targetTexture == null && (c.transform.parent == null || c.transform.parent.GetComponent<Camera>() == null));
		}

		public bool Run(string line)
		{
			var words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			// Blank lines and lines starting with # are skipped without being echoed, and reading
			// goes on.
			if (words.Length == 0 || words[0].StartsWith("#")) return true;
			Output.WriteLine("> " + line.Trim());
			float x, y;
			switch (words[0])
			{
				case "wait":
					// Invariant culture, so "0.5" parses the same whatever the machine's locale.
					if (words.Length < 2 || !float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out x)) { Output.WriteLine("  (no seconds)"); break; }
					Wait(x);
					break;
				case "click":
				case "rclick":
					int button = words[0] == "click" ? 0 : 1;
					// Only exactly two numbers make a position; anything else is treated as an
					// object name.
					if (words.Length == 3 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out x) && float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out y))
						Click(new Vector3(x, y, 0), button);
					else
					{
						// The name is cut from the trimmed line rather than rebuilt from words, so
						// its inner spaces survive.
						var name = line.Trim().Substring(words[0].Length).Trim();
						if (!ClickOn(name, button)) Output.WriteLine("  (no '" + name + "' here)");
					}
					break;
				case "key":
					KeyCode key;
					// Case is ignored, and Enum.TryParse also accepts a numeric value. The key is
					// then held for one frame and released on the next, like a click.
					if (words.Length < 2 || !Enum.TryParse(words[1], true, out key)) { Output.WriteLine("  (no key" + (words.Length < 2 ? "" : " " + words[1]) + ")"); break; }
					Input.SetKey(key, true);
					Engine.Step(Frame);
					Input.SetKey(key, false);
					Engine.Step(Frame);
					break;
				case "look":
					Look();
					break;
				case "quit":
					return false;
				default:
					Output.WriteLine("  (unknown command)");
					break;
			}
			// False once the game has quit, which ends the loop in Main.
			return !Done;
		}

		public void Look()
		{
			Output.WriteLine("  level: " + Application.loadedLevelName);
			if (Player.Dropsy != null)
			{
				var p = Player.Current;
				Output.WriteLine("  player: " + p.name + " at " + Round(p.transform.position) + " facing " + p.walker.direction + " playing " + p.controller.Playing);
				Output.WriteLine("  cursor: " + global::Cursor.CursorAction + "   time: " + Clock.CurrentTime + " (" + Clock.HourOfDay + ":00)");
			}
			foreach (var cam in Cameras())
			{
				var view = cam.ViewRect;
				// Lists enabled renderers inside the view that are not scaled to zero, sorted by
				// depth and then left to right.
				var shown = UnityEngine.Object.FindObjectsOfType<SpriteRenderer>()
					.Where(r => r.enabled && Inside(view, r.transform.position) && r.transform.lossyScale.x != 0 && r.transform.lossyScale.y != 0)
					.OrderBy(r => r.transform.position.z).ThenBy(r => r.transform.position.x)
					.Select(r => r.name + (r.sprite != null ? "(" + r.sprite.name + ")" : ""));
				Output.WriteLine("  " + cam.name + " at " + Round(cam.transform.position) + ": " + string.Join(", ", shown));
			}
			Output.WriteLine("  inventory: " + string.Join(", ", Inventory.Contents));
			Changes("flags", GameState.Flags, ref flags);
			Changes("strings", GameState.Strings, ref strings);
			Changes("numbers", GameState.Numbers, ref numbers);
		}

		void Changes<T>(string what, Dictionary<string, T> now, ref Dictionary<string, T> before)
		{
			// A ref parameter cannot be captured by a lambda, so it is copied into a local first.
			var was = before;
			// Reports keys that are new or changed since the last look. Removed keys are not
			// reported, and the first look reports every key.
			var changed = now.Where(p => !was.ContainsKey(p.Key) || !Equals(was[p.Key], p.Value)).Select(p => p.Key + "=" + p.Value).ToList();
			if (changed.Count > 0) Output.WriteLine("  " + what + " changed: " + string.Join(", ", changed));
			// A copy is kept, so later changes to the game's dictionary do not alter the snapshot.
			before = new Dictionary<string, T>(now);
		}

		static bool Inside(Rect view, Vector3 p) { return p.x >= view.xMin && p.x <= view.xMax && p.y >= view.yMin && p.y <= view.yMax; }

		static string Round(Vector3 v) { return "(" + Mathf.Round(v.x) + ", " + Mathf.Round(v.y) + ")"; }

		public static int Main(string[] args)
		{
			var host = new Host(Console.Out);
			host.Start();
			var input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
			string line;
			while (!host.Done && (line = input.ReadLine()) != null)
				if (!host.Run(line)) break;
			Console.WriteLine(host.Done ? "(the game quit)" : "(end of commands)");
			return 0;
		}
	}
}
