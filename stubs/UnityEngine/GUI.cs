// Stand-in for the Unity engine's immediate-mode GUI and 2D assets (GUI, GUIStyle, GUISkin, Texture,
// Texture2D, Font, GUIText, GUITexture), written from what the game's scripts call. Nothing is drawn:
// each control is recorded with its rect and text or texture name (EngineHost.LastFrame), and a button
// answers true in the frame where a tap that began inside it is released inside it.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }
	public enum TextAlignment { Left, Center, Right }

	public class Texture : Object
	{
		public int width = 1, height = 1;
	}

	public class Texture2D : Texture
	{
		public Texture2D (int width, int height) { this.width = width; this.height = height; name = ""; }
	}

	public class Font : Object { }

	public class GUIStyleState
	{
		public Texture2D background;
		public Color textColor = Color.black;
	}

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState (), hover = new GUIStyleState (), active = new GUIStyleState ();
		public Font font;
		public int fontSize;
		public TextAnchor alignment;
		public bool wordWrap;
		public GUIStyle () { }
		public GUIStyle (GUIStyle other)
		{
			normal = other.normal; hover = other.hover; active = other.active; font = other.font;
			fontSize = other.fontSize; alignment = other.alignment; wordWrap = other.wordWrap;
		}
		public static GUIStyle none { get { return new GUIStyle (); } }
	}

	public class GUISkin : Object
	{
		public Font font;
		public GUIStyle button = new GUIStyle (), label = new GUIStyle (), box = new GUIStyle (), textField = new GUIStyle (), scrollView = new GUIStyle ();
	}

	public static class GUI
	{
		public static Color color = Color.white;
		public static GUISkin skin = new GUISkin ();
		public static Matrix4x4 matrix = Matrix4x4.identity;
		internal static Vector2 pressPoint;
		internal static string typed;
		internal static int focused = -1;
		static bool clickUsed;
		static readonly Stack<Vector2> offsets = new Stack<Vector2> ();

		internal static void BeginFrame ()
		{
			if (Input.GetMouseButtonDown (0) || Input.touchCount == 0) hot = -1;
			clickUsed = false;
			control = 0;
			offsets.Clear ();
			matrix = Matrix4x4.identity;
		}

		// rect in screen points: GUI.matrix and open scroll views applied
		static Rect ToScreen (Rect r)
		{
			Vector2 o = offsets.Count > 0 ? offsets.Peek () : Vector2.zero;
			Vector3 a = matrix.MultiplyPoint3x4 (new Vector3 (r.x + o.x, r.y + o.y, 0));
			Vector3 b = matrix.MultiplyPoint3x4 (new Vector3 (r.x + o.x + r.width, r.y + o.y + r.height, 0));
			return new Rect (a.x, a.y, b.x - a.x, b.y - a.y);
		}
		// controls are told apart by their order in the frame; the hot one took the press: the
		// first drawn under it in the frame it began
		static int control, hot = -1;
		static bool Clicked (Rect screen)
		{
			control++;
			if (Input.GetMouseButtonDown (0) && hot < 0 && screen.Contains (pressPoint)) hot = control;
			if (clickUsed || !Input.released || hot != control || !screen.Contains (Input.guiPoint)) return false;
			clickUsed = true;
			return true;
		}

		public static void Label (Rect r, string text) { EngineHost.Record ("label", ToScreen (r), text, null); }
		public static void Label (Rect r, string text, GUIStyle style) { Label (r, text); }
		public static void Label (Rect r, Texture tex) { EngineHost.Record ("label", ToScreen (r), null, tex); }
		public static void Label (Rect r, Texture tex, GUIStyle style) { Label (r, tex); }
		public static void Box (Rect r, string text) { EngineHost.Record ("box", ToScreen (r), text, null); }
		public static void Box (Rect r, string text, GUIStyle style) { EngineHost.Record ("box", ToScreen (r), text, style == null ? null : style.normal.background); }
		public static void Box (Rect r, Texture tex) { EngineHost.Record ("box", ToScreen (r), null, tex); }
		public static void Box (Rect r, Texture tex, GUIStyle style) { Box (r, tex); }
		public static void DrawTexture (Rect r, Texture tex) { EngineHost.Record ("texture", ToScreen (r), null, tex); }
		public static void DrawTexture (Rect r, Texture tex, ScaleMode mode) { DrawTexture (r, tex); }
		public static void DrawTexture (Rect r, Texture tex, ScaleMode mode, bool alphaBlend) { DrawTexture (r, tex); }

		public static bool Button (Rect r, string text) { return Button (r, text, null, null); }
		public static bool Button (Rect r, string text, GUIStyle style) { return Button (r, text, null, style); }
		public static bool Button (Rect r, Texture tex) { return Button (r, null, tex, null); }
		public static bool Button (Rect r, Texture tex, GUIStyle style) { return Button (r, null, tex, style); }
		static bool Button (Rect r, string text, Texture tex, GUIStyle style)
		{
			Rect s = ToScreen (r);
			if (tex == null && style != null) tex = style.normal.background;
			EngineHost.Record ("button", s, text, tex);
			return Clicked (s);
		}

		/// <summary>A tap focuses the field; text the host types then comes back from the field in the next frame.</summary>
		public static string TextField (Rect r, string text) { return TextField (r, text, null); }
		public static string TextField (Rect r, string text, GUIStyle style)
		{
			Rect s = ToScreen (r);
			int index = EngineHost.current.Count;
			EngineHost.Record ("textfield", s, text, null);
			if (Clicked (s)) focused = index;
			if (focused == index && typed != null) {
				text = typed;
				typed = null;
				EngineHost.current [index].text = text;
			}
			return text;
		}

		public static Vector2 BeginScrollView (Rect position, Vector2 scroll, Rect view)
		{
			Rect s = ToScreen (position);
			EngineHost.Record ("scrollview", s, null, null);
			offsets.Push (new Vector2 (position.x - scroll.x, position.y - scroll.y));
			return scroll;
		}
		public static void EndScrollView () { if (offsets.Count > 0) offsets.Pop (); }
	}

	public static class GUIUtility
	{
		/// <summary>The recorded rects are not rotated.</summary>
		public static void RotateAroundPivot (float angle, Vector2 pivot) { }
	}

	/// <summary>A text drawn on screen by a component rather than OnGUI (the race HUD).</summary>
	public class GUIText : Behaviour
	{
		public string text = "";
		public Font font;
		public int fontSize;
		public Vector2 pixelOffset;
		public Material material = new Material ();
		public TextAnchor anchor;
		public TextAlignment alignment;
		public Color color = Color.white;
	}

	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Color color = Color.white;
	}
}
