// Test helper: one game started through the host's own scenes and commands, as a fresh app would
// be (static state reset, its own PlayerPrefs folder), with the game server stand-in on a free
// loopback port. The engine is one static world, so tests run one at a time.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Reflection;
using GameServerStandIn;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class Play : IDisposable
{
	public readonly Commands player = new Commands (TextWriter.Null);
	public readonly GameServer server;
	readonly string data = Path.Combine (Path.GetTempPath (), "game-test-" + Guid.NewGuid ().ToString ("N"));
	static readonly HttpClient http = new HttpClient ();

	/// <summary>Online games get a server; an offline one points at a port where nothing listens.</summary>
	public Play (bool online = true)
	{
		if (online) server = new GameServer (0);
		Launch (online);
	}

	/// <summary>A new process of the app on the same PlayerPrefs, online (the same server) or offline.</summary>
	public Play Launch (bool online)
	{
		foreach (Type t in typeof(loadingScript).Assembly.GetTypes ().Concat (typeof(FacebookCombo).Assembly.GetTypes ()))
			ResetStatics (t);
		EngineHost.Reset ();
		EngineHost.dataFolder = data;
		EngineHost.platform = RuntimePlatform.Android;
		EngineHost.location = new Vector2 (51.5f, -0.12f);
		EngineHost.rethrow = true;
		UnityEngine.Random.seed = 7;
		EngineHost.resourcesFolder = Path.Combine (AppContext.BaseDirectory, "Resources");
		if (online) {
			loadingScript.serverURL = server.url;
		} else {
			TcpListener probe = new TcpListener (IPAddress.Loopback, 0);
			probe.Start ();
			loadingScript.serverURL = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop ();
		}
		Scenes.Register ();
		return this;
	}

	// a new process starts with every static field at its initial value
	static void ResetStatics (Type t)
	{
		if (t.IsGenericTypeDefinition) return;
		foreach (FieldInfo f in t.GetFields (BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
			if (!f.IsLiteral && !f.IsInitOnly) f.SetValue (null, f.FieldType.IsValueType ? Activator.CreateInstance (f.FieldType) : null);
		if (t.TypeInitializer != null) t.TypeInitializer.Invoke (null, null);
	}

	public Play Start (string scene = "loadingScene")
	{
		player.Start (scene);
		return this;
	}

	/// <summary>Starts the game and goes on to the home screen: loading, then the title's tap.</summary>
	public Play Home ()
	{
		Start ();
		Do ("frames 200", "tap Tap to continue", "frames 30");
		return this;
	}

	public void Do (params string[] lines) { foreach (string l in lines) player.Run (l); }

	public void Tap (string name) { Assert.True (player.Tap (name), "nothing called '" + name + "' on screen"); }

	public bool Shows (string text) { return EngineHost.LastFrame ().Any (d => d.text == text || d.texture == text); }

	public string Scene { get { return EngineHost.currentScene; } }

	/// <summary>Runs frames until the condition holds (at most max frames).</summary>
	public void Until (Func<bool> condition, int max = 2000)
	{
		for (int i = 0; i < max && !condition (); i++) player.Frames (1);
		Assert.True (condition (), "not reached in " + max + " frames");
	}

	/// <summary>From the garage's Race button into the race scene.</summary>
	public void Race ()
	{
		Do ("load upgradesScene", "frames 2", "tap Race  1");
		Until (() => Scene == "ingameScene");
	}

	/// <summary>Races until the condition holds, tapping first-run tutorials away as a player does.</summary>
	public void Racing (Func<bool> condition, int max = 20000)
	{
		for (int i = 0; i < max; i++) {
			if (EngineHost.LastFrame ().Any (d => d.texture != null && d.texture.StartsWith ("tutorial"))) Do ("tap 540 960");
			if (condition ()) break;
			player.Frames (1);
		}
		Assert.True (condition (), "not reached in " + max + " frames");
	}

	/// <summary>Races on, then makes the three 30-second speed steps that bring the first boss, as the race makes them.</summary>
	public bosscarScript BossRound ()
	{
		Racing (() => Car.getPlayerCarPos ().z > 400);
		obstacleCarsModScript traffic = GameObject.FindGameObjectWithTag ("obstaclecarMod").GetComponent<obstacleCarsModScript> ();
		for (int i = 0; i < 3; i++) traffic.increaseCarPatternTime ();
		return GameObject.FindGameObjectWithTag ("bossObj").GetComponent<bosscarScript> ();
	}

	/// <summary>Steers at the boss until the condition holds.</summary>
	public void Chase (bosscarScript boss, Func<bool> condition)
	{
		Racing (() => {
			EngineHost.Tilt (Mathf.Clamp (boss.transform.position.x - Car.getPlayerCarPos ().x, -0.5f, 0.5f), 0, -1);
			return condition ();
		});
	}

	public static playerCarScript Car { get { return GameObject.FindGameObjectWithTag ("Player").GetComponent<playerCarScript> (); } }

	/// <summary>A request from another device.</summary>
	public string Get (string path) { return http.GetStringAsync (server.url + path).Result; }

	public void Dispose ()
	{
		EngineHost.Reset ();
		if (server != null) server.Dispose ();
		try { Directory.Delete (data, true); } catch (IOException) { } catch (UnauthorizedAccessException) { }
	}
}
