// The host's part: small helpers that build GameObjects as a Unity scene would hold them.
using System;
using System.Linq;
using UnityEngine;

namespace DropsyExample
{
	/// <summary>
	/// Each test polls with Play.Until up to a limit in seconds before checking flags and
	/// inventory.
	/// </summary>
	public static class Build
	{
		/// <summary>
		/// The object is parented first, so x, y and z are local to the parent when one is given;
		/// SetParent(parent, false) keeps the local values rather than the world position.
		/// </summary>
		public static GameObject Obj(string name, float x = 0, float y = 0, Transform parent = null, float z = 0)
		{
			var go = new GameObject(name);
			if (parent != null) go.transform.SetParent(parent, false);
			go.transform.localPosition = new Vector3(x, y, z);
			return go;
		}

		/// <summary>
		/// Returns the component so calls can chain, after set has filled in its Inspector values.
		/// </summary>
		public static T Add<T>(this GameObject go, Action<T> set = null) where T : Component
		{
			var c = go.AddComponent<T>();
			if (set != null) set(c);
			return c;
		}

		/// <summary>
		/// Sprites load from Resources under Graphics/Host/, so Sprite("cursor") loads
		/// "Graphics/Host/cursor".
		/// </summary>
		public static Sprite Sprite(string name) { return Resources.Load<Sprite>("Graphics/Host/" + name); }

		public static SpriteRenderer Renderer(this GameObject go, string sprite = null)
		{
			var r = go.GetComponent<SpriteRenderer>();
			if (r == null) r = go.AddComponent<SpriteRenderer>();
			if (sprite != null) r.sprite = Sprite(sprite);
			return r;
		}

		public static BoxCollider2D Box(this GameObject go, float w, float h, float ox = 0, float oy = 0)
		{
			return go.Add<BoxCollider2D>(b => { b.size = new Vector2(w, h); b.offset = new Vector2(ox, oy); });
		}

		public static PolygonCollider2D Poly(this GameObject go, float w, float h)
		{
			// A rectangle centred on the object: Poly(40, 16) gives the corners (-20, -8), (20,
			// -8), (20, 8), (-20, 8).
			return go.Add<PolygonCollider2D>(p => p.points = new[] {
				new Vector2(-w / 2, -h / 2), new Vector2(w / 2, -h / 2), new Vector2(w / 2, h / 2), new Vector2(-w / 2, h / 2) });
		}

		/// <summary>
		/// Frame sprites are named by the lowercased strip name and the frame index, so
		/// Strip("Walk") loads "walk 0" and "walk 1".
		/// </summary>
		public static AnimationStrip Strip(string name, int frames = 2, int fps = 6, int maxLoops = 0, int loopTo = 0)
		{
			return new AnimationStrip {
				Name = name, FramesPerSecond = fps, MaxLoops = maxLoops, LoopToFrame = loopTo,
				Cels = Enumerable.Range(0, frames).Select(i => Sprite(name.ToLower() + " " + i)).ToArray()
			};
		}

		/// <summary>An AnimationController with looping strips and strips played once.</summary>
		public static AnimationController Animated(this GameObject go, string[] loops, params string[] once)
		{
			return go.Add<AnimationController>(a => {
				a.Playing = string.Empty;
				// Looping strips get two frames at 6 fps with MaxLoops -1; strips played once get
				// four frames with MaxLoops 0.
				a.Library = loops.Select(n => Strip(n, 2, 6, -1)).Concat(once.Select(n => Strip(n, 4))).ToArray();
			});
		}

		/// <summary>Looping strips and their eight-direction variants (Up, UpSide, Side, DownSide, Down), as an
		/// octodirectional AnimationManager names them.</summary>
		public static string[] Directional(string[] loops)
		{
			// Plain names come first, then five variants for each: { "Idle" } gives Idle, Idle Up,
			// Idle UpSide, Idle Side, Idle DownSide, Idle Down.
			return loops.Concat(loops.SelectMany(l => new[] { "Up", "UpSide", "Side", "DownSide", "Down" }.Select(d => l + " " + d))).ToArray();
		}

		/// <summary>Strips played once, of the given number of frames (for keyframes late in the strip).</summary>
		public static void Long(this AnimationController a, int frames, params string[] once)
		{
			// Appends to the library already set, so the earlier strips stay.
			a.Library = a.Library.Concat(once.Select(n => Strip(n, frames))).ToArray();
		}

		public static Camera Camera(string name, float x, float y, Transform parent = null)
		{
			// Placed at z -500, in front of the scene; an orthographic size of 90 is half the
			// view's height, so the view is 180 world units tall.
			return Obj(name, x, y, parent, -500).Add<Camera>(c => { c.orthographic = true; c.orthographicSize = 90; });
		}

		public static AudioSource Audio(this GameObject go) { return go.Add<AudioSource>(); }
	}
}
