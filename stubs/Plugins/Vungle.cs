// Stand-in for the Vungle video-ad plug-in. There is no ad network here: an ad is always available
// and playing one finishes it at once, completed, telling the listeners.
using System;
using UnityEngine;

public static class Vungle
{
	public static event Action<bool> onAdFinishedEvent;

	public static bool isAdvertAvailable () { return true; }

	public static void playAd ()
	{
		Debug.Log ("Vungle: ad played");
		if (onAdFinishedEvent != null) onAdFinishedEvent (true);
	}
}
