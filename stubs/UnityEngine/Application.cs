// Stand-in for Unity's Application, Time, Input, Screen, Resources, Debug, Cursor and the attributes Dropsy
// uses. Time and input are set by the host each frame (Engine.Step, Input.SetMouse...).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Application
	{
		public static string loadedLevelName = string.Empty;
		public static int targetFrameRate = -1;
		public static void LoadLevel(string name) { Engine.RequestLoad(name, false); }
		public static void LoadLevelAdditive(string name) { Engine.LoadAdditive(name); }
		/// <summary>
		/// Here this only sets QuitRequested and writes to the log, whereas Unity's Quit closes the
		/// player.
		/// </summary>
		public static void Quit() { Engine.QuitRequested = true; Engine.Write("quit"); }
	}

	public static class Time
	{
		static float frameDelta;
		public static float timeScale = 1;
		public static float fixedDeltaTime = 0.02f;
		public static float deltaTime { get { return frameDelta * timeScale; } }
		public static float time { get; private set; }
		public static float timeSinceLevelLoad { get; private set; }

		internal static void BeginFrame(float dt)
		{
			frameDelta = dt;
			time += deltaTime;
			timeSinceLevelLoad += deltaTime;
		}
		internal static void LevelLoaded() { timeSinceLevelLoad = 0; }
		internal static void Reset() { frameDelta = 0; time = 0; timeSinceLevelLoad = 0; timeScale = 1; }
	}

	public enum KeyCode { None, Escape, Space, Return, Q, A, D, S, W, F1, F2, F3, F4, F5, F12 }

	public static class Input
	{
		static readonly bool[] buttons = new bool[3], was = new bool[3], next = new bool[3];
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), keysWere = new HashSet<KeyCode>(), keysNext = new HashSet<KeyCode>();
		public static Vector3 mousePosition;

		/// <summary>Host-only: the mouse position in screen pixels and the buttons held from the next frame on.</summary>
		public static void SetMouse(Vector3 position) { mousePosition = position; }
		public static void SetButton(int button, bool held) { next[button] = held; }
		public static void SetKey(KeyCode key, bool held) { if (held) keysNext.Add(key); else keysNext.Remove(key); }

		internal static void BeginFrame()
		{
			for (int i = 0; i < 3; i++) { was[i] = buttons[i]; buttons[i] = next[i]; }
			keysWere.Clear(); keysWere.UnionWith(keys);
			keys.Clear(); keys.UnionWith(keysNext);
		}
		internal static void Reset()
		{
			for (int i = 0; i < 3; i++) buttons[i] = was[i] = next[i] = false;
			keys.Clear(); keysWere.Clear(); keysNext.Clear();
		}

		public static bool GetMouseButton(int b) { return buttons[b]; }
		public static bool GetMouseButtonDown(int b) { return buttons[b] && !was[b]; }
		public static bool GetMouseButtonUp(int b) { return !buttons[b] && was[b]; }
		public static bool GetKey(KeyCode k) { return keys.Contains(k); }
	}

	public struct Resolution
	{
		public int width, height, refreshRate;
	}

	public static class Screen
	{
		/// <summary>The window size that SetResolution asked for last.</summary>
		public static Resolution window = new Resolution { width = 320, height = 180, refreshRate = 60 };
		public static bool fullScreen = true;
		/// <summary>
		/// Fixed at 320 by 180 whatever SetResolution asked for, unlike Unity, where width and
		/// height follow the window.
		/// </summary>
		public static int width { get { return 320; } }
		public static int height { get { return 180; } }
		/// <summary>
		/// Fixed at 1920 by 1080, and resolutions lists only this mode, unlike Unity, which reports
		/// the display's real modes.
		/// </summary>
		public static Resolution currentResolution { get { return new Resolution { width = 1920, height = 1080, refreshRate = 60 }; } }
		public static Resolution[] resolutions { get { return new[] { currentResolution }; } }
		public static void SetResolution(int w, int h, bool full, int refreshRate = 0)
		{
			window = new Resolution { width = w, height = h, refreshRate = refreshRate };
			fullScreen = full;
			Engine.Write("screen: " + w + "x" + h + (full ? " fullscreen" : " windowed"));
		}
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> placeholders = new Dictionary<string, Object>();

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

		/// <summary>A registered prefab, else a blank placeholder of the asked type named after the path.</summary>
		public static Object Load(string path, Type type)
		{
			// Unity gives null for a path with no asset; here such a path still yields a cached
			// placeholder.
			var prefab = Engine.LoadPrefab(path);
			if (prefab != null && type.IsInstanceOfType(prefab)) return prefab;
			if (type == typeof(Object)) type = typeof(GameObject);
			var key = type.Name + ":" + path;
			Object o;
			if (placeholders.TryGetValue(key, out o)) return o;
			var name = path.Substring(path.LastIndexOf('/') + 1);
			if (type == typeof(GameObject))
			{
				Engine.BuildingAsset = true;
				try { o = new GameObject(name); }
				finally { Engine.BuildingAsset = false; }
			}
			else if (type == typeof(Sprite)) o = Sprite.Create(new Texture2D(32, 32) { name = name }, new Rect(0, 0, 32, 32), new Vector2(0.5f, 0.5f), 1);
			else o = (Object)Activator.CreateInstance(type);
			o.name = name;
			var clip = o as AudioClip;
			if (clip != null && path.Contains("/Music/")) clip.length = 60;
			var movie = o as MovieTexture;
			if (movie != null) movie.audioClip = new AudioClip { name = name, length = movie.duration };
			placeholders[key] = o;
			return o;
		}

		public static T[] LoadAll<T>(string path) where T : Object
		{
			// Always gives twelve items, path_0 to path_11, unlike Unity, which returns whatever
			// assets lie at the path.
			var all = new T[12];
			for (int i = 0; i < all.Length; i++) all[i] = Load<T>(path + "_" + i);
			return all;
		}

		/// <summary>
		/// Does nothing here.
		/// </summary>
		public static void UnloadUnusedAssets() { }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Write("log: " + message); }
	}

	public static class Cursor
	{
		public static bool visible = true;
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public Type m_Type0;
		public RequireComponent(Type type) { m_Type0 = type; }
	}
}
