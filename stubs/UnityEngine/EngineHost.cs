// Stand-in for the Unity engine's player loop, and its host-facing side: the host registers scene
// builders, loads the first scene, steps frames, feeds input and reads what the last frame drew.
// Not Unity: a plain loop calling Awake, OnEnable, Start, Update, LateUpdate, coroutines and OnGUI.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>One thing an OnGUI call drew in the last frame.</summary>
	public class Drawn
	{
		public string kind, text, texture;
		public Rect rect;
		public override string ToString ()
		{
			string what = text != null ? "\"" + text + "\"" : "";
			if (texture != null) what += (what.Length > 0 ? " " : "") + "[" + texture + "]";
			return kind + " " + rect + " " + what;
		}
	}

	public static class EngineHost
	{
		// ---- settings (the host sets them from its options) ----
		public static int screenWidth = 1080, screenHeight = 1920;
		public static float dpi = 440;
		public static RuntimePlatform platform = RuntimePlatform.Android;
		/// <summary>Folder of PlayerPrefs and Application.persistentDataPath.</summary>
		public static string dataFolder = System.IO.Path.Combine (System.IO.Path.GetTempPath (), "game-data");
		/// <summary>The game's Resources folder (Resources.Load reads it).</summary>
		public static string resourcesFolder = "Resources";
		public static bool echoLog;
		/// <summary>The device's position (latitude, longitude); null when location is off.</summary>
		public static Vector2? location;

		// ---- scenes ----
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action> ();
		static readonly List<GameObject> objects = new List<GameObject> ();
		static long created;
		static string pendingScene;
		static bool building;
		public static string currentScene;
		public static bool quitRequested;
		public static int frame;
		public static readonly List<string> log = new List<string> ();
		/// <summary>Lines trimmed from the front of the log so far.</summary>
		public static int logDropped;

		public static void RegisterScene (string name, Action builder) { scenes [name] = builder; }

		/// <summary>Empties the world: objects, time, input, PlayerPrefs cache (the file stays).</summary>
		public static void Reset ()
		{
			foreach (GameObject go in objects) go.destroyed = true;
			objects.Clear ();
			pendingScene = null;
			currentScene = null;
			quitRequested = false;
			frame = 0;
			Time.time = 0;
			log.Clear ();
			logDropped = 0;
			drawn.Clear ();
			current.Clear ();
			ClearInput ();
			PlayerPrefs.Reload ();
		}

		/// <summary>Loads a scene now: destroys what is not kept, builds the new one, wakes it.</summary>
		public static void LoadScene (string name)
		{
			if (!scenes.ContainsKey (name)) { Debug.LogError ("Scene '" + name + "' couldn't be loaded: no builder"); return; }
			foreach (GameObject go in objects.ToArray ())
				if (!go.keepOnLoad) DestroyObject (go);
			Purge ();
			currentScene = name;
			int first = objects.Count;
			building = true;
			try { scenes [name] (); } finally { building = false; }
			foreach (GameObject go in objects.GetRange (first, objects.Count - first).ToArray ())
				foreach (Component c in go.components.ToArray ())
					if (c is MonoBehaviour) Added ((MonoBehaviour)c);
		}
		internal static void RequestLoad (string name) { pendingScene = name; }

		internal static long Register (GameObject go) { objects.Add (go); return created++; }
		/// <summary>Takes the object out of the scene: an asset (prefab) that only Instantiate copies into a scene.</summary>
		public static GameObject MakePrefab (GameObject go) { objects.Remove (go); go.keepOnLoad = true; return go; }
		internal static IEnumerable<GameObject> Objects () { return objects.ToArray (); }
		public static GameObject[] AllObjects () { return objects.ToArray (); }

		internal static void Added (MonoBehaviour m)
		{
			if (building || m.awoken || !m.gameObject.activeInHierarchy) return;
			m.awoken = true;
			Call (m, "Awake");
			if (m.enabled && !m.destroyed) Call (m, "OnEnable");
		}
		internal static void Enable (MonoBehaviour m)
		{
			if (!m.awoken) { Added (m); return; }
			Call (m, "OnEnable");
		}
		internal static void Disable (MonoBehaviour m)
		{
			foreach (Coroutine c in m.routines) c.done = true;
			Call (m, "OnDisable");
		}
		internal static void DestroyObject (Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject) {
				GameObject go = (GameObject)obj;
				foreach (Component c in go.components.ToArray ()) DestroyObject (c);
				go.destroyed = true;
			} else if (obj is MonoBehaviour) {
				MonoBehaviour m = (MonoBehaviour)obj;
				if (m.enabled && m.gameObject.activeInHierarchy && m.awoken) Disable (m);
				m.destroyed = true;
				Call (m, "OnDestroy");
			} else obj.destroyed = true;
		}
		static void Purge ()
		{
			objects.RemoveAll (go => go.destroyed);
			foreach (GameObject go in objects) go.components.RemoveAll (c => c.destroyed);
		}

		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo> ();
		static MethodInfo Find (Type t, string method)
		{
			string key = t.FullName + "." + method;
			MethodInfo mi;
			if (!methods.TryGetValue (key, out mi)) {
				for (Type k = t; k != null && mi == null; k = k.BaseType)
					mi = k.GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				methods [key] = mi;
			}
			return mi;
		}
		internal static void Call (Component c, string method)
		{
			MethodInfo mi = Find (c.GetType (), method);
			if (mi == null) return;
			try {
				object r = mi.Invoke (c, null);
				if (r is IEnumerator && c is MonoBehaviour) ((MonoBehaviour)c).StartCoroutine ((IEnumerator)r);
			} catch (TargetInvocationException e) {
				Debug.LogError (c.GetType ().Name + "." + method + ": " + e.InnerException);
				if (rethrow) throw e.InnerException;
			}
		}
		/// <summary>Tests set it so that an exception in a script fails the test.</summary>
		public static bool rethrow;

		static IEnumerable<MonoBehaviour> Live ()
		{
			foreach (GameObject go in objects.ToArray ()) {
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.components.ToArray ()) {
					MonoBehaviour m = c as MonoBehaviour;
					if (m != null && m.enabled && !m.destroyed && go.activeInHierarchy) yield return m;
				}
			}
		}

		/// <summary>Runs one frame.</summary>
		public static void Step ()
		{
			Input.BeginFrame ();
			foreach (MonoBehaviour m in Live ()) if (!m.awoken) Added (m);
			foreach (MonoBehaviour m in Live ()) if (!m.started) { m.started = true; Call (m, "Start"); }
			foreach (MonoBehaviour m in Live ()) if (m.started) Call (m, "Update");
			foreach (MonoBehaviour m in Live ()) {
				foreach (Coroutine c in m.routines.ToArray ()) if (!c.done) c.Step ();
				m.routines.RemoveAll (c => c.done);
			}
			foreach (MonoBehaviour m in Live ()) if (m.started) Call (m, "LateUpdate");
			current.Clear ();
			GUI.BeginFrame ();
			foreach (MonoBehaviour m in Live ()) if (m.started) Call (m, "OnGUI");
			drawn.Clear ();
			drawn.AddRange (current);
			Input.EndFrame ();
			Time.time += Time.deltaTime;
			frame++;
			Purge ();
			PlayerPrefs.Flush ();
			if (pendingScene != null) {
				string s = pendingScene;
				pendingScene = null;
				LoadScene (s);
			}
		}

		/// <summary>Sends OnApplicationPause to every live script, as the device does on leaving and coming back.</summary>
		public static void ApplicationPause (bool paused)
		{
			foreach (MonoBehaviour m in Live ()) {
				MethodInfo mi = m.GetType ().GetMethod ("OnApplicationPause", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (mi != null) mi.Invoke (m, mi.GetParameters ().Length == 1 ? new object[] { paused } : null);
			}
		}

		// ---- what the screen shows ----
		internal static readonly List<Drawn> current = new List<Drawn> ();
		static readonly List<Drawn> drawn = new List<Drawn> ();
		public static List<Drawn> LastFrame () { return new List<Drawn> (drawn); }
		internal static Drawn Record (string kind, Rect r, string text, Texture tex)
		{
			Drawn d = new Drawn ();
			d.kind = kind;
			d.rect = r;
			d.text = text;
			d.texture = tex == null ? null : tex.name;
			current.Add (d);
			return d;
		}

		// ---- input (screen points are GUI points: origin at the top left) ----
		public static void Press (float x, float y) { Input.Press (new Vector2 (x, y)); }
		public static void MoveTo (float x, float y) { Input.MoveTo (new Vector2 (x, y)); }
		public static void Release () { Input.Release (); }
		public static void KeyDown (KeyCode k) { Input.KeyDown (k); }
		public static void KeyUp (KeyCode k) { Input.KeyUp (k); }
		public static void Tilt (float x, float y, float z) { Input.acceleration = new Vector3 (x, y, z); }
		/// <summary>Text for the text field last tapped; the field returns it in the next frame.</summary>
		public static void TypeText (string text) { GUI.typed = text; }
		static void ClearInput () { Input.Clear (); GUI.typed = null; GUI.focused = -1; }
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	/// <summary>A running coroutine: waits on null (a frame), WaitForSeconds, a WWW, or another coroutine.</summary>
	public sealed class Coroutine : YieldInstruction
	{
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator> ();
		readonly MonoBehaviour owner;
		internal bool done;
		object waitOn;
		float waitUntil;
		int yieldFrame = -1;

		internal Coroutine (IEnumerator routine, MonoBehaviour owner)
		{
			stack.Push (routine);
			this.owner = owner;
		}

		bool Waiting ()
		{
			// what a coroutine yields answers in a later frame, never the one it was yielded in
			if (EngineHost.frame == yieldFrame) return true;
			if (waitOn is WaitForSeconds) return Time.time < waitUntil;
			if (waitOn is WWW) return !((WWW)waitOn).Wait ();
			if (waitOn is Coroutine) return !((Coroutine)waitOn).done;
			return false;
		}

		internal void Step ()
		{
			if (done || Waiting ()) return;
			waitOn = null;
			while (stack.Count > 0) {
				IEnumerator top = stack.Peek ();
				bool more;
				try { more = top.MoveNext (); } catch (Exception e) {
					done = true;
					Debug.LogError (owner.GetType ().Name + " coroutine: " + e);
					if (EngineHost.rethrow) throw;
					return;
				}
				if (!more) { stack.Pop (); continue; }
				object y = top.Current;
				if (y is IEnumerator) { stack.Push ((IEnumerator)y); continue; }
				waitOn = y;
				yieldFrame = EngineHost.frame;
				if (y is WaitForSeconds) waitUntil = Time.time + ((WaitForSeconds)y).seconds;
				return;
			}
			done = true;
		}
	}
}
