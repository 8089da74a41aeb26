/*
 * Keeps the player's level ("multiplier") and XP in static fields, synced with loadingScript's
 * profile values and the PlayerPrefs keys "Loot", "Score" and "Op_Score". After a race,
 * setShowLootBonusStatus(true) adds or removes the loot through refreshMultiplierXP, and
 * setShowLootResultStatus(true) makes OnGUI slide in a victory or defeat banner. About a second
 * later Update turns on the level bar, which reloads level and XP from the profile on every GUI
 * pass and runs checkMultiplierValues to apply any level-up. resetMultiplierScreens rewinds the
 * banner and timers for the next showing.
 */
using UnityEngine;

public class multiplierScript : MonoBehaviour {
	
	public AudioClip victoryaudio;
	public AudioClip defeataudio;
	
	public GUIStyle 	blackGUIStyle;
	public Texture 		tutorial_topbar;
	public Texture		greyPatch;
	public Texture		darkPanel;
	
	public GUIStyle 	whiteGUIStyle;
	public GUIStyle 	yellowGUIStyle;
	public GUIStyle 	barStyle;
	public GUIStyle		barXPStyle;
	
	public GUIStyle		lootBonusStyle;
	public GUIStyle		lootBonusDefeatStyle;
	public GUIStyle		lootBonusVictoryStyle;
	public GUIStyle		lootBonusTargetScoreStyle;
	
	/// <summary>
	/// Static so the static checkMultiplierValues can use them and so they outlive scene loads.
	/// </summary>
	private static int currmultiplierxp = 0;
	private static int currmultiplierxpLimit = 0;
	private static int[] multiplierXPLevelValues = null;
	private static int currMultiplierLevel;
	
	
	public Texture barPanelBG;
	/// <summary>
	/// Negative, so the result banner starts above the screen and slides down.
	/// </summary>
	private float topLootBarYOffset = -Screen.height * 0.25f;
	
	
	public bool showMultiplierStatus = false;
	public bool showLootResultStatus = false;
	
	/// <summary>
	/// Guards the one-time capture of the race result and the victory or defeat sound for each
	/// showing of the banner.
	/// </summary>
	bool doonceLootResultStatus = false;
	int  currLootForLootResult = 0;
	
	int opponent_score_forLootResult = 0;
	int currScoreForLootResult = 0;
	
	bool showHelpTextForMultiplier = false;
	float multiplierhelptextTimer = 0;
	
	private bool showLootBonusStatus = false;
	private float lootbonustimer = 0;
	
	private static multiplierScript instance = null;
	
	float lootResultTimer = 0;
	float lootResultMultiplierTimer = 0;
	
	bool doonceShowMultiplier = false;
	
	/// <summary>
	/// Static so setGreyPatchStatus can be called without a reference to the instance.
	/// </summary>
	static bool greyPatchStatus = false;
	
	// Use this for initialization
	void Start () {
		// Keeps a single persistent instance across scene loads; a later copy removes itself and
		// returns before setting up.
		if(instance){
			GameObject.DestroyObject(gameObject);
			return;
		}
		instance = this;
		GameObject.DontDestroyOnLoad(this);
		
		// Allocated here unless checkMultiplierValues already created the table.
		if(multiplierXPLevelValues == null) {
			multiplierXPLevelValues = new int[20];
		}
		topLootBarYOffset = -Screen.height * 0.25f;
		
		adjustFontSizes();
	}
	
	/// <summary>
	/// The bar XP text is 20 on screens at least 1080 wide and 10 below; the loot banner styles get
	/// fixed sizes of 60 and 30 whatever the width.
	/// </summary>
	private void adjustFontSizes() {
		// BIG SCREEN font
		if(Screen.width >= 640) {
			Font tempFont = (Font)Resources.Load("KOMIKAX_ 45");
			
			// For smaller screens, reduce font size
			int fontSize = 45;
			if(Screen.width < 1080) {
				fontSize = 35;
			}
			else {
				fontSize = 45;
			}
			
			if(null != tempFont) {
				Debug.Log("Multiplier - BIG SCREEN: Adjust font size to 45");
				
				barStyle.font = tempFont;
				barStyle.fontSize = fontSize;
				
				barXPStyle.font = tempFont;
				if(Screen.width >= 1080) {
					barXPStyle.fontSize = 20;
				}
				else {
					barXPStyle.fontSize = 10;
				}
				
				lootBonusStyle.font = tempFont;
				lootBonusStyle.fontSize = 60;
				
				lootBonusDefeatStyle.font = tempFont;
				lootBonusDefeatStyle.fontSize = 60;
				
				lootBonusVictoryStyle.font = tempFont;
				lootBonusVictoryStyle.fontSize = 60;
				
				lootBonusTargetScoreStyle.font = tempFont;
				lootBonusTargetScoreStyle.fontSize = 30;
			}
			else {
				Debug.Log("Multiplier - BIG SCREEN font not loaded");
			}
		}
	}

	/// <summary>
	/// Takes the level from the profile, saves it, fills the XP table and picks the limit: level 3
	/// needs 240, level 20 needs 20*20*10 = 4000. At most one level-up is applied per call.
	/// </summary>
	public static void checkMultiplierValues() {
		currMultiplierLevel = loadingScript.profile_user_level;
		PlayerPrefs.SetInt("currMultiplierLevel", currMultiplierLevel);
		
		if(null == multiplierXPLevelValues) {
			multiplierXPLevelValues = new int[20];
		}
		
		multiplierXPLevelValues[0] = 100;
		multiplierXPLevelValues[1] = 120;
		multiplierXPLevelValues[2] = 180;
		multiplierXPLevelValues[3] = 240;
		multiplierXPLevelValues[4] = 350;
		multiplierXPLevelValues[5] = 500;
		multiplierXPLevelValues[6] = 700;
		multiplierXPLevelValues[7] = 900;
		multiplierXPLevelValues[8] = 1100;
		multiplierXPLevelValues[9] = 1300;
		multiplierXPLevelValues[10] = 1500;
		multiplierXPLevelValues[11] = 1800;
		multiplierXPLevelValues[12] = 2000;
		multiplierXPLevelValues[13] = 2500;
		multiplierXPLevelValues[14] = 3000;
		multiplierXPLevelValues[15] = 4000;
		multiplierXPLevelValues[16] = 5000;
		multiplierXPLevelValues[17] = 6000;
		multiplierXPLevelValues[18] = 7000;
		multiplierXPLevelValues[19] = 8000;
		
		// multiplier level
		if(currMultiplierLevel >= 19) {
			currmultiplierxpLimit = currMultiplierLevel * currMultiplierLevel * 10;
		}
		else {
			currmultiplierxpLimit = multiplierXPLevelValues[currMultiplierLevel];
		}
		
		// Example: 260 XP at level 3 (limit 240) leaves 20 XP, raises the level to 4 and sets the
		// limit to 350.
		if(currmultiplierxp >= currmultiplierxpLimit) {
			
			// move up to next multiplier levels
			int leftover_levelupxp = currmultiplierxp - currmultiplierxpLimit;
			
			Debug.Log ("LOOT: levelup condition " + PlayerPrefs.GetInt("Loot"));
			
			// set XP to the leftover of the level up
			loadingScript.profile_user_xp = leftover_levelupxp;
			currmultiplierxp = loadingScript.profile_user_xp;
			
			// go to next level
			currMultiplierLevel += 1;
			// The new level's limit: the table up to 18, the formula from 19 on.
			if(currMultiplierLevel >= 19) {
				currmultiplierxpLimit = currMultiplierLevel * currMultiplierLevel * 10;
			}
			else {
				currmultiplierxpLimit = multiplierXPLevelValues[currMultiplierLevel];
			}
			loadingScript.profile_user_level = currMultiplierLevel;
			
			// Clears the opponent and resets the scores before the profile is pushed through
			// updateProfile; this needs an object tagged "loadingObj" with a loadingScript.
			PlayerPrefs.SetInt("Op_id", -1);
			PlayerPrefs.SetInt("Score", 1);
			PlayerPrefs.SetInt("Op_Score", 0);
			
			GameObject goLoading = GameObject.FindGameObjectWithTag("loadingObj");
			goLoading.GetComponent<loadingScript>().updateProfile();
		}
		{
			// Runs after the level-up check whether or not it fired: when XP is at most "Loot", XP
			// becomes Loot minus XP (20 XP with Loot 50 gives 30), unless the profile XP is zero,
			// which keeps both at 0.
			if(currmultiplierxp <= PlayerPrefs.GetInt("Loot")) {
				// XP is synchronized
				if(loadingScript.profile_user_xp == 0) {
					currmultiplierxp = 0;
					loadingScript.profile_user_xp = 0;
				}
				else {
					int currmultiplierxp_adjusted = PlayerPrefs.GetInt("Loot") - currmultiplierxp;
					currmultiplierxp = currmultiplierxp_adjusted;
					loadingScript.profile_user_xp = currmultiplierxp_adjusted;
				}
			}
		}
	}
	
	
	// should be called after victory or defeat of each race
	public void refreshMultiplierXP() {
		
		int lootvalue = PlayerPrefs.GetInt("Loot");
		// A tie counts as a victory here, and a negative loot value adds nothing.
		if(PlayerPrefs.GetInt("Score") >= PlayerPrefs.GetInt("Op_Score")) {
			if (lootvalue <= 0){ lootvalue = 0; }
			currmultiplierxp += lootvalue;
			Debug.Log("LOOT: refreshxp,   victory! - add loot "+lootvalue+". Total XP is "+currmultiplierxp);
		}
		else {
			int xpAfterLoss = currmultiplierxp;
			int lostXP = 0;
			xpAfterLoss -= lootvalue;
			
			// If the loss would take XP to zero or below, XP is clamped to 0 and Loot is rewritten
			// to what was actually lost: 30 XP losing 50 stores a Loot of 30. A smaller loss is
			// taken from XP and leaves Loot as it is.
			if(xpAfterLoss <= 0) {
				lostXP = lootvalue + xpAfterLoss;
				currmultiplierxp = 0;
				
				PlayerPrefs.SetInt("Loot", lostXP);
				Debug.Log("LOOT: refreshxp " + PlayerPrefs.GetInt("Loot"));
			}
			else {
				currmultiplierxp = xpAfterLoss;
			}
			Debug.Log("LOOT: refreshxp,   defeat - sub loot "+lootvalue+". Total XP is "+currmultiplierxp);
		}
		
		// The profile XP always ends equal to the updated static XP.
		loadingScript.profile_user_xp = currmultiplierxp;
	}
	
	public void setShowMultiplierStatus(bool _status) {
		showMultiplierStatus = _status;
	}

	
	public void setShowLootResultStatus(bool _status) {
		if(_status == false) {
			// Turning the banner off clears the guard, so the next showing rereads PlayerPrefs and
			// plays the sound again.
			doonceLootResultStatus = false;
		}
		showLootResultStatus = _status;
	}
	
	public void setShowLootBonusStatus(bool _status) {
		// Each call with true applies the loot once more, so calling it twice in a row changes XP
		// twice.
		showLootBonusStatus = _status;
		
		if(showLootBonusStatus) {
			
			// Refresh multiplier xp after a match
			refreshMultiplierXP();
		}
	}
	
	/// <summary>
	/// Draws the post-race banner; the first call per showing captures loot and both scores and
	/// starts the sound. A tie takes the defeat branch here.
	/// </summary>
	void showLootResultBar() {
		
		if(false == doonceLootResultStatus) {
			doonceLootResultStatus = true;
			GameObject goFX = GameObject.FindGameObjectWithTag("gamesoundfx");
			if(null != goFX) {
				goFX.GetComponent<gameSoundFXScript>().playTransitionSound();
			}
			
			currLootForLootResult = PlayerPrefs.GetInt("Loot");
			opponent_score_forLootResult = PlayerPrefs.GetInt("Op_Score");
			currScoreForLootResult = PlayerPrefs.GetInt("Score");
			
			if(loadingScript.isOffline) {
				// Offline, the stored target stands in for the opponent's score and is raised to
				// the player's score when beaten.
				opponent_score_forLootResult = PlayerPrefs.GetInt("Offline_TargetScore");
				if(currScoreForLootResult > opponent_score_forLootResult) {
					// TARGET SCORE adjusts
					PlayerPrefs.SetInt("Offline_TargetScore", currScoreForLootResult);
				}
			}

			if(currScoreForLootResult > opponent_score_forLootResult) {
				audio.clip = victoryaudio;
				if(!audio.isPlaying) {
					audio.Play();
				}
			}
			else {
				audio.clip = defeataudio;
				if(!audio.isPlaying) {
					audio.Play();
				}
			}
		}
		
		
		
		// Offline, nothing is drawn after the one-time setup above.
		if(loadingScript.isOffline) {
			
		}
		else {
			// Eases the banner's y from above the screen toward 2% of screen height.
			topLootBarYOffset += ( (Screen.height * 0.02f) - topLootBarYOffset) * 0.95f*Time.deltaTime * 2f;
			
			// panel
			GUI.DrawTexture(new Rect(0, topLootBarYOffset,
									 Screen.width,
									 Screen.height * 0.10f), barPanelBG);
			
			if(currScoreForLootResult > opponent_score_forLootResult) {
				// labels
				GUI.Label(new Rect(0-Screen.width * 0.12f, topLootBarYOffset,
								   Screen.width,
								   Screen.height * 0.08f), "Victory!", lootBonusStyle);
				GUI.Label(new Rect(0, topLootBarYOffset,
								   Screen.width,
								   Screen.height * 0.08f), "              +" +
								   currLootForLootResult +  "xp", lootBonusVictoryStyle);				
				// Placed at 3.9 times the banner offset, so this label slides in with the panel.
				GUI.Label(new Rect(0, topLootBarYOffset * 3.9f,
								   Screen.width,
								   Screen.height * 0.095f), "Target Score: " +
									opponent_score_forLootResult, lootBonusTargetScoreStyle);
			}
			else {
				// labels
				GUI.Label(new Rect(0-Screen.width * 0.12f, topLootBarYOffset,
								   Screen.width,
								   Screen.height * 0.08f), "Defeat!", lootBonusStyle);
				GUI.Label(new Rect(0, topLootBarYOffset,
								   Screen.width,
								   Screen.height * 0.08f), "              -" + currLootForLootResult +  "xp", lootBonusDefeatStyle);				
				GUI.Label(new Rect(0, topLootBarYOffset * 3.9f,
								   Screen.width,
								   Screen.height * 0.095f), "Target Score: " +
									opponent_score_forLootResult, lootBonusTargetScoreStyle);
			}
		}
		
	}
	
	/// <summary>
	/// Call before the banner is shown again, so the one-second delay and the slide-in repeat.
	/// </summary>
	public void resetMultiplierScreens() {
		lootResultMultiplierTimer = 0;
		lootResultTimer = 0;
		topLootBarYOffset = -(Screen.height * 0.25f);
	}
	
	
	// shows the level bar
	void updateMultiplierScreen() {
		
  		// Every size is a share of the screen, so the bar scales with resolution.
  		int posX = Mathf.RoundToInt(Screen.width * 0.00f);
		int posY = Mathf.RoundToInt(Screen.height * 0.08f);
		int width = Mathf.RoundToInt(Screen.width * 0.325f);
		int height = Mathf.RoundToInt(Screen.height * 0.015f);
		
		float ratio = 1;
		int ratioWidth = Mathf.RoundToInt(width * ratio);
		
		
		GameObject goCar = GameObject.FindGameObjectWithTag("Player");
		if(null != goCar) {
			// When the Player-tagged car reports game over, the bar moves down from 8% to 15% of
			// the height.
			if(goCar.GetComponent<playerCarScript>().getGameOverStatus()) {
				posY = Mathf.RoundToInt(Screen.height * 0.15f);
			}
		}
		
		
		// Level and XP are reloaded from the profile on every GUI pass, and checkMultiplierValues
		// may level the player up during drawing.
		currMultiplierLevel = loadingScript.profile_user_level;
		currmultiplierxp = loadingScript.profile_user_xp;
		
		if(currmultiplierxp <= 0) {
			currmultiplierxp = 0;
		}
		checkMultiplierValues();
		
		// Below level 19 the limit is the table entry; from 19 on the formula limit from
		// checkMultiplierValues stands.
		if(currMultiplierLevel < 19) {
			currmultiplierxpLimit = multiplierXPLevelValues[currMultiplierLevel];
		}
		
		
		// Example: 120 of 240 XP gives 0.5, so the yellow fill covers half the black bar.
		ratio = (float)currmultiplierxp/currmultiplierxpLimit;
		ratioWidth = Mathf.RoundToInt(width * ratio);
		
		// 0,0 position
		float panelWidth = (387f / Screen.width) * Screen.width * ((Screen.width * 0.5f)/399f);
		float panelHeight = (97f / Screen.height) * Screen.height * ((Screen.height * 0.5f) / 638f);
		
		
		// background
		GUI.Box(new Rect(posX + Screen.width * 0.13f, posY + Screen.height * 0.015f,
			width, height), "", blackGUIStyle);
		GUI.Box(new Rect(posX + Screen.width * 0.13f, posY + Screen.height * 0.015f,
			ratioWidth, height), "", yellowGUIStyle);

		GUI.DrawTexture(new Rect(posX,
								 posY,
								 panelWidth,
								 panelHeight), darkPanel);
		
		// text
		GUI.Label(new Rect(posX + Screen.width * 0.15f,
			posY + Screen.height * 0.025f, 
			Mathf.RoundToInt(Screen.width * 0.27f), height),
			currmultiplierxp +"/"+currmultiplierxpLimit, barXPStyle);

		GUI.Label(new Rect(posX + Screen.width * 0.007f,
			posY + Screen.height * 0.04f,
			Mathf.RoundToInt(Screen.width * 0.27f), height),
			currMultiplierLevel+"x", barStyle);
		
	}
	
	public static void setGreyPatchStatus(bool _status) {
		greyPatchStatus = _status;
	}
	
	void OnGUI() {
		
		// Story mode or a recommendation screen hides every overlay drawn here.
		if(loadingScript.storyModeStatus) {
			return ;
		}
		
		if(loadingScript.showRecommendation) {
			return ;
		}
		
		if(showLootResultStatus) {
			// show loot xp added or deducted
			showLootResultBar();
		}
		
		if(showMultiplierStatus) {
			updateMultiplierScreen();
		}
		
		// Drawn last, so the grey layer and the tutorial image cover the bars.
		if(greyPatchStatus) {
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), greyPatch);
			GUI.DrawTexture(new Rect(Screen.width *0.2f,Screen.height*0.2f,
									 Screen.width * 0.7f, Screen.width * 0.7f *0.918f), tutorial_topbar);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		// timer to show multiplier/xp bar
		if(showLootResultStatus) {
			// After one second of the banner the level bar is switched on; the timer then stays at
			// 1 until resetMultiplierScreens clears it.
			if(lootResultTimer >= 1) {
				lootResultTimer = 1;
				// load multiplier xp bar
				setShowMultiplierStatus(true);
			}
			else {
				lootResultTimer += Time.deltaTime;
			}
		}
	}
}
