// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform), written from what the game's scripts call. The scene is a flat list of
// GameObjects kept by EngineHost; there is no parent/child hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objName;
		public virtual string name { get { return objName; } set { objName = value; } }

		// A destroyed object compares equal to null, as the engine's objects do.
		static bool IsNull (Object o) { return ReferenceEquals (o, null) || o.destroyed; }
		public static bool operator == (Object a, Object b)
		{
			if (IsNull (a) || IsNull (b)) return IsNull (a) && IsNull (b);
			return ReferenceEquals (a, b);
		}
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public static implicit operator bool (Object o) { return !IsNull (o); }
		public override bool Equals (object o) { return o is Object ? this == (Object)o : o == null && IsNull (this); }
		public override int GetHashCode () { return base.GetHashCode (); }
		public override string ToString () { return name + " (" + GetType ().Name + ")"; }

		/// <summary>Shallow copy: a GameObject with copies of its components, or a component together with its object.</summary>
		public static Object Instantiate (Object original)
		{
			// The clone keeps the original's name unchanged, unlike Unity, whose Instantiate gives
			// the copy the original's name with "(Clone)" appended.
			if (original is GameObject) return ((GameObject)original).CloneObject ();
			if (original is Component) {
				Component c = (Component)original;
				GameObject copy = c.gameObject.CloneObject ();
				return copy.GetComponent (c.GetType ());
			}
			Object o = (Object)original.MemberwiseClone ();
			o.destroyed = false;
			return o;
		}
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			Object o = Instantiate (original);
			Transform t = o is GameObject ? ((GameObject)o).transform : o is Component ? ((Component)o).transform : null;
			if (t != null) { t.position = position; t.rotation = rotation; }
			return o;
		}
		public static void Destroy (Object obj) { if (!ReferenceEquals (obj, null)) EngineHost.DestroyObject (obj); }
		/// <summary>
		/// The delay is ignored and the object is destroyed at once, unlike Unity, which destroys
		/// it only after that many seconds.
		/// </summary>
		public static void Destroy (Object obj, float delay) { Destroy (obj); }
		public static void DestroyObject (Object obj) { Destroy (obj); }
		public static void DontDestroyOnLoad (Object obj)
		{
			GameObject go = obj is GameObject ? (GameObject)obj : obj is Component ? ((Component)obj).gameObject : null;
			if (go != null) go.keepOnLoad = true;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		internal bool keepOnLoad;
		internal readonly long order;
		bool activeSelfValue = true;
		public string tag = "Untagged";

		public GameObject () : this ("New Game Object") { }
		public GameObject (string name)
		{
			this.name = name;
			order = EngineHost.Register (this);
			AddComponent<Transform> ();
		}
		public GameObject (string name, params Type[] types) : this (name)
		{
			foreach (Type t in types) AddComponent (t);
		}

		public Transform transform { get { return (Transform)components [0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeInHierarchy { get { return activeSelfValue && !destroyed; } }
		public bool active { get { return activeSelfValue; } set { SetActive (value); } }
		public void SetActive (bool value)
		{
			if (value == activeSelfValue) return;
			activeSelfValue = value;
			foreach (Component c in components.ToArray ()) {
				MonoBehaviour m = c as MonoBehaviour;
				if (m == null || !m.enabled) continue;
				if (value) EngineHost.Enable (m); else EngineHost.Disable (m);
			}
		}

		public T GetComponent<T> () where T : class
		{
			foreach (Component c in components) if (c is T && !c.destroyed) return c as T;
			return null;
		}
		public Component GetComponent (Type type)
		{
			foreach (Component c in components) if (type.IsInstanceOfType (c) && !c.destroyed) return c;
			return null;
		}
		public Component GetComponent (string type)
		{
			foreach (Component c in components) if (c.GetType ().Name == type && !c.destroyed) return c;
			return null;
		}
		public T[] GetComponents<T> () where T : class
		{
			List<T> list = new List<T> ();
			foreach (Component c in components) if (c is T && !c.destroyed) list.Add (c as T);
			return list.ToArray ();
		}
		public T AddComponent<T> () where T : Component { return (T)AddComponent (typeof(T)); }
		public Component AddComponent (Type type)
		{
			Component c = (Component)Activator.CreateInstance (type, true);
			c.Attach (this);
			components.Add (c);
			if (c is MonoBehaviour) EngineHost.Added ((MonoBehaviour)c);
			return c;
		}

		internal GameObject CloneObject ()
		{
			GameObject copy = new GameObject (name);
			copy.tag = tag;
			copy.activeSelfValue = activeSelfValue;
			copy.components.Clear ();
			foreach (Component c in components) {
				if (c.destroyed) continue;
				Component cc = c.CloneComponent ();
				cc.Attach (copy);
				copy.components.Add (cc);
			}
			foreach (Component c in copy.components)
				if (c is MonoBehaviour) EngineHost.Added ((MonoBehaviour)c);
			return copy;
		}

		public static GameObject Find (string name)
		{
			// Only an exact match on the whole name is found in this stub, unlike Unity, which
			// also accepts a path with "/" through the hierarchy.
			foreach (GameObject go in EngineHost.Objects ())
				if (go.activeInHierarchy && go.name == name) return go;
			return null;
		}
		/// <summary>The earliest created active object with that tag.</summary>
		public static GameObject FindGameObjectWithTag (string tag)
		{
			// A tag that is not defined gives null here, since no tag list is kept, unlike Unity,
			// which throws for an undefined tag.
			foreach (GameObject go in EngineHost.Objects ())
				if (go.activeInHierarchy && go.tag == tag) return go;
			return null;
		}

		public AudioSource audio { get { return GetComponent<AudioSource> (); } }
		public Renderer renderer { get { return GetComponent<Renderer> (); } }
		public Camera camera { get { return GetComponent<Camera> (); } }
		public Light light { get { return GetComponent<Light> (); } }
	}

	public class Component : Object
	{
		GameObject owner;
		internal void Attach (GameObject go) { owner = go; }
		internal virtual Component CloneComponent () { Component c = (Component)MemberwiseClone (); return c; }

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }
		public T GetComponent<T> () where T : class { return owner.GetComponent<T> (); }
		public Component GetComponent (Type type) { return owner.GetComponent (type); }
		public Component GetComponent (string type) { return owner.GetComponent (type); }
		public T[] GetComponents<T> () where T : class { return owner.GetComponents<T> (); }
		public AudioSource audio { get { return owner.audio; } }
		public Renderer renderer { get { return owner.renderer; } }
		public Camera camera { get { return owner.camera; } }
		public Light light { get { return owner.light; } }
	}

	public class Behaviour : Component
	{
		bool enabledValue = true;
		public bool enabled {
			get { return enabledValue; }
			set {
				if (value == enabledValue) return;
				enabledValue = value;
				MonoBehaviour m = this as MonoBehaviour;
				if (m != null && gameObject.activeInHierarchy) {
					if (value) EngineHost.Enable (m); else EngineHost.Disable (m);
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		internal List<Coroutine> routines = new List<Coroutine> ();

		internal override Component CloneComponent ()
		{
			MonoBehaviour m = (MonoBehaviour)base.CloneComponent ();
			m.awoken = false;
			m.started = false;
			m.routines = new List<Coroutine> ();
			return m;
		}

		public Coroutine StartCoroutine (IEnumerator routine)
		{
			Coroutine c = new Coroutine (routine, this);
			routines.Add (c);
			c.Step ();
			return c;
		}
		public Coroutine StartCoroutine (string method)
		{
			MethodInfo mi = GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return StartCoroutine ((IEnumerator)mi.Invoke (this, null));
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler (value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		public void Translate (Vector3 t) { position += rotation * t; }
		public void Translate (float x, float y, float z) { Translate (new Vector3 (x, y, z)); }
		public void Translate (Vector3 t, Space space) { position += space == Space.World ? t : rotation * t; }
		public void Rotate (Vector3 euler) { rotation = rotation * Quaternion.Euler (euler); }
		public void Rotate (float x, float y, float z) { Rotate (new Vector3 (x, y, z)); }
		public void Rotate (Vector3 euler, Space space)
		{
			rotation = space == Space.World ? Quaternion.Euler (euler) * rotation : rotation * Quaternion.Euler (euler);
		}
		public void Rotate (Vector3 axis, float angle) { rotation = rotation * Quaternion.AngleAxis (angle, axis); }
		public void RotateAround (Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis (angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}
		/// <summary>Rotates about an axis given in the object's own space.</summary>
		public void RotateAroundLocal (Vector3 axis, float angle) { rotation = rotation * Quaternion.AngleAxis (angle * Mathf.Rad2Deg, axis); }
		public void LookAt (Vector3 target) { LookAt (target, Vector3.up); }
		public void LookAt (Vector3 target, Vector3 up)
		{
			Vector3 d = target - position;
			if (d.magnitude > 1e-5f) rotation = Quaternion.LookRotation (d, up);
		}
		public void LookAt (Transform target) { LookAt (target.position); }
	}

	public enum Space { World, Self }
}
