// Stand-in for the Google Play Games plug-in. There is no Play Games service here: authenticate
// signs in a local user at once, scores and unlocked achievements are kept in memory, and the
// leaderboard and achievement screens are only noted.
using System.Collections.Generic;
using UnityEngine;

public static class PlayGameServices
{
	static bool signedIn;
	public static readonly Dictionary<string, long> scores = new Dictionary<string, long> ();
	public static readonly List<string> unlocked = new List<string> ();
	public static string lastShown;

	public static bool isSignedIn () { return signedIn; }
	public static void authenticate () { signedIn = true; Debug.Log ("Play Games: signed in"); }
	public static void signOut () { signedIn = false; }
	public static void showLeaderboards () { lastShown = "leaderboards"; Debug.Log ("Play Games: leaderboards"); }
	public static void showAchievements () { lastShown = "achievements"; Debug.Log ("Play Games: achievements"); }

	/// <summary>Keeps the best score for each leaderboard.</summary>
	public static void submitScore (string leaderboardId, long score, string tag)
	{
		if (!signedIn) return;
		long best;
		if (!scores.TryGetValue (leaderboardId, out best) || score > best) scores [leaderboardId] = score;
	}

	public static void unlockAchievement (string achievementId, bool showsCompletionNotification)
	{
		if (!signedIn || unlocked.Contains (achievementId)) return;
		unlocked.Add (achievementId);
		Debug.Log ("Play Games: achievement unlocked " + achievementId);
	}
}
