// Stand-in for the Flurry analytics plug-in: nothing is sent.
public static class FlurryAnalytics
{
	public static void logEvent (string name) { }
}
