// Stand-in for the Google Play Games plug-in. There is no Play Games service here: authenticate
// signs in a local user at once, scores go nowhere, each achievement is unlocked once, and the
// leaderboard and achievement screens are only noted in the log.
using System.Collections.Generic;
using UnityEngine;

public static class PlayGameServices
{
	static bool signedIn;
	static readonly List<string> unlocked = new List<string> ();

	public static bool isSignedIn () { return signedIn; }
	public static void authenticate () { signedIn = true; Debug.Log ("Play Games: signed in"); }
	public static void showLeaderboards () { Debug.Log ("Play Games: leaderboards"); }
	public static void showAchievements () { Debug.Log ("Play Games: achievements"); }
	public static void submitScore (string leaderboardId, long score, string tag) { }

	public static void unlockAchievement (string achievementId, bool showsCompletionNotification)
	{
		if (!signedIn || unlocked.Contains (achievementId)) return;
		unlocked.Add (achievementId);
		Debug.Log ("Play Games: achievement unlocked " + achievementId);
	}
}
