// The scene builders: what Unity's scene files would hold. Each creates the objects that scene's
// scripts look up, with their tags, components and the inspector values that the code dereferences
// (blank placeholder art named after the field it fills, prefabs as plain objects carrying their
// component), and nothing more.
using System;
using System.Reflection;
using UnityEngine;

public static partial class Scenes
{
	public const string First = "loadingScene";

	public static void Register ()
	{
		EngineHost.RegisterScene ("loadingScene", LoadingScene);
		EngineHost.RegisterScene ("homeScene", delegate { Add<homeSceneScript> ("homeScene"); });
		// the card slides 20 pixels a frame (challengeScript's speed)
		EngineHost.RegisterScene ("challengeScene", delegate { Add<challengeScript> ("challengeScene").speed = 20; });
		EngineHost.RegisterScene ("challengeLogScene", delegate { Add<challengeLogScript> ("challengeLogScene"); });
		EngineHost.RegisterScene ("profileScene", delegate { Add<profileScript> ("profileScene"); });
		EngineHost.RegisterScene ("leaderBoardScene", delegate { Add<leaderBoardScript> ("leaderBoardScene"); });
		EngineHost.RegisterScene ("mainMenuScene", delegate { Add<mainMenuScript> ("mainMenuScene"); });
		EngineHost.RegisterScene ("upgradesScene", delegate { Add<upgradesSceneObject> ("upgradesScene"); });
		EngineHost.RegisterScene ("gameOverScene", GameOverScene);
		EngineHost.RegisterScene ("RenmerioSample", RenmerioSampleScene);
		RegisterRace ();
	}

	/// <summary>The race scene, registered by RaceScene.cs.</summary>
	static partial void RegisterRace ();

	/// <summary>A blank placeholder texture named after the field it fills.</summary>
	public static Texture2D Art (string name)
	{
		Texture2D t = new Texture2D (64, 64);
		t.name = name;
		return t;
	}

	/// <summary>A prefab that is only art: an asset object with a renderer, named after its field.</summary>
	public static GameObject ArtPrefab (string name)
	{
		GameObject go = new GameObject (name);
		go.AddComponent<MeshRenderer> ();
		return EngineHost.MakePrefab (go);
	}

	/// <summary>A prefab carrying a script, inspected like a scene component.</summary>
	public static T Prefab<T> (string name) where T : Component
	{
		T c = Add<T> (name);
		EngineHost.MakePrefab (c.gameObject);
		return c;
	}

	/// <summary>
	/// What Unity's serialisation gives a component: every GUIStyle field a style (its background a
	/// placeholder named after it, so `tap pauseButtonStyle` works); every art, font,
	/// sound and art-prefab field a blank placeholder named after it; every particle system, light
	/// and GUI text field an object of its own carrying one.
	/// </summary>
	public static T Inspect<T> (T component) where T : Component
	{
		foreach (FieldInfo f in component.GetType ().GetFields (BindingFlags.Public | BindingFlags.Instance)) {
			if (f.GetValue (component) != null) continue;
			object value = null;
			if (f.FieldType == typeof(GUIStyle)) {
				GUIStyle style = new GUIStyle ();
				style.normal.background = Art (f.Name);
				value = style;
			}
			else if (f.FieldType == typeof(Texture) || f.FieldType == typeof(Texture2D)) value = Art (f.Name);
			else if (f.FieldType == typeof(Font)) value = new Font () { name = f.Name };
			else if (f.FieldType == typeof(AudioClip)) value = new AudioClip () { name = f.Name };
			else if (f.FieldType == typeof(GameObject)) value = ArtPrefab (f.Name);
			else if (f.FieldType == typeof(ParticleSystem) || f.FieldType == typeof(Light) || f.FieldType == typeof(GUIText))
				value = new GameObject (f.Name).AddComponent (f.FieldType);
			if (value != null) f.SetValue (component, value);
		}
		return component;
	}

	/// <summary>An object carrying the component, inspected; tag "Untagged" unless given.</summary>
	public static T Add<T> (string name, string tag = null) where T : Component
	{
		GameObject go = new GameObject (name);
		if (tag != null) go.tag = tag;
		return Inspect (go.AddComponent<T> ());
	}

	public static T AddWithAudio<T> (string name, string tag) where T : Component
	{
		GameObject go = new GameObject (name);
		go.tag = tag;
		go.AddComponent<AudioSource> ();
		return Inspect (go.AddComponent<T> ());
	}

	public static TextAsset Data (string name)
	{
		return (TextAsset)Resources.Load (name, typeof(TextAsset));
	}

	/// <summary>The persistent objects: loading object, sound, music, multiplier bar, menu camera and level background.</summary>
	static void LoadingScene ()
	{
		loadingScript loading = Add<loadingScript> ("loadingObj", "loadingObj");
		AddWithAudio<gameSoundFXScript> ("gamesoundfx", "gamesoundfx");
		AddWithAudio<gameMusicScript> ("gamemusic", "gamemusic");
		AddWithAudio<multiplierScript> ("multiplierObj", "multiplierObj");
		GameObject cam = new GameObject ("menuCamera");
		loading.menuCamera = cam.AddComponent<Camera> ();
		cam.AddComponent<moveforward> ();
		cam.AddComponent<AudioListener> ();
		loading.levelBG = new GameObject ("levelBG");
	}

	static void GameOverScene ()
	{
		gameOverSceneScript gameOver = Add<gameOverSceneScript> ("gameOverScene");
		gameOver.dataFile = Data ("achievements");
	}

	static void RenmerioSampleScene ()
	{
		Add<RenmerioSample> ("RenmerioSample");
	}
}
