// Stand-in for the Facebook plug-in (FacebookCombo, Facebook, FacebookSessionDefaultAudience) and the
// namespaces FacebookSimpleJSON and P31.RestKit that a script imports. There is no Facebook here:
// login succeeds at once for a local user with no friends, sharing
// succeeds once logged in, and a profile picture is a blank texture. Listeners hear each result.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum FacebookSessionDefaultAudience
{
	None,
	OnlyMe,
	Friends,
	Everyone,
	EVERYONE = Everyone
}

public static class FacebookCombo
{
	/// <summary>The local user that a login signs in.</summary>
	const string localUserName = "Local Player";
	const string localUserId = "100001";

	public static bool isLoggedIn { get; private set; }

	public static event Action<string, string, int> onLogin;
	public static event Action onLogout;
	public static event Action<Dictionary<string, object>> onShared;

	public static void loginWithReadPermissions (string[] perms)
	{
		isLoggedIn = true;
		Debug.Log ("Facebook login: " + localUserName);
		if (onLogin != null) onLogin (localUserName, localUserId, 0);
	}

	public static void reauthorizeWithPublishPermissions (string[] perms, FacebookSessionDefaultAudience audience) { }

	public static void logout ()
	{
		isLoggedIn = false;
		if (onLogout != null) onLogout ();
	}

	/// <summary>Posts at once when logged in; otherwise nothing is shared.</summary>
	public static void showFacebookShareDialog (Dictionary<string, object> post)
	{
		if (!isLoggedIn) { Debug.Log ("Facebook share refused: not logged in"); return; }
		Debug.Log ("Facebook shared: " + (post.ContainsKey ("name") ? post ["name"] : ""));
		if (onShared != null) onShared (post);
	}

	public static void showDialog (string dialog, Dictionary<string, string> parameters)
	{
		Debug.Log ("Facebook dialog: " + dialog);
	}
}

public class Facebook
{
	public static readonly Facebook instance = new Facebook ();

	/// <summary>Answers at once with a blank picture named after the user id.</summary>
	public void fetchProfileImageForUserId (string userId, Action<Texture2D> completion)
	{
		Texture2D tex = new Texture2D (50, 50);
		tex.name = "fbpicture " + userId;
		if (completion != null) completion (tex);
	}
}

namespace FacebookSimpleJSON
{
	/// <summary>Marks the namespace that gameOverSceneScript imports; nothing in it is called.</summary>
	internal static class Namespace { }
}

namespace P31.RestKit
{
	/// <summary>Marks the namespace that gameOverSceneScript imports; nothing in it is called.</summary>
	internal static class Namespace { }
}
