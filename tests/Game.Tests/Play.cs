// Test helper: one game started through the host's own scenes and commands, with its own
// PlayerPrefs folder. The engine is one static world, so tests run one at a time.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class Play : IDisposable
{
	public readonly Commands player = new Commands (TextWriter.Null);
	readonly string data = Path.Combine (Path.GetTempPath (), "game-test-" + Guid.NewGuid ().ToString ("N"));

	public Play (string scene, RuntimePlatform platform = RuntimePlatform.Android)
	{
		EngineHost.Reset ();
		EngineHost.dataFolder = data;
		EngineHost.platform = platform;
		EngineHost.rethrow = true;
		EngineHost.resourcesFolder = Path.Combine (AppContext.BaseDirectory, "Resources");
		Scenes.Register ();
		player.Start (scene);
	}

	public void Do (params string[] lines) { foreach (string l in lines) player.Run (l); }

	public bool Shows (string text) { return EngineHost.LastFrame ().Any (d => d.text == text || d.texture == text); }

	public void Dispose ()
	{
		EngineHost.Reset ();
		try { Directory.Delete (data, true); } catch (IOException) { } catch (UnauthorizedAccessException) { }
	}
}
