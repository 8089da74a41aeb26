// The start: sets the engine stand-in up from the options, registers the scenes, loads the first
// one and plays the commands read from standard input, as a player would.
using System;
using System.IO;
using UnityEngine;

public static class Program
{
	public static int Main (string[] args)
	{
		string first = Scenes.First;
		for (int i = 0; i < args.Length; i++) {
			string a = args [i];
			string v = i + 1 < args.Length ? args [i + 1] : null;
			switch (a) {
			case "--platform": EngineHost.platform = (RuntimePlatform)Enum.Parse (typeof(RuntimePlatform), v, true); i++; break;
			case "--size": string[] wh = v.Split ('x'); EngineHost.screenWidth = int.Parse (wh [0]); EngineHost.screenHeight = int.Parse (wh [1]); i++; break;
			case "--dpi": EngineHost.dpi = float.Parse (v); i++; break;
			case "--data": EngineHost.dataFolder = Path.GetFullPath (v); i++; break;
			case "--scene": first = v; i++; break;
			case "--log": EngineHost.echoLog = true; break;
			case "--seed": UnityEngine.Random.seed = int.Parse (v); i++; break;
			default:
				Console.Error.WriteLine ("usage: Host [--platform Android|WindowsEditor|...] [--size 1080x1920] [--dpi 440] [--data FOLDER] [--scene NAME] [--seed N] [--log]");
				return 2;
			}
		}
		Scenes.Register ();
		Commands player = new Commands (Console.Out);
		player.Start (first);
		Console.WriteLine ("scene " + EngineHost.currentScene + " (type 'help' for the commands)");
		string line;
		while (!EngineHost.quitRequested && (line = Console.ReadLine ()) != null) {
			if (!player.Run (line)) break;
		}
		PlayerPrefs.Save ();
		return 0;
	}
}
