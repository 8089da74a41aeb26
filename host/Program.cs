// The start: sets the engine stand-in up from the options, registers the scenes, loads the first
// one and plays the commands read from standard input, as a player would.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Options are read first, then the optional server starts, the scenes are registered, and the
	/// first scene loads before commands are read from standard input.
	/// </summary>
	public static int Main (string[] args)
	{
		string first = Scenes.First;
		// -1 means no server; per the usage text, 0 asks for a free port.
		int serve = -1;
		List<string[]> recommend = new List<string[]> ();
		GameServerStandIn.GameServer server = null;
		EngineHost.resourcesFolder = Path.Combine (AppContext.BaseDirectory, "Resources");
		for (int i = 0; i < args.Length; i++) {
			string a = args [i];
			// v is the next argument or null; each option that takes a value moves i past it.
			string v = i + 1 < args.Length ? args [i + 1] : null;
			switch (a) {
			case "--platform": EngineHost.platform = (RuntimePlatform)Enum.Parse (typeof(RuntimePlatform), v, true); i++; break;
			// "--size 1080x1920" gives width 1080 and height 1920.
			case "--size": string[] wh = v.Split ('x'); EngineHost.screenWidth = int.Parse (wh [0]); EngineHost.screenHeight = int.Parse (wh [1]); i++; break;
			case "--dpi": EngineHost.dpi = float.Parse (v); i++; break;
			case "--data": EngineHost.dataFolder = Path.GetFullPath (v); i++; break;
			case "--scene": first = v; i++; break;
			case "--log": EngineHost.echoLog = true; break;
			case "--seed": UnityEngine.Random.seed = int.Parse (v); i++; break;
			case "--server": loadingScript.serverURL = v; i++; break;
			case "--with-server": serve = int.Parse (v); i++; break;
			case "--location": string[] ll = v.Split (','); EngineHost.location = new Vector2 (float.Parse (ll [0], CultureInfo.InvariantCulture), float.Parse (ll [1], CultureInfo.InvariantCulture)); i++; break;
			// Splits at the first '|' only, so the link and the name stay two parts and the name
			// keeps any later '|'.
			case "--recommend": recommend.Add (v.Split (new[] { '|' }, 2)); i++; break;
			default:
				Console.Error.WriteLine ("usage: Host [--platform Android|WindowsEditor|...] [--size 1080x1920] [--dpi 440] [--data FOLDER] [--scene NAME] [--seed N] [--log]\n" +
					"            [--server URL | --with-server PORT (0: a free one) [--recommend 'LINK|NAME']] [--location LAT,LON]");
				return 2;
			}
		}
		// The server starts before any scene loads, so its url is already in serverURL when
		// loadingScript's Awake runs, and Awake only reads the settings file when serverURL is
		// empty.
		if (serve >= 0) {
			server = new GameServerStandIn.GameServer (serve);
			server.recommendations.AddRange (recommend);
			loadingScript.serverURL = server.url;
			Console.WriteLine ("game server stand-in on " + server.url);
		}
		Scenes.Register ();
		Commands player = new Commands (Console.Out);
		player.Start (first);
		Console.WriteLine ("scene " + EngineHost.currentScene + " (type 'help' for the commands)");
		string line;
		// Reading stops at end of input, on a quit request, or when Run returns false.
		while (!EngineHost.quitRequested && (line = Console.ReadLine ()) != null) {
			if (!player.Run (line)) break;
		}
		// Saved once at the end, after the last command.
		PlayerPrefs.Save ();
		if (server != null) server.Dispose ();
		return 0;
	}
}
