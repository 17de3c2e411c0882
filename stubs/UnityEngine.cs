// Stand-in for the Unity engine (UnityEngine), not the engine: objects, components, the script
// messages, coroutines and a frame loop (Engine) that the start and the tests drive. Nothing is
// rendered; renderer, sound and device pieces only keep what is set on them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string _name;
		internal bool _destroyed;

		public virtual string name { get { return _name; } set { _name = value; } }

		// A destroyed object equals null, as in the engine.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = a is null || a._destroyed, bNull = b is null || b._destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }

		/// <summary>
		/// Only this object is marked, and at once: its components and children stay live, and no
		/// OnDisable or OnDestroy is sent. Unity destroys the object at the end of the frame and
		/// sends those messages.
		/// </summary>
		public static void Destroy(Object obj) { obj._destroyed = true; }

		public static T FindObjectOfType<T>() where T : Object
		{
			return Engine.Live().SelectMany(g => g._components).OfType<T>().FirstOrDefault();
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> _components = new List<Component>();
		bool _activeSelf = true;

		public GameObject(string name = "New Game Object")
		{
			this.name = name;
			Attach(new Transform());
			Engine.All.Add(this);
		}

		public Transform transform { get { return (Transform)_components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return _activeSelf; } }
		public bool active { get { return _activeSelf; } }
		public bool activeInHierarchy
		{
			get { return !_destroyed && _activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (_activeSelf == value) return;
			_activeSelf = value;
			Engine.Refresh(this);
		}

		public T AddComponent<T>() where T : Component
		{
			// During Engine.Load, Refresh returns early, so Awake and OnEnable come only when the
			// build ends; Unity runs Awake at once on an active object.
			T c = (T)Activator.CreateInstance(typeof(T));
			Attach(c);
			Engine.Refresh(this);
			return c;
		}

		void Attach(Component c) { c.gameObject = this; _components.Add(c); }

		public T GetComponent<T>() { return _components.OfType<T>().FirstOrDefault(); }
		public T[] GetComponents<T>() { return _components.OfType<T>().ToArray(); }

		public static GameObject Find(string name)
		{
			return Engine.Live().FirstOrDefault(g => g.name == name);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	}

	public class Transform : Component, IEnumerable
	{
		Transform _parent;
		readonly List<Transform> _children = new List<Transform>();

		public Vector3 position { get; set; }
		public Transform parent { get { return _parent; } }
		public int childCount { get { return _children.Count; } }

		public void SetParent(Transform p)
		{
			if (!(_parent is null)) _parent._children.Remove(this);
			_parent = p;
			if (!(p is null)) p._children.Add(this);
			Engine.Refresh(gameObject);
		}

		public Transform GetChild(int index) { return _children[index]; }

		/// <summary>A child by name, or by a path of names split by '/'.</summary>
		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				t = t._children.FirstOrDefault(c => c.name == part);
				if (t is null) return null;
			}
			return t;
		}

		public IEnumerator GetEnumerator() { return _children.ToList().GetEnumerator(); }
		/// <summary>
		/// The offset is added as it is, since this Transform has no rotation; Unity's default
		/// Translate works in the object's own space.
		/// </summary>
		public void Translate(Vector3 translation) { position += translation; }
	}

	public class Behaviour : Component
	{
		bool _enabled = true;
		public bool enabled
		{
			get { return _enabled; }
			set { if (_enabled == value) return; _enabled = value; Engine.Refresh(gameObject); }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool _awoken, _live, _started;

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }

		public void Invoke(string methodName, float time) { StartCoroutine(InvokeAfter(methodName, time)); }

		IEnumerator InvokeAfter(string methodName, float time)
		{
			yield return new WaitForSeconds(time);
			Engine.Send(this, methodName);
		}
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal double resumeAt = double.MinValue;
		internal int frame;
		internal bool endOfFrame, done;
	}

	public class WaitForSeconds { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
	public class WaitForEndOfFrame { }

	/// <summary>
	/// The engine's loop, driven by the start and the tests: scene loading, frames, key releases,
	/// quitting and clearing the world between scenes.
	/// </summary>
	public static class Engine
	{
		internal static readonly List<GameObject> All = new List<GameObject>();
		static readonly List<Coroutine> _routines = new List<Coroutine>();
		static readonly Dictionary<(Type, string), MethodInfo> _messages = new Dictionary<(Type, string), MethodInfo>();
		static bool _loading;
		static int _frameCount;
		internal static double _time;
		internal static KeyCode? _keyUp;

		public const float FrameLength = 1f / 32f;

		public static IEnumerable<GameObject> Roots { get { return All.Where(g => g.transform.parent is null).ToList(); } }

		internal static IEnumerable<GameObject> Live() { return All.Where(g => g.activeInHierarchy).ToList(); }

		/// <summary>Builds a scene: every Awake and OnEnable runs after the build has wired the fields.</summary>
		public static void Load(Action build)
		{
			_loading = true;
			try { build(); }
			finally { _loading = false; }
			foreach (GameObject root in Roots) Refresh(root);
		}

		/// <summary>Brings each behaviour under go in line with its active and enabled state.</summary>
		internal static void Refresh(GameObject go)
		{
			if (_loading) return;
			foreach (GameObject g in Subtree(go).ToList())
			{
				foreach (MonoBehaviour b in g._components.OfType<MonoBehaviour>().ToList())
				{
					if (g.activeInHierarchy && !b._awoken) { b._awoken = true; Send(b, "Awake"); }
					bool live = g.activeInHierarchy && b.enabled;
					if (live && !b._live) { b._live = true; Send(b, "OnEnable"); }
					else if (!live && b._live) { b._live = false; Send(b, "OnDisable"); }
				}
				if (!g.activeInHierarchy)
					foreach (Coroutine r in _routines.Where(r => r.owner.gameObject == g)) r.done = true;
			}
		}

		static IEnumerable<GameObject> Subtree(GameObject go)
		{
			yield return go;
			foreach (Transform child in go.transform)
				foreach (GameObject g in Subtree(child.gameObject)) yield return g;
		}

		/// <summary>Calls a script message by name, private or inherited, the most derived one.</summary>
		internal static void Send(MonoBehaviour b, string message)
		{
			if (!_messages.TryGetValue((b.GetType(), message), out MethodInfo m))
			{
				for (Type t = b.GetType(); t != null && m == null; t = t.BaseType)
					m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				_messages[(b.GetType(), message)] = m;
			}
			m?.Invoke(b, null);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine r = new Coroutine { owner = owner, routine = routine };
			_routines.Add(r);
			Advance(r);
			return r;
		}

		static void Advance(Coroutine r)
		{
			if (r.done || !r.routine.MoveNext()) { r.done = true; return; }
			r.frame = _frameCount;
			r.resumeAt = r.routine.Current is WaitForSeconds w ? _time + w.seconds : double.MinValue;
			r.endOfFrame = r.routine.Current is WaitForEndOfFrame;
		}

		static List<MonoBehaviour> LiveBehaviours()
		{
			return Live().SelectMany(g => g._components.OfType<MonoBehaviour>()).Where(b => b._live).ToList();
		}

		/// <summary>One frame of the given length: Start, Update, coroutines, OnGUI, end of frame.</summary>
		public static void Frame(float deltaTime = FrameLength)
		{
			// No FixedUpdate or LateUpdate message is sent, unlike in Unity's frame.
			_frameCount++;
			_time += deltaTime;
			Time.deltaTime = deltaTime;
			List<MonoBehaviour> live = LiveBehaviours();
			foreach (MonoBehaviour b in live)
				if (b._live && !b._started) { b._started = true; Send(b, "Start"); }
			foreach (MonoBehaviour b in live)
				if (b._live) Send(b, "Update");
			foreach (Coroutine r in _routines.ToList())
				if (!r.endOfFrame && r.frame < _frameCount && _time >= r.resumeAt - 1e-6) Advance(r);
			GUI.labels.Clear();
			foreach (MonoBehaviour b in LiveBehaviours()) Send(b, "OnGUI");
			foreach (Coroutine r in _routines.ToList())
				if (r.endOfFrame) { r.endOfFrame = false; Advance(r); }
			_routines.RemoveAll(r => r.done);
			_keyUp = null;
		}

		/// <summary>Frames for that much game time.</summary>
		public static void Run(float seconds)
		{
			for (int i = (int)Math.Round(seconds / FrameLength); i > 0; i--) Frame();
		}

		/// <summary>The key is released during one frame.</summary>
		public static void ReleaseKey(KeyCode key)
		{
			_keyUp = key;
			Frame();
		}

		public static bool HasQuit { get; private set; }

		internal static void Quit()
		{
			// Only the flag is raised and OnApplicationQuit sent; frames can still run afterwards,
			// whereas a Unity player stops.
			HasQuit = true;
			foreach (MonoBehaviour b in LiveBehaviours()) Send(b, "OnApplicationQuit");
		}

		/// <summary>As a scene change: every object is disabled and destroyed.</summary>
		public static void Clear()
		{
			// Objects get OnDisable through SetActive but never OnDestroy, which Unity sends when
			// a scene unloads.
			foreach (GameObject root in Roots) root.SetActive(false);
			foreach (GameObject g in All)
			{
				g._destroyed = true;
				foreach (Component c in g._components) c._destroyed = true;
			}
			All.Clear();
			_routines.Clear();
			HasQuit = false;
			GUI.labels.Clear();
		}
	}

	public static class Time
	{
		public static float deltaTime;
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		public static Vector3 acceleration { get; set; }
		public static bool GetKeyUp(KeyCode key) { return Engine._keyUp == key; }
	}

	public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }
	public enum RuntimePlatform { OSXPlayer, IPhonePlayer, Android }

	public static class Application
	{
		public static string persistentDataPath { get; set; } =
			Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "sudoku");
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
		/// <summary>
		/// These are fixed values, Android and never the editor, whatever the host is; Unity
		/// reports the platform it is running on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static bool isEditor { get { return false; } }
		public static string identifier { get { return "com.example.sudoku"; } }
		public static void Quit() { Engine.Quit(); }
	}

	/// <summary>Settings kept for this run only.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> _ints = new Dictionary<string, int>();
		public static int GetInt(string key, int defaultValue) { return _ints.TryGetValue(key, out int v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { _ints[key] = value; }
	}

	public class TextAsset : Object { public string text { get; internal set; } }
	public class Sprite : Object { }

	public static class Resources
	{
		/// <summary>The file under the output's Resources/ with that path and any extension.</summary>
		public static Object Load(string path)
		{
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
			string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
			if (file == null) return null;
			if (file.EndsWith(".png")) return new Sprite { name = Path.GetFileName(path) };
			return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
		}

		public static T Load<T>(string path) where T : Object { return Load(path) as T; }
	}

	public static class Screen
	{
		/// <summary>
		/// The screen is a fixed 1080 by 1920; Unity gives the real display size.
		/// </summary>
		public static int width { get { return 1080; } }
		public static int height { get { return 1920; } }
	}

	public static class Mathf
	{
		public static float Min(float a, float b) { return Math.Min(a, b); }
		public static int Min(int a, int b) { return Math.Min(a, b); }
		public static float Clamp(float value, float min, float max) { return Math.Clamp(value, min, max); }
	}

	public static class Random
	{
		static readonly System.Random _random = new System.Random();
		/// <summary>max is excluded; max at or below min gives min.</summary>
		public static int Range(int min, int max) { return max <= min ? min : _random.Next(min, max); }
		public static int RandomRange(int min, int max) { return Range(min, max); }
	}

	public static class Debug
	{
		/// <summary>
		/// Always true; Unity gives true only in development builds and the editor.
		/// </summary>
		public static bool isDebugBuild { get { return true; } }
		public static void Log(object message) { Console.WriteLine("log: " + message); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogError(object message) { Console.WriteLine("error: " + message); }
		public static void LogError(object message, Object context) { LogError(message); }
		public static void LogWarning(object message) { Console.WriteLine("warning: " + message); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration, bool depthTest) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration, bool depthTest) { }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
}
