// Stand-in for the web-view plug-in that shows the map page. There is no web view here: nothing is
// drawn and nothing the page would run is run.
public class WebViewObject
{
	static WebViewObject instance;
	public static WebViewObject Instance { get { if (instance == null) instance = new WebViewObject (); return instance; } }

	public void LoadURL (string address) { }
	public void EvaluateJS (string js) { }
	public void SetVisibleWithMargins (int l, int t, int r, int b) { }
	public void SetInvisible () { }
}
