// The scene builders: what Unity's scene files would hold. Each creates the objects that scene's
// scripts look up, with their tags, components and the inspector values that the code dereferences
// (blank placeholder art named after the field it fills), and nothing more.
using UnityEngine;

public static class Scenes
{
	public const string First = "RenmerioSample";

	public static void Register ()
	{
		EngineHost.RegisterScene ("RenmerioSample", RenmerioSampleScene);
	}

	/// <summary>A blank placeholder texture named after the field it fills.</summary>
	public static Texture2D Art (string name)
	{
		Texture2D t = new Texture2D (64, 64);
		t.name = name;
		return t;
	}

	public static Font Font (string name)
	{
		Font f = new Font ();
		f.name = name;
		return f;
	}

	static void RenmerioSampleScene ()
	{
		RenmerioSample sample = new GameObject ("RenmerioSample").AddComponent<RenmerioSample> ();
		sample.font = Font ("font");
	}
}
