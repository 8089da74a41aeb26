// Stand-in for the Renmerio ad SDK (RenmerioBridge, RenmerioEventListener, RenmerioSponsoredBy) as
// RenmerioSample calls it. There is no ad network here: the SDK holds one offer and one popup for
// an initialised app, showing an ad finishes it at once and earns its points, and every answer
// comes back in the next frame through RenmerioEventListener, as a real SDK's callbacks do.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class RenmerioBridge
{
	public enum AD_TYPE { AD_TYPE_FULL_VIDEO, AD_TYPE_INTERSTITIAL }
	public enum STAGE_TEXT { TEXT_1, TEXT_2 }

	const string SDK_VERSION = "stand-in 1.0";
	/// <summary>Points that one finished ad earns.</summary>
	const double POINTS_PER_AD = 10;

	static bool initialised, verbose, staging;
	static readonly Dictionary<string, double> points = new Dictionary<string, double> ();

	public static void Init ()
	{
		initialised = true;
		RenmerioEventListener.Post (delegate { RenmerioEventListener.Raise (RenmerioEventListener.onInitializedListener); });
	}
	public static void SetVerbose (bool on) { verbose = on; }
	public static void SetStaging (bool on) { staging = on; }
	public static string GetSdkVersion () { return SDK_VERSION + (staging ? " (staging)" : ""); }

	// the error for an app the SDK cannot serve, or null
	static string Refusal (string appId)
	{
		if (!initialised) return "SDK not initialised";
		if (string.IsNullOrEmpty (appId)) return "appId is empty";
		return null;
	}
	static void Fail (string error, Action<string> onError)
	{
		if (verbose) Debug.Log ("Renmerio: " + error);
		RenmerioEventListener.Post (delegate {
			if (onError != null) onError (error);
			else if (RenmerioEventListener.onErrorListener != null) RenmerioEventListener.onErrorListener (error);
		});
	}
	static void Earn (string appId) { double p; points.TryGetValue (appId, out p); points [appId] = p + POINTS_PER_AD; }

	public static void ShowOffers (string appId, string clientId)
	{
		string e = Refusal (appId);
		if (e != null) { Fail (e, null); return; }
		Earn (appId);
		RenmerioEventListener.Post (delegate {
			RenmerioEventListener.Raise (RenmerioEventListener.onShowOffersListener);
			RenmerioEventListener.Raise (RenmerioEventListener.onCloseOffersListener);
		});
	}
	/// <summary>The SDK holds one offer (and one popup) for an app it serves.</summary>
	public static void GetOffersCount (string appId, string clientId, Action<string> onError, Action<int> onCount)
	{
		string e = Refusal (appId);
		if (e != null) { Fail (e, onError); return; }
		RenmerioEventListener.Post (delegate { onCount (1); });
	}
	public static void ShowPopup (string appId, string clientId, string a, string b, string c, AD_TYPE type)
	{
		string e = Refusal (appId);
		if (e != null) { Fail (e, null); return; }
		Earn (appId);
		RenmerioEventListener.Post (delegate {
			RenmerioEventListener.Raise (RenmerioEventListener.onShowPopupListener);
			RenmerioEventListener.Raise (RenmerioEventListener.onClosePopupListener);
		});
	}
	public static void GetPopupCount (string appId, string clientId, Action<string> onError, Action<int> onCount)
	{
		GetOffersCount (appId, clientId, onError, onCount);
	}
	public static void ShowNonIncentivisedPopup (string appId) { ShowPopup (appId, "", null, null, null, AD_TYPE.AD_TYPE_INTERSTITIAL); }
	public static void GetSponsoredBy (string appId, string clientId, string a, string b, string c, Action<string> onError, Action<RenmerioSponsoredBy> onReady, STAGE_TEXT stage)
	{
		string e = Refusal (appId);
		if (e != null) { Fail (e, onError); return; }
		RenmerioSponsoredBy s = new RenmerioSponsoredBy (appId, clientId, stage);
		RenmerioEventListener.Post (delegate { onReady (s); });
	}
	public static void ShowSponsoredBy (string appId, RenmerioSponsoredBy sponsoredBy)
	{
		ShowPopup (appId, sponsoredBy.clientId, null, null, null, AD_TYPE.AD_TYPE_INTERSTITIAL);
	}
	public static void GetAndShowSponsoredBy (string appId, string clientId, string a, string b, string c, STAGE_TEXT stage)
	{
		ShowPopup (appId, clientId, null, null, null, AD_TYPE.AD_TYPE_INTERSTITIAL);
	}
	/// <summary>The points that the app's finished ads have earned.</summary>
	public static void getPoints (string appId, string clientId, string publicKey, Action<string> onError, Action<double> onPoints)
	{
		string e = Refusal (appId);
		if (e == null && string.IsNullOrEmpty (publicKey)) e = "publicKey is empty";
		if (e != null) { Fail (e, onError); return; }
		double p;
		points.TryGetValue (appId, out p);
		RenmerioEventListener.Post (delegate { onPoints (p); });
	}
}

/// <summary>The SDK's listener object: it delivers the queued answers in the next frame's Update.</summary>
public class RenmerioEventListener : MonoBehaviour
{
	public static Action onInitializedListener, onShowOffersListener, onCloseOffersListener, onShowPopupListener, onClosePopupListener;
	public static Action<string> onErrorListener;

	static readonly List<Action> queue = new List<Action> ();
	static RenmerioEventListener listener;

	internal static void Raise (Action a) { if (a != null) a (); }
	internal static void Post (Action a)
	{
		queue.Add (a);
		if (listener == null) {
			GameObject go = new GameObject ("RenmerioEventListener");
			DontDestroyOnLoad (go);
			listener = go.AddComponent<RenmerioEventListener> ();
		}
	}

	void Update ()
	{
		Action[] now = queue.ToArray ();
		queue.Clear ();
		foreach (Action a in now) a ();
	}
}

public class RenmerioSponsoredBy
{
	public readonly string appId, clientId;
	public readonly RenmerioBridge.STAGE_TEXT stage;
	internal RenmerioSponsoredBy (string appId, string clientId, RenmerioBridge.STAGE_TEXT stage)
	{
		this.appId = appId;
		this.clientId = clientId;
		this.stage = stage;
	}
	/// <summary>The object as text, for showing.</summary>
	public string deflate () { return "SponsoredBy appId=" + appId + " clientId=" + clientId + " stage=" + stage; }
	public override string ToString () { return deflate (); }
}
