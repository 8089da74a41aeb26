/*
 * Shows the game-over screen and handles its Share, Home and Escape input. Start restores the menu
 * camera and background, builds the button styles, updates the saved best distance from neighbour
 * scores, loads achievement states from a text asset and, on Android, shows the web view with a
 * bottom margin picked by screen density. OnGUI then runs each GUI pass, drawing the background
 * and buttons. Home and Escape both clear the per-run PlayerPrefs values (Retries, Score,
 * GoldCoins), hide the web view and hand over to loadingScript.setBG for the home scene.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

using UnityEngine;
using FacebookSimpleJSON;
using P31.RestKit;

public class gameOverSceneScript : MonoBehaviour {
	public Texture menuBG;
	public Texture2D buttonTexture;
	public GUIStyle style;
	public GUIStyle centeredStyle;
	private GameObject ingameHudObj;

	private WWW _www;

	private int currAchvIndex;
	/// <summary>
	/// Starts at -1, which never equals Time.frameCount, so the first Escape press is never
	/// blocked.
	/// </summary>
	private int escapeFrame = -1;
	private Vector2 scrollViewPos;
	private int achStateShow;
	public TextAsset dataFile;
	public GUIStyle guiStyle;
	public GUIStyle guiTextStyle;
	public GUIStyle guiTextStyleDone;
	public GUIStyle guiHeaderstyle;
	public GUIText headerText;
	private GUIText achvText;

	/// <summary>
	/// Scale factors against a 1080x1920 layout, read once when the component is created; 1080 *
	/// _ratioW gives back Screen.width.
	/// </summary>
	private float _ratioW = Screen.width / 1080f;
	private float _ratioH = Screen.height / 1920f;
	
	private int currAchvCount;
	private int[] achvStatus;
	private string[] dataLines;

	private int totalAchievementCount;
	
	// Use this for initialization
	void Start () {
		
		loadingScript.setCurrencyBarShowStatus (false);
		loadingScript.menuCam.GetComponent<AudioListener> ().enabled = true;
		loadingScript.menuCam.enabled = true;
		loadingScript.menuCam.enabled = true;
		if (loadingScript.levelBGObj != null) {
			loadingScript.levelBGObj.SetActive (true);
		}
		
		loadingScript.menuCam.GetComponent<moveforward>().setMoveStatus(true);
		loadingScript.menuCam.GetComponent<moveforward>().setPos(new Vector3(-0.2f,4f,-17.53f));
		loadingScript.menuCam.GetComponent<moveforward>().setRotation(Quaternion.Euler(new Vector3(12.7f,0.0f,0.0f)));

		style = new GUIStyle ();
		centeredStyle = new GUIStyle();
		
		style.normal.background = buttonTexture;
		style.active.background = buttonTexture;
		style.hover.background = buttonTexture;
		
		style.active.textColor = Color.green;
		style.normal.textColor = Color.white;
		style.hover.textColor = Color.black;
		style.fontSize = Screen.height / 30;
		style.alignment = TextAnchor.MiddleCenter;

		centeredStyle.normal.textColor = Color.white;
		centeredStyle.alignment = TextAnchor.MiddleCenter;
		centeredStyle.fontSize = Screen.height / 30;
		
		int neighbourCount = PlayerPrefs.GetInt ("totalNeighbours");
		Debug.Log ("Total Neighbours" + neighbourCount);
		// Neighbour keys are numbered from 1. Each neighbour whose score is below TopScore
		// overwrites MaxDistance, so the last such neighbour wins. Example: scores 500, 300, 800
		// with TopScore 600 leave MaxDistance equal to PlayerDist2.
		for (int i = 0; i < neighbourCount; i++) {
						if (PlayerPrefs.GetInt ("TopScore") > PlayerPrefs.GetInt ("PlayerScore" + (i + 1))) {
								float playerDist = PlayerPrefs.GetFloat ("PlayerDist" + (i + 1));
								PlayerPrefs.SetFloat ("MaxDistance", playerDist);
								Debug.Log ("Max distance set at " + playerDist);
						}
				}
		loadTextDataFile ();

		if (Application.platform == RuntimePlatform.Android) {
			
			// Bottom margin by density band: above 450 dpi gives 550, above 400 gives 450, above
			// 300 gives 200, above 200 gives 250 on screens taller than 1250 px and 200 otherwise,
			// and anything lower gives 200. Example: 420 dpi falls in the second band, so the
			// margin is 450.
			if(Screen.dpi > 450)
			{
				WebViewObject.Instance.SetVisibleWithMargins(0,0,0,550);
			}
			else if(Screen.dpi > 400)
			{
				WebViewObject.Instance.SetVisibleWithMargins(0,0,0,450);
			}
			else if(Screen.dpi > 300)
			{
				WebViewObject.Instance.SetVisibleWithMargins(0,0,0,200);
			}
			else if(Screen.dpi > 200)
			{
				if(Screen.height > 1250)
				{
					WebViewObject.Instance.SetVisibleWithMargins(0,0,0,250);
				}
				else
				{
					WebViewObject.Instance.SetVisibleWithMargins(0,0,0,200);
				}
			}
			else
			{
				WebViewObject.Instance.SetVisibleWithMargins(0,0,0,200);
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnGUI () {
		GUI.DrawTexture (new Rect (0, 0, 1080 * _ratioW, 1920 * _ratioH), menuBG);
		GUI.skin.label.alignment = TextAnchor.MiddleCenter; 
		GUI.skin.button.alignment = TextAnchor.MiddleCenter;

	
		if (GUI.Button (new Rect (Screen.width * 0.55f,Screen.height * 0.85f,loadingScript.blockWidth*1f, loadingScript.blockHeight), "Share", loadingScript.style)) {
			
			GameObject soundFxObj = GameObject.FindGameObjectWithTag ("gamesoundfx");
			if (soundFxObj!=null) {
				soundFxObj.GetComponent<gameSoundFXScript>().playClickSound();
			}
			// A logged-in player is asked for publish permission and then shown the share dialog.
			// Otherwise fbShared is set before the read-permission login starts.
			if(loadingScript.isLoggedInFB == true)
			{
				Debug.Log("Inside this");
				string[] publishPermissions =  new string[]{ "publish_actions" };
				
				
				FacebookCombo.reauthorizeWithPublishPermissions(publishPermissions,FacebookSessionDefaultAudience.EVERYONE);


				Dictionary<string, object> wallPost = new Dictionary<string, object> ();
				wallPost.Add ("link", "http://game-share.example/redirectDownload1");
				wallPost.Add ("name", "Nitro Rush");
				wallPost.Add ("caption", "That's how you do it!");
				wallPost.Add ("description", "Think you've got it in you? Come bring it,don't sing it! Racing just got a lot more challenging; You can challenge racers around your location and take the fight to the top. And when you've done just that..bring the challenge to me.");
				wallPost.Add ("picture", "http://game-share.example/leaflet/images/icon512.jpg");
				loadingScript.setFlurryEvent("GameOverShareButtonClicked");
				FacebookCombo.showFacebookShareDialog (wallPost);



			}
			else
			{
				Debug.Log("Inside else");
				loadingScript.fbShared = true;
				string[] readPermissions =  new string[]{ "user_friends","email" };
				FacebookCombo.loginWithReadPermissions(readPermissions);
				Debug.Log("Inside this");
			}
		}
		if(GUI.Button (new Rect (Screen.width * 0.11f,Screen.height * 0.85f,loadingScript.blockWidth*1f, loadingScript.blockHeight), "Home",loadingScript.style))
		{
			loadingScript.setCurrencyBarShowStatus (true);
			GameObject soundFxObj = GameObject.FindGameObjectWithTag ("gamesoundfx");
			if (soundFxObj!=null) {
				soundFxObj.GetComponent<gameSoundFXScript>().playClickSound();
			}
			WebViewObject.Instance.SetInvisible();
			PlayerPrefs.SetInt("Retries",0);
			// TotalGold is read and written back unchanged; only the per-run counters are zeroed.
			int goldCoins = PlayerPrefs.GetInt("TotalGold");
			PlayerPrefs.SetInt("TotalGold",goldCoins);
			PlayerPrefs.SetInt("Score",0);
			PlayerPrefs.SetInt("GoldCoins",0);
			// The gameOverAd counter goes up by one per Home press and wraps to 0 at 2, so it
			// alternates 0, 1, 0. On either value, an available Vungle ad is shown after adFuel is
			// set to 0.
			if(Application.platform == RuntimePlatform.Android && loadingScript.profile_letWatchAd == 1)
			{
				if(PlayerPrefs.GetInt("gameOverAd")==0)
				{
					
					if(loadingScript.checkVungleAdAvailable())
					{
						loadingScript.adFuel = 0;
						loadingScript.onShowVungleAd();
					}
				}
				else
				{
					if(loadingScript.checkVungleAdAvailable())
					{
						loadingScript.adFuel = 0;
						loadingScript.onShowVungleAd();
					}
				}
				PlayerPrefs.SetInt("gameOverAd",PlayerPrefs.GetInt("gameOverAd")+1);
				if(PlayerPrefs.GetInt("gameOverAd")>=2)
				{
					PlayerPrefs.SetInt("gameOverAd",0);
				}
			}
			loadingScript.setFlurryEvent("GameOverHomeButtonClicked");
			loadingScript.setBG(false,"homeScene",200,true);

		}
		// Escape is ignored while the purchase screen is open, and acts once a frame however often
		// OnGUI runs. If the fuel panel is showing, Escape closes only that panel.
		if(Input.GetKeyDown(KeyCode.Escape) && (loadingScript.getPurchaseScreenStatus()==false) && escapeFrame != Time.frameCount)
		{
			escapeFrame = Time.frameCount;
			if(loadingScript.showFuelPanelStatus)
			{
				loadingScript.showFuelPanelStatus = false;
			}
			else
			{
				// Same reset as Home, but without the click sound, currency bar, ad or analytics
				// event.
				WebViewObject.Instance.SetInvisible();
				PlayerPrefs.SetInt("Retries",0);
				PlayerPrefs.SetInt("Score",0);
				PlayerPrefs.SetInt("GoldCoins",0);
				loadingScript.setBG(false,"homeScene",200,true);
			}
		}

	}
	void loadTextDataFile()
	{
		
		// Splitting on '\n' counts a trailing empty piece, so "a\nb\n" gives three entries and a
		// total of three.
		dataLines = dataFile.text.Split (new char[] { '\n' });
		int i = 0;
		int lineCount = 0;
		int achvIsFirstTime = PlayerPrefs.GetInt("achvFirstTime");

		// On the first run the flag is saved as 1. The loop builds keys after lineCount is
		// incremented, so it writes achv1 through achvN as 0.
		if (achvIsFirstTime == 0) {
			PlayerPrefs.SetInt("achvFirstTime",1);
			foreach (string line in dataLines) {
				Debug.Log (dataLines[lineCount++]);
				PlayerPrefs.SetInt("achv"+lineCount,0);
			}
			totalAchievementCount = lineCount;
			achvStatus = new int[totalAchievementCount];
			for(i=0;i<totalAchievementCount;i++)
			{
				// Reads achv0 through achvN-1. PlayerPrefs.GetInt returns 0 for a key that was
				// never set.
				achvStatus[i] = PlayerPrefs.GetInt("achv"+i);
			}
		} else {
			lineCount = 0;
			foreach (string line in dataLines) {
				Debug.Log (dataLines[lineCount++]);
			}
			totalAchievementCount = lineCount;
			achvStatus = new int[totalAchievementCount];
			for(i=0;i<totalAchievementCount;i++)
			{
				achvStatus[i] = PlayerPrefs.GetInt("achv"+i);
			}
		}

		// These fixed indices require the data file to split into at least eight lines; with
		// fewer, the assignment throws.
		achvStatus [2] = 1;
		achvStatus [5] = 1;
		achvStatus [7] = 1;
		}

}
