// Stand-in for the Unity engine's runtime services (Time, Input, Screen, Application, PlayerPrefs,
// Resources, WWW, Debug), written from what the game's scripts call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }
	public enum KeyCode { None, Escape, A, D, W, S, LeftArrow, RightArrow, UpArrow, DownArrow, Space, Return }

	public enum LocationServiceStatus { Stopped, Initializing, Running, Failed }
	public struct LocationInfo { public float latitude, longitude; }

	/// <summary>The device's location service: the position is a setting of the host (EngineHost.location); none means location is off.</summary>
	public class LocationService
	{
		public bool isEnabledByUser { get { return EngineHost.location != null; } }
		public LocationServiceStatus status { get; private set; }
		public LocationInfo lastData {
			get {
				LocationInfo info = new LocationInfo ();
				if (status == LocationServiceStatus.Running) { info.latitude = EngineHost.location.Value.x; info.longitude = EngineHost.location.Value.y; }
				return info;
			}
		}
		/// <summary>
		/// Goes straight to Running or Failed in this stub, unlike Unity, where the service first
		/// reports Initializing for a while before it runs.
		/// </summary>
		public void Start () { status = isEnabledByUser ? LocationServiceStatus.Running : LocationServiceStatus.Failed; }
		public void Stop () { status = LocationServiceStatus.Stopped; }
	}

	public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

	public static class Time
	{
		/// <summary>Fixed at 1/60 s so that runs are repeatable.</summary>
		public static float deltaTime { get { return 1f / 60f; } }
		public static float time { get; internal set; }
		public static int frameCount { get { return EngineHost.frame; } }
	}

	public struct Touch
	{
		public Vector2 position, deltaPosition;
		public TouchPhase phase;
		public int tapCount;
	}

	/// <summary>Fed by the host: one pointer (mouse and touch at once), keys, and the tilt.</summary>
	public static class Input
	{
		static bool down, held, up, moved;
		static Vector2 point, delta;
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode> (), keysUp = new HashSet<KeyCode> ();
		static readonly List<KeyCode> queuedDown = new List<KeyCode> (), queuedUp = new List<KeyCode> ();
		static bool queuedPress, queuedRelease;
		static Vector2 queuedPoint;
		static Vector2? queuedMove;

		public static Vector3 acceleration = new Vector3 (0, 0, -1);
		public static readonly LocationService location = new LocationService ();

		internal static void Press (Vector2 p) { queuedPress = true; queuedPoint = p; }
		internal static void MoveTo (Vector2 p) { queuedMove = p; }
		internal static void Release () { queuedRelease = true; }
		internal static void KeyDown (KeyCode k) { queuedDown.Add (k); }
		internal static void KeyUp (KeyCode k) { queuedUp.Add (k); }
		internal static void Clear ()
		{
			down = held = up = moved = false;
			keysDown.Clear (); keysUp.Clear (); queuedDown.Clear (); queuedUp.Clear ();
			queuedPress = queuedRelease = false;
			queuedMove = null;
			acceleration = new Vector3 (0, 0, -1);
		}

		/// <summary>Turns what the host queued into this frame's input: a press, a move, then a release, one per frame.</summary>
		internal static void BeginFrame ()
		{
			down = up = moved = false;
			delta = Vector2.zero;
			if (queuedPress && !held) {
				queuedPress = false;
				down = held = true;
				point = queuedPoint;
				GUI.pressPoint = point;
			} else if (queuedMove != null && held) {
				delta = queuedMove.Value - point;
				point = queuedMove.Value;
				queuedMove = null;
				moved = true;
			} else if (queuedRelease && held) {
				queuedRelease = false;
				held = false;
				up = true;
			}
			foreach (KeyCode k in queuedDown) keysDown.Add (k);
			queuedDown.Clear ();
			if (keysDown.Count == 0) {
				foreach (KeyCode k in queuedUp) keysUp.Add (k);
				queuedUp.Clear ();
			}
		}
		internal static void EndFrame ()
		{
			keysDown.Clear ();
			keysUp.Clear ();
		}
		internal static bool released { get { return up; } }
		internal static Vector2 guiPoint { get { return point; } }

		/// <summary>
		/// Only button 0 can ever report a press here, so the right and middle buttons always give
		/// false, unlike Unity, which tracks each mouse button.
		/// </summary>
		public static bool GetMouseButtonDown (int b) { return b == 0 && down; }
		public static bool GetMouseButtonUp (int b) { return b == 0 && up; }
		public static bool GetKeyDown (KeyCode k) { return keysDown.Contains (k); }
		public static bool GetKeyUp (KeyCode k) { return keysUp.Contains (k); }
		/// <summary>Bottom-left origin, as the device gives it.</summary>
		public static Vector3 mousePosition { get { return new Vector3 (point.x, Screen.height - point.y, 0); } }
		public static int touchCount { get { return held || up ? 1 : 0; } }
		public static Touch[] touches {
			get {
				if (touchCount == 0) return new Touch[0];
				Touch t = new Touch ();
				t.position = new Vector2 (point.x, Screen.height - point.y);
				t.deltaPosition = new Vector2 (delta.x, -delta.y);
				t.phase = down ? TouchPhase.Began : up ? TouchPhase.Ended : moved ? TouchPhase.Moved : TouchPhase.Stationary;
				// Always 1 in this stub, unlike Unity, which counts quick repeated taps at the
				// same place.
				t.tapCount = 1;
				return new Touch[] { t };
			}
		}
		public static void ResetInputAxes () { }	// no axes here to reset
	}

	public static class Screen
	{
		public static int width { get { return EngineHost.screenWidth; } }
		public static int height { get { return EngineHost.screenHeight; } }
		public static float dpi { get { return EngineHost.dpi; } }
		public static ScreenOrientation orientation = ScreenOrientation.Portrait;
		public static int sleepTimeout = SleepTimeout.SystemSetting;
	}

	public static class Application
	{
		public static RuntimePlatform platform { get { return EngineHost.platform; } }
		public static string dataPath { get { return Path.GetFullPath (EngineHost.resourcesFolder); } }
		public static string persistentDataPath { get { Directory.CreateDirectory (EngineHost.dataFolder); return EngineHost.dataFolder; } }
		/// <summary>Switches scenes at the end of the frame.</summary>
		public static void LoadLevel (string name) { EngineHost.RequestLoad (name); }
		public static void Quit () { EngineHost.quitRequested = true; Debug.Log ("Application.Quit"); }
		/// <summary>
		/// Only logs the address, unlike Unity, which opens it in the system's browser.
		/// </summary>
		public static void OpenURL (string url) { Debug.Log ("Application.OpenURL " + url); }
	}

	/// <summary>Kept in a plain "key\ttype\tvalue" file in EngineHost.dataFolder, written at the end of each frame that changed it.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;
		static bool dirty;
		static string FilePath { get { return Path.Combine (EngineHost.dataFolder, "playerprefs.txt"); } }

		static Dictionary<string, object> Values ()
		{
			if (values != null) return values;
			values = new Dictionary<string, object> ();
			if (!File.Exists (FilePath)) return values;
			foreach (string line in File.ReadAllLines (FilePath)) {
				string[] p = line.Split ('\t');
				if (p.Length < 3) continue;
				string v = Uri.UnescapeDataString (p [2]);
				values [Uri.UnescapeDataString (p [0])] = p [1] == "i" ? (object)int.Parse (v) : p [1] == "f" ? (object)float.Parse (v, System.Globalization.CultureInfo.InvariantCulture) : v;
			}
			return values;
		}
		internal static void Reload () { values = null; dirty = false; }
		internal static void Flush () { if (dirty) Save (); }
		public static void Save ()
		{
			Directory.CreateDirectory (EngineHost.dataFolder);
			List<string> lines = new List<string> ();
			foreach (KeyValuePair<string, object> kv in Values ()) {
				string type = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
				string v = kv.Value is float ? ((float)kv.Value).ToString ("R", System.Globalization.CultureInfo.InvariantCulture) : kv.Value.ToString ();
				lines.Add (Uri.EscapeDataString (kv.Key) + "\t" + type + "\t" + Uri.EscapeDataString (v));
			}
			File.WriteAllLines (FilePath, lines);
			dirty = false;
		}
		static void Set (string key, object v) { Values () [key] = v; dirty = true; }
		public static void SetInt (string key, int v) { Set (key, v); }
		public static void SetFloat (string key, float v) { Set (key, v); }
		public static void SetString (string key, string v) { Set (key, v ?? ""); }
		public static int GetInt (string key) { return GetInt (key, 0); }
		public static int GetInt (string key, int def) { object v; return Values ().TryGetValue (key, out v) && v is int ? (int)v : def; }
		public static float GetFloat (string key) { return GetFloat (key, 0); }
		public static float GetFloat (string key, float def) { object v; return Values ().TryGetValue (key, out v) && v is float ? (float)v : def; }
		public static string GetString (string key) { return GetString (key, ""); }
		public static string GetString (string key, string def) { object v; return Values ().TryGetValue (key, out v) && v is string ? (string)v : def; }
	}

	/// <summary>Loads from the game's Resources folder: .txt as TextAsset, .png/.jpg as Texture2D, .ttf as Font.</summary>
	public static class Resources
	{
		public static Object Load (string path) { return Load (path, null); }
		public static Object Load (string path, Type type)
		{
			if (!Directory.Exists (EngineHost.resourcesFolder)) return null;
			foreach (string file in Directory.GetFiles (EngineHost.resourcesFolder, path + ".*")) {
				string ext = Path.GetExtension (file).ToLowerInvariant ();
				Object o = null;
				// Only a text file's content is read; an image gives a blank 1x1 Texture2D and a
				// font an empty Font, unlike Unity, which loads their data.
				if (ext == ".txt" && (type == null || type == typeof(TextAsset))) o = new TextAsset (File.ReadAllText (file));
				else if ((ext == ".png" || ext == ".jpg") && (type == null || typeof(Texture).IsAssignableFrom (type))) o = new Texture2D (1, 1);
				else if (ext == ".ttf" && (type == null || type == typeof(Font))) o = new Font ();
				if (o != null) { o.name = path; return o; }
			}
			return null;
		}
	}

	/// <summary>A real HTTP GET, started at once; a coroutine yielding it goes on once it is done.</summary>
	public sealed class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient () { Timeout = TimeSpan.FromSeconds (10) };
		readonly Task<byte[]> task;
		string failure;
		public readonly string url;

		public WWW (string url)
		{
			this.url = url;
			task = Fetch (url);
		}
		async Task<byte[]> Fetch (string u)
		{
			try {
				HttpResponseMessage r = await client.GetAsync (u).ConfigureAwait (false);
				byte[] body = await r.Content.ReadAsByteArrayAsync ().ConfigureAwait (false);
				if (!r.IsSuccessStatusCode) failure = (int)r.StatusCode + " " + r.ReasonPhrase;
				return body;
			} catch (Exception e) {
				failure = e.InnerException != null ? e.InnerException.Message : e.Message;
				return new byte[0];
			}
		}
		/// <summary>Waits for the answer; the frame loop calls it for a coroutine that yields this request.</summary>
		internal bool Wait () { try { task.Wait (); } catch (Exception) { } return true; }
		public string error { get { Wait (); return failure; } }
		public byte[] bytes { get { Wait (); return task.Result; } }
		public string text { get { return System.Text.Encoding.UTF8.GetString (bytes); } }
		public Texture2D texture {
			get {
				// Always a blank 1x1 texture, whatever was downloaded, unlike Unity, which decodes
				// the received image bytes into the texture.
				Texture2D t = new Texture2D (1, 1);
				t.name = url;
				return t;
			}
		}
		public static string EscapeURL (string s) { return Uri.EscapeDataString (s ?? ""); }
		public void Dispose () { }
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			string s = message == null ? "Null" : message.ToString ();
			EngineHost.log.Add (s);
			// a long race logs every frame: keep the last lines only
			if (EngineHost.log.Count > 20000) { EngineHost.log.RemoveRange (0, 10000); EngineHost.logDropped += 10000; }
			if (EngineHost.echoLog) Console.WriteLine ("log: " + s);
		}
		public static void LogError (object message) { Log ("ERROR: " + message); }
	}
}
