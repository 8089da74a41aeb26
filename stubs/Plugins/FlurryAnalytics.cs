// Stand-in for the Flurry analytics plug-in: events are recorded in memory, nothing is sent.
using System.Collections.Generic;

public static class FlurryAnalytics
{
	public static readonly List<string> events = new List<string> ();
	public static void logEvent (string name) { events.Add (name); }
}
