// Stand-in for the Unity player loop. HOST-ONLY API: the game's code never calls this class; the example host
// and the tests do. It keeps the live objects, sends the messages (Awake, OnEnable, Start, Update, FixedUpdate,
// LateUpdate, OnDisable, OnDestroy) found by name as Unity does, runs one frame at a time, loads the scenes
// the host registered and keeps the log of what was played and said.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		static long serials;
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Object> toDestroy = new List<Object>();
		static readonly List<Component> waiting = new List<Component>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<string, Func<GameObject>> prefabBuilders = new Dictionary<string, Func<GameObject>>();
		static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		static readonly List<KeyValuePair<string, bool>> levelsToLoad = new List<KeyValuePair<string, bool>>();
		static int building;
		static double fixedTime;

		/// <summary>Each line the stand-in logs: levels loaded, sounds and music played, Debug.Log.</summary>
		public static readonly List<string> Log = new List<string>();
		/// <summary>Called with each log line as it is written.</summary>
		public static Action<string> OnLog;
		/// <summary>True once Application.Quit was called.</summary>
		public static bool QuitRequested;
		internal static bool BuildingAsset;

		internal static long NextSerial() { return ++serials; }

		public static void Write(string line)
		{
			Log.Add(line);
			if (OnLog != null) OnLog(line);
		}

		/// <summary>Registers the builder of a scene: it creates the scene's GameObjects.</summary>
		public static void RegisterScene(string name, Action builder) { scenes[name] = builder; }
		/// <summary>Registers the builder of a prefab that Resources.Load returns for the path.</summary>
		public static void RegisterPrefab(string path, Func<GameObject> builder) { prefabBuilders[path] = builder; }

		/// <summary>Forgets every object, pending load and log line: a fresh start of the player.</summary>
		public static void Reset()
		{
			objects.Clear(); toDestroy.Clear(); waiting.Clear(); levelsToLoad.Clear(); prefabs.Clear();
			Log.Clear(); QuitRequested = false; building = 0; fixedTime = 0;
			Time.Reset(); Input.Reset(); Application.loadedLevelName = string.Empty;
			AudioSource.playing.Clear();
		}

		/// <summary>Loads the named scene now, as at the start of the player.</summary>
		public static void Start(string scene) { LoadNow(scene, false); }

		/// <summary>Runs one frame of dt seconds.</summary>
		public static void Step(float dt)
		{
			Time.BeginFrame(dt);
			Input.BeginFrame();
			fixedTime += Time.deltaTime;
			// Every accumulated step runs, however long dt is; Unity caps this catch-up with
			// Time.maximumDeltaTime.
			while (fixedTime >= Time.fixedDeltaTime)
			{
				fixedTime -= Time.fixedDeltaTime;
				Send("FixedUpdate", b => b.started);
			}
			// Start runs after this frame's FixedUpdate calls, so a behaviour gets no FixedUpdate
			// in its first frame; in Unity, Start comes before the first FixedUpdate.
			foreach (var b in Behaviours().ToList())
				if (!b.started && Runs(b)) { b.started = true; Call(b, "Start"); }
			Send("Update", b => b.started);
			Send("LateUpdate", b => b.started);
			EndOfFrame();
		}

		static bool Runs(MonoBehaviour b) { return b.awoken && !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

		static void Send(string message, Func<MonoBehaviour, bool> when)
		{
			foreach (var b in Behaviours().ToList())
				if (Runs(b) && when(b)) Call(b, message);
		}

		static IEnumerable<MonoBehaviour> Behaviours()
		{
			return objects.Where(o => !o.destroyed).SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => !b.destroyed);
		}

		internal static IEnumerable<GameObject> Live() { return objects.Where(o => !o.destroyed).ToList(); }

		static void EndOfFrame()
		{
			while (toDestroy.Count > 0)
			{
				var list = toDestroy.ToList();
				toDestroy.Clear();
				foreach (var o in list) DestroyNow(o);
			}
			AudioSource.Tick();
			if (levelsToLoad.Count > 0)
			{
				var loads = levelsToLoad.ToList();
				levelsToLoad.Clear();
				foreach (var l in loads) LoadNow(l.Key, l.Value);
			}
		}

		internal static void LoadAdditive(string name) { LoadNow(name, true); }

		internal static void RequestLoad(string name, bool additive) { levelsToLoad.Add(new KeyValuePair<string, bool>(name, additive)); }

		static void LoadNow(string name, bool additive)
		{
			if (!additive)
			{
				foreach (var go in objects.Where(o => !o.destroyed && o.transform.parent == null && !o.keepOnLoad).ToList())
					DestroyNow(go);
				Application.loadedLevelName = name;
				Time.LevelLoaded();
			}
			Action builder;
			if (!scenes.TryGetValue(name, out builder))
			{
				// Unity reports an unknown scene as an error and keeps the current one. Here, on a
				// non-additive load, the old roots are already destroyed and loadedLevelName is
				// already set, so the game goes on in an empty level.
				Write("level " + name + ": the host has no builder for it; loaded empty");
				return;
			}
			Write((additive ? "level added: " : "level loaded: ") + name);
			BeginBuild();
			try { builder(); }
			finally { EndBuild(); }
		}

		/// <summary>While building, Awake waits until every object exists and its fields are set.</summary>
		public static void BeginBuild() { building++; }
		public static void EndBuild()
		{
			if (--building > 0) return;
			while (waiting.Count > 0)
			{
				var list = waiting.ToList();
				waiting.Clear();
				foreach (var c in list) Wake(c);
			}
		}

		internal static void Register(GameObject go) { if (!go.isAsset) objects.Add(go); }

		internal static void ComponentAdded(Component c)
		{
			if (c.gameObject.isAsset) return;
			if (building > 0) waiting.Add(c);
			else Wake(c);
		}

		static void Wake(Component c)
		{
			var b = c as MonoBehaviour;
			if (b == null || b.awoken || b.destroyed || !b.gameObject.activeInHierarchy) return;
			b.awoken = true;
			Call(b, "Awake");
			if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy && !b.onEnableSent) { b.onEnableSent = true; Call(b, "OnEnable"); }
		}

		internal static void ActiveChanged(GameObject go, bool nowActive)
		{
			if (go.isAsset) return;
			var list = new List<MonoBehaviour>();
			go.transform.Collect(list, true);
			foreach (var b in list)
			{
				if (nowActive)
				{
					if (!b.gameObject.activeInHierarchy) continue;
					if (building > 0 && !b.awoken) { if (!waiting.Contains(b)) waiting.Add(b); continue; }
					if (!b.awoken) Wake(b);
					else if (b.enabled && !b.onEnableSent) { b.onEnableSent = true; Call(b, "OnEnable"); }
				}
				else if (b.onEnableSent) { b.onEnableSent = false; Call(b, "OnDisable"); }
			}
		}

		internal static void EnabledChanged(Behaviour behaviour)
		{
			var audio = behaviour as AudioSource;
			if (audio != null && audio.playOnAwake && audio.gameObject.activeInHierarchy)
			{
				if (audio.enabled) audio.Play();
				else audio.Stop();
			}
			var b = behaviour as MonoBehaviour;
			if (b == null || !b.awoken || !b.gameObject.activeInHierarchy) return;
			if (b.enabled && !b.onEnableSent) { b.onEnableSent = true; Call(b, "OnEnable"); }
			else if (!b.enabled && b.onEnableSent) { b.onEnableSent = false; Call(b, "OnDisable"); }
		}

		internal static void QueueDestroy(Object o) { if ((object)o != null && !toDestroy.Contains(o)) toDestroy.Add(o); }

		internal static void DestroyNow(Object o)
		{
			if ((object)o == null || o.destroyed) return;
			var go = o as GameObject;
			if (go != null)
			{
				foreach (Transform child in go.transform) DestroyNow(child.gameObject);
				foreach (var c in go.components.ToList()) DestroyNow(c);
				go.destroyed = true;
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				objects.Remove(go);
				return;
			}
			var b = o as MonoBehaviour;
			if (b != null)
			{
				if (b.onEnableSent) { b.onEnableSent = false; Call(b, "OnDisable"); }
				if (b.awoken) Call(b, "OnDestroy");
			}
			o.destroyed = true;
			var comp = o as Component;
			if (comp != null && !(comp is Transform)) comp.gameObject.components.Remove(comp);
		}

		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static void Call(MonoBehaviour b, string message)
		{
			var key = b.GetType().FullName + "." + message;
			MethodInfo m;
			if (!methods.TryGetValue(key, out m))
			{
				for (var t = b.GetType(); t != null && m == null && t != typeof(MonoBehaviour); t = t.BaseType)
					m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				methods[key] = m;
			}
			if (m == null) return;
			// As in Unity, an exception in a message is logged and the frame goes on
			try { m.Invoke(b, null); }
			catch (TargetInvocationException e) { Write("exception in " + b.GetType().Name + "." + message + " on '" + b.name + "': " + e.InnerException.GetType().Name + ": " + e.InnerException.Message + Where(e.InnerException)); }
		}

		static string Where(Exception e)
		{
			var frame = (e.StackTrace ?? "").Split('\n').FirstOrDefault(l => l.Contains(" in "));
			return frame == null ? "" : " (" + frame.Substring(frame.LastIndexOf('/') + 1).Trim() + ")";
		}

		internal static Object LoadPrefab(string path)
		{
			GameObject go;
			if (prefabs.TryGetValue(path, out go)) return go;
			Func<GameObject> builder;
			if (!prefabBuilders.TryGetValue(path, out builder)) return null;
			BuildingAsset = true;
			try { go = builder(); }
			finally { BuildingAsset = false; }
			prefabs[path] = go;
			return go;
		}

		/// <summary>Clones a GameObject tree with its components; references inside the tree point to the copies.</summary>
		internal static GameObject Clone(GameObject original)
		{
			var map = new Dictionary<Object, Object>();
			var copies = new List<Component>();
			BeginBuild();
			try
			{
				var root = CloneTree(original, null, map, copies);
				foreach (var c in copies) Repoint(c, map);
				if (original.isAsset) root.transform.position = original.transform.position;
				return root;
			}
			finally { EndBuild(); }
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<Component> copies)
		{
			var go = new GameObject(src.name + (parent == null ? "(Clone)" : ""));
			go.layer = src.layer; go.tag = src.tag; go.activeSelfValue = src.activeSelfValue;
			map[src] = go;
			map[src.transform] = go.transform;
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localScale = src.transform.localScale;
			go.transform.localEulerAngles = src.transform.localEulerAngles;
			if (parent != null) go.transform.SetParent(parent, false);
			foreach (var c in src.components)
			{
				if (c is Transform) continue;
				var copy = (Component)c.ShallowCopy();
				var mb = copy as MonoBehaviour;
				if (mb != null) { mb.awoken = mb.started = mb.onEnableSent = false; }
				go.Attach(copy);
				map[c] = copy;
				copies.Add(copy);
				ComponentAdded(copy);
			}
			foreach (Transform child in src.transform) CloneTree(child.gameObject, go.transform, map, copies);
			return go;
		}

		static void Repoint(Component c, Dictionary<Object, Object> map)
		{
			for (var t = c.GetType(); t != null && t != typeof(Component); t = t.BaseType)
			{
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.FieldType.IsArray && typeof(Object).IsAssignableFrom(f.FieldType.GetElementType()))
					{
						var arr = (Array)f.GetValue(c);
						if (arr == null) continue;
						var copy = (Array)arr.Clone();
						for (int i = 0; i < copy.Length; i++)
						{
							Object to;
							var v = (Object)copy.GetValue(i);
							if ((object)v != null && map.TryGetValue(v, out to)) copy.SetValue(to, i);
						}
						f.SetValue(c, copy);
					}
					else if (typeof(Object).IsAssignableFrom(f.FieldType))
					{
						Object to;
						var v = (Object)f.GetValue(c);
						if ((object)v != null && map.TryGetValue(v, out to)) f.SetValue(c, to);
					}
					else if (f.FieldType.IsArray && !f.FieldType.GetElementType().IsPrimitive)
					{
						var arr = (Array)f.GetValue(c);
						if (arr != null) f.SetValue(c, arr.Clone());
					}
				}
			}
		}
	}
}
