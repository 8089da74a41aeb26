/*
 * Keeps the game's shared state in static fields on one persistent object, draws the overlays that
 * sit above every scene, and talks to the game server. Awake sets the layout units and styles from
 * the screen size, keeps this object, the menu camera and the level background across scene loads,
 * and seeds PlayerPrefs on first launch. Start then checks the location, starts the connect
 * coroutine and loads homeScene behind the loading screen. Other scripts set the static flags, and
 * each OnGUI pass turns them into panels; a button there clears its flag or changes currency, fuel
 * or the scene. Gold, gems and fuel live in PlayerPrefs, and ad and purchase callbacks add to them
 * or set respawnInAppStatus. Server requests chain register, profile and recommendation, and a
 * failed request switches the game to offline mode.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The game's global state and scene switching, on the persistent object tagged loadingObj: layout
/// units and shared styles, the overlays drawn over every scene (loading, title, currency bar,
/// purchase screen, fuel panel, prompts), gold/gems/fuel in PlayerPrefs, and the game server
/// (register, profile, score, level/xp, recommendation).
/// </summary>
public class loadingScript : MonoBehaviour {

	// ===== inspector =====
	public Camera menuCamera;
	public GameObject levelBG;
	/// <summary>
	/// Inspector art: the button background for the shared style, the loading, title and panel
	/// backdrops, the progress-bar segment and the upgrade tutorial.
	/// </summary>
	public Texture2D buttonTexture, loadingBGTexture, titleTexture, panelTexture, progressBarTexture, tutorial_upgrade;
	public Texture2D goldIcon, gemIcon, fuelIcon;
	/// <summary>Settings file in Resources: "key=value" lines (serverURL).</summary>
	public string settingsFile = "settings";

	// ===== layout and styles =====
	public static int blockWidth, blockHeight, centeredWidth, centeredHeight;
	/// <summary>
	/// These styles are built in Awake from the screen size and stay null until then.
	/// </summary>
	public static GUIStyle style, styleWithoutText, centeredStyle, arrowButtonStyle, arrowFlipButtonStyle;
	public static Camera menuCam;
	public static GameObject levelBGObj;
	public static Texture2D fbIcon;

	// ===== scene switching and overlays =====
	public static string loadingText = "Loading...";
	/// <summary>
	/// While set, OnGUI draws only the loading screen, and Update counts loadingCounter up to
	/// maxLoadingCounter, one step a frame.
	/// </summary>
	public static bool loadingBG;
	public static int loadingCounter, maxLoadingCounter;
	/// <summary>True while a profile refresh is waited for.</summary>
	public static bool loadingCheck;
	public static bool showPurchaseScreenStatus, showFuelPanelStatus, showPauseConfirm, showExit, showOfflineMsg;
	public static bool showLocationNotification, title, taptocontinueStatus;
	public static bool showRecommendation;
	/// <summary>
	/// Set to 1 once a recommendation's image has downloaded, together with showRecommendation.
	/// </summary>
	public static int recommendationLoaded;
	public static Texture2D recommendationTexture;
	public static bool storyModeStatus, ingamestatus, resettingEntries;
	public static int playMusicAfterPause, menuMusicId, ingameMusicId, loadingWait, networkErrorCount;
	public static string errorMsg;
	static bool currencyBarStatus, upgradeTutorialStatus;
	static string purchaseMessage = string.Empty;

	// ===== currency =====
	/// <summary>Fuel a full tank holds; a race burns one.</summary>
	const int MAX_FUEL = 5;
	/// <summary>A recommendation is shown at most once a day.</summary>
	const double RECOMMENDATION_HOURS = 24;
	/// <summary>
	/// 1 marks that the running ad was started from the fuel panel, so that only that ad's finish
	/// grants fuel.
	/// </summary>
	public static int adFuel;
	// Level-0 durations (seconds) of the garage's tables, so a race never starts at 0 s.
	public static int powerup_magnetTime = 8, powerup_frenzyTime = 10, powerup_shieldTime = 6;

	// ===== server, profile and social =====
	public static string serverURL;
	public static bool isOffline;
	public static string profile_name = string.Empty;
	public static int profile_user_level, profile_user_xp, profile_top_score, profile_challenges_played, profile_challenges_won;
	public static int profile_letWatchAd, profile_error;
	public static Texture profile_pic;
	public static int notifications, notifications_alert;
	/// <summary>
	/// fetchProfile resizes these to the number of results it receives; they stay empty until a
	/// profile arrives.
	/// </summary>
	public static int[] xp = new int[0], opponent_id = new int[0], opponent_score = new int[0];
	public static string[] opponent_name = new string[0];
	public static string[,] leaderBoardData = new string[0, 3];
	public static bool location = true, fb;
	public static int bestNeighbour, bestFriend, neighbourPic, profilePicLoaded;
	public static Texture[] neighbourProfiles, friendsProfile;
	public static bool isLoggedInFB, fbShared;
	public static int facebook_alert;
	public static string frenzyLeaderboardID = "GOOGLE_PLAY_LEADERBOARD_ID_1";
	public static string distanceLeaderboardID = "GOOGLE_PLAY_LEADERBOARD_ID_2";
	public static string areaLeaderboardID = "GOOGLE_PLAY_LEADERBOARD_ID_3";

	// ===== respawn offer =====
	public static bool respawnWatchAdClicked;
	/// <summary>-1 none, 0 restart the countdown, 1 respawn granted, 2 failed or cancelled.</summary>
	public int respawnInAppStatus = -1;
	/// <summary>
	/// True from the tap on a respawn button until the caller clears it with
	/// setRespawnInAppInProgress; showInAppForRespawn draws nothing meanwhile.
	/// </summary>
	bool respawnInAppInProgress;

	/// <summary>
	/// The last object whose Awake ran; drawProgressBar is static and reads progressBarTexture
	/// through it.
	/// </summary>
	static loadingScript instance;

	void Awake () {
		instance = this;
		DontDestroyOnLoad (gameObject);
		menuCam = menuCamera;
		levelBGObj = levelBG;
		if (menuCam != null) DontDestroyOnLoad (menuCam.gameObject);
		if (levelBGObj != null) DontDestroyOnLoad (levelBGObj);

		// On a 1080x1920 screen blockWidth is 270, blockHeight 160, centeredWidth 405 and
		// centeredHeight 880.
		blockWidth = Screen.width / 4;
		blockHeight = Screen.height / 12;
		centeredWidth = Screen.width / 2 - blockWidth / 2;
		centeredHeight = Screen.height / 2 - blockHeight / 2;

		style = new GUIStyle ();
		style.normal.background = buttonTexture;
		style.active.background = buttonTexture;
		style.hover.background = buttonTexture;
		style.normal.textColor = Color.white;
		style.active.textColor = Color.green;
		style.alignment = TextAnchor.MiddleCenter;
		// Font size follows the width: 1080 gives 54 here and 43 in the two text styles.
		style.fontSize = Screen.width / 20;
		styleWithoutText = new GUIStyle ();
		styleWithoutText.normal.textColor = Color.white;
		styleWithoutText.fontSize = Screen.width / 25;
		centeredStyle = new GUIStyle ();
		centeredStyle.normal.textColor = Color.white;
		centeredStyle.alignment = TextAnchor.MiddleCenter;
		centeredStyle.fontSize = Screen.width / 25;
		arrowButtonStyle = new GUIStyle ();
		arrowFlipButtonStyle = new GUIStyle ();

		fbIcon = Resources.Load ("fbicon", typeof(Texture2D)) as Texture2D;
		profile_pic = Resources.Load ("fbempty", typeof(Texture2D)) as Texture2D;
		// A URL set before Awake is kept; otherwise the settings file supplies one, or an empty
		// string.
		if (string.IsNullOrEmpty (serverURL)) serverURL = readSetting ("serverURL");
		seedFirstLaunch ();
	}

	/// <summary>
	/// Handlers are added while enabled and removed in OnDisable, so a disabled object gets no
	/// callbacks.
	/// </summary>
	void OnEnable () {
		FacebookCombo.onLogin += onFacebookLogin;
		FacebookCombo.onLogout += onFacebookLogout;
		FacebookCombo.onShared += onFacebookShared;
		Vungle.onAdFinishedEvent += onVungleAdFinished;
	}

	void OnDisable () {
		FacebookCombo.onLogin -= onFacebookLogin;
		FacebookCombo.onLogout -= onFacebookLogout;
		FacebookCombo.onShared -= onFacebookShared;
		Vungle.onAdFinishedEvent -= onVungleAdFinished;
	}

	void Start () {
		// The device location decides the nearby players; without it the notice comes first.
		Input.location.Start ();
		// Coordinates are stored only when the service already reports Running; otherwise the
		// location notice comes first, and its OK button opens the title.
		if (Input.location.status == LocationServiceStatus.Running) {
			PlayerPrefs.SetFloat ("ult", Input.location.lastData.latitude);
			PlayerPrefs.SetFloat ("ulo", Input.location.lastData.longitude);
			title = true;
		} else {
			showLocationNotification = true;
		}
		// The leaderboard rows are held for this run only: none until the profile brings them.
		PlayerPrefs.SetInt ("leaderBoardData", 0);
		// First launch: the menu stays silent until PLAY.
		playMusicAfterPause = 1;
		// connect runs alongside the first scene, and homeScene loads behind the loading screen
		// for 200 frames.
		StartCoroutine (connect ());
		setBG (true, "homeScene", 200, false);
	}

	/// <summary>
	/// Returns the value of the first "key=value" line whose key matches, split at the first '='
	/// only, so "a=b=c" gives "b=c" for a; returns empty when the file or the key is missing.
	/// </summary>
	string readSetting (string key) {
		TextAsset settings = Resources.Load (settingsFile, typeof(TextAsset)) as TextAsset;
		if (settings == null) return string.Empty;
		foreach (string line in settings.text.Split ('\n')) {
			string[] kv = line.Trim ().Split (new char[] { '=' }, 2);
			if (kv.Length == 2 && kv [0].Trim () == key) return kv [1].Trim ();
		}
		return string.Empty;
	}

	/// <summary>Keys the screens read before anything writes them.</summary>
	static void seedFirstLaunch () {
		// The FirstLaunchDone key makes this run once per install.
		if (PlayerPrefs.GetInt ("FirstLaunchDone") == 1) return;
		PlayerPrefs.SetInt ("FirstLaunchDone", 1);
		PlayerPrefs.SetInt ("CarPurchased0", 1);
		// Cars 0 to 5 each get upgrades 1 to 3 set to 5 times the car number, so car 2 starts all
		// three upgrades at 10.
		for (int car = 0; car < 6; car++) {
			for (int k = 1; k <= 3; k++) {
				PlayerPrefs.SetInt ("Car" + car + "Upgrade" + k, 5 * car);
			}
		}
		PlayerPrefs.SetInt ("Fuel", MAX_FUEL);
		resetChallengeKeys ();
	}

	void Update () {
		// A share asked for before the login runs once the player is logged in.
		if (fbShared && isLoggedInFB) {
			// Cleared before the dialog opens, so one request shows one dialog.
			fbShared = false;
			Dictionary<string, object> post = new Dictionary<string, object> ();
			post.Add ("name", "Nitro Rush");
			post.Add ("caption", "That's how you do it!");
			FacebookCombo.showFacebookShareDialog (post);
		}
		// After maxLoadingCounter frames the loading screen goes and OnGUI draws the other
		// overlays again.
		if (loadingBG) {
			loadingCounter++;
			if (loadingCounter >= maxLoadingCounter) {
				loadingBG = false;
			}
		}
	}

	// ===== scene switching =====

	/// <summary>
	/// Loads the scene. With showLoading the loading background, loadingText and a progress bar
	/// cover it while loadingCounter counts up to the given counter, one a frame.
	/// </summary>
	public static void setBG (bool showLoading, string scene, int counter, bool flag) {
		loadingBG = showLoading;
		maxLoadingCounter = counter;
		// Without the loading screen the counter starts full, so the bar has nothing left to
		// count.
		loadingCounter = showLoading ? 0 : counter;
		Application.LoadLevel (scene);
	}

	public static void setCurrencyBarShowStatus (bool _status) {
		currencyBarStatus = _status;
	}

	public static bool getPurchaseScreenStatus () {
		return showPurchaseScreenStatus;
	}

	public static void setUpgradeTutorialStatus (bool _status) {
		upgradeTutorialStatus = _status;
	}

	/// <summary>A bar of `steps` segments, value/max of them filled, inside a w x h frame.</summary>
	public static void drawProgressBar (int x, int y, int w, int h, int max, int value, int steps, int padX, int padY) {
		// The frame is always drawn; a zero max or step count draws no segments.
		GUI.Box (new Rect (x, y, w, h), string.Empty, styleWithoutText);
		if (max <= 0 || steps <= 0) return;
		// Filled segments are value/max of the steps, rounded and clamped: max 200, value 60 and
		// 10 steps fill 3.
		int filled = Mathf.Clamp (Mathf.RoundToInt ((float)value / max * steps), 0, steps);
		// The width minus steps+1 gaps of padX, divided by the steps: w 540, padX 4, 10 steps give
		// segments 49.6 wide.
		float segment = (float)(w - padX * (steps + 1)) / steps;
		for (int i = 0; i < filled; i++) {
			GUI.DrawTexture (new Rect (x + padX + i * (segment + padX), y + padY, segment, h - padY * 2), instance.progressBarTexture);
		}
	}

	void OnGUI () {
		if (loadingBG) {
			// The loading screen, the location notice and the title each end the pass, so nothing
			// below them draws while one is up.
			GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), loadingBGTexture);
			GUI.Label (new Rect (0, Screen.height * 0.7f, Screen.width, blockHeight / 2), loadingText, centeredStyle);
			drawProgressBar (centeredWidth - blockWidth / 2, Mathf.RoundToInt (Screen.height * 0.75f), blockWidth * 2, blockHeight / 3, maxLoadingCounter, loadingCounter, 10, 4, 4);
			return;
		}
		if (showLocationNotification) {
			drawPanel ("Location is off. Turn it on to race players near you.");
			if (GUI.Button (panelButton (0), "OK", style)) {
				showLocationNotification = false;
				title = true;
			}
			return;
		}
		if (title) {
			GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), titleTexture);
			GUI.Label (new Rect (0, Screen.height * 0.8f, Screen.width, blockHeight), "Tap to continue", centeredStyle);
			// the whole title takes the tap; homeSceneScript then skips a GUI pass so it presses nothing there
			if (GUI.Button (new Rect (0, 0, Screen.width, Screen.height), string.Empty, GUIStyle.none)) {
				title = false;
				taptocontinueStatus = true;
			}
			return;
		}
		if (upgradeTutorialStatus) {
			GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), tutorial_upgrade);
		}
		if (currencyBarStatus) drawCurrencyBar ();
		// The purchase screen hides the fuel panel while both flags are set.
		if (showPurchaseScreenStatus) drawPurchaseScreen ();
		else if (showFuelPanelStatus) drawFuelPanel ();
		if (showPauseConfirm) {
			drawPanel ("Quit the race?");
			if (GUI.Button (panelButton (-1), "Yes", style)) {
				showPauseConfirm = false;
				// Leaving the race loads homeScene with no loading screen.
				setBG (false, "homeScene", 200, true);
			}
			if (GUI.Button (panelButton (1), "No", style)) {
				showPauseConfirm = false;
			}
		}
		if (showExit) {
			drawPanel ("Leave the game?");
			if (GUI.Button (panelButton (-1), "Yes", style)) {
				showExit = false;
				Application.Quit ();
			}
			if (GUI.Button (panelButton (1), "No", style)) {
				showExit = false;
			}
		}
		if (showOfflineMsg) {
			drawPanel ("You are offline. Connect to the internet to challenge other players.");
			if (GUI.Button (panelButton (0), "OK", style)) {
				showOfflineMsg = false;
			}
		}
	}

	void drawPanel (string message) {
		GUI.DrawTexture (new Rect (blockWidth / 4, Screen.height * 0.3f, Screen.width - blockWidth / 2, Screen.height * 0.3f), panelTexture);
		GUI.Label (new Rect (blockWidth / 2, Screen.height * 0.33f, Screen.width - blockWidth, blockHeight), message, centeredStyle);
	}

	// -1 left, 0 centre, 1 right
	Rect panelButton (int slot) {
		// Slots move by 0.6 of a block from the centre: with blockWidth 270 and width 1080 the
		// left, centre and right buttons start at x 243, 405 and 567.
		return new Rect (Screen.width / 2 - blockWidth / 2 + slot * blockWidth * 0.6f, Screen.height * 0.48f, blockWidth, blockHeight * 0.8f);
	}

	void drawCurrencyBar () {
		float y = blockHeight * 0.2f;
		// The gold and gem icons open the store and the fuel icon opens the fuel panel; each shows
		// its amount beside it.
		if (GUI.Button (new Rect (blockWidth * 1.4f, y, blockHeight / 2, blockHeight / 2), goldIcon, styleWithoutText)) {
			showPurchaseScreenStatus = true;
		}
		GUI.Label (new Rect (blockWidth * 1.4f + blockHeight / 2, y, blockWidth / 2, blockHeight / 2), string.Empty + getTotalGoldCoins (), styleWithoutText);
		if (GUI.Button (new Rect (blockWidth * 2.2f, y, blockHeight / 2, blockHeight / 2), gemIcon, styleWithoutText)) {
			showPurchaseScreenStatus = true;
		}
		GUI.Label (new Rect (blockWidth * 2.2f + blockHeight / 2, y, blockWidth / 2, blockHeight / 2), string.Empty + getTotalGems (), styleWithoutText);
		if (GUI.Button (new Rect (blockWidth * 3f, y, blockHeight / 2, blockHeight / 2), fuelIcon, styleWithoutText)) {
			showFuelPanelStatus = true;
		}
		GUI.Label (new Rect (blockWidth * 3f + blockHeight / 2, y, blockWidth / 2, blockHeight / 2), PlayerPrefs.GetInt ("Fuel") + "/" + MAX_FUEL, styleWithoutText);
	}

	/// <summary>Packs of gems and gold bought through the store.</summary>
	void drawPurchaseScreen () {
		// A purchase result arrives later through onPurchase, which sets the message shown under
		// the buttons until Close clears it.
		drawPanel ("Store");
		if (GUI.Button (panelButton (-1), "10 Gems", style)) {
			InAppBilling.purchaseProduct ("gems_10", onPurchase);
		}
		if (GUI.Button (panelButton (1), "5000 Gold", style)) {
			InAppBilling.purchaseProduct ("gold_5000", onPurchase);
		}
		GUI.Label (new Rect (blockWidth / 2, Screen.height * 0.42f, Screen.width - blockWidth, blockHeight / 2), purchaseMessage, centeredStyle);
		if (GUI.Button (new Rect (Screen.width / 2 - blockWidth / 2, Screen.height * 0.54f, blockWidth, blockHeight * 0.6f), "Close", style)) {
			showPurchaseScreenStatus = false;
			purchaseMessage = string.Empty;
		}
	}

	/// <summary>
	/// An unpaid result changes no currency; a paid gems_10 adds 10 gems and gold_5000 adds 5000
	/// gold.
	/// </summary>
	static void onPurchase (string product, bool paid) {
		if (!paid) {
			purchaseMessage = "Purchase not completed";
			return;
		}
		if (product == "gems_10") addToTotalGems (10);
		if (product == "gold_5000") PlayerPrefs.SetInt ("TotalGold", getTotalGoldCoins () + 5000);
		purchaseMessage = "Thank you!";
		setFlurryEvent ("Purchased_" + product);
	}

	void drawFuelPanel () {
		drawPanel ("Fuel: " + PlayerPrefs.GetInt ("Fuel") + "/" + MAX_FUEL);
		// The && stops the button from being drawn at all when no ad is available.
		if (checkVungleAdAvailable () && GUI.Button (panelButton (-1), "Watch ad for fuel", style)) {
			adFuel = 1;
			onShowVungleAd ();
		}
		if (GUI.Button (panelButton (1), "Close", style)) {
			showFuelPanelStatus = false;
		}
	}

	// ===== currency =====

	public static int getTotalGoldCoins () {
		return PlayerPrefs.GetInt ("TotalGold");
	}

	public static void deductFromTotalGoldCoins (int _amount) {
		PlayerPrefs.SetInt ("TotalGold", getTotalGoldCoins () - _amount);
	}

	public static int getTotalGems () {
		return PlayerPrefs.GetInt ("TotalGems");
	}

	public static void deductFromTotalGems (int _amount) {
		PlayerPrefs.SetInt ("TotalGems", getTotalGems () - _amount);
	}

	public static void addToTotalGems (int _amount) {
		PlayerPrefs.SetInt ("TotalGems", getTotalGems () + _amount);
	}

	/// <summary>False when a race may start; with an empty tank it opens the fuel panel and answers true.</summary>
	public static bool checkForFuelCount () {
		// True means the race is blocked: with 0 fuel the fuel panel opens.
		if (PlayerPrefs.GetInt ("Fuel") > 0) {
			return false;
		}
		showFuelPanelStatus = true;
		return true;
	}

	/// <summary>A race burns one fuel.</summary>
	public static void triggerFBForFuel () {
		// An empty tank stays at 0.
		int fuel = PlayerPrefs.GetInt ("Fuel");
		if (fuel > 0) {
			PlayerPrefs.SetInt ("Fuel", fuel - 1);
		}
	}

	// ===== ads, in-app and analytics =====

	public static bool checkVungleAdAvailable () {
		return Vungle.isAdvertAvailable ();
	}

	public static void onShowVungleAd () {
		Vungle.playAd ();
	}

	/// <summary>
	/// Fuel goes up by one only for a completed ad from the fuel panel, capped at MAX_FUEL: 3
	/// becomes 4, 5 stays 5. A respawn ad sets status 1 when completed, else 2.
	/// </summary>
	void onVungleAdFinished (bool completed) {
		if (adFuel == 1) {
			adFuel = 0;
			if (completed) PlayerPrefs.SetInt ("Fuel", Mathf.Min (MAX_FUEL, PlayerPrefs.GetInt ("Fuel") + 1));
		}
		if (respawnWatchAdClicked) {
			respawnWatchAdClicked = false;
			respawnInAppStatus = completed ? 1 : 2;
		}
	}

	public static void setFlurryEvent (string _event) {
		FlurryAnalytics.logEvent (_event);
	}

	/// <summary>The respawn offer drawn during the repair countdown: buy a respawn, or watch an ad for one.</summary>
	public void showInAppForRespawn (int retries) {
		// Both buttons set the in-progress flag, so a second tap can't start another purchase or
		// ad until the caller clears it.
		if (respawnInAppInProgress) return;
		if (GUI.Button (new Rect (Screen.width * 0.2f, Screen.height * 0.68f, Screen.width * 0.6f, Screen.height * 0.06f), "Respawn now", style)) {
			respawnInAppInProgress = true;
			InAppBilling.purchaseProduct ("respawn", delegate (string product, bool paid) {
				respawnInAppStatus = paid ? 1 : 2;
			});
		}
		// The ad button needs the server's letWatchAd to be 1 and an ad to be ready.
		if (profile_letWatchAd == 1 && checkVungleAdAvailable () &&
			GUI.Button (new Rect (Screen.width * 0.2f, Screen.height * 0.9f, Screen.width * 0.6f, Screen.height * 0.06f), "Watch ad to respawn", style)) {
			respawnInAppInProgress = true;
			respawnWatchAdClicked = true;
			onShowVungleAd ();
		}
	}

	public bool getRespawnInAppInProgress () {
		return respawnInAppInProgress;
	}

	public void setRespawnInAppInProgress (bool _status) {
		respawnInAppInProgress = _status;
	}

	// ===== server =====

	public static void setOfflineMode () {
		// Once set, connect's loop stops and postAndRefresh sends nothing, until a profile reply
		// clears it.
		isOffline = true;
		Debug.Log ("Offline: the game server cannot be reached");
	}

	/// <summary>The device location as the server reads it, with '.' decimals in any locale.</summary>
	public static string locationQuery () {
		// Reads the coordinates Start stored under ult and ulo; both are 0 when none were stored.
		return "ult=" + PlayerPrefs.GetFloat ("ult").ToString (System.Globalization.CultureInfo.InvariantCulture) + "&ulo=" + PlayerPrefs.GetFloat ("ulo").ToString (System.Globalization.CultureInfo.InvariantCulture);
	}

	/// <summary>Registers the player once (PlayerPrefs Id), then loads the profile and a recommendation.</summary>
	IEnumerator connect () {
		// A server that no longer knows the saved Id answers the profile with -1: register again.
		for (int attempt = 0; attempt < 2 && profile_error != 2 && !isOffline; attempt++) {
			// Each pass registers when no Id is saved and then fetches the profile. A -1 reply
			// clears Id, so a second pass registers again; success sets profile_error to 2 and
			// ends the loop.
			if (PlayerPrefs.GetInt ("Id") == 0) {
				WWW register = new WWW (serverURL + "/register?" + locationQuery ());
				yield return register;
				int id;
				// A failed request or a reply that isn't an integer switches to offline mode and
				// skips the profile and the recommendation.
				if (register.error != null || !int.TryParse (register.text.Trim (), out id)) {
					setOfflineMode ();
					yield break;
				}
				PlayerPrefs.SetInt ("Id", id);
			}
			yield return StartCoroutine (fetchProfile ());
		}
		// The recommendation is only asked for when the profile step ended online.
		if (!isOffline) yield return StartCoroutine (fetchRecommendation ());
	}

	public void getProfileInfo () {
		StartCoroutine (fetchProfile ());
	}

	IEnumerator fetchProfile () {
		// True only while this request is pending, whether it ends in success or failure.
		loadingCheck = true;
		WWW request = new WWW (serverURL + "/profile?uid=" + PlayerPrefs.GetInt ("Id"));
		yield return request;
		loadingCheck = false;
		if (request.error != null) {
			setOfflineMode ();
			yield break;
		}
		// Any reply that gets through clears offline mode.
		isOffline = false;
		// A -1 reply clears the saved Id, so connect's next pass registers again.
		if (request.text.Trim ().StartsWith ("-1")) {
			PlayerPrefs.SetInt ("Id", 0);
			yield break;
		}
		var json = SimpleJSON.JSON.Parse (request.text);
		profile_name = json ["name"].Value;
		// Each number goes through int.Parse, so a missing or non-numeric field throws here and
		// the fields after it, the leaderboard and profile_error keep their old values.
		profile_user_level = int.Parse (json ["level"].Value);
		profile_user_xp = int.Parse (json ["xp"].Value);
		profile_top_score = int.Parse (json ["top_score"].Value);
		profile_challenges_played = int.Parse (json ["played"].Value);
		profile_challenges_won = int.Parse (json ["won"].Value);
		profile_letWatchAd = int.Parse (json ["letWatchAd"].Value);

		var results = json ["notifications"];
		notifications = results.Count;
		xp = new int[notifications];
		opponent_id = new int[notifications];
		opponent_score = new int[notifications];
		opponent_name = new string[notifications];
		for (int i = 0; i < notifications; i++) {
			xp [i] = int.Parse (results [i] ["xp"].Value);
			opponent_id [i] = int.Parse (results [i] ["opponent_id"].Value);
			opponent_score [i] = int.Parse (results [i] ["opponent_score"].Value);
			opponent_name [i] = results [i] ["opponent_name"].Value;
		}
		// The log icon shows its alert while there are results the player has not been told of.
		if (notifications > PlayerPrefs.GetInt ("notificationsSeen")) {
			// The alert is only raised here, never cleared; storing the count means the same
			// number of results won't raise it again.
			notifications_alert = 1;
		}
		PlayerPrefs.SetInt ("notificationsSeen", notifications);

		var rows = json ["leaderboard"];
		leaderBoardData = new string[rows.Count, 3];
		for (int i = 0; i < rows.Count; i++) {
			leaderBoardData [i, 0] = rows [i] ["rank"].Value;
			leaderBoardData [i, 1] = rows [i] ["name"].Value;
			leaderBoardData [i, 2] = rows [i] ["score"].Value;
		}
		// The row count is kept in PlayerPrefs under leaderBoardData; Start sets it to 0 for each
		// run.
		PlayerPrefs.SetInt ("leaderBoardData", rows.Count);
		PlayerPrefs.SetString ("Rank", json ["rank"].Value);
		// 2 marks a loaded profile and ends connect's retry loop.
		profile_error = 2;
	}

	IEnumerator fetchRecommendation () {
		string last = PlayerPrefs.GetString ("LastAdTime");
		// LastAdTime holds a DateTime.ToBinary value as a string; a fetch within 24 hours of it is
		// skipped. It is only read here.
		if (last != string.Empty && (DateTime.Now - DateTime.FromBinary (long.Parse (last))).TotalHours < RECOMMENDATION_HOURS) {
			yield break;
		}
		WWW request = new WWW (serverURL + "/recommendation?uid=" + PlayerPrefs.GetInt ("Id"));
		yield return request;
		// An error or a -1 reply shows nothing.
		if (request.error != null || request.text.Trim ().StartsWith ("-1")) yield break;
		var json = SimpleJSON.JSON.Parse (request.text);
		// The reply's image URL is fetched next; only when both requests succeed are the link,
		// texture and flags set.
		WWW image = new WWW (json ["image"].Value);
		yield return image;
		if (image.error != null) yield break;
		PlayerPrefs.SetString ("LastAdURL", json ["url"].Value);
		recommendationTexture = image.texture;
		recommendationLoaded = 1;
		showRecommendation = true;
	}

	/// <summary>Posts the run: the score, and the challenged opponent with the loot at stake.</summary>
	public void updateScore () {
		// Every value comes from PlayerPrefs keys written by other screens; postAndRefresh then
		// reloads the profile.
		StartCoroutine (postAndRefresh ("/score?uid=" + PlayerPrefs.GetInt ("Id") + "&score=" + PlayerPrefs.GetInt ("Score") +
			"&op_id=" + PlayerPrefs.GetInt ("Op_id") + "&loot=" + PlayerPrefs.GetInt ("Loot") + "&op_score=" + PlayerPrefs.GetInt ("Op_Score")));
	}

	/// <summary>Posts level and xp (and the Facebook name and id once logged in).</summary>
	public void updateProfile () {
		string url = "/updateProfile?uid=" + PlayerPrefs.GetInt ("Id") + "&level=" + profile_user_level + "&xp=" + profile_user_xp;
		// The name and Facebook id are escaped because they can hold characters that aren't
		// allowed in a URL.
		if (isLoggedInFB) url += "&name=" + WWW.EscapeURL (profile_name) + "&fbuid=" + WWW.EscapeURL (PlayerPrefs.GetString ("FBUID"));
		StartCoroutine (postAndRefresh (url));
	}

	/// <summary>
	/// Nothing is sent offline; a failed request switches to offline mode, and a success reloads
	/// the profile.
	/// </summary>
	IEnumerator postAndRefresh (string path) {
		if (isOffline) yield break;
		WWW request = new WWW (serverURL + path);
		yield return request;
		if (request.error != null) {
			setOfflineMode ();
			yield break;
		}
		yield return StartCoroutine (fetchProfile ());
	}

	public static void resetChallengeKeys () {
		// Op_id -1 with zero loot and score is the value seedFirstLaunch writes on first launch.
		PlayerPrefs.SetInt ("Op_id", -1);
		PlayerPrefs.SetInt ("Loot", 0);
		PlayerPrefs.SetInt ("Op_Score", 0);
	}

	// ===== map =====

	/// <summary>Hides the web view and, for the profile and game-over screens, loads the player's area map into it.</summary>
	public static void setupMap (string scene) {
		// The web view is hidden in every case; scenes other than challengeScene also load the
		// map, sized to the full width and half the screen height.
		WebViewObject.Instance.SetInvisible ();
		if (scene != "challengeScene") {
			WebViewObject.Instance.LoadURL (serverURL + "/NearbyMap?uid=" + PlayerPrefs.GetInt ("Id") + "&" + locationQuery () +
				"&wth=" + Screen.width + "&hgt=" + Screen.height / 2 + "&dst=" + Screen.dpi + "&pub=0");
		}
	}

	public static void removeMap () {
		WebViewObject.Instance.SetInvisible ();
	}

	// ===== Facebook =====

	void onFacebookLogin (string name, string userId, int friends) {
		// The picture arrives later and replaces fbIcon and profile_pic; the profile is posted
		// right away with the new name and id.
		isLoggedInFB = true;
		facebook_alert = 1;
		profile_name = name;
		PlayerPrefs.SetString ("FBUID", userId);
		PlayerPrefs.SetInt ("totalFriends", friends);
		Facebook.instance.fetchProfileImageForUserId (userId, delegate (Texture2D picture) {
			fbIcon = picture;
			profile_pic = picture;
		});
		updateProfile ();
	}

	void onFacebookLogout () {
		isLoggedInFB = false;
	}

	void onFacebookShared (Dictionary<string, object> post) {
		PlayerPrefs.SetInt ("POSTONWALL", 1);
	}

	/// <summary>Picture callback for the nearby list: stores it and asks for the next one until the list is done.</summary>
	public static void gotNeighbourPic (Texture2D picture) {
		// Each callback fills the slot at neighbourPic (ids are read from 1-based keys
		// PlayerFBUID1, PlayerFBUID2, ...) unless that id is "-1", then asks for the next one;
		// neighbourPic goes back to 0 after the last slot.
		if (neighbourProfiles == null || neighbourPic >= neighbourProfiles.Length) {
			neighbourPic = 0;
			return;
		}
		if (PlayerPrefs.GetString ("PlayerFBUID" + (neighbourPic + 1)) != "-1") {
			neighbourProfiles [neighbourPic] = picture;
		}
		neighbourPic++;
		if (neighbourPic < neighbourProfiles.Length) {
			Facebook.instance.fetchProfileImageForUserId (PlayerPrefs.GetString ("PlayerFBUID" + (neighbourPic + 1)), gotNeighbourPic);
		} else {
			neighbourPic = 0;
		}
	}

	/// <summary>Picture callback for the friends list, as gotNeighbourPic.</summary>
	public static void gotFriendPic (Texture2D picture) {
		// The chain works as for neighbours but stores every picture, and profilePicLoaded stays
		// at the list length when the list is done.
		if (friendsProfile == null || profilePicLoaded >= friendsProfile.Length) {
			return;
		}
		friendsProfile [profilePicLoaded] = picture;
		profilePicLoaded++;
		if (profilePicLoaded < friendsProfile.Length) {
			Facebook.instance.fetchProfileImageForUserId (PlayerPrefs.GetString ("FriendPlayerFBUID" + (profilePicLoaded + 1)), gotFriendPic);
		}
	}
}
