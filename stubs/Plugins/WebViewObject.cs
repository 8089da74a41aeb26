// Stand-in for the web-view plug-in that shows the map page. Nothing is drawn: it remembers the URL
// it was given, whether it is visible and with which margins, and the scripts evaluated on the page.
using System.Collections.Generic;

public class WebViewObject
{
	static WebViewObject instance;
	public static WebViewObject Instance { get { if (instance == null) instance = new WebViewObject (); return instance; } }

	public string url;
	public bool visible;
	public int left, top, right, bottom;
	public readonly List<string> evaluated = new List<string> ();

	public void LoadURL (string address) { url = address; evaluated.Clear (); }
	public void EvaluateJS (string js) { evaluated.Add (js); }
	public void SetVisibleWithMargins (int l, int t, int r, int b)
	{
		left = l; top = t; right = r; bottom = b;
		visible = true;
	}
	public void SetInvisible () { visible = false; }
}
