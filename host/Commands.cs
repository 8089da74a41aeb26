// The host's commands: each line is one thing a player does, or asks to see.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public class Commands
{
	/// <summary>
	/// Printed by the "help" command; each line names a verb that Run's switch handles, and the
	/// same text documents the argument forms Run accepts.
	/// </summary>
	public const string Help =
		"frames N         run N frames (60 a second)\n" +
		"tap NAME|X Y     tap the control whose text or texture name is NAME (or the point X Y): press, release a frame later, one frame more\n" +
		"press X Y        put a finger down and hold it (hold to boost)\n" +
		"drag X Y         move the held finger to X Y\n" +
		"release          lift the finger\n" +
		"key NAME         press and release a key (Escape, A, D, ...); 'key down NAME' / 'key up NAME' hold and let go\n" +
		"tilt X Y Z       tilt the device (the accelerometer reading)\n" +
		"type TEXT        type into the text field last tapped\n" +
		"screen           print what the last frame drew\n" +
		"log              print the log lines written since the last 'log'\n" +
		"load NAME        load a scene by name\n" +
		"pause | resume   leave the app and come back (OnApplicationPause)\n" +
		"quit             stop";

	readonly TextWriter output;
	/// <summary>
	/// How many log lines have been printed so far, counted over every line ever written, including
	/// those later dropped from EngineHost.log, so that PrintLog can carry on after a trim.
	/// </summary>
	int logShown;

	public Commands (TextWriter output) { this.output = output; }

	/// <summary>
	/// The scene is loaded and then stepped one frame, so its objects have run once before the
	/// first command is read.
	/// </summary>
	public void Start (string scene)
	{
		EngineHost.LoadScene (scene);
		EngineHost.Step ();
	}

	static float F (string s) { return float.Parse (s, CultureInfo.InvariantCulture); }

	/// <summary>Runs one command; false on quit.</summary>
	public bool Run (string line)
	{
		// Words are split on spaces with empty entries dropped, while rest keeps the text after
		// the verb with its inner spacing, so "type", "load" and a named "tap" can take several
		// words.
		string[] w = line.Trim ().Split (new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		// Blank lines and lines starting with '#' do nothing and keep the session going.
		if (w.Length == 0 || w [0].StartsWith ("#")) return true;
		string rest = line.Trim ().Substring (w [0].Length).Trim ();
		switch (w [0]) {
		case "frames": Frames (w.Length > 1 ? int.Parse (w [1]) : 1); break;
		case "tap":
			// Exactly two numbers make a point: "tap 100 200" taps there, while "tap Play Now" or
			// "tap 100" looks up a control by that text.
			if (w.Length == 3 && float.TryParse (w [1], NumberStyles.Float, CultureInfo.InvariantCulture, out _) && float.TryParse (w [2], NumberStyles.Float, CultureInfo.InvariantCulture, out _))
				Tap (F (w [1]), F (w [2]));
			else if (!Tap (rest)) output.WriteLine ("nothing called '" + rest + "' on screen");
			break;
		case "press": EngineHost.Press (F (w [1]), F (w [2])); Frames (1); break;
		case "drag": EngineHost.MoveTo (F (w [1]), F (w [2])); Frames (1); break;
		case "release": EngineHost.Release (); Frames (1); break;
		case "key":
			// "key down A" only holds and "key up A" only lets go; any other form presses and
			// releases the key, with one frame after each.
			if (w.Length == 3 && w [1] == "down") { EngineHost.KeyDown (Key (w [2])); Frames (1); }
			else if (w.Length == 3 && w [1] == "up") { EngineHost.KeyUp (Key (w [2])); Frames (1); }
			else { EngineHost.KeyDown (Key (w [1])); Frames (1); EngineHost.KeyUp (Key (w [1])); Frames (1); }
			break;
		// When Z is left out it is -1.
		case "tilt": EngineHost.Tilt (F (w [1]), F (w [2]), w.Length > 3 ? F (w [3]) : -1); Frames (1); break;
		case "type": EngineHost.TypeText (rest); Frames (1); break;
		case "screen": PrintScreen (); break;
		case "log": PrintLog (); break;
		case "load": EngineHost.LoadScene (rest); Frames (1); break;
		// Pausing steps no frame; resuming steps one, so the app's answer to the resume runs
		// before the next command.
		case "pause": EngineHost.ApplicationPause (true); break;
		case "resume": EngineHost.ApplicationPause (false); Frames (1); break;
		case "help": output.WriteLine (Help); break;
		case "quit": return false;
		default: output.WriteLine ("unknown command '" + w [0] + "' (type 'help')"); break;
		}
		// Any command other than quit still ends the session once the engine has asked to quit.
		return !EngineHost.quitRequested;
	}

	static KeyCode Key (string name) { return (KeyCode)Enum.Parse (typeof(KeyCode), name, true); }

	public void Frames (int n)
	{
		// Steps up to n frames, stopping early once a quit is requested, and prints "scene NAME"
		// whenever a step has changed the current scene.
		string scene = EngineHost.currentScene;
		for (int i = 0; i < n && !EngineHost.quitRequested; i++) {
			EngineHost.Step ();
			if (EngineHost.currentScene != scene) {
				scene = EngineHost.currentScene;
				output.WriteLine ("scene " + scene);
			}
		}
	}

	/// <summary>Press, release a frame later, and one more frame to show what the tap did.</summary>
	public void Tap (float x, float y)
	{
		EngineHost.Press (x, y);
		Frames (1);
		EngineHost.Release ();
		// The first frame delivers the release and the second shows what the tap did.
		Frames (2);
	}

	/// <summary>Taps the first drawn control whose text or texture name is the name (the one a tap there reaches); buttons first.</summary>
	public bool Tap (string name)
	{
		Drawn d = Find (name);
		if (d == null) return false;
		// The tap lands on the centre of the control's rect: x 100 with width 50 taps at x 125.
		Tap (d.rect.x + d.rect.width / 2, d.rect.y + d.rect.height / 2);
		return true;
	}

	/// <summary>
	/// Buttons and text fields are searched first, then anything drawn with that text or texture
	/// name; the result is null when nothing matches.
	/// </summary>
	public static Drawn Find (string name)
	{
		List<Drawn> shown = EngineHost.LastFrame ();
		Func<Drawn, bool> named = d => d.text == name || d.texture == name;
		return shown.FirstOrDefault (d => (d.kind == "button" || d.kind == "textfield") && named (d)) ?? shown.FirstOrDefault (named);
	}

	public void PrintScreen ()
	{
		output.WriteLine ("screen " + EngineHost.currentScene + " (" + Screen.width + "x" + Screen.height + "), frame " + EngineHost.frame + ":");
		foreach (Drawn d in EngineHost.LastFrame ()) output.WriteLine ("  " + d);
		// The enabled, non-empty GUIText components on active objects are listed as well, after
		// the drawn items.
		foreach (GameObject go in EngineHost.AllObjects ()) {
			if (!go.activeInHierarchy) continue;
			foreach (GUIText t in go.GetComponents<GUIText> ())
				if (t.enabled && !string.IsNullOrEmpty (t.text)) output.WriteLine ("  guitext " + go.name + " \"" + t.text + "\"");
		}
	}

	public void PrintLog ()
	{
		// logShown counts every line ever written, trimmed ones too
		List<string> log = EngineHost.log;
		// When logShown is past everything ever written, printing starts over from 0. With
		// logDropped 10, 5 lines held and logShown 12, printing starts at index 2.
		if (logShown > EngineHost.logDropped + log.Count) logShown = 0;
		for (int i = Math.Max (0, logShown - EngineHost.logDropped); i < log.Count; i++) output.WriteLine ("  log: " + log [i]);
		logShown = EngineHost.logDropped + log.Count;
	}
}
