/*
 * Shows the player's profile screen over a map web view. Update waits for loadingScript to finish
 * loading the background, sets checkMap, and on Android makes the web view visible with a bottom
 * margin chosen by screen density. OnGUI draws nothing until checkMap is set. It then draws the
 * background and, when profile_error is 2, the profile details held in loadingScript's static
 * fields. It also draws a share button, and Escape or a back icon leads to the home scene. Start
 * builds the two GUI styles once, with fonts picked by screen width.
 */
using UnityEngine;
using System.Collections.Generic;

public class profileScript : MonoBehaviour {
	public Texture menuBG;
	public Texture backIcon;
	public Font font;
	public Font font_small;
	GUIStyle style;
	GUIStyle buttonstyle;
	GameObject loadingObj;
	/// <summary>
	/// Latched true once by Update; gates all drawing in OnGUI.
	/// </summary>
	bool checkMap;
	/// <summary>
	/// Frame number of the last handled Escape press; -1 before any.
	/// </summary>
	int escapeFrame = -1;
	public Texture2D buttonTexture;

	/// <summary>
	/// Scale factors against a 1080x1920 layout, so 1080*_ratioW by 1920*_ratioH spans the whole
	/// screen.
	/// </summary>
	float _ratioW = (float)Screen.width  / 1080;
	float _ratioH = (float)Screen.height / 1920;
	
	// Use this for initialization
	void Start () {
		// Turns on the menu camera and sets it moving with a 12.7 degree downward tilt behind the
		// profile screen.
		loadingScript.menuCam.enabled = true;
		if(loadingScript.levelBGObj != null) loadingScript.levelBGObj.SetActive(true);

		loadingScript.menuCam.GetComponent<moveforward>().setMoveStatus(true);
		loadingScript.menuCam.GetComponent<moveforward>().setRotation(Quaternion.Euler(new Vector3(12.7f,0,0)));
		
		buttonstyle = new GUIStyle();
		buttonstyle.normal.background = buttonTexture;
		buttonstyle.active.background = buttonTexture;
		buttonstyle.hover.background = buttonTexture;
		buttonstyle.active.textColor = Color.green;
		buttonstyle.normal.textColor = Color.white;
		buttonstyle.hover.textColor = Color.black;
		buttonstyle.alignment = TextAnchor.MiddleCenter;
		buttonstyle.wordWrap = true;
		// Screens wider than 720 px get the regular font, narrower ones the small font.
		if (Screen.width > 720) {
			buttonstyle.font = font;
		} else {
			buttonstyle.font = font_small;
		}
		
		style = new GUIStyle();
		style.normal.textColor = Color.white;
		style.alignment = TextAnchor.UpperLeft;
		if (Screen.width > 720) {
			style.font = font;
		} else {
			style.font = font_small;
		}

		adjustFontSizes();
		checkMap = false;
	}
	
	/// <summary>
	/// From 640 px wide, loads a font from Resources and overrides the Start fonts: under 1080 px
	/// the size is 20, at 1080 px and above 30; if it fails to load, the Start fonts keep their
	/// default sizes.
	/// </summary>
	void adjustFontSizes(){			
		if(Screen.width >= 640){
			Font fontSmall = (Font)Resources.Load("KOMIKAX_ 45");
			int fontSize = 45;
			if(Screen.width < 1080){
				fontSize = 20;
			}else{
				fontSize = 30;
			}
			if(fontSmall!=null){
				buttonstyle.font = fontSmall;
				style.font = fontSmall;
				if (Screen.width > 720) {
					buttonstyle.fontSize = fontSize;
				} else {
					buttonstyle.fontSize = 20;
				}
				if (Screen.width > 720) {
					style.fontSize = fontSize;
				} else {
					style.fontSize = 20;
				}
			}else{
				Debug.Log("challengelog - BIG SCREEN font not loaded");
			}
		}
	}
	
	void OnGUI()
	{		
		if(checkMap){
			GUI.DrawTexture(new Rect(0, 0, 1080*_ratioW, 1920*_ratioH), menuBG);
			// Stats are drawn only when profile_error equals 2; for any other value just the
			// background and buttons appear.
			if(loadingScript.profile_error == 2) {
				Debug.Log("loadingScript.profile_challenges_played" + loadingScript.profile_challenges_played);
				GUI.DrawTexture(new Rect((Screen.width/8), Screen.height/4*2.75f, Screen.width/5, Screen.width/5), loadingScript.profile_pic);
				GUI.Label( new Rect(Screen.width/2.5f, Screen.height/4*2.75f, loadingScript.blockWidth, loadingScript.blockHeight),"" + loadingScript.profile_name, style);
				GUI.Label( new Rect(Screen.width/2.5f, Screen.height/4*2.95f, loadingScript.blockWidth, loadingScript.blockHeight),"Top Score	: " + loadingScript.profile_top_score , style);
				GUI.Label( new Rect(Screen.width/2.5f, Screen.height/4*3.15f, loadingScript.blockWidth, loadingScript.blockHeight),"Played: " + loadingScript.profile_challenges_played , style);
				// The played count is checked first so the win percentage never divides by zero.
				if(loadingScript.profile_challenges_played > 0){
					float win_percent = (loadingScript.profile_challenges_won*100)/loadingScript.profile_challenges_played; 
					GUI.Label( new Rect(Screen.width/2.5f, Screen.height/4*3.35f, loadingScript.blockWidth, loadingScript.blockHeight),"Win %: " + win_percent + "%", style);
				}else{
					GUI.Label( new Rect(Screen.width/2.5f, Screen.height/4*3.35f, loadingScript.blockWidth, loadingScript.blockHeight),"Win %: 0%", style);							
				}
			}
			// If logged in, asks for publish permission and opens the share dialog with fixed
			// link, title, caption and picture; otherwise it starts a read-permission login and
			// sets fbShared, and no dialog opens on this click.
			if(GUI.Button(new Rect((Screen.width/8), Screen.height/4*3.35f, Screen.width/4, Screen.width/10), "Share", buttonstyle)){
				GameObject sfxObj = GameObject.FindGameObjectWithTag("gamesoundfx");
				if(sfxObj!=null){
					sfxObj.GetComponent<gameSoundFXScript>().playClickSound();
				}
				if(loadingScript.isLoggedInFB){
					string[] publishPerms = new string[] {"publish_actions"};
					FacebookCombo.reauthorizeWithPublishPermissions(publishPerms,FacebookSessionDefaultAudience.Everyone);
					
					Dictionary<string,object> data = new Dictionary<string,object>();
					data.Add("link", "http://game.example/redirectDownload1");
					data.Add("name", "Nitro Rush");
					data.Add("caption", "That's how you do it!");
					data.Add("description", "Think you've got it in you? Come bring it,don't sing it! Racing just got a lot more challenging; You can challenge racers around your location and take the fight to the top. And when you've done just that..bring the challenge to me.");		
					data.Add("picture", "http://game.example/leaflet/images/icon512.jpg");
					FacebookCombo.showFacebookShareDialog(data);
				}else{
					string[] readPerms = new string[] {"user_friends","email"};
					FacebookCombo.loginWithReadPermissions(readPerms);
					loadingScript.fbShared = true;
				}
				Debug.Log ("Share button Clicked");
			}
			// Escape acts once a frame, however often OnGUI runs.
			if(Input.GetKeyDown(KeyCode.Escape) && escapeFrame != Time.frameCount){
				escapeFrame = Time.frameCount;
				GameObject sfxObj = GameObject.FindGameObjectWithTag("gamesoundfx");
				if(sfxObj!=null){
					sfxObj.GetComponent<gameSoundFXScript>().playClickSound();
				}
				Debug.Log("before setting invisible");
				// Escape hides the web view and removes the map on every platform, unlike the back
				// icon below, which does so only on Android and iOS.
				WebViewObject.Instance.SetInvisible();
				Debug.Log("before removing map");
				loadingScript.removeMap();
				loadingScript.setBG(false,"homeScene",200,true);
				
				Debug.Log ("Back button Clicked");
			}
			// Back icon one tenth of the screen width square near the right edge; every platform
			// returns to homeScene through setBG.
			if(GUI.Button(new Rect(Screen.width-Screen.width/5/2*2.25f, Screen.height/4*3.3f, Screen.width/5/2, Screen.width/5/2), backIcon, style)){
				GameObject sfxObj = GameObject.FindGameObjectWithTag("gamesoundfx");
				if(sfxObj!=null){
					sfxObj.GetComponent<gameSoundFXScript>().playClickSound();
				}
				Debug.Log("before setting invisible");
				if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer){
					WebViewObject.Instance.SetInvisible();
					loadingScript.removeMap();
				}
				loadingScript.setBG(false,"homeScene",200,true);
				
				Debug.Log ("Back button Clicked");
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Runs once, on the first frame that loadingBG is false.
		if(loadingScript.loadingBG==false && !checkMap){
			checkMap = true;
			Debug.Log("Inside setting visible");
			// The bottom margin grows with density, e.g. dpi 420 gives 750 and dpi 250 on a
			// 1280-tall screen gives 500; other platforms skip this but still set checkMap.
			if (Application.platform == RuntimePlatform.Android){
				if(Screen.dpi > 450){
					WebViewObject.Instance.SetVisibleWithMargins(0, 0, 0, 850);
				}else if(Screen.dpi > 400){
					WebViewObject.Instance.SetVisibleWithMargins(0, 0, 0, 750);
				}else if(Screen.dpi > 300){
					WebViewObject.Instance.SetVisibleWithMargins(0, 0, 0, 450);
				}else if(Screen.dpi > 200){
					if(Screen.height > 1250){
						WebViewObject.Instance.SetVisibleWithMargins(0, 0, 0, 500);						
					}else{
						WebViewObject.Instance.SetVisibleWithMargins(0, 0, 0, 400);
					}
				}else{
					WebViewObject.Instance.SetVisibleWithMargins(0, 0, 0, 380);
				}
			}
		}
	}

}
