// Stand-in for the Unity engine's object model: Object, GameObject, Component, Transform, Behaviour,
// MonoBehaviour. Plain and working: a flat list of live GameObjects, components found by type, messages
// (Awake, Start, Update...) sent by the Engine class, Destroy taking effect at the end of the frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		string objectName = string.Empty;
		internal bool destroyed;
		internal long serial = Engine.NextSerial();

		public virtual string name { get { return objectName; } set { objectName = value; } }

		static bool IsNull(Object o) { return (object)o == null || o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) { return o is Object ? this == (Object)o : (o == null && destroyed); }
		public override int GetHashCode() { return serial.GetHashCode(); }
		public override string ToString() { return name; }

		public static void Destroy(Object obj) { Engine.QueueDestroy(obj); }
		/// <summary>
		/// The delay t is ignored and the object is queued like Destroy(obj), whereas Unity waits t
		/// seconds before destroying it.
		/// </summary>
		public static void Destroy(Object obj, float t) { Engine.QueueDestroy(obj); }
		public static void DestroyObject(Object obj) { Engine.QueueDestroy(obj); }

		public static void DontDestroyOnLoad(Object obj)
		{
			var go = obj as GameObject ?? (obj as Component)?.gameObject;
			if (go == null) return;
			// Given a child, this stub climbs to the root and keeps the whole hierarchy; Unity
			// honours only root objects and warns otherwise.
			var root = go.transform;
			while (root.parent != null) root = root.parent;
			root.gameObject.keepOnLoad = true;
		}

		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
		public static Object Instantiate(Object original)
		{
			var go = original as GameObject;
			if (go != null) return Engine.Clone(go);
			var c = original as Component;
			if (c != null)
			{
				var clone = Engine.Clone(c.gameObject);
				return clone.GetComponents<Component>()[Array.IndexOf(c.gameObject.GetComponents<Component>(), c)];
			}
			// An Object that is neither a GameObject nor a Component comes back as the same
			// instance, not a copy as in Unity.
			return original;
		}

		public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }
		public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
		public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }
		public static Object[] FindObjectsOfType(Type type)
		{
			var found = new List<Object>();
			foreach (var go in Engine.Live())
			{
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) found.Add(go);
				found.AddRange(go.components.Where(c => !c.destroyed && type.IsInstanceOfType(c)));
			}
			return found.ToArray();
		}

		internal Object ShallowCopy() { var o = (Object)MemberwiseClone(); o.destroyed = false; o.serial = Engine.NextSerial(); return o; }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfValue = true;
		internal bool keepOnLoad;
		internal bool isAsset;
		public int layer;
		public string tag = "Untagged";
		public Transform transform { get; internal set; }
		public GameObject gameObject { get { return this; } }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, new Type[0]) { }
		public GameObject(string name, params Type[] types)
		{
			this.name = name;
			isAsset = Engine.BuildingAsset;
			transform = new Transform();
			Attach(transform);
			Engine.Register(this);
			foreach (var t in types) AddComponent(t);
		}

		internal void Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
		}

		public bool activeSelf { get { return activeSelfValue; } }
		public bool activeInHierarchy
		{
			get { return activeSelfValue && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (value == activeSelfValue) return;
			bool was = activeInHierarchy;
			activeSelfValue = value;
			if (was != activeInHierarchy) Engine.ActiveChanged(this, !was);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			// Only the first type of each RequireComponent is added; Unity also adds the second
			// and third types the attribute can name.
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(req.m_Type0) == null) AddComponent(req.m_Type0);
			var c = (Component)Activator.CreateInstance(type);
			Attach(c);
			Engine.ComponentAdded(c);
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type) { return components.FirstOrDefault(c => type.IsInstanceOfType(c)); }
		public T[] GetComponents<T>() { return components.Where(c => c is T).Cast<T>().ToArray(); }
		public T GetComponentInChildren<T>() { return transform.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return transform.GetComponentsInChildren<T>(includeInactive); }

		public static GameObject Find(string name)
		{
			var parts = name.Split('/');
			bool rootOnly = name.StartsWith("/");
			var start = parts.Where(p => p.Length > 0).ToArray();
			if (start.Length == 0) return null;
			foreach (var go in Engine.Live())
			{
				if (go.name != start[0] || !go.activeInHierarchy) continue;
				if (rootOnly && go.transform.parent != null) continue;
				var t = go.transform;
				for (int i = 1; i < start.Length && t != null; i++)
				{
					t = t.FindChild(start[i]);
					if (t != null && !t.gameObject.activeInHierarchy) t = null;
				}
				if (t != null) return t.gameObject;
			}
			return null;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var list = new List<T>();
			transform.Collect(list, includeInactive);
			return list.ToArray();
		}
		public T GetComponentInParent<T>()
		{
			for (var t = transform; t != null; t = t.parent)
			{
				var c = t.gameObject.GetComponent<T>();
				if (c != null) return c;
			}
			return default(T);
		}
	}

	public class Behaviour : Component
	{
		bool enabledValue = true;
		public bool enabled
		{
			get { return enabledValue; }
			set
			{
				if (value == enabledValue) return;
				enabledValue = value;
				Engine.EnabledChanged(this);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, onEnableSent;
	}

	public class Transform : Component, IEnumerable
	{
		Transform parentValue;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Vector3 localEulerAngles;

		public Transform parent
		{
			get { return parentValue; }
			set { SetParent(value, true); }
		}

		public void SetParent(Transform p) { SetParent(p, true); }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			var world = position;
			bool was = gameObject.activeInHierarchy;
			if (parentValue != null) parentValue.children.Remove(this);
			parentValue = p;
			if (p != null) p.children.Add(this);
			// Only world position is kept; localEulerAngles and localScale stay as they were,
			// while Unity also keeps world rotation and scale.
			if (worldPositionStays) position = world;
			if (was != gameObject.activeInHierarchy) Engine.ActiveChanged(gameObject, !was);
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int i) { return children[i]; }
		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

		public Vector3 lossyScale { get { return parentValue == null ? localScale : Vector3.Scale(parentValue.lossyScale, localScale); } }

		public Vector3 position
		{
			get { return parentValue == null ? localPosition : parentValue.TransformPoint(localPosition); }
			set { localPosition = parentValue == null ? value : parentValue.InverseTransformPoint(value); }
		}

		public Vector3 eulerAngles
		{
			get { return parentValue == null ? localEulerAngles : parentValue.eulerAngles + localEulerAngles; }
			set { localEulerAngles = parentValue == null ? value : value - parentValue.eulerAngles; }
		}

		/// <summary>
		/// Rotation is left out: the point is only scaled and offset, while Unity also rotates it;
		/// lossyScale and InverseTransformPoint likewise ignore rotation.
		/// </summary>
		public Vector3 TransformPoint(Vector3 local) { return position + Vector3.Scale(lossyScale, local); }
		public Vector3 InverseTransformPoint(Vector3 world)
		{
			var s = lossyScale;
			var d = world - position;
			return new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
		}


		public Transform FindChild(string name)
		{
			var t = this;
			foreach (var part in name.Split('/'))
			{
				t = t.children.FirstOrDefault(c => c.gameObject.name == part);
				if (t == null) return null;
			}
			return t;
		}

		internal void Collect<T>(List<T> list, bool includeInactive)
		{
			if (!includeInactive && !gameObject.activeInHierarchy) return;
			list.AddRange(gameObject.GetComponents<T>());
			foreach (var c in children) c.Collect(list, includeInactive);
		}
	}
}
