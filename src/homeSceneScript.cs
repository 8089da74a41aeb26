/*
 * Runs the home menu. Start resets shared loadingScript state, positions the menu camera and
 * builds the GUI styles, and Update handles closing the tutorial and the Escape key. OnGUI draws
 * the background and then one of two things: a recommendation panel that blocks everything else,
 * or the menu buttons, which slide in from off-screen and, after PLAY, slide out before the next
 * scene loads. Most shared state lives in static fields of loadingScript, which this script reads
 * to decide what to draw and writes to open panels or start scene loads. A one-time top-bar
 * tutorial and a welcome banner for Facebook users are timed by counters kept here.
 */
using UnityEngine;
using System;
public class homeSceneScript : MonoBehaviour {
	public Texture greyPatch, tutorial_topbar, menuBG, achIcon, settIcon, aboutIcon, playIcon, infoIcon, logIcon, notif_alert;
	public GUIStyle style, buttonStyle;
	private Camera cam;
	public Texture leaderBoardTexture, crossIcon;
	public Texture2D recommendationPanel, recommendationPanelText;
	/// <summary>
	/// Off-screen base y of the welcome banner; Start sets it to Screen.height + 200, and the
	/// banner's top is this value minus popupCounter.
	/// </summary>
	int welcomePopup;
	/// <summary>
	/// How far the banner has risen, from 0 to 350. It changes by one on each OnGUI call, which
	/// Unity can make several times a frame.
	/// </summary>
	int popupCounter;
	/// <summary>
	/// Banner phase: 0 means rising and then holding, 1 means sinking, and 2 means finished until a
	/// Facebook logout sets it back to 0.
	/// </summary>
	int popDown;
	float popupTime = 0f;				// popup appears for 10 seconds
	private bool fbSelected, twitterSelected;
	
	private bool doOnce;
	
	private bool showTut_topbar;
	/// <summary>
	/// Read from PlayerPrefs in Start, where an unset key gives 0. A value of 0 means the tutorial
	/// is still due, 1 means it is showing and -1 means it is done. The saved key becomes -1 as
	/// soon as the tutorial shows, so it appears once per install.
	/// </summary>
	private int tutorialStatus_topbar;
	
	private bool storyStatus;

	private float buttonPos_play = 300f, buttonPos_store = 300f;		// to control the movement of play and store buttons. value of 300 is out of view so that it reaches inside screen on in-game.

	private bool buttonPress_play, buttonPress_store;

	private float tutTimer;

	/// <summary>
	/// Scale factors from the 1080x1920 reference layout. Since 1080 * _ratioW equals Screen.width,
	/// the background drawn with them fills the screen. The screen size is read only once, when the
	/// component is created.
	/// </summary>
	float _ratioW = Screen.width / 1080f;
	float _ratioH = Screen.height / 1920f;

	private bool mouseUpStatus;

	void Start() {

		storyStatus = false;
		loadingScript.storyModeStatus = storyStatus;

		// Both buttons start one screen width to the left, replacing the initial 300, so the
		// easing in OnGUI slides them in from off-screen.
		buttonPos_play = -Screen.width;
		buttonPos_store = -Screen.width;

		loadingScript.menuCam.enabled = true;
		loadingScript.ingamestatus = false;
		loadingScript.menuCam.GetComponent<AudioListener>().enabled = true;
		if(loadingScript.levelBGObj != null){
			loadingScript.levelBGObj.SetActive(true);
		}
		loadingScript.menuCam.GetComponent<moveforward> ().setMoveStatus(true);
		loadingScript.menuCam.GetComponent<moveforward> ().setPos ( new Vector3(-0.2f, 4.0f, -17.53f) );		// do not set position if move status is true
		loadingScript.menuCam.GetComponent<moveforward> ().setRotation ( Quaternion.Euler ( new Vector3(12.7f, 0, 0) ) );

		welcomePopup = Screen.height + 200;
		doOnce = false;

		// These fresh styles replace any set in the Inspector. adjustFontSizes, called at the end
		// of Start, needs style to be non-null, so that call must stay after this line.
		style = new GUIStyle ();
		buttonStyle = new GUIStyle ();
		buttonStyle.normal.background = recommendationPanelText;
		buttonStyle.active.background = recommendationPanelText;
		buttonStyle.hover.background = recommendationPanelText;
		buttonStyle.normal.textColor = Color.white;
		buttonStyle.alignment = TextAnchor.MiddleCenter;
		buttonStyle.wordWrap = true;

		GameObject multiplierObj = GameObject.FindGameObjectWithTag ("multiplierObj");
		if (multiplierObj != null) {
			multiplierObj.GetComponent<multiplierScript> ().setShowMultiplierStatus (true);
			multiplierObj.GetComponent<multiplierScript> ().setShowLootBonusStatus (true);
		}

		loadingScript.setCurrencyBarShowStatus (true);

		tutorialStatus_topbar = PlayerPrefs.GetInt ("tutorialStatus_topbar");
		adjustFontSizes ();
	}

	void Awake(){
		// Awake runs before Start, so a recommendation that has already loaded (flag 1) is marked
		// for display before the first OnGUI call.
		if(loadingScript.recommendationLoaded == 1){
			loadingScript.showRecommendation = true;
		}
	}
	
	void adjustFontSizes(){
		// Widths from 640 to 1079 get size 35, and 1080 or wider get 45. Narrower screens keep the
		// default font of the new style, and a missing font resource leaves the style unchanged.
		if (Screen.width >= 640) {	// for HD and above platforms
			
			Font font = (Font)Resources.Load ("KOMIKAX_ 45");
			int fontSize = 45;
			if (Screen.width < 1080) {
				fontSize = 35;
			} else {
				fontSize = 45;
			}
			
			if (font != null) {
				Debug.Log ("Multiplier - BIG SCREEN: Adjust font size to 45");
				style.font = font;
				style.fontSize = fontSize;
			} else {
				Debug.Log ("BIG SCREEN font not loaded");
			}
		}
	}

	void Update() {

		if(showTut_topbar){
			// Any mouse release ends the tutorial. The timer resets, the status becomes -1 so
			// OnGUI cannot show it again, and the grey patch that OnGUI switched on is removed.
			if (Input.GetMouseButtonUp (0)) {
				tutTimer = 0;
				showTut_topbar = false;
				tutorialStatus_topbar = -1;
				multiplierScript.setGreyPatchStatus(false);
			}else{
				tutTimer += Time.deltaTime;
			}
		}

		if(Input.GetKeyDown (KeyCode.Escape)){
			
			if(loadingScript.showLocationNotification){
				Debug.Log ("Inside location notification false");
				loadingScript.showLocationNotification = false;
				loadingScript.title = true;
			}else if(loadingScript.showFuelPanelStatus){
				loadingScript.showFuelPanelStatus = false;
			}else if(loadingScript.showPurchaseScreenStatus){
				Debug.Log ("Inside show Purchase Screen false");
				loadingScript.showPurchaseScreenStatus = false;
			}else if(!loadingScript.showExit){
				Debug.Log ("Inside show Exit True");
				loadingScript.showExit = true;
			}else
				loadingScript.showExit = false;
		}
	}	
	
	void OnGUI() {
		// While the tutorial shows, nothing is drawn and the buttons stop moving, because their
		// easing runs further down.
		if (showTut_topbar) {
			return;
		}

		// A pending tap-to-continue flag uses up one OnGUI call: the flag is cleared and nothing
		// is drawn.
		if(loadingScript.taptocontinueStatus){
			loadingScript.taptocontinueStatus = false;
			return;
		}

		GUI.DrawTexture (new Rect (0, 0, 1080 * _ratioW, 1920 * _ratioH), menuBG);
		if (Input.GetMouseButtonDown (0)) {
			mouseUpStatus = true;
		}

		// The recommendation panel is modal. It draws and then returns, so no menu button is drawn
		// or clickable while it shows.
		if(loadingScript.showRecommendation && !loadingScript.title){
			style.normal.background = loadingScript.recommendationTexture;
			style.active.background = loadingScript.recommendationTexture;
			style.hover.background = loadingScript.recommendationTexture;

			// The rect starts at one eighth of the width and is three quarters wide, so it is
			// centred horizontally; vertically it spans h/6 to 11h/12. This invisible button lies
			// under the panel texture drawn next, which makes the whole panel clickable.
			if(GUI.Button(new Rect(Screen.width/8, Screen.height/6, Screen.width/2 + Screen.width/4, Screen.height/2 + Screen.height/4), string.Empty, style)){
				GameObject fxObj = GameObject.FindGameObjectWithTag("gamesoundfx");
				if (fxObj != null) {
					fxObj.GetComponent<gameSoundFXScript> ().playClickSound ();
				}
				PlayerPrefs.SetString("LastAdTime",DateTime.Now.ToBinary().ToString());
				loadingScript.setFlurryEvent("RecommendationClicked");
				loadingScript.showRecommendation = false;
				loadingScript.recommendationLoaded = 0;
				// Freeing the texture and clearing the loaded flag stop Awake from showing the
				// panel again when this scene returns.
				Destroy(loadingScript.recommendationTexture);
				Application.OpenURL(PlayerPrefs.GetString("LastAdURL"));
				PlayerPrefs.SetString("LastAdTime",DateTime.Now.ToBinary().ToString());
				
				
			}

			GUI.DrawTexture(new Rect(Screen.width/8, Screen.height/6, Screen.width/2 + Screen.width/4, Screen.height/2 + Screen.height/4), recommendationPanel);
			// This styled button has no handler, so it acts as the panel's title label.
			GUI.Button(new Rect(Screen.width/8 + Screen.width/10, Screen.height/6 - Screen.height/20, Screen.width/2, Screen.width/10), "Games we like", buttonStyle);

			// The close icon straddles the panel's top-right corner: it sits 4% of the width left
			// of the right edge and 5% of the height above the top.
			if(GUI.Button(new Rect(Screen.width/8 + Screen.width/2 + Screen.width/4 - Screen.width*.04f, Screen.height/6  - Screen.height*0.05f, Screen.width*.1f, Screen.height*.1f), crossIcon, loadingScript.styleWithoutText )){
				GameObject fxObj = GameObject.FindGameObjectWithTag("gamesoundfx");
				if (fxObj != null) {
					fxObj.GetComponent<gameSoundFXScript> ().playClickSound ();
				}
				PlayerPrefs.SetString("LastAdTime",DateTime.Now.ToBinary().ToString());
				Debug.Log("Clicked cross");
				loadingScript.setFlurryEvent("RecommendationCancelled");
				loadingScript.showRecommendation = false;
				Destroy(loadingScript.recommendationTexture);
				loadingScript.recommendationLoaded = 0;
				PlayerPrefs.SetString("LastAdTime",DateTime.Now.ToBinary().ToString());
				
			}

			return;
		}

		// GUI.Button is evaluated first, so the button still draws and takes the click while an
		// overlay is flagged; the later conditions only block the action.
		if (GUI.Button (new Rect (loadingScript.centeredWidth + loadingScript.blockHeight * 3 , loadingScript.blockHeight * 2, loadingScript.blockWidth/2, loadingScript.blockHeight/2), infoIcon, loadingScript.centeredStyle) && !loadingScript.showRecommendation && !loadingScript.showExit) {
			GameObject fxObj = GameObject.FindGameObjectWithTag ("gamesoundfx");
			if (fxObj != null) {
				fxObj.GetComponent<gameSoundFXScript> ().playClickSound ();
			}

			Application.OpenURL("http://www.gamestudio.example");

		}

		if (GUI.Button (new Rect (buttonPos_play, Screen.height/(1.75f) - loadingScript.blockHeight , loadingScript.blockWidth*1.4f, loadingScript.blockHeight*1.2f), "PLAY" , loadingScript.style) && !loadingScript.showRecommendation && !loadingScript.showExit) {
			GameObject fxObj = GameObject.FindGameObjectWithTag("gamesoundfx");
			if (fxObj != null) {
				fxObj.GetComponent<gameSoundFXScript>().playClickSound();
			}
			if(loadingScript.playMusicAfterPause==1){	// if first time launcher, dont play sound on main menu
				GameObject musicObj = GameObject.FindGameObjectWithTag("gamemusic");
				if(musicObj!=null){
					musicObj.GetComponent<gameMusicScript>().playMenuMusic();
				}
				loadingScript.playMusicAfterPause=0;
			}

			// While the purchase screen is open, the click only plays the sound; otherwise PLAY
			// starts the exit slide.
			if(!loadingScript.getPurchaseScreenStatus()){
				loadingScript.location = true; loadingScript.fb = false;	// !fb

				loadingScript.setFlurryEvent("FirstMenuPlayButtonClick");
				buttonPress_play = true;
			}
		}
		
		// The transition sound plays while the button's x is between 0 and 1% of the width (0 to
		// 10.8 px at width 1080). Whether a step lands in that window depends on its size, so the
		// sound may play zero times or several times.
		if(buttonPos_play >= Screen.width*0.0f && buttonPos_play <= Screen.width*0.01f){	// sound a match start
			GameObject fxObj = GameObject.FindGameObjectWithTag("gamesoundfx");
			if (fxObj != null) {
				fxObj.GetComponent<gameSoundFXScript>().playTransitionSound();
			}
		}
		
		if(buttonPos_play >= Screen.width*0.8f && buttonPos_play <= Screen.width*0.81f){//sound at the end of match
			GameObject fxObj = GameObject.FindGameObjectWithTag("gamesoundfx");
			if (fxObj != null) {
				fxObj.GetComponent<gameSoundFXScript>().playTransitionSound();
			}
		}
		
		// The tutorial triggers once the sliding button nears its resting x, but only when the
		// status read at Start was 0.
		if(buttonPos_play >= (loadingScript.centeredWidth - loadingScript.blockWidth/3.8f) &&  tutorialStatus_topbar == 0) {
			
			tutorialStatus_topbar = 1;
			PlayerPrefs.SetInt ("tutorialStatus_topbar", -1);
			showTut_topbar = true;
		}

		if(buttonPress_play){
			GameObject multiplierObj = GameObject.FindGameObjectWithTag ("multiplierObj");
			if (multiplierObj != null) {
				multiplierObj.GetComponent<multiplierScript> ().setShowMultiplierStatus (false);
			}

			// Each call moves the button 0.95*dt*2 of the remaining distance toward
			// 3*Screen.width. For example, with width 1080, x = 400 and dt = 0.02, the step is
			// (3240-400)*0.038 ≈ 108 px. Because x only approaches 3w asymptotically, the load
			// triggers at 2.8w.
			buttonPos_play += (Screen.width*3 - buttonPos_play)*0.95f*Time.deltaTime*2;
			buttonPos_store += (Screen.width*3 - buttonPos_store)*0.95f*Time.deltaTime*1.5f;
			if(buttonPos_play >= Screen.width*2.8f){
				PlayerPrefs.SetInt("Retries", 0);
				buttonPress_play = false;
				
				// Offline players go to upgradesScene instead of challengeScene.
				if(loadingScript.isOffline){
					loadingScript.setBG (false, "upgradesScene", 200, true);
				}else
					loadingScript.setBG (false, "challengeScene", 200, true);
			}
		}else{
			// Idle easing toward the resting x. For example, starting from -1080 with a target of
			// 400 and dt = 0.02, the first step is 1480*0.057 ≈ 84 px.
			buttonPos_play += ((loadingScript.centeredWidth - loadingScript.blockWidth/4)-buttonPos_play)*0.95f*Time.deltaTime*3;
		}
		
		buttonPos_store += ((loadingScript.centeredWidth - loadingScript.blockWidth/4) - buttonPos_store)*0.95f*Time.deltaTime*2;
		
		if (GUI.Button (new Rect (loadingScript.centeredWidth - loadingScript.blockHeight * 2.1f, Screen.height - loadingScript.blockHeight * 2.5f, loadingScript.blockWidth/2, loadingScript.blockHeight), logIcon, loadingScript.centeredStyle)  && !loadingScript.showExit) {
			GameObject fxObj = GameObject.FindGameObjectWithTag ("gamesoundfx");
			if (fxObj != null) {
				fxObj.GetComponent<gameSoundFXScript>().playClickSound();
			}
			if(loadingScript.isOffline){
				loadingScript.showOfflineMsg = true;
			}else{
				// The badge drawn below is cleared before the log scene loads.
				loadingScript.notifications_alert = 0;
				loadingScript.setBG (false, "challengeLogScene", 200, true);
			}
		}
		
		if(loadingScript.notifications_alert == 1){
			GUI.DrawTexture(new Rect(loadingScript.centeredWidth - loadingScript.blockHeight * 1.1f, Screen.height - loadingScript.blockHeight * 2.7f, loadingScript.blockWidth/6, loadingScript.blockWidth/6), notif_alert);
		}
		
		if (GUI.Button (new Rect (loadingScript.centeredWidth + loadingScript.blockHeight * 3.3f , Screen.height - loadingScript.blockHeight * 2.5f, loadingScript.blockWidth/2, loadingScript.blockHeight), aboutIcon, loadingScript.centeredStyle) && !loadingScript.showExit) {
			GameObject fxObj = GameObject.FindGameObjectWithTag("gamesoundfx");
			if (fxObj != null) {
				fxObj.GetComponent<gameSoundFXScript> ().playClickSound ();
			}
			if(loadingScript.isOffline){
				loadingScript.showOfflineMsg = true;
			}else if(!doOnce){	//doOnce is to prevent multiple time click (a failsafe tactic)
				doOnce = true;
				// On phones the map is set up before the loading screen starts. doOnce resets only
				// when Start runs again.
				if(Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android){
					loadingScript.setupMap("profileScene");
				}
				loadingScript.loadingText = "Checking your borders...";
				loadingScript.setBG(true, "profileScene", 500, false);
			}
		}
		
		if (GUI.Button (new Rect (loadingScript.centeredWidth - loadingScript.blockWidth * 0.30f  , Screen.height - loadingScript.blockHeight * 2.5f, loadingScript.blockWidth/2, loadingScript.blockHeight), loadingScript.fbIcon, loadingScript.centeredStyle) && !loadingScript.showExit) {
			GameObject fxObj = GameObject.FindGameObjectWithTag("gamesoundfx");
			if (fxObj != null) {
				fxObj.GetComponent<gameSoundFXScript>().playClickSound();
			}
			if(loadingScript.isOffline){
				loadingScript.showOfflineMsg = true;
			}else if(!loadingScript.isLoggedInFB){
				string[] permissions = new string[] { "user_friends", "email"};
				FacebookCombo.loginWithReadPermissions(permissions);
			}else{
				// Logout resets the welcome banner so it slides in again after the next login, and
				// it restores the default Facebook icon.
				popDown = 0;
				popupTime = 0f;
				popupCounter = 0;
				loadingScript.fbIcon = Resources.Load("fbicon", typeof(Texture2D)) as Texture2D;
				loadingScript.isLoggedInFB = false;
				PlayerPrefs.SetInt("totalFriends", 0);
				FacebookCombo.logout();
			}
		}
		
		if (GUI.Button (new Rect (loadingScript.centeredWidth + loadingScript.blockHeight * 1.9f, Screen.height - loadingScript.blockHeight * 2.5f, loadingScript.blockWidth/2, loadingScript.blockHeight), leaderBoardTexture, loadingScript.centeredStyle ) && !loadingScript.showExit) {
			if(PlayGameServices.isSignedIn())
			{
				PlayGameServices.showLeaderboards();
			}
			else
			{	
				PlayGameServices.authenticate();
			}
		}
		
		if (GUI.Button (new Rect (loadingScript.centeredWidth + loadingScript.blockHeight * 0.6f, Screen.height - loadingScript.blockHeight * 2.5f, loadingScript.blockWidth/2, loadingScript.blockHeight), achIcon, loadingScript.centeredStyle ) && !loadingScript.showExit) {
			if(PlayGameServices.isSignedIn())
			{
				PlayGameServices.showAchievements();
			}
			else
			{	

				PlayGameServices.authenticate();
			}
		}

		// This line is reached only on the call that just set showTut_topbar, because later calls
		// return at the top. The grey patch stays until Update sees a mouse release.
		if (showTut_topbar) {
			multiplierScript.setGreyPatchStatus(true);
		}

		//===DISPLAY USER PROFILE===
		if (loadingScript.isLoggedInFB && loadingScript.loadingCounter >= loadingScript.maxLoadingCounter) {	// loadingCounter - do not show welcome message when loading screen shows

			if(popDown == 0){
				// The banner rises only once profile_name is non-empty. At 350 its top is
				// Screen.height + 200 - 350 = Screen.height - 150, so the 100 px box ends 50 px
				// above the bottom.
				if(popupCounter < 350 && !loadingScript.profile_name.Equals(string.Empty)){
					popupCounter++;
				}else if(popupCounter >= 350){

					// popupTime of 0 means no hold has started. The first call at the top records
					// Time.time, and once more than 10 seconds have passed the banner starts
					// sinking.
					if(popDown == 0 && popupTime == 0f){
						popupTime = Time.time;
					}else if(Time.time - popupTime > 10){
						popDown = 1;popupTime = 0f;
					}
				}
			}else if(popDown == 1){
				if(popupCounter > 0){
					popupCounter-- ;
				}else{
					// Phase 2 stops all further movement, leaving the banner at counter 0.
					popDown=2;
				}
			}
			// The box is drawn on every call while the player is logged in, including at counter
			// 0, when it sits 200 px below the screen.
			GUI.Box(new Rect(0, welcomePopup - popupCounter, Screen.width, 100), "Welcome " + loadingScript.profile_name, loadingScript.centeredStyle);
		}

	}
}
