// Stand-in for the Unity engine's audio, camera, light, particle, renderer and device classes,
// written from what the game's scripts call. They draw and play nothing: each keeps the state the
// scripts set and read back (clip, playing, emission, colour).
using System;

namespace UnityEngine
{
	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		public bool loop;
		public bool isPlaying { get; private set; }
		public void Play () { isPlaying = true; }
		/// <summary>
		/// Here the delay is ignored; Unity waits that many samples at 44100 Hz before playing.
		/// </summary>
		public void Play (ulong delay) { Play (); }
		public void PlayOneShot (AudioClip c) { }
		public void PlayOneShot (AudioClip c, float volumeScale) { PlayOneShot (c); }
		public void Stop () { isPlaying = false; }
		public void Pause () { isPlaying = false; }
	}

	public class AudioListener : Behaviour { }

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public static Camera main { get { GameObject go = GameObject.FindGameObjectWithTag ("MainCamera"); return go == null ? null : go.GetComponent<Camera> (); } }
		/// <summary>
		/// Unity gives the camera now rendering, or null; here it is always main.
		/// </summary>
		public static Camera current { get { return main; } }

		/// <summary>Perspective projection of a world point to screen pixels (origin bottom left; z is the depth).</summary>
		public Vector3 WorldToScreenPoint (Vector3 world)
		{
			Quaternion r = transform.rotation;
			Vector3 p = new Quaternion (-r.x, -r.y, -r.z, r.w) * (world - transform.position);
			float f = Mathf.Tan (fieldOfView * 0.5f * Mathf.Deg2Rad);
			float z = Mathf.Abs (p.z) < 1e-5f ? 1e-5f : p.z;
			return new Vector3 (Screen.width * 0.5f + p.x / (z * f) * Screen.height * 0.5f, Screen.height * 0.5f + p.y / (z * f) * Screen.height * 0.5f, p.z);
		}
	}

	public class Light : Behaviour
	{
		public Color color = Color.white;
		public float intensity = 1;
	}

	public class ParticleSystem : Component
	{
		public bool enableEmission = true;
		public bool isPlaying { get; private set; }
		public void Play () { isPlaying = true; }
		public void Play (bool withChildren) { Play (); }
		public void Stop () { isPlaying = false; isPaused = false; }
		public void Pause () { isPlaying = false; isPaused = true; }
		public bool isPaused { get; private set; }
		public void Emit (int count) { }
	}

	public class Shader : Object
	{
		/// <summary>
		/// An unknown name still gives a shader here; Unity returns null.
		/// </summary>
		public static Shader Find (string name) { Shader s = new Shader (); s.name = name; return s; }
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Shader shader;
	}

	public class Renderer : Component
	{
		public Material material = new Material ();
		public bool enabled = true;
		internal override Component CloneComponent ()
		{
			Renderer r = (Renderer)base.CloneComponent ();
			r.material = (Material)Object.Instantiate (material);
			return r;
		}
	}

	public class MeshRenderer : Renderer { }

	public class TextMesh : Component
	{
		public string text = "";
	}

	public static class RenderSettings
	{
		public static Color ambientLight;
	}

	public class TextAsset : Object
	{
		readonly string content;
		public TextAsset (string text) { content = text; }
		public string text { get { return content; } }
	}

	/// <summary>Android's Java classes: there is no Java here, so calls answer the type's default.</summary>
	public class AndroidJavaObject : IDisposable
	{
		public readonly string className;
		public AndroidJavaObject (string className, params object[] args) { this.className = className; }
		public T Call<T> (string method, params object[] args) { return Default<T> (method); }
		public void Call (string method, params object[] args) { Debug.Log ("AndroidJavaObject " + className + "." + method); }
		public T CallStatic<T> (string method, params object[] args) { return Default<T> (method); }
		public void CallStatic (string method, params object[] args) { Debug.Log ("AndroidJavaClass " + className + "." + method); }
		T Default<T> (string member)
		{
			Debug.Log ("Android " + className + "." + member);
			if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject (className + "." + member);
			if (typeof(T) == typeof(string)) return (T)(object)"";
			return default(T);
		}
		public void Dispose () { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass (string className) : base (className) { }
	}
}
