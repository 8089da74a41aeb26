/*
 * Runs the in-game heads-up display: score top bar, start countdown, floating "+score" popups,
 * speed feedback, powerup icons, opponent pin panel, frenzy combo counter, progress bars, pause
 * controls and one-time tutorial overlays. Start finds tagged scene objects (powerups module, boss
 * object, achievements module, player car), clones GUIText labels and progress-bar prefabs, and
 * loads saved coins, mechanic option and tutorial flags from PlayerPrefs. Each frame, Update
 * advances timers, Escape handling and tutorial triggers, and OnGUI draws from that same state in
 * immediate mode. Other scripts push data in through the public setters and trigger methods, and
 * read score, pause, coin and tutorial state back through the getters.
 */
using UnityEngine;

public class ingameHud : MonoBehaviour {

	/// <summary>
	/// Display speed. setSpeedValue overwrites it with a rounded value, triggerSpeedFb adds 10 to
	/// it, and setSpeedOnTouchInput reads it to build originalSpeed.
	/// </summary>
	float speedValue=40;
	/// <summary>
	/// Only stored and returned through setMultiplierValue and getMultiplierVal.
	/// </summary>
	int multiplierVal=2;
	
	public GameObject speedoBG;
	public GameObject speedoNeedle;

	public GUIStyle frenzyLabelStyleBig;
	public GUIStyle frenzyLabelStyle;

	public AudioClip frenzyCarHitSound;
	/// <summary>
	/// Rises by 0.02 for each frenzy takedown in triggerAddScore. A score added outside frenzy mode
	/// resets it to 0.5.
	/// </summary>
	private float frenzyCarCrashSoundPitch=0.5f;

	public GUIStyle speedIncStyle;
	public GUIStyle pauseButtonStyle;
	public GUIStyle playButtonStyle;
	public GUIStyle addScoreStyle;

	public Texture magnetHud;
	public Texture shieldHud;

	public Texture starBGHud; //top bar icons

	public Texture greyPatch;

	public Texture tutorial_ingamefirsttime;
	public Texture tutorial_initialstart;
	public Texture tutorial_frenzy1;
	public Texture tutorial_frenzy2;
	public Texture tutorial_frenzy3;
	public Texture tutorial_magnet;
	public Texture tutorial_repair;
	public Texture tutorial_shield;
	public Texture tutorial_endoffrenzy;
	public Texture tutorial_startofboss;
	
	/// <summary>
	/// Per-tutorial progress. 0 means the trigger is armed, 1 means it fired this session, and -1
	/// means it was dismissed. PlayerPrefs receives -1 when a tutorial fires, so on later runs the
	/// ==0 trigger checks never pass again.
	/// </summary>
	int tutorialStatus_ingamefirsttime;
	int tutorialStatus_initialstart;
	int tutorialStatus_frenzy1;
	int tutorialStatus_frenzy2;
	int tutorialStatus_frenzy3;
	int tutorialStatus_magnet;
	int tutorialStatus_repair;
	int tutorialStatus_shield;
	int tutorialStatus_endoffrenzy;
	int tutorialStatus_startofboss;

	public Texture darkPanelBG;

	public Texture frenzyRush;
	public Texture healthFx;

	public GUIStyle errorMsgStyle;
	public GUIStyle errorMsgBGStyle;
	public GUIStyle okButtonStyle;
	public Texture backPanel;

	//score variables
	string scoretext=string.Empty;
	string goldCoinsText=string.Empty;
	public int gameScore=0;

	bool feedback_nearmiss=false;
	float fb_timer_nearmiss=0;
	/// <summary>
	/// Seconds the near-miss flag stays set before OnGUI clears it.
	/// </summary>
	public float nearMissTime=1.0f;
	/// <summary>
	/// Seconds the "+Speed" banner stays up after triggerSpeedFb.
	/// </summary>
	public float speedFbTime=3.0f;

	int nearmiss_xpos, nearmiss_ypos;

	Vector3 _pos;
	
	public GUIStyle topBarTextStyle; //style of stats bar on top related to "Score".
	public GUIStyle topBarOppScoreStyle;

	public GUIStyle pinFeedbackStyle;
	public GUIStyle pinNameStyle;
	public GUIStyle pinScoreStyle;

	public Texture tickTex;

	public GUIText guiObjScore;
	public GUIText guiObjGoldCoins;

	public GUIText guiscoreAdd;
	public GUIText guiStartGame;
	public GUIText guiSpeedFb;
	public Texture guiScorePinEmptyTexture;

	GUIText label_addscore;
	GUIText label_startgame;
	GUIText label_speedFb;

	GUITexture topStatsBar;

	public GameObject progressBar;
	GameObject normalPhasePB;
	GameObject buildUpPhasePB;
	GameObject healthBar;
	GameObject frenzyBar;

	public Texture backButtonTexture;
	public Texture goldCoinTexture;

	public GUIStyle missBoxStyle;
	public GUIStyle goldCoinStyle;

	GameObject playerCarObjRef;

	string addscoretext=string.Empty;

	GameObject coinsModRef;

	bool startgamestatus=false;

	public Texture statsBar;

	public GUIStyle styleMultiplier;

	GameObject achvObjRef;

	float multiplierValInGame=1;

	GameObject powerupObjRef;
	GameObject bossObjRef;

	string startgametext=string.Empty;
	float startgamedelay=0;

	bool countdowntimerstatus=false;
	float countdowntimer=0.0f;

		
	float speedoRotVal=0;

	bool gameScoreShowStatus=false;
	bool goldCoinsScoreShowStatus=false;

	string pin_name=string.Empty;
	int pin_score=0;
	bool showPinsStatus=false;
	int pinTextureId=0;
	/// <summary>
	/// Remaining points shown on the pin panel. triggerPins starts it at the pin's score, and OnGUI
	/// lowers it as gameScore grows.
	/// </summary>
	int curr_pin_targetScore=0;

	bool pinTimerStatus=false;
	float pinTimer=0.0f;

	bool speedFbShowStatus=false;
	float speedFbDeltaTime;

	float touchSpeedInc=0.0f;

	float originalSpeed;

	bool healthBarShowStatus=false;
	bool frenzyBarShowStatus=false;

	bool normalmeterShowStatus=false;

	bool feedbackAddScore=false;

	Vector3 addScorePos;
	/// <summary>
	/// Upward drift of the "+score" popup in pixels. It grows at 30 per second and is capped at
	/// 100.
	/// </summary>
	float yDeltaaddScore=0;

	/// <summary>
	/// Consecutive cars hit during frenzy mode. It scales the frenzy score and is shown in the
	/// combo text. It resets to 0 when a score arrives outside frenzy mode.
	/// </summary>
	int frenzyCarTakeDown=0;

	/// <summary>
	/// Car frenzy multiplier read from playerCarScript. triggerAddScore refreshes it on every call,
	/// and drawFrenzyComboText shows it.
	/// </summary>
	int _carprop_frenzy_multiplier=0;

	int goldCoinsNum=0;
	/// <summary>
	/// Holds -1 until Start reads the saved option. A saved 0, which is also what a missing key
	/// returns, is promoted to 1.
	/// </summary>
	int mechanicOption=-1;

	int patternShowNum=0;

	bool backbuttonShowStatus=false;

	float fillPercentile=0.01f;

	float feedbackAddScoreDelta=0;
	
	Vector3 playerCarPos;

	bool topBarShowStatus=false;

	public float feedbackAddTime=3;

	bool pinFeedbackStatus=false;
	float pinFeedbackDelta=0;

	bool healthfxstatus=false;

	float newalpha=0;

	Vector3 fillVec;

	bool touchDownStatus=false;
	Vector3 addScoreLabelPos;

	bool pauseGameStatus=false;

	/// <summary>
	/// Static, so it is shared by every instance and readable by other scripts. It gates both the
	/// grey overlay and the tutorial textures. Raising a tutorial sets it, and a tap or
	/// loadingScript.showExit clears it.
	/// </summary>
	public static bool showTutorialStatus=false;

	float tutorialTimer=0;

	bool showTut_ingamefirsttime=false;

	bool showTut_initialstart=false;

	bool showTut_frenzy1=false;

	bool showTut_frenzy2=false;

	bool showTut_frenzy3=false;

	bool tutorialInProgressStatus=false;

	bool showTut_magnet=false;

	bool showTut_shield=false;

	bool showTut_repair=false;

	bool showTut_endoffrenzy=false;

	bool showTut_startofboss=false;

	Matrix4x4 baseMatrix;

	Vector2 pivotPoint;
	/// <summary>
	/// Screen x of the "New High Score!" label. It starts 1.5 screen widths to the right,
	/// off-screen, and drawNewHighScore slides it in.
	/// </summary>
	int rotAngle=0;

	bool magnetBlinkStatus=false;
	float magnetblinkdelaytimer=0;

	bool shieldBlinkStatus=false;
	float shieldblinkdelaytimer=0;

	bool dooncePauseEscStatus=false;

	float pinXVal=0;

	/// <summary>
	/// Initialised from Screen.width when the component is created, so it uses the resolution at
	/// that moment.
	/// </summary>
	float highScoreXOffset=Screen.width*1.5f;

	bool showNewHighScoreStatus=false;
	float newhighscoretimer=0;
	bool doonceHighScore=false;

	float blinkFrenzyCrashTimer=0;

	bool showInsufficientFundsStatus=false;
	bool okButtonStatus=false;

	// Use this for initialization
	void Start () {

		speedoBG.SetActive(false);
		speedoNeedle.SetActive(false);

		powerupObjRef=GameObject.FindGameObjectWithTag("powerupsMod");
		bossObjRef=GameObject.FindGameObjectWithTag("bossObj");

		initLabels();

		initPBNormalPhase();
		setProgressBarForNormalPhase(true);

		initPBBuildUpPhase();
		setProgressBarForBuildUpPhase(false);
		setValForPBBuildUpPhase(0);

		loadGoldCoinsCount();

		//helthbar and frenzy bar
		initHealthBar();
		initFrenzyBar();
		setProgressBarForHealthBar(true);
		setProgressBarForFrenzyBar(false);

		// PlayerPrefs.GetInt returns 0 for a missing key, so a fresh install also ends up with
		// option 1.
		mechanicOption=PlayerPrefs.GetInt("MechanicOption");
		if(mechanicOption==0){
			mechanicOption=1;
		}

		achvObjRef=GameObject.FindGameObjectWithTag("achvMod");

		adjustFontSizes();

		// The first run is detected by this key being 0. On that run every tutorial flag is
		// written as 0, and the fields keep their default 0, so all tutorials are armed. Later
		// runs load the stored flags instead.
		int _chkFirstTimeTutorial=PlayerPrefs.GetInt("chkFirstTimeTutorial");
		tutorialInProgressStatus=true;

		if(_chkFirstTimeTutorial==0){
			Debug.Log("first time tutorial");
			_chkFirstTimeTutorial=1;
			PlayerPrefs.SetInt("chkFirstTimeTutorial",1);

			tutorialInProgressStatus=true;
			
			PlayerPrefs.SetInt("tutorialStatus_ingamefirsttime",0);
			PlayerPrefs.SetInt("tutorialStatus_initialstart",0);
			PlayerPrefs.SetInt("tutorialStatus_frenzy1",0);
			PlayerPrefs.SetInt("tutorialStatus_frenzy2",0);
			PlayerPrefs.SetInt("tutorialStatus_frenzy3",0);
			PlayerPrefs.SetInt("tutorialStatus_magnet",0);
			PlayerPrefs.SetInt("tutorialStatus_repair",0);
			PlayerPrefs.SetInt("tutorialStatus_shield",0);
			PlayerPrefs.SetInt("tutorialStatus_endoffrenzy",0);
			PlayerPrefs.SetInt("tutorialStatus_startofboss",0);
		}
		else{
			
			tutorialStatus_ingamefirsttime=PlayerPrefs.GetInt("tutorialStatus_ingamefirsttime");
			tutorialStatus_initialstart=PlayerPrefs.GetInt("tutorialStatus_initialstart");
			tutorialStatus_frenzy1=PlayerPrefs.GetInt("tutorialStatus_frenzy1");
			tutorialStatus_frenzy2=PlayerPrefs.GetInt("tutorialStatus_frenzy2");
			tutorialStatus_frenzy3=PlayerPrefs.GetInt("tutorialStatus_frenzy3");
			tutorialStatus_magnet=PlayerPrefs.GetInt("tutorialStatus_magnet");
			tutorialStatus_repair=PlayerPrefs.GetInt("tutorialStatus_repair");
			tutorialStatus_shield=PlayerPrefs.GetInt("tutorialStatus_shield");
			tutorialStatus_endoffrenzy=PlayerPrefs.GetInt("tutorialStatus_endoffrenzy");
			tutorialStatus_startofboss=PlayerPrefs.GetInt("tutorialStatus_startofboss");
			
		}

		// This needs a scene object tagged "Player" that carries playerCarScript. Without it, this
		// line throws, and so do most per-frame methods.
		playerCarObjRef=GameObject.FindGameObjectWithTag("Player");
		_carprop_frenzy_multiplier=playerCarObjRef.GetComponent<playerCarScript>().getCarFrenzyMultiplier();
	}

	/// <summary>
	/// Only screens at least 640 pixels wide are changed. Smaller screens keep the sizes set on the
	/// styles. The first branch fixes the base size: 35 below 1080 pixels wide and 45 at or above
	/// it. For example, an 800-pixel-wide screen gives the error style 28, the OK, top-bar,
	/// pin-score, multiplier and speed styles 35, the speed style then 80, and the frenzy styles 35
	/// and 55. If the font fails to load, only the add-score sizes change.
	/// </summary>
	void adjustFontSizes(){

		if(Screen.width>=640){
			Font _loadedFont=(Font)Resources.Load("KOMIKAX_ 45");
			int _fontSizeVal=45;
			if(Screen.width<1080){
				addScoreStyle.fontSize=50;
				label_addscore.fontSize=55;
				_fontSizeVal=35;
			}
			else{
				addScoreStyle.fontSize=70;
				label_addscore.fontSize=100;
				_fontSizeVal=45;
			}

			if(_loadedFont!=null){
				Debug.Log("ingamehud - BIG SCREEN: Adjust font size to 45");
				errorMsgStyle.font=_loadedFont;
				errorMsgStyle.fontSize=_fontSizeVal-7;
				okButtonStyle.font=_loadedFont;
				okButtonStyle.fontSize=_fontSizeVal;

				topBarTextStyle.font=_loadedFont;
				topBarTextStyle.fontSize=_fontSizeVal;
				topBarOppScoreStyle.font=_loadedFont;
				topBarOppScoreStyle.fontSize=_fontSizeVal;
				pinNameStyle.font=_loadedFont;
				// The pin name keeps size 20 at every width, unlike the other styles.
				pinNameStyle.fontSize=20;
				pinScoreStyle.font=_loadedFont;
				pinScoreStyle.fontSize=_fontSizeVal;

				frenzyLabelStyle.font=_loadedFont;
				frenzyLabelStyleBig.font=_loadedFont;

				styleMultiplier.font=_loadedFont;
				styleMultiplier.fontSize=_fontSizeVal;
				speedIncStyle.font=_loadedFont;
				speedIncStyle.fontSize=_fontSizeVal;
				addScoreStyle.font=_loadedFont;

				if(Screen.width<1080){

					addScoreStyle.fontSize=50;
					label_addscore.fontSize=55;
					_fontSizeVal=35;


					speedIncStyle.fontSize=80;
					
					frenzyLabelStyle.fontSize=35;
					frenzyLabelStyleBig.fontSize=55;

				}
				else{
					
					// drawFrenzyComboText tests frenzyLabelStyle.fontSize==60 to tell that this
					// large-screen branch ran and lays out its panel to match.
					frenzyLabelStyle.fontSize=60;
					frenzyLabelStyleBig.fontSize=75;
					speedIncStyle.fontSize=120;
					addScoreStyle.fontSize=70;
					label_addscore.fontSize=100;
					_fontSizeVal=45;
				}
			}
			else{
				Debug.Log("ingamehud - BIG SCREEN font not loaded");
			}
		}
	}

	public int getGoldCoinsCount(){
		return goldCoinsNum;
	}

	/// <summary>
	/// Replaces gameScore with the saved "Score" value and refreshes the cached score text.
	/// </summary>
	public void loadScore(){
		gameScore=PlayerPrefs.GetInt("Score");
		setGameScore(gameScore);
	}

	/// <summary>
	/// Reads the saved "TotalGold" total. Coins added later through updateGoldCoinsScore are kept
	/// in memory only, until saveGoldCoinsCount is called.
	/// </summary>
	public void loadGoldCoinsCount(){
		goldCoinsNum=PlayerPrefs.GetInt("TotalGold");
		setGoldCoinsScore(goldCoinsNum);
	}

	//Multiplier
	public void setMultiplierValue(int _val){
		multiplierVal=_val;
	}

	public int getMultiplierVal(){
		return multiplierVal;
	}

	// label
	void initLabels(){
		Vector3 textPos = new Vector3(-1f, 1f,0);

		//addscore
		label_addscore=(GUIText)Instantiate(guiscoreAdd);
		int goldScoreVal=10;
		
		addscoretext="+"+goldScoreVal;
		textPos=new Vector3(-1f, 1f,0);
		
		label_addscore.text=addscoretext;
		label_addscore.transform.position = textPos;
		label_addscore.material.color = Color.white;

		//start game text
		label_startgame=(GUIText)Instantiate(guiStartGame);
		label_startgame.text=string.Empty;
		label_startgame.transform.position = textPos;
		label_startgame.material.color = Color.white;
		label_startgame.alignment = TextAlignment.Center;
		
		Vector2 testPixelOffset=new Vector2();
		testPixelOffset.x=Screen.width/2;
		testPixelOffset.y=-Screen.height/2+100;
		
		label_startgame.pixelOffset=testPixelOffset;


		//feedback for speeding up
		label_speedFb=(GUIText)Instantiate(guiSpeedFb);
		label_speedFb.text="+Speed";
		label_speedFb.transform.position = textPos;
		label_speedFb.material.color = Color.white;
		label_speedFb.alignment = TextAlignment.Center;

		testPixelOffset=new Vector2();
		testPixelOffset.x=-1000f+Screen.width/2;
		testPixelOffset.y=-Screen.height/2+100;
		
		label_speedFb.pixelOffset=testPixelOffset;
	}

	/// <summary>
	/// Sets the start countdown back to its beginning, so the next updateStartGame call counts from
	/// 3 again and re-triggers the achievements panel.
	/// </summary>
	public void resetStartGameTextRoutine(){
		startgamedelay=0;
		label_startgame.text=string.Empty;
		startgamestatus=false;
	}

	/// <summary>
	/// Passing true restarts this countdown from zero. It runs separately from the updateStartGame
	/// sequence but writes the same startgametext.
	/// </summary>
	public void showCountdownTimer(bool _status){
		countdowntimerstatus=_status;
		if(countdowntimerstatus){
			countdowntimer=0;
		}
	}

	/// <summary>
	/// Maps elapsed seconds to text: 0 to 1 shows "3", up to 2 shows "2", up to 3 shows "1", and up
	/// to 4 shows "GO!". For example, at 2.5 seconds the text is "1". After 4 seconds the text is
	/// cleared and the countdown stops itself.
	/// </summary>
	void updateCountdownTimer(){
		if(countdowntimerstatus){
			countdowntimer+=Time.deltaTime;

			if((countdowntimer>=0)&&(countdowntimer<=1)){
				startgametext=string.Empty+3;
			}
			else if((countdowntimer>1) && (countdowntimer<=2)){
				startgametext=string.Empty+2;
			}
			else if((countdowntimer>2) && (countdowntimer<=3)){
				startgametext=string.Empty+1;
			}
			else if((countdowntimer>3) && (countdowntimer<=4)){
				startgametext="GO!";
			}
			else{
				startgametext=string.Empty;
				countdowntimerstatus=false;
			}
		}
	}

	/// <summary>
	/// Meant to be polled once per frame. It returns false while counting down and true once
	/// finished or skipped. A skip hides the label and resets the delay but leaves startgamestatus
	/// as it was. A full run sets startgamestatus to true, which enables the speedometer and stops
	/// OnGUI drawing the start text.
	/// </summary>
	public bool updateStartGame(bool _skip){

		if(_skip){
			startgametext=string.Empty;
			Vector2 offScreenOffset=new Vector2(-1000f,0);
			label_startgame.pixelOffset=offScreenOffset;

			startgamedelay=0;

			Debug.Log("----------------wasting time before start!");
			
			return true;
		}
		
		// A delay of exactly zero marks the first call of a sequence, so the achievements panel
		// opens once per countdown.
		if((startgamedelay==0) && (achvObjRef!=null)){
			achvObjRef.GetComponent<achvScript>().triggerAchvPanel();
		}

		startgamedelay+=Time.deltaTime;

		// Cleared on every call and set again only in the final branch. A countdown that is still
		// running therefore always reports that the game has not started.
		startgamestatus=false;
		if((startgamedelay>=0)&&(startgamedelay<=1)){
			startgametext=string.Empty+3;
			return false;
		}
		else if((startgamedelay>1) && (startgamedelay<=2)){
			startgametext=string.Empty+2;
			return false;
		}
		else if((startgamedelay>2) && (startgamedelay<=3)){
			startgametext=string.Empty+1;
			return false;
		}
		else if((startgamedelay>3) && (startgamedelay<=4)){
			startgametext="GO!";
			return false;
		}
		else{
			startgametext=string.Empty;
			Vector2 offScreenOffset=new Vector2(-1000f,0);
			label_startgame.pixelOffset=offScreenOffset;

			startgamedelay=0;

			startgamestatus=true;

			//trigger ingamefirsttime tutorial here
			showTut_ingamefirsttime=false;
			showTutorialStatus=false;
			// The saved flag becomes -1 as soon as the tutorial fires, so it will not show on a
			// later run even if the player never dismisses it now.
			if(tutorialStatus_ingamefirsttime==0){
				tutorialStatus_ingamefirsttime=1;
				PlayerPrefs.SetInt("tutorialStatus_ingamefirsttime",-1);
				showTut_ingamefirsttime=true;
				showTutorialStatus=true;
				Debug.Log("TUTORIAL - first time ingame");
			}
			
			return true;
		}
	}

	//Updates for InGame UI Elements

	//Multiplier
	public void setIngameMultiplierValue(float _val){
		multiplierValInGame=_val;
	}

	/// <summary>
	/// When a powerup is active and more than 70 percent of its time has passed, the blink timer
	/// cycles from 0 up to 0.2 seconds. OnGUI draws the icon only while the timer is at least 0.1,
	/// which gives roughly 0.1 seconds visible and 0.1 seconds hidden. This needs powerupObjRef,
	/// which Start found by tag.
	/// </summary>
	void updatePowerUpHudFX(){
		//magnet
		if(powerupObjRef.GetComponent<powerupsScript>().getMagnetPowerupStatus() && powerupObjRef.GetComponent<powerupsScript>().getMagnetTimeInPercentile() > 70f){
			magnetBlinkStatus=true;

			if(magnetblinkdelaytimer>=0.2f){
				magnetblinkdelaytimer=0;
			}
			else{
				magnetblinkdelaytimer+=Time.deltaTime;
			}
		}
		else{
			magnetBlinkStatus=false;
		}

		//shield
		if(powerupObjRef.GetComponent<powerupsScript>().getShieldPowerupStatus() && powerupObjRef.GetComponent<powerupsScript>().getShieldTimeInPercentile() > 70f){
			shieldBlinkStatus=true;

			if(shieldblinkdelaytimer>=0.2f){
				shieldblinkdelaytimer=0;
			}
			else{
				shieldblinkdelaytimer+=Time.deltaTime;
			}
		}
		else{
			shieldBlinkStatus=false;
		}
	}
	/// <summary>
	/// Looks up the player again every frame and does nothing once the game is over. While the back
	/// button is shown, each Escape release flips pauseGameStatus.
	/// </summary>
	void updateAndroidBackKey(){
		
		playerCarObjRef=GameObject.FindGameObjectWithTag("Player");

		if(playerCarObjRef.GetComponent<playerCarScript>().getGameOverStatus()){
			return;
		}

		if(pauseGameStatus){
			if((Input.GetKeyUp(KeyCode.Escape)) && (!dooncePauseEscStatus)){
				// dooncePauseEscStatus is set here and no code in this class clears it, so this
				// paused-state branch acts on at most one Escape per instance.
				dooncePauseEscStatus=true;

				if(pauseGameStatus==false){
					pauseGameStatus=true;
				}
				else{
					pauseGameStatus=false;
				}
			}
		}

		if(backbuttonShowStatus){

			float _padding=Screen.width/10;
			float _heightVal=Screen.height/10;
			
			if((Input.GetKeyUp(KeyCode.Escape))){
				
				if(pauseGameStatus==false){
					pauseGameStatus=true;
				}
				else{
					pauseGameStatus=false;
				}
			}
		}
	}

	/// <summary>
	/// pinTimer runs for 3 seconds while pinTimerStatus is set. Then the timer stops and pinXVal
	/// jumps off-screen to 1.5 screen widths.
	/// </summary>
	void updatePins(){
		if(pinTimerStatus){
			if(pinTimer>=3){
				pinTimer=0;
				pinTimerStatus=false;
				pinXVal=Screen.width*1.5f;
			}
			else{
				pinTimer+=Time.deltaTime;
			}
		}

		if(pinTimerStatus){
			//slide in to normal position
			pinXVal+=((0-pinXVal)*1.0f*Time.deltaTime);
		}
		else{
			//slide out the panel
			pinXVal+=((Screen.width*1.5f-pinXVal)*1.0f*Time.deltaTime);
		}


	}

	// Update is called once per frame
	void Update () {
		if(loadingScript.isOffline){
			checkForNewHighScore();
		}

		updatePins();
		updateAndroidBackKey();

		updateTutorialScreens();

		updatePowerUpHudFX();

		updateCountdownTimer();
	}

	/// <summary>
	/// Hides the dial while paused (unless the game is over or the pause confirm is up) and before
	/// the start countdown finishes. Otherwise the dial is rescaled by a common 0.4 factor.
	/// </summary>
	void updateSpeedoMeter(){
		if((pauseGameStatus && !playerCarObjRef.GetComponent<playerCarScript>().getGameOverStatus() && !loadingScript.showPauseConfirm) || !startgamestatus){
			speedoBG.SetActive(false);
			speedoNeedle.SetActive(false);

			return;
		}

		speedoBG.SetActive(true);
		speedoNeedle.SetActive(true);

		float _defaultmultScaleVal=0.4f;
		
		speedoBG.transform.localScale=new Vector3(1.8f*_defaultmultScaleVal,1.2f*_defaultmultScaleVal,1.0f*_defaultmultScaleVal);
		speedoNeedle.transform.localScale=new Vector3(0.23f*_defaultmultScaleVal,1.0f*_defaultmultScaleVal,1.0f*_defaultmultScaleVal);

		float _maxTouchSpeedSupported=playerCarObjRef.GetComponent<playerCarScript>().getmaxTouchSpeedInc();

		// The needle angle falls linearly with the touch speed increase. A value of 0 gives 120
		// degrees and a value of 1 gives 50 degrees around the z axis.
		speedoRotVal=120-(touchSpeedInc*70);
		
		speedoNeedle.transform.rotation=Quaternion.Euler(new Vector3(0,0,speedoRotVal));
	}

	//progress bar methods for health and frenzy
	public void initHealthBar(){
		float _width=Screen.width/4.5f;
		float _height=Screen.height*.125f;
		healthBar=(GameObject)Instantiate(progressBar);
		healthBar.GetComponent<progressBarScript>().initProgressBar(new Vector2(Screen.width*.5f-_width/2,Screen.height*.82f),
		                                                            new Vector2(_width,_height),0);

		healthBar.GetComponent<progressBarScript>().setProgressBarActiveStatus(false);
		healthBar.GetComponent<progressBarScript>().setValForProgressBar(100);
			
	}

	/// <summary>
	/// Same size and starting position as the health bar but passes 1 as the last init argument.
	/// setValForFrenzyBar later moves it to the right side.
	/// </summary>
	public void initFrenzyBar(){
		float _width=Screen.width/4.5f;
		float _height=Screen.height*.125f;
		frenzyBar=(GameObject)Instantiate(progressBar);
		frenzyBar.GetComponent<progressBarScript>().initProgressBar(new Vector2(Screen.width*.5f-_width/2,Screen.height*.82f),
		                                                            new Vector2(_width,_height),1);
		frenzyBar.GetComponent<progressBarScript>().setProgressBarActiveStatus(false);
		frenzyBar.GetComponent<progressBarScript>().setValForProgressBar(100);
	}

	//normal phase
	public void initPBNormalPhase(){
		normalPhasePB=(GameObject)Instantiate(progressBar);
		normalPhasePB.GetComponent<progressBarScript>().initProgressBar(new Vector2(-1000f,Screen.height-50),
		                                                                new Vector2(Screen.width,Screen.height/11f),0);
		normalPhasePB.GetComponent<progressBarScript>().setProgressBarActiveStatus(false);
	}

	//build up phase
	public void initPBBuildUpPhase(){
		buildUpPhasePB=(GameObject)Instantiate(progressBar);
		float _barwidth=Screen.width*.35f;
		buildUpPhasePB.GetComponent<progressBarScript>().initProgressBar(new Vector2(Screen.width/6,Screen.height-250),
		                                                                 new Vector2(_barwidth,Screen.height*.35f),1);
		buildUpPhasePB.GetComponent<progressBarScript>().setProgressBarActiveStatus(false);
	}

	public void setProgressBarForHealthBar(bool _status){
		if(healthBar!=null){
			healthBar.GetComponent<progressBarScript>().setProgressBarActiveStatus(_status);
		}
	}

	public void setProgressBarForFrenzyBar(bool _status){
		if(frenzyBar!=null){
			frenzyBar.GetComponent<progressBarScript>().setProgressBarActiveStatus(_status);
		}
	}

	public void setProgressBarForNormalPhase(bool _status){
		if(normalPhasePB!=null){
			normalPhasePB.GetComponent<progressBarScript>().setProgressBarActiveStatus(_status);
		}
	}

	//set progress bar position
	public void setProgressBarPosForBuildUpPhase(Vector2 _pos){
		if(buildUpPhasePB!=null){
			_pos.x=_pos.x-buildUpPhasePB.GetComponent<progressBarScript>().getSize().x/2;
			buildUpPhasePB.GetComponent<progressBarScript>().setPosition(_pos);
		}
	}

	public void setProgressBarForBuildUpPhase(bool _status){
		if(buildUpPhasePB!=null){
			buildUpPhasePB.GetComponent<progressBarScript>().setProgressBarActiveStatus(_status);
		}
	}

	/// <summary>
	/// The null check guards only the value update. The later lines use healthBar directly, so
	/// initHealthBar must have run first. Every call also flips the bar vertically and pins it at 5
	/// percent of the width and 60 percent of the height, which overrides the position from
	/// initHealthBar.
	/// </summary>
	public void setValForHealthBar(float _val){

		if(healthBar!=null){
			healthBar.GetComponent<progressBarScript>().setValForProgressBar(_val);
		}

		playerCarObjRef=GameObject.FindGameObjectWithTag("Player");
		playerCarPos=playerCarObjRef.GetComponent<playerCarScript>().getPlayerCarPos();
		Camera _cam=Camera.main;
		
		Vector3 carScreenPos = _cam.WorldToScreenPoint(playerCarPos);
		
		healthBar.GetComponent<progressBarScript>().setVerticalFlipStatus(true);

		healthBar.GetComponent<progressBarScript>().setPosition(new Vector2(Screen.width*0.05f,Screen.height*0.6f));
	}

	/// <summary>
	/// Mirrors setValForHealthBar but pins the frenzy bar at 80 percent of the screen width. It
	/// needs initFrenzyBar to have run for the same reason.
	/// </summary>
	public void setValForFrenzyBar(float _val){

		if(frenzyBar!=null){
			frenzyBar.GetComponent<progressBarScript>().setValForProgressBar(_val);
		}

		playerCarObjRef=GameObject.FindGameObjectWithTag("Player");
		playerCarPos=playerCarObjRef.GetComponent<playerCarScript>().getPlayerCarPos();
		Camera _cam=Camera.main;
		
		Vector3 carScreenPos = _cam.WorldToScreenPoint(playerCarPos);
		
		frenzyBar.GetComponent<progressBarScript>().setVerticalFlipStatus(true);
		frenzyBar.GetComponent<progressBarScript>().setPosition(new Vector2(Screen.width*0.8f,Screen.height*0.6f));
	}

	public void setValForPBNormalPhase(float _val){
		if(normalPhasePB!=null){
			normalPhasePB.GetComponent<progressBarScript>().setValForProgressBar(_val);
		}
	}

	public void setValForPBBuildUpPhase(float _val){
		if(buildUpPhasePB!=null){
			buildUpPhasePB.GetComponent<progressBarScript>().setValForProgressBar(_val);
		}
	}

	/// <summary>
	/// Only stores the flag.
	/// </summary>
	public void setGameScoreShowStatus(bool _status){
		gameScoreShowStatus=_status;

		Vector2 _pos=new Vector2();
		_pos.x=Screen.width*0.0f;
	}

	public void setGoldCoinsScoreShowStatus(bool _status){
		goldCoinsScoreShowStatus=_status;
		Vector2 _pos=new Vector2();
		_pos.x=Screen.width*0.0f;
	}

	//overlap scores with pins
	public void setPinsShowStatus(bool _status){
		showPinsStatus=_status;
	}

	/// <summary>
	/// The pin panel counts down from _score. _textureid indexes loadingScript.neighbourProfiles
	/// when OnGUI draws the portrait. Names longer than 12 characters are cut to their first 12,
	/// and a null name throws at the Length check.
	/// </summary>
	public void triggerPins(string _name,int _score,int _textureid){
		pin_name=_name;
		pin_score=_score;
		pinTextureId=_textureid;
		curr_pin_targetScore=pin_score;

		showPinsStatus=true;

		if(pin_name.Length<12){
			pin_name=pin_name.Substring(0,pin_name.Length);
		}
		else{
			pin_name=pin_name.Substring(0,12);
		}

	}

	//showSpeedFeedback
	public void setSpeedValue(float _val){
		// Rounds to the nearest whole number, so 42.6 becomes 43.
		speedValue=Mathf.RoundToInt(_val);
	}

	/// <summary>
	/// Plays the pickup sound only if a "gamesoundfx" object exists. It then shows the banner for
	/// speedFbTime seconds and raises the shown speed by 10.
	/// </summary>
	public void triggerSpeedFb(){
		GameObject _gamesoundFxsGo=GameObject.FindGameObjectWithTag("gamesoundfx");
		if(_gamesoundFxsGo!=null){
			_gamesoundFxsGo.GetComponent<gameSoundFXScript>().playPickupSound();
		}

		speedFbShowStatus=true;
		speedValue+=10;
	}

	/// <summary>
	/// touchSpeedInc also drives the speedometer needle. originalSpeed is speedValue plus the
	/// increase, except that an input of exactly 1 adds nothing. For example, speedValue 40 with
	/// input 0.5 gives 40.5, and input 1 gives 40.
	/// </summary>
	public void setSpeedOnTouchInput(float _val){
		touchSpeedInc=_val;

		if(_val!=1){

			originalSpeed=speedValue;
			originalSpeed+=touchSpeedInc;
		}
		else{
			originalSpeed=speedValue;
		}
	}

	/// <summary>
	/// Called from OnGUI. While the banner is active, it moves the GUIText onto the screen,
	/// advances the timer, and draws "+Speed" in a band 30 percent of the screen tall, centred
	/// vertically. Otherwise it parks the label at x -1000.
	/// </summary>
	public void updateSpeedFb(){

		Vector2 targetCalcPos=new Vector2();
		
		if(speedFbShowStatus){

			targetCalcPos.x=Screen.width/2;
			targetCalcPos.y=-Screen.height/2+100;
			
			label_speedFb.pixelOffset=targetCalcPos;

			if(speedFbDeltaTime>=speedFbTime){
				speedFbDeltaTime=0;
				speedFbShowStatus=false;
			}
			else{
				speedFbDeltaTime+=Time.deltaTime;
			}
			
			GUI.Label(new Rect(0,Screen.height*0.5f-Screen.height*.15f,Screen.width,Screen.height*.3f),"+Speed",speedIncStyle);
		}
		else{
			targetCalcPos.x=-1000f;
			targetCalcPos.y=-Screen.height/2+100;
			
			label_speedFb.pixelOffset=targetCalcPos;
		}
	}

	//show hide healthbar
	public void setHealthBarShowStatus(bool _status){
		// Unlike setProgressBarForHealthBar, this does not check for null, so the bar must already
		// exist.
		healthBarShowStatus=_status;
		if(healthBarShowStatus){
			healthBar.GetComponent<progressBarScript>().setProgressBarActiveStatus(true);
		}
		else{
			healthBar.GetComponent<progressBarScript>().setProgressBarActiveStatus(false);
		}
	}

	//show hide frenzybar
	public void setFrenzyBarShowStatus(bool _status){
		frenzyBarShowStatus=_status;
		if(frenzyBarShowStatus){
			frenzyBar.GetComponent<progressBarScript>().setProgressBarActiveStatus(true);
		}
		else{
			frenzyBar.GetComponent<progressBarScript>().setProgressBarActiveStatus(false);
		}
	}

	/// <summary>
	/// Needs initPBNormalPhase to have run. The position it computes is not passed on, so only the
	/// active status changes.
	/// </summary>
	public void setNormalMeterShowStatus(bool _status){
		normalmeterShowStatus=_status;
		float _xVal=Screen.width*0.0f;
		float _yVal=0.0f;
		
		Vector2 _initpos=new Vector2(_xVal,_yVal);

		if(normalmeterShowStatus){
			normalPhasePB.GetComponent<progressBarScript>().setProgressBarActiveStatus(true);
		}
		else{
			normalPhasePB.GetComponent<progressBarScript>().setProgressBarActiveStatus(false);
		}
	}

	public int getGameScore(){
		return gameScore;
	}

	/// <summary>
	/// Also rebuilds the cached text that drawTopBar shows.
	/// </summary>
	public void setGameScore(int _score){
		gameScore=_score;
		scoretext=string.Empty+gameScore;
	}

	public void refreshGoldCoinStatus(){
		loadGoldCoinsCount();
	}


	//GoldCoin Score
	public void setGoldCoinsScore(int _score){
		goldCoinsNum=_score;
		goldCoinsText=string.Empty+goldCoinsNum;
	}

	/// <summary>
	/// Converts the world position to screen space, sets the popup text, adds the score and
	/// restarts the popup timers. Outside frenzy mode, it plays the score sound, adds _score as
	/// given and resets the combo. In frenzy mode, the passed score is replaced by multiplier × 100
	/// × takedowns. For example, a multiplier of 2 on the third takedown adds 600.
	/// </summary>
	public void triggerAddScore(int _score,Vector3 _pos){

		// This uses the player reference from Start, before the lookup a few lines below refreshes
		// it.
		if(!playerCarObjRef.GetComponent<playerCarScript>().getFrenzyModeStatus()){
			GameObject _gamesoundFxsGo=GameObject.FindGameObjectWithTag("gamesoundfx");
			if(_gamesoundFxsGo!=null){
				_gamesoundFxsGo.GetComponent<gameSoundFXScript>().playScoreAddSound();
			}
		}

		Camera _camref=Camera.main;

		Vector3 pos=_camref.WorldToScreenPoint(_pos);

		addScorePos=pos;

		Vector2 _useAddScorePos=new Vector2();
		_useAddScorePos.x=pos.x;
		_useAddScorePos.y=pos.y*1f;

		playerCarObjRef=GameObject.FindGameObjectWithTag("Player");

		_carprop_frenzy_multiplier=playerCarObjRef.GetComponent<playerCarScript>().getCarFrenzyMultiplier();

		if(playerCarObjRef.GetComponent<playerCarScript>().getFrenzyModeStatus()){
			frenzyCarTakeDown++;
			
			frenzyCarCrashSoundPitch+=0.02f;
			_score=_carprop_frenzy_multiplier*(100*frenzyCarTakeDown);
			
			_useAddScorePos.y=pos.y*1f;
		}
		else{
			frenzyCarTakeDown=0;
			frenzyCarCrashSoundPitch=0.5f;
		}
		
		addScorePos.x=_useAddScorePos.x;
		addScorePos.y=_useAddScorePos.y;
		
		// Keeps the popup x between 15 and 65 percent of the screen width. On a 1000-pixel screen,
		// the range is 150 to 650. The popup y stored here is not used by OnGUI, which draws at a
		// fixed height.
		if(addScorePos.x<=Screen.width*0.15f){
			addScorePos.x=Screen.width*0.15f;
		}

		if(addScorePos.x>=Screen.width*0.65f){
			addScorePos.x=Screen.width*0.65f;
		}
		
		addscoretext="+"+_score;
		
		label_addscore.text=addscoretext;
		
		updateGameScore(_score);
		
		feedbackAddScore=true;
		feedbackAddScoreDelta=0;
		yDeltaaddScore=0;
	}

	/// <summary>
	/// Adds to the running score. Negative values subtract, and there is no floor.
	/// </summary>
	public void updateGameScore(int _score){
		gameScore+=_score;
		scoretext=string.Empty+gameScore;
	}

	//updates gold coins score
	public void updateGoldCoinsScore(int _score){

		goldCoinsNum+=_score;

		goldCoinsText=string.Empty+goldCoinsNum;

		setGoldCoinsScore(goldCoinsNum);
	}

	//save gold coins score
	public void saveGoldCoinsCount(int _count){
		// Saves whatever count it is given, not goldCoinsNum, so the caller passes the total to
		// keep.
		PlayerPrefs.SetInt("TotalGold",_count);
	}

	//mechanic option
	void saveMechanicOption(int _option){
		PlayerPrefs.SetInt("MechanicOption",_option);
	}
	
	void updateFeedbackNearMiss(){
	}
	
	public void updateFeedbackPatternNumber(){
	}

	public void setFeedbackPatternNumber(int _num){
		patternShowNum=_num;
	}

	public void setNearMissStatus(bool _nearMissStatus,int _xpos,int _ypos){
		feedback_nearmiss=_nearMissStatus;
		nearmiss_xpos=_xpos;
		nearmiss_ypos=_ypos;
	}

	public void showBackButton(bool _status){
		backbuttonShowStatus=_status;
	}

	public int getMechanicOption(){
		return mechanicOption;
	}

	public void setTopStatsBarShowStatus(bool _status){
		topBarShowStatus=_status;
	}

	public void triggerPinFeedback(){
		pinFeedbackStatus=true;
	}

	public void setHealthFxStatus(bool _status){
		healthfxstatus=_status;
	}

	public bool getPauseGameStatus(){
		return pauseGameStatus;
	}

	public void setPauseGameStatus(bool _status){
		pauseGameStatus=_status;
	}

	//Draws the Top Bar
	void drawTopBar(){

		//OPP SCORE
		int _oppScore=PlayerPrefs.GetInt("Op_Score");
		if(loadingScript.isOffline){
			_oppScore=PlayerPrefs.GetInt("Offline_TargetScore");
		}

		// The bar texture uses a 1024-unit-wide layout. On a 2048-pixel-wide screen, it draws 2042
		// by 168.
		float _widthScale=Screen.width/1024f;

		GUI.DrawTexture(new Rect(0,0,1021*_widthScale,84*_widthScale),statsBar);

		Rect _labelRect=new Rect(Screen.width*0.205f+Screen.width*0.02f,Screen.height*0.021f,Screen.width*0,Screen.height*0);
		Rect _valRect=new Rect(Screen.width*0.195f+Screen.width*0.02f,Screen.height*0.021f,Screen.width*0,Screen.height*0);


		// Scores of a million or more use a label origin 1 percent of the width further right than
		// smaller scores.
		if(gameScore>=1000000){
			GUI.Label(_labelRect,scoretext,topBarTextStyle);
		}
		else{
			GUI.Label(_valRect,scoretext,topBarTextStyle);
		}
		
		if(showNewHighScoreStatus){
			_oppScore=gameScore;
		}
		GUI.Label(new Rect(Screen.width*0.83f,Screen.height*0.021f,Screen.width*0,Screen.height*0),string.Empty+_oppScore,topBarOppScoreStyle);
	}



	//tutorial methods start
	public int getTutorialStatusFor(int _index){
		if(_index==0){
			return tutorialStatus_ingamefirsttime;
		}
		else if(_index==1){
			return tutorialStatus_initialstart;
		}
		else if(_index==2){
			return tutorialStatus_frenzy1;
		}
		else if(_index==3){
			return tutorialStatus_frenzy2;
		}
		else if(_index==4){
			return tutorialStatus_frenzy3;
		}
		else if(_index==5){
			return tutorialStatus_magnet;
		}
		else if(_index==6){
			return tutorialStatus_shield;
		}
		else if(_index==7){
			return tutorialStatus_repair;
		}
		else if(_index==8){
			return tutorialStatus_endoffrenzy;
		}
		else if(_index==9){
			return tutorialStatus_startofboss;
		}

		return 0;
	}

	/// <summary>
	/// Start sets this to true, and nothing in this class changes it later.
	/// </summary>
	public bool getTutorialStatus(){
		return tutorialInProgressStatus;
	}

	/// <summary>
	/// Runs in two stages each frame. The first stage arms tutorials: each one still at 0 whose
	/// game condition holds sets its show flag, marks 1 in memory and -1 in PlayerPrefs, and raises
	/// showTutorialStatus. The second stage handles only the first visible tutorial in a fixed
	/// order and returns. A mouse-button-down, which Unity also reports for a touch, dismisses that
	/// tutorial and sets its flag to -1.
	/// </summary>
	void updateTutorialScreens(){
						
		if(playerCarObjRef==null){
			playerCarObjRef=GameObject.FindGameObjectWithTag("Player");
		}

		if(loadingScript.showExit){
			showTutorialStatus=false;
		}

		if(tutorialStatus_frenzy1==0){
			if(playerCarObjRef.GetComponent<playerCarScript>().getBuildUpModeStatus()){
				showTut_frenzy1=true;
				tutorialStatus_frenzy1=1;
				PlayerPrefs.SetInt("tutorialStatus_frenzy1",-1);

				showTutorialStatus=true;
			}
		}

		// Needs build-up mode and a build-up-to-frenzy meter of at least 30.
		if(tutorialStatus_frenzy2==0){
			if(playerCarObjRef.GetComponent<playerCarScript>().getBuildUpModeStatus()){
				if(playerCarObjRef.GetComponent<playerCarScript>().getBuildUpToFrenzyMeterVal() >=30){
					showTut_frenzy2=true;
					tutorialStatus_frenzy2=1;
					PlayerPrefs.SetInt("tutorialStatus_frenzy2",-1);

					showTutorialStatus=true;
				}
			}
		}

		//frenzy 3
		if(tutorialStatus_frenzy3==0){
			if(playerCarObjRef.GetComponent<playerCarScript>().getFrenzyModeStatus()){
				showTut_frenzy3=true;
				tutorialStatus_frenzy3=1;
				PlayerPrefs.SetInt("tutorialStatus_frenzy3",-1);
				
				showTutorialStatus=true;
			}
		}

		// Each powerup tutorial looks up the powerups module again if the reference was lost, and
		// fires the first time that powerup is active.
		if(tutorialStatus_magnet==0){

			if(powerupObjRef==null){
				powerupObjRef=GameObject.FindGameObjectWithTag("powerupsMod");
			}

			if(powerupObjRef.GetComponent<powerupsScript>().getMagnetPowerupStatus()){
				showTut_magnet=true;
				tutorialStatus_magnet=1;
				PlayerPrefs.SetInt("tutorialStatus_magnet",-1);

				showTutorialStatus=true;
			}
		}

		if(tutorialStatus_shield==0){

			if(powerupObjRef==null){
				powerupObjRef=GameObject.FindGameObjectWithTag("powerupsMod");
			}

			if(powerupObjRef.GetComponent<powerupsScript>().getShieldPowerupStatus()){
				showTut_shield=true;
				tutorialStatus_shield=1;
				PlayerPrefs.SetInt("tutorialStatus_shield",-1);

				showTutorialStatus=true;
			}
		}

		if(tutorialStatus_repair==0){
			
			if(powerupObjRef==null){
				powerupObjRef=GameObject.FindGameObjectWithTag("powerupsMod");
			}
			if(powerupObjRef.GetComponent<powerupsScript>().getRepairPowerupStatus()){
				showTut_repair=true;
				tutorialStatus_repair=1;
				PlayerPrefs.SetInt("tutorialStatus_repair",-1);

				showTutorialStatus=true;
			}
		}

		// Fires only once frenzy is at least 95 percent through.
		if(tutorialStatus_endoffrenzy==0){
			if(playerCarObjRef.GetComponent<playerCarScript>().getFrenzyModeStatus()){
				if(playerCarObjRef.GetComponent<playerCarScript>().getFrenzyPercentile()>=95){
					showTut_endoffrenzy=true;
					tutorialStatus_endoffrenzy=1;
					PlayerPrefs.SetInt("tutorialStatus_endoffrenzy",-1);
					
					showTutorialStatus=true;
				}
			}
		}

		// Looks up the boss object every frame until this tutorial fires. A missing "bossObj" tag
		// throws here.
		if(tutorialStatus_startofboss==0){

			GameObject _bossCtrlRef=GameObject.FindGameObjectWithTag("bossObj");
					
			if(_bossCtrlRef.GetComponent<bosscarScript>().getBossCarInProgress()){
				showTut_startofboss=true;
				tutorialStatus_startofboss=1;
				PlayerPrefs.SetInt("tutorialStatus_startofboss",-1);
				
				showTutorialStatus=true;
			}

		}

		// Dismissing the first-time screen chains into the initial-start screen if its saved flag
		// is still 0. It returns right away, so the chained screen waits for a later tap.
		if(showTutorialStatus){
			if(showTut_ingamefirsttime){
				if((Input.GetMouseButtonDown(0))){
					tutorialStatus_ingamefirsttime=-1;
					tutorialTimer=0;
					
					showTut_ingamefirsttime=false;
					showTutorialStatus=false;
					
					tutorialStatus_initialstart=PlayerPrefs.GetInt("tutorialStatus_initialstart");
					if(tutorialStatus_initialstart==0){
						PlayerPrefs.SetInt("tutorialStatus_initialstart",-1);
						
						showTut_initialstart=true;
						showTutorialStatus=true;
					}
					return;
				}
				tutorialTimer+=Time.deltaTime;
			}

			//initial start
			if(showTut_initialstart){

				if((Input.GetMouseButtonDown(0))){
					tutorialTimer=0;
					
					showTut_initialstart=false;
					showTutorialStatus=false;

					tutorialStatus_initialstart=-1;

				}
				else{
					tutorialTimer+=Time.deltaTime;
				}

				return;
			}

			//frenzy1
			if(showTut_frenzy1){
				if((Input.GetMouseButtonDown(0))){
					tutorialTimer=0;

					showTut_frenzy1=false;
					showTutorialStatus=false;

					tutorialStatus_frenzy1=-1;
					
				}
				else{
					tutorialTimer+=Time.deltaTime;
				}
				
				return;
			}

			//frenzy 2
			if(showTut_frenzy2){
				if((Input.GetMouseButtonDown(0))){
					tutorialTimer=0;

					showTut_frenzy2=false;
					showTutorialStatus=false;

					tutorialStatus_frenzy2=-1;
					
				}
				else{
					tutorialTimer+=Time.deltaTime;
				}
				return;
			}

			//frenzy 3
			if(showTut_frenzy3){
				if((Input.GetMouseButtonDown(0))){
					tutorialTimer=0;
					
					showTut_frenzy3=false;
					showTutorialStatus=false;
					
					tutorialStatus_frenzy3=-1;
					
				}
				else{
					tutorialTimer+=Time.deltaTime;
				}
				return;
			}
			
			//magnet
			if(showTut_magnet){
				if((Input.GetMouseButtonDown(0))){
					tutorialTimer=0;
					
					showTut_magnet=false;
					showTutorialStatus=false;
					
					tutorialStatus_magnet=-1;
					
				}
				else{
					tutorialTimer+=Time.deltaTime;
				}
				return;
			}
			
			//shield
			if(showTut_shield){
				if((Input.GetMouseButtonDown(0))){
					
					tutorialTimer=0;
					
					showTut_shield=false;
					showTutorialStatus=false;
					
					tutorialStatus_shield=-1;
					
				}
				else{
					tutorialTimer+=Time.deltaTime;
				}
				return;
			}

			//repair
			if(showTut_repair){
				if((Input.GetMouseButtonDown(0))){
					tutorialTimer=0;
					
					showTut_repair=false;
					showTutorialStatus=false;

					tutorialStatus_repair=-1;
					
				}
				else{
					tutorialTimer+=Time.deltaTime;
				}
				return;
			}

			//end of frenzy
			if(showTut_endoffrenzy){
				if((Input.GetMouseButtonDown(0))){
					tutorialTimer=0;
					
					showTut_endoffrenzy=false;
					showTutorialStatus=false;
					
					tutorialStatus_endoffrenzy=-1;
					
				}
				else{
					tutorialTimer+=Time.deltaTime;
				}
				return;
			}

			//start of boss
			if(showTut_startofboss){
				if((Input.GetMouseButtonDown(0))){
					tutorialTimer=0;
					
					showTut_startofboss=false;
					showTutorialStatus=false;
					
					tutorialStatus_startofboss=-1;
					
				}
				else{
					tutorialTimer+=Time.deltaTime;
				}
				return;
			}
		}
	}

	/// <summary>
	/// All screens except the first-time one are 60 percent of the screen width on both sides, so
	/// they are square. The boss screen is the exception: its height is 42 percent of the screen
	/// height. Show flags that are set at the same time are all drawn.
	/// </summary>
	void drawTutorialScreens(){
		
		if(showTutorialStatus){

			if(showTut_ingamefirsttime){
				GUI.DrawTexture(new Rect(Screen.width*0.1f,Screen.height*0.05f,Screen.width*0.9f,Screen.width*0.9f),tutorial_ingamefirsttime);
			}
			
			
			if(showTut_initialstart){
				
				GUI.DrawTexture(new Rect(Screen.width*0.175f,Screen.height*0.2f,Screen.width*0.6f,Screen.width*0.6f),tutorial_initialstart);
			}

			if(showTut_frenzy1){
				GUI.DrawTexture(new Rect(Screen.width*0.175f,Screen.height*0.4f,Screen.width*0.6f,Screen.width*0.6f),tutorial_frenzy1);
			}

			if(showTut_frenzy2){
				GUI.DrawTexture(new Rect(Screen.width*0.175f,Screen.height*0.3f,Screen.width*0.6f,Screen.width*0.6f),tutorial_frenzy2);
			}

			if(showTut_frenzy3){
				
				GUI.DrawTexture(new Rect(Screen.width*0.175f,Screen.height*0.4f,Screen.width*0.6f,Screen.width*0.6f),tutorial_frenzy3);
			}

			if(showTut_magnet){
				GUI.DrawTexture(new Rect(Screen.width*0.175f,Screen.height*0.4f,Screen.width*0.6f,Screen.width*0.6f),tutorial_magnet);
			}

			if(showTut_shield){
				GUI.DrawTexture(new Rect(Screen.width*0.175f,Screen.height*0.4f,Screen.width*0.6f,Screen.width*0.6f),tutorial_shield);
			}

			if(showTut_repair){
				GUI.DrawTexture(new Rect(Screen.width*0.175f,Screen.height*0.4f,Screen.width*0.6f,Screen.width*0.6f),tutorial_repair);
			}

			if(showTut_endoffrenzy){
				
				GUI.DrawTexture(new Rect(Screen.width*0.175f,Screen.height*0.4f,Screen.width*0.6f,Screen.width*0.6f),tutorial_endoffrenzy);
			}

			if(showTut_startofboss){
				GUI.DrawTexture(new Rect(Screen.width*0.175f,Screen.height*0.4f,Screen.width*0.6f,Screen.height*0.42f),tutorial_startofboss);
			}
			
		}
	}


	//DRAWS THE GREY PATCH
	public void drawGreyPatchForTutorial(){
		if(showTutorialStatus){
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height), greyPatch, ScaleMode.StretchToFill);
		}
	}

	/// <summary>
	/// While paused, only the top bar, the play button and the Home button are drawn, and the
	/// method returns before the bars and tutorials. When not paused, it draws the running HUD and
	/// then the bars, tutorials, combo text and offline high-score banner, but only while the
	/// player is not in game over.
	/// </summary>
	void OnGUI(){

		drawGreyPatchForTutorial();

		if(playerCarObjRef==null){
			playerCarObjRef=GameObject.FindGameObjectWithTag("Player");
		}

		//update pattern number
		updateFeedbackPatternNumber();


		// The pause screen is skipped after game over or while loadingScript.showPauseConfirm is
		// set. Otherwise it would draw over those screens.
		if(pauseGameStatus && !playerCarObjRef.GetComponent<playerCarScript>().getGameOverStatus() && !loadingScript.showPauseConfirm){

			float _padding=Screen.width/10f;
			float _heightVal=Screen.height/10f;

			drawTopBar();

			GUI.DrawTexture(new Rect(-Screen.width*0.15f,Screen.height*0.8f,Screen.width*0.15f,Screen.height*0.1f),darkPanelBG);

			// Same rectangle as the pause button in the other branch, so play and pause swap in
			// one spot.
			if(GUI.Button(new Rect(Screen.width-_padding,Screen.height*.93f-_heightVal,_padding,_padding),string.Empty,playButtonStyle)){

				if(pauseGameStatus==false){
					pauseGameStatus=true;
				}
				else{
					pauseGameStatus=false;
				}
				
			}

			// Plays a click, switches to menu music at full volume, and sets showPauseConfirm.
			// That flag drops this paused branch on the next OnGUI call and leaves the rest to
			// loadingScript.
			if(GUI.Button(new Rect((Screen.width*0.4f),Screen.height*.82f,(Screen.width*0.3f),Screen.height*0.08f),"Home",okButtonStyle)){
				GameObject _gamesoundFxsGo=GameObject.FindGameObjectWithTag("gamesoundfx");
				if(_gamesoundFxsGo!=null){
					_gamesoundFxsGo.GetComponent<gameSoundFXScript>().playClickSound();
				}

				GameObject _menuAudioHolderGo=GameObject.FindGameObjectWithTag("gamemusic");
				_menuAudioHolderGo.GetComponent<gameMusicScript>().playMenuMusic();
				_menuAudioHolderGo.GetComponent<gameMusicScript>().setVolume(1.0f);
				
				loadingScript.showPauseConfirm=true;
			}

			return;
		}
		else{//if not paused


			if(topBarShowStatus){
				drawTopBar();	
			}

			if(feedback_nearmiss){

				if(fb_timer_nearmiss >= nearMissTime){

					feedback_nearmiss=false;
					fb_timer_nearmiss=0;
					
				}else{
					
					fb_timer_nearmiss+=Time.deltaTime;
					
					playerCarObjRef=GameObject.FindGameObjectWithTag("Player");
					playerCarPos=playerCarObjRef.GetComponent<playerCarScript>().getPlayerCarPos();
					Camera _cam=Camera.main;
					
					Vector3 carScreenPos = _cam.WorldToScreenPoint(playerCarPos);
				}

			}

			//add score feedback
			if(feedbackAddScore){
				if(feedbackAddScoreDelta>=feedbackAddTime){
					feedbackAddScoreDelta=0;
					feedbackAddScore=false;
					yDeltaaddScore=0;
				}
				else{

					feedbackAddScoreDelta+=Time.deltaTime;

					// The popup rises 30 pixels per second from 60 percent of the screen height.
					// With the default feedbackAddTime of 3, it rises 90 pixels and is hidden
					// before reaching the 100 cap.
					if(yDeltaaddScore>=100){
						yDeltaaddScore=100; 
					}
					else{
						yDeltaaddScore+=Time.deltaTime*30;
					}

					Vector2 _pos;
					_pos.x=addScorePos.x;
					_pos.y=Screen.height*.6f-yDeltaaddScore;

					// Stores the popup position as fractions of the screen size.
					addScoreLabelPos.x=_pos.x/Screen.width;
					addScoreLabelPos.y=_pos.y/Screen.height;

					addScoreLabelPos.z=0;

					GUI.Label(new Rect(_pos.x,_pos.y,Screen.width*.25f,Screen.height*.4f), string.Empty+addscoretext, addScoreStyle);
				}
			}
			else{
				// _pos here is the Vector3 field. The local Vector2 of the same name exists only
				// in the other branch. These values put the popup far outside the normalised
				// screen range.
				_pos.x=-200;
				_pos.y=2000;
				addScoreLabelPos.x=_pos.x/Screen.width;
				addScoreLabelPos.y=_pos.y/Screen.height;
				
				addScoreLabelPos.z=0;
			}


			playerCarObjRef=GameObject.FindGameObjectWithTag("Player");

			if(backbuttonShowStatus && !loadingScript.showPauseConfirm){

				float _padding=Screen.width/10f;
				float _heightVal=Screen.height/10f;
				
				if(GUI.Button(new Rect(Screen.width-_padding,Screen.height*.93f-_heightVal,_padding,_padding),string.Empty,pauseButtonStyle)){

					if(pauseGameStatus==false){
						pauseGameStatus=true;
					}
					else{
						pauseGameStatus=false;
					}
					
				}
				
			}

			updateSpeedFb();

			//gold coins
			if(goldCoinsScoreShowStatus){
				float _yVal=Screen.height/20;
				goldCoinsText=string.Empty+goldCoinsNum;
			}

			float _xVal=Screen.width*0.2f;

			//magnet
			if(powerupObjRef.GetComponent<powerupsScript>().getMagnetPowerupStatus() && !powerupObjRef.GetComponent<powerupsScript>().getShieldPowerupStatus() && !playerCarObjRef.GetComponent<playerCarScript>().getGameOverStatus() && !playerCarObjRef.GetComponent<playerCarScript>().getFrenzyModeStatus() && !bossObjRef.GetComponent<bosscarScript>().getBossCarInProgress()){
	
				if(magnetBlinkStatus){

					if(magnetblinkdelaytimer>=0.1f){
						GUI.DrawTexture(new Rect(Screen.width*0.0f,Screen.height*.1f,_xVal,_xVal),magnetHud);
					}
				}
				else{
					GUI.DrawTexture(new Rect(Screen.width*0.0f,Screen.height*.1f,_xVal,_xVal),magnetHud);
				}
			}
			
			
			//shield
			if(powerupObjRef.GetComponent<powerupsScript>().getShieldPowerupStatus() && !playerCarObjRef.GetComponent<playerCarScript>().getGameOverStatus() && !playerCarObjRef.GetComponent<playerCarScript>().getFrenzyModeStatus() && !bossObjRef.GetComponent<bosscarScript>().getBossCarInProgress()){
				

				if(shieldBlinkStatus){

					if(shieldblinkdelaytimer>=0.1f){
						GUI.DrawTexture(new Rect(Screen.width*0.0f,Screen.height*.1f,_xVal,_xVal),shieldHud);
					}
				}
				else{
					GUI.DrawTexture(new Rect(Screen.width*0.0f,Screen.height*.1f,_xVal,_xVal),shieldHud);
				}
			}
			
			//start game text
			if((startgamestatus==false) || (countdowntimerstatus)){
				GUI.Label(new Rect(0,Screen.height*0.2f,Screen.width,Screen.height*0.2f),startgametext,speedIncStyle);
			}

			// The pin panel is hidden offline, in game over, and during a boss fight. pinTextureId
			// must be a valid index into neighbourProfiles when that array exists. A missing
			// portrait falls back to the empty pin texture.
			if(showPinsStatus && !playerCarObjRef.GetComponent<playerCarScript>().getGameOverStatus() && !loadingScript.isOffline && !bossObjRef.GetComponent<bosscarScript>().getBossCarInProgress()){
				float _padding=Screen.width*0.05f;
				
				GUI.DrawTexture(new Rect(Screen.width*0.75f+_padding,Screen.height*0.1f,Screen.width*0.2f,Screen.height*0.2f),backPanel);

				if(loadingScript.neighbourProfiles!=null){
					if(loadingScript.neighbourProfiles[pinTextureId]!=null){
						GUI.DrawTexture(new Rect(Screen.width*0.775f+_padding,Screen.height*0.155f,Screen.width*0.15f,Screen.width*0.15f),loadingScript.neighbourProfiles[pinTextureId]);
					}
					else{
						GUI.DrawTexture(new Rect(Screen.width*0.775f+_padding,Screen.height*0.155f,Screen.width*0.15f,Screen.width*0.15f),guiScorePinEmptyTexture);
					}
				}
				else{
					GUI.DrawTexture(new Rect(Screen.width*0.775f+_padding,Screen.height*0.155f,Screen.width*0.15f,Screen.width*0.15f),guiScorePinEmptyTexture);
				}
				
				GUI.Label(new Rect(Screen.width*0.72f+_padding,Screen.height*0.072f,Screen.width*0.25f,Screen.height*0.1f),string.Empty+curr_pin_targetScore,pinScoreStyle);
				GUI.Label(new Rect(Screen.width*0.72f+_padding,Screen.height*0.23f,Screen.width*0.25f,Screen.height*0.1f),string.Empty+pin_name,pinNameStyle);

				//decrease val
				if(curr_pin_targetScore<=0){
					curr_pin_targetScore=0;
				}
				else{
					if((pin_score-getGameScore())>0){
						curr_pin_targetScore=pin_score-getGameScore();
					}
				}

				// Flashes the feedback box over the panel for 0.25 seconds after
				// triggerPinFeedback.
				if(pinFeedbackStatus){
					
					if(pinFeedbackDelta>=0.25f){
						pinFeedbackDelta=0;
						pinFeedbackStatus=false;
					}
					else{
						pinFeedbackDelta+=Time.deltaTime;
					}

					//display feedback
					GUI.Box(new Rect(Screen.width*0.75f+_padding,Screen.height*0.1f,Screen.width*0.2f,Screen.height*0.2f),string.Empty,pinFeedbackStyle);
			
				}
			}

			// Full-screen overlay, suppressed in game over and frenzy mode.
			if(healthfxstatus && !playerCarObjRef.GetComponent<playerCarScript>().getGameOverStatus() && !playerCarObjRef.GetComponent<playerCarScript>().getFrenzyModeStatus()){
				GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), healthFx, ScaleMode.StretchToFill);
			}

			//draw error msgs
			drawErrorMsgs();
		}//end of if pauseGameStatus check

		//draw health bar
		if(!playerCarObjRef.GetComponent<playerCarScript>().getGameOverStatus()){
			healthBar.GetComponent<progressBarScript>().drawBar();
		}

		//draw frenzy bar
		if(!playerCarObjRef.GetComponent<playerCarScript>().getGameOverStatus()){
			frenzyBar.GetComponent<progressBarScript>().drawBar();
		}
		
		//display Tutorial Texture here
		if(!playerCarObjRef.GetComponent<playerCarScript>().getGameOverStatus()){
			drawTutorialScreens();
		}

		if(playerCarObjRef.GetComponent<playerCarScript>().getFrenzyModeStatus()){
			drawFrenzyComboText();
		}

		if(loadingScript.isOffline){
			if(topBarShowStatus){	

				drawNewHighScore();
			}
		}
	}

	/// <summary>
	/// Each call closes 9 × deltaTime of the gap to 58 percent of the width. For example, a
	/// 0.02-second frame closes 18 percent.
	/// </summary>
	void drawNewHighScore(){
		if(showNewHighScoreStatus){
			highScoreXOffset+=((Screen.width*0.58f-highScoreXOffset)*Time.deltaTime*0.9f*10);
			GUI.Label(new Rect(highScoreXOffset,Screen.height*.02f,Screen.width*.45f,Screen.height*.1f),"New High Score!",errorMsgStyle);
		}

	}

	/// <summary>
	/// Does nothing online. Offline, it sends the banner back off-screen and allows
	/// checkForNewHighScore to fire again.
	/// </summary>
	public void resetHighScoreSystem(){
		if(loadingScript.isOffline){
			highScoreXOffset=Screen.width*1.5f;
			showNewHighScoreStatus=false;
			newhighscoretimer=0;
			doonceHighScore=false;
		}
	}

	void triggerNewHighScore(){
		showNewHighScoreStatus=true;
		newhighscoretimer=0;
	}

	/// <summary>
	/// Fires once the score passes the saved offline target. doonceHighScore keeps it to once per
	/// reset.
	/// </summary>
	void checkForNewHighScore(){
		float _targetScore=PlayerPrefs.GetInt("Offline_TargetScore");
		if((gameScore>_targetScore) && (!doonceHighScore)){
			Debug.Log("New High Score!");
			triggerNewHighScore();
			doonceHighScore=true;
		}
	}


	/// <summary>
	/// The panel width and the count's x position follow the frenzyLabelStyle size chosen in
	/// adjustFontSizes. The label shows the multiplier followed by "00 x ", so a multiplier of 3
	/// reads "300 x ", which matches 100 points per takedown per multiplier level in
	/// triggerAddScore.
	/// </summary>
	void drawFrenzyComboText(){

		float _xval=Screen.width*0.2f;

		if(frenzyLabelStyle.fontSize==60){
			_xval=Screen.width*0.18f;
		}

		if(frenzyLabelStyle.fontSize==60){
			GUI.DrawTexture(new Rect(-Screen.width*0.02f,Screen.height*0.1f,Screen.width*0.29f,Screen.height*0.1f),darkPanelBG);
		}
		else{
			GUI.DrawTexture(new Rect(-Screen.width*0.02f,Screen.height*0.1f,Screen.width*0.33f,Screen.height*0.12f),darkPanelBG);
		}

		// The style's colour is changed for each label and set back to white, since the same
		// GUIStyle is reused for all three labels.
		frenzyLabelStyle.normal.textColor=Color.yellow;
		GUI.Label(new Rect(Screen.width*0.02f,Screen.height*0.1f,Screen.width*0.3f,Screen.height*0.2f),"COMBO",frenzyLabelStyle);
		
		frenzyLabelStyle.normal.textColor=new Color(0.996f,0.388f,0.352f);
		GUI.Label(new Rect(Screen.width*0.02f,Screen.height*0.15f,Screen.width*0.3f,Screen.height*0.2f),string.Empty+_carprop_frenzy_multiplier+"00 x ",frenzyLabelStyle);
		
		frenzyLabelStyle.normal.textColor=Color.white;
		// The takedown count blinks. The timer wraps at 1 second, and the count is drawn only
		// while the timer is between 0.5 and 1, so it is hidden for half a second and shown for
		// half a second.
		if(blinkFrenzyCrashTimer>=0.5f){

			if(blinkFrenzyCrashTimer>=1f){
				blinkFrenzyCrashTimer=0;
			}
			else{
				frenzyLabelStyle.normal.textColor=Color.white;
				GUI.Label(new Rect(_xval,Screen.height*0.15f,Screen.width*0.3f,Screen.height*0.2f),string.Empty+frenzyCarTakeDown,frenzyLabelStyle);
				
				frenzyLabelStyle.normal.textColor=Color.white;
			}
			blinkFrenzyCrashTimer+=Time.deltaTime;
		}
		else{
			blinkFrenzyCrashTimer+=Time.deltaTime;
		}
	}

	//Show insufficient funds-------------------
	public void setInsufficientFundsStatus(bool _status){
		showInsufficientFundsStatus=_status;
	}

	public void setOkButtonStatus(bool _status){
		okButtonStatus=_status;
	}

	public bool getOkButtonStatus(){
		return okButtonStatus;
	}

	/// <summary>
	/// Drawn only from the unpaused OnGUI branch, so the message and its OK button are not shown
	/// while paused.
	/// </summary>
	void drawErrorMsgs(){
		if(showInsufficientFundsStatus){
			GUI.Box(new Rect(0,Screen.height*0.4f,Screen.width,Screen.height*0.2f),string.Empty,errorMsgBGStyle);
			GUI.Label(new Rect(0,Screen.height*0.33f,Screen.width,Screen.height*0.2f),"Not enough funds to purchase this item.",errorMsgStyle);
			
			if(GUI.Button(new Rect(Screen.width*0.5f-Screen.width*0.1f,Screen.height*0.5f,Screen.width*0.2f,Screen.height*0.08f),"OK",okButtonStyle)){
				GameObject _gamesoundFxsGo=GameObject.FindGameObjectWithTag("gamesoundfx");
				if(_gamesoundFxsGo!=null){
					_gamesoundFxsGo.GetComponent<gameSoundFXScript>().playClickSound();
				}
				

				//update status var
				showInsufficientFundsStatus=false;
				okButtonStatus=true;
				
			}
		}
	}
}
