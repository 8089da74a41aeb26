/*
 * Drives the player's car in a lane-based Unity racing scene. Start loads saved progress from
 * PlayerPrefs, spawns the chosen car model and its shadow, and picks day or night lighting. Each
 * Update waits out the post-respawn countdown, pauses or resumes sounds, and stops early while a
 * tutorial or pause is showing. Until the HUD reports the start sequence done, the car only keeps
 * moving. After that it reads steering and hold-to-boost touch, moves the car, checks side walls
 * and health, raises difficulty, and cycles through the normal, build-up and frenzy phases, ramp
 * jumps and scoring. On game over the car coasts to a stop and the achievements module picks
 * RespawnCar or ResetGame; ResetGame submits scores and leaves the scene.
 */
using UnityEngine;
using System;

public class playerCarScript : MonoBehaviour
{
	/// <summary>
	/// Overwritten in LoadGameData from the "CarNum" key before initPlayerCar runs, so the
	/// Inspector value does not choose the car; 0 to 5 map to playerCar1 to playerCar6.
	/// </summary>
	public int playerCarIndex =1;
	
	/// <summary>
	/// Uniform scale applied to the spawned model whose index matches the number minus one, so
	/// carScale1 is used for index 0.
	/// </summary>
	public float carScale1 = 1;
	public float carScale2 = 1;
	public float carScale3 = 1;
	public float carScale4 = 1;
	public float carScale5 = 1;
	public float carScale6 = 1;
	
	private int playerLevelNum = 1;
	public Light fxLight;
	public Light dayLight;
	public Light nightLight;
	public GameObject lightcone;
	
	/// <summary>
	/// Base forward step. On devices each frame moves 0.0167 × 25.1 ≈ 0.42 units before the
	/// multipliers in processCarSpeed are applied.
	/// </summary>
	public float xCarSpeed = 25.1f;
	
	/// <summary>
	/// In frenzy and build-up these factors replace the time-based difficulty multiplier, and the
	/// difficulty multiplier is then capped at 1.2.
	/// </summary>
	public float frenzyCarSpeed = 1.3f;
	public float buildUpCarSpeed = 1.2f;
	
	/// <summary>
	/// The car counts as hitting a side wall once its x reaches +4 or -4.
	/// </summary>
	public float sideWallRange = 4f;
	/// <summary>
	/// Seconds between game over and the HUD hiding and the achievement screen appearing; the
	/// engine pitch winds down during this wait.
	/// </summary>
	public float gameOverDelayTime = 1f;
	
	public Light frenzyLight;
	public ParticleSystem carFrenzyFX;
	
	/// <summary>
	/// Screen.height is an int, so this is integer division: a height of 1080 gives 108, and so
	/// does 1085.
	/// </summary>
	private float blockSize = Screen.height/10;
	
	public GameObject shadowForCar1;
	public GameObject shadowForCar2;
	public GameObject shadowForCar3;
	public GameObject shadowForCar4;
	public GameObject shadowForCar5;
	public GameObject shadowForCar6;
	
	public GameObject stripTrailBaseFx;
	public Light directionLightRef;
	public GameObject stripTrailFx;
	
	public GameObject blueTrailFx;
	
	private float timeScore;
	private GameObject carObj;
	public Vector3 carPos;
	private float move_x_factor;
	private bool leftKeyPress;
	private bool rightKeyPress;
	private float carAngle;
	private bool gameOver;
	private float gameOverDelayFactor;
	
	public float touchSpeedLimit = 1.5f;
	/// <summary>
	/// Boost multiplier while a touch is held. It grows by 0.0167 per frame up to about
	/// maxTouchSpeedInc and decays back to 1 after release.
	/// </summary>
	private float touchSpeedInc = 1f;
	
	private GameObject obstacleCarModuleObj;
	private GameObject ingameHudObj;

	private GameObject tracklayoutRef;
	
	/// <summary>
	/// Difficulty multiplier that grows ×1.05 every 30 s once the score reaches 1000, capped at
	/// 1.5. prevCarSpeedIncrease holds the last value seen so the HUD speed feedback fires once per
	/// increase.
	/// </summary>
	private float diffCarSpeedIncrease = 1f;
	private float prevCarSpeedIncrease = 1f;

	private GameObject gameFXRef;
	private string errorMsg;
	private GameObject powerUpsObjRef;
	
	public GameObject playerCar1;
	public GameObject playerCar2;
	public GameObject playerCar3;
	public GameObject playerCar4;
	public GameObject playerCar5;
	public GameObject playerCar6;
	
	private int gameplay_mechanic = 1;
	
	private GameObject carshadowObj;
	public GameObject shadowPlane;
	
	public Vector3 car1Rotation;
	public Vector3 car2Rotation;
	public Vector3 car3Rotation;
	public Vector3 car4Rotation;
	public Vector3 car5Rotation;
	public Vector3 car6Rotation;
	
	private GameObject multiplierObjRef;
	
	private int carProp_speed;
	private int carProp_frenzyDuration;
	private int carProp_Multiplier;
	
	private int upgrade_magnet;
	private int upgrade_shield;
	private int upgrade_frenzyTime;
	
	private bool retryStatus;
	
	private int prop_magnetVal;
	private int prop_multiplierVal;
	private int prop_shieldVal;
	
	private int currGoldCoinsCount;
	
	private Vector3 direcRotVec;
	
	private bool nightModeStatus;
	
	private int carprop_upgrade_magnet;
	private int carprop_upgrade_frenzyTime;
	private int carprop_upgrade_shield;
	
	/// <summary>
	/// Upgrade table of six entries, indexed by the saved "Upgrade2" level, so that level must be 0
	/// to 5.
	/// </summary>
	private int[] frenzy_prop_time;
	private int car_property_1, car_property_2, car_property_3;
	
	/// <summary>
	/// Per-car speed factor from setupCarProperties; it stays 1 unless the car's first property
	/// exceeds 40.
	/// </summary>
	private float carprop_speed = 1;
	private int carprop_frenzyMultiplier = 1;
	
	private int scoreMultiplier;
	private bool showAchievementStatus;
	private float startDelayInput;
	private bool startGame;
	private Vector3 slidefirstTouch;
	
	private float prev_acc;
	private float curr_acc;
	private float delt_acc;
	private float pc_acc_count;
	
	private Quaternion carRot;
	private Vector3 carRotEuler;
	private float carTmpZ;
	private Vector3 shadowPos;
	
	private bool doOnceSideWallCollision;
	private int sideWallReactionDirection = -1;
	
	/// <summary>
	/// Ambient level that eases back toward 0.6 after a wall hit; updateOnCarCollisionLightFX
	/// writes it into RenderSettings.
	/// </summary>
	private float ambientIntensity = 0.6f;
	
	private void setupLowEndSettings()
	{
	}
	
	/// <summary>
	/// Sets up day lighting first, then switches to the night light, cone and a darker ambient and
	/// directional colour only when the roll selects night.
	/// </summary>
	private void setupNightMode()
	{
		dayLight.enabled = true;
		nightLight.enabled = false;
		lightcone.SetActive(false);
		// Int Range excludes the upper bound, so val is 0 to 9; two of the ten values (3 and 7)
		// select night, giving a 20% chance per scene load.
		int val = UnityEngine.Random.Range(0,10);
		
		if(val==3 || val==7)
		{
			nightModeStatus = true;
		}
		else
		{
			nightModeStatus = false;
		}
		
		if(nightModeStatus)
		{
			dayLight.enabled = false;
			nightLight.enabled = true;
			lightcone.SetActive(true);
			
			RenderSettings.ambientLight = new Color(0.25f, 0.25f, 0.25f, 1);
			
			directionLightRef.color = new Color(0.1f, 0.1f, 0.1f, 1);
		}
	}
	
	/// <summary>
	/// Static, so the count survives scene reloads within one app session; Start adds one each time
	/// this component starts.
	/// </summary>
	private static int startcount =0;
	
	// Use this for initialization
	void Start () 
	{
		loadingScript.ingamestatus = true;
		fxLight.enabled = false;
		// The night setup may recolour directionLightRef; its current Euler angles are cached next
		// so Update can ease only the y angle from there.
		setupNightMode();
		direcRotVec = directionLightRef.transform.rotation.eulerAngles;
		
		setupLowEndSettings();
		
		PlayerPrefs.SetInt("Retries", 0);
		
		GameObject gameMusicObjRef = GameObject.FindGameObjectWithTag("gamemusic");
		if(gameMusicObjRef!=null)
		{
			gameMusicObjRef.GetComponent<gameMusicScript>().stopMenuMusic();
			gameMusicObjRef.GetComponent<gameMusicScript>().playInGameMusic();
			gameMusicObjRef.GetComponent<gameMusicScript>().setVolume(0.5f);
		}
		
		startcount++;
		
		// Turns off the menu camera and its AudioListener so this scene's camera and listener take
		// over.
		if(loadingScript.menuCam!=null)
		{
			loadingScript.menuCam.GetComponent<AudioListener>().enabled = false;
			loadingScript.menuCam.enabled = false;
			if(loadingScript.levelBGObj!=null)
			{
				loadingScript.levelBGObj.SetActive(false);
			}
		}
		
		// Order matters: LoadGameData reads playerCarIndex from prefs, initPlayerCar spawns that
		// car, and setupCarProperties reads that car's saved properties. resetFrenzyMode also
		// brings frenzyModeCount from 0 to 1, which makes the first build-up use the short
		// 100-unit trigger.
		LoadGameData();
		
		initPlayerCar(playerCarIndex);
		
		Input.ResetInputAxes();
		
		resetFrenzyMode();
		
		ingameHudObj = GameObject.FindGameObjectWithTag("ingamehud");
		if(ingameHudObj!=null)
		{
			ingameHudObj.GetComponent<ingameHud>().setGameScore(0);
			
			PlayerPrefs.SetInt("Score",0);
		}
		
		setupCarProperties();
		
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
		if(multiplierObjRef==null)
		{
			multiplierObjRef = GameObject.FindGameObjectWithTag("multiplierObj");	
		}
		
		// Parking an effect at x = -1000 puts it far off the track. The same trick hides the
		// trails and the frenzy effect later.
		carFrenzyFX.transform.position = new Vector3(-1000, 0, 0);
		
		frenzyLight.enabled = false;
	}
	
	/// <summary>
	/// Maps playerCarIndex 0 to 5 onto the keys Car1PROPVAL* to Car6PROPVAL*. Any other index
	/// leaves all three values at 0, which falls back to 3 hits of health and speed factor 1.
	/// </summary>
	private void setupCarProperties()
	{
		
		int car_1 = 0;
		int car_2 = 0;
		int car_3 = 0;
		int car_4 = 0;
		int car_5 = 0;
		int car_6 = 0;

		if(playerCarIndex==0){
			car_1 = PlayerPrefs.GetInt("Car1PROPVAL1");
			car_2 = PlayerPrefs.GetInt("Car1PROPVAL2");
			car_3 = PlayerPrefs.GetInt("Car1PROPVAL3");
		}
		
		if(playerCarIndex==1){
			car_1 = PlayerPrefs.GetInt("Car2PROPVAL1");
			car_2 = PlayerPrefs.GetInt("Car2PROPVAL2");
			car_3 = PlayerPrefs.GetInt("Car2PROPVAL3");
		}
		
		if(playerCarIndex==2){
			car_1 = PlayerPrefs.GetInt("Car3PROPVAL1");
			car_2 = PlayerPrefs.GetInt("Car3PROPVAL2");
			car_3 = PlayerPrefs.GetInt("Car3PROPVAL3");
		}
		
		if(playerCarIndex==3){
			car_1 = PlayerPrefs.GetInt("Car4PROPVAL1");
			car_2 = PlayerPrefs.GetInt("Car4PROPVAL2");
			car_3 = PlayerPrefs.GetInt("Car4PROPVAL3");
		}
		
		if(playerCarIndex==4){
			car_1 = PlayerPrefs.GetInt("Car5PROPVAL1");
			car_2 = PlayerPrefs.GetInt("Car5PROPVAL2");
			car_3 = PlayerPrefs.GetInt("Car5PROPVAL3");
		}
		
		if(playerCarIndex==5){
			car_1 = PlayerPrefs.GetInt("Car6PROPVAL1");
			car_2 = PlayerPrefs.GetInt("Car6PROPVAL2");
			car_3 = PlayerPrefs.GetInt("Car6PROPVAL3");
		}
		
		//speed property value
		
		healthReduceVal = car_2;
		// healthReduceVal is the number of hits that empty the health bar; 0 or negative,
		// including an unsaved key, falls back to 3.
		if(healthReduceVal<=0)
		{
			healthReduceVal = 3;	
		}
		
		// The float divisor keeps the fraction: car_1 = 80 gives temp 2 and carprop_speed 1.25,
		// and 60 gives 1.1875. Any value up to 40 is then forced to 1.
		float temp = car_1 / 40.0f;
		
		carprop_speed = 1 + (0.125f * temp );
		
		if(car_1 <= 40)
		{
			carprop_speed = 1;
		}
		
		//frenzy multiplier property value
		carprop_frenzyMultiplier = car_3;
		
		frenzy_prop_time = new int[6];
		frenzy_prop_time[0] = 10;
		frenzy_prop_time[1] = 14;
		frenzy_prop_time[2] = 20;
		frenzy_prop_time[3] = 30;
		frenzy_prop_time[4] = 40;
		frenzy_prop_time[5] = 50;
		
		int magnetUpgrade = PlayerPrefs.GetInt("Upgrade1");
		int frenzyTimeUpgrade = PlayerPrefs.GetInt("Upgrade2");
		int shieldUpgrade = PlayerPrefs.GetInt("Upgrade3");
		
		carprop_upgrade_magnet = magnetUpgrade;
		// A saved level of 3 gives 30. This value is only returned by getUpgradeFrenzyTime; the
		// frenzy length actually used comes from loadingScript below.
		carprop_upgrade_frenzyTime = frenzy_prop_time[frenzyTimeUpgrade];
		carprop_upgrade_shield = shieldUpgrade;
		
		 // frenzyModeTime sets how long frenzy lasts and is the denominator of the frenzy bar
		 // percentage.
		 frenzyModeTime = loadingScript.powerup_frenzyTime;
		Debug.Log("UPGRADES: Ingame frenzy time: "+frenzyModeTime);
	}
	
	/// <summary>
	/// These upgrade getters return values stored by setupCarProperties, so they read 0 until Start
	/// has run.
	/// </summary>
	public int getUpgradeMagnet()
	{
		return carprop_upgrade_magnet;
	}
	public int getUpgradeFrenzyTime()
	{
		return carprop_upgrade_frenzyTime;
	}
	public int getUpgradeShield()
	{
		return carprop_upgrade_shield;
	}
	
	public int getCarFrenzyMultiplier()
	{
		return carprop_frenzyMultiplier;
	}
	
	/// <summary>
	/// Expects _carNum 0 to 5. Each case instantiates the matching prefab at z = 200, with a small
	/// per-model y offset for indices 3 to 5, and applies that car's rotation, scale and shadow
	/// prefab. No other value assigns carObj, which is used right after the switch.
	/// </summary>
	private void initPlayerCar(int _carNum)
	{
		// Placeholder shadow object; each case below replaces it with the matching shadow prefab.
		carshadowObj = new GameObject();
		
		Vector3 tempPos = new Vector3(0, 0, 0);
		carPos = Vector3.zero;
		
		switch (_carNum)
		{
		  case 0:

				carObj = (GameObject) Instantiate(playerCar1);
				carPos = Vector3.zero;
				carAngle = 0;
			
				tempPos.x = 0;
				tempPos.y = 0;
				tempPos.z = 200;
				carPos = tempPos;
				carObj.transform.position = tempPos;
				
				carObj.transform.rotation = Quaternion.Euler(car1Rotation.x, car1Rotation.y, car1Rotation.z);

				carObj.transform.localScale = new Vector3(carScale1, carScale1, carScale1);
			
				carshadowObj = (GameObject) Instantiate(shadowForCar1);
				break;
		  case 1:
				// Only this case resets the prefab's own position before instantiating; the copy
				// is repositioned straight after either way.
				playerCar2.transform.position = Vector3.zero;
				carObj = (GameObject) Instantiate(playerCar2);
				carPos = Vector3.zero;
				carAngle = 0;
			
				tempPos.x = 0;
				tempPos.y = 0;
				tempPos.z = 200;
				carPos = tempPos;
				carObj.transform.position = tempPos;
				
				carObj.transform.rotation = Quaternion.Euler(car2Rotation.x, car2Rotation.y, car2Rotation.z);
			
				carObj.transform.localScale = new Vector3(carScale2, carScale2, carScale2);
			
				carshadowObj = (GameObject) Instantiate(shadowForCar2);
				break;	
		  case 2:
				carObj = (GameObject) Instantiate(playerCar3);
				carPos = Vector3.zero;
				carAngle = 0;
			
				tempPos.x = 0;
				tempPos.y = 0;
				tempPos.z = 200;
				carPos = tempPos;
				carObj.transform.position = tempPos;
				
				carObj.transform.rotation = Quaternion.Euler(car3Rotation.x, car3Rotation.y, car3Rotation.z);
				
				carObj.transform.localScale = new Vector3(carScale3, carScale3, carScale3);
			
				carshadowObj = (GameObject) Instantiate(shadowForCar3);
				break;
		  case 3:
				carObj = (GameObject) Instantiate(playerCar4);
				carPos = Vector3.zero;
				carAngle = 0;
			
				tempPos.x = 0;
				tempPos.y = -0.025f;
				tempPos.z = 200;
				carPos = tempPos;
				carObj.transform.position = tempPos;
				
				carObj.transform.rotation = Quaternion.Euler(car4Rotation.x, car4Rotation.y, car4Rotation.z);
			
				carObj.transform.localScale = new Vector3(carScale4, carScale4, carScale4);
			
				carshadowObj = (GameObject) Instantiate(shadowForCar4);
				break;
		  case 4:
				carObj = (GameObject) Instantiate(playerCar5);
				carPos = Vector3.zero;
				carAngle = 0;
			
				tempPos.x = 0;
				tempPos.y = -0.047f;
				tempPos.z = 200;
				carPos = tempPos;
				carObj.transform.position = tempPos;
				
				carObj.transform.rotation = Quaternion.Euler(car5Rotation.x, car5Rotation.y, car5Rotation.z);
			
				carObj.transform.localScale = new Vector3(carScale5, carScale5, carScale5);
			
				carshadowObj = (GameObject) Instantiate(shadowForCar5);
				break;
		  case 5:
				carObj = (GameObject) Instantiate(playerCar6);
				carPos = Vector3.zero;
				carAngle = 0;
			
				tempPos.x = 0;
				tempPos.y = -0.047f;
				tempPos.z = 200;
				carPos = tempPos;
				carObj.transform.position = tempPos;
				
				carObj.transform.rotation = Quaternion.Euler(car6Rotation.x, car6Rotation.y, car6Rotation.z);

				carObj.transform.localScale = new Vector3(carScale6, carScale6, carScale6);
			
				carshadowObj = (GameObject) Instantiate(shadowForCar6);
				break;
		}		
		
		carObj.tag = "Player";

		// The "Car1" to "Car3" keys are separate from the per-car PROPVAL keys. A car_property_1
		// of 1, 2 or 3 sets the HUD speed readout to 40, 60 or 80, and any other value leaves it
		// as is.
		car_property_1 = PlayerPrefs.GetInt("Car1");
		car_property_2 = PlayerPrefs.GetInt("Car2");
		car_property_3 = PlayerPrefs.GetInt("Car3");
		
		ingameHudObj = GameObject.FindGameObjectWithTag("ingamehud");

		if(ingameHudObj!=null)
		{
			if(car_property_1==1)
			{
				ingameHudObj.GetComponent<ingameHud>().setSpeedValue(40);
			}
			if(car_property_1==2)
			{
				ingameHudObj.GetComponent<ingameHud>().setSpeedValue(60);
			}
			if(car_property_1==3)
			{
				ingameHudObj.GetComponent<ingameHud>().setSpeedValue(80);
			}
		}
	}
	
	public bool getGodModeStatus()
	{
		return godMode;
	}
	
	/// <summary>
	/// When true, triggerHealthBarDecrease returns before removing health.
	/// </summary>
	public bool godMode = false;
	
	/// <summary>
	/// Awake runs before any Start, so the power-ups reference is in place before side-wall checks
	/// and input handling need it.
	/// </summary>
	private void Awake()
	{
		powerUpsObjRef = GameObject.FindGameObjectWithTag("powerupsMod");
	}
	
	public bool getNearMissStatus()
	{
		return nearmissStatus;
	}
	
	/// <summary>
	/// Cleared at the start of every updateGameplayConditions and set by updateNearMissScore, so it
	/// reads true only in frames where a near miss was registered.
	/// </summary>
	private bool nearmissStatus;
	
	public void setNearMissStatus(bool _status)
	{
		this.nearmissStatus = _status;
	}
	
	private void LoadGameData()
	{
        ingameHudObj = GameObject.FindGameObjectWithTag("ingamehud");
		obstacleCarModuleObj = GameObject.FindGameObjectWithTag("obstaclecarMod");
		
		// A stored level of 0 means the key was never written; the level is then set to 1 and
		// saved, together with a base score multiplier.
		int playerLevel = PlayerPrefs.GetInt("PlayerLevelNum");
		if(playerLevel==0)
		{
			playerLevelNum = 1;
			PlayerPrefs.SetInt("PlayerLevelNum", playerLevelNum);
			PlayerPrefs.SetInt("PlayerScoreMultiplier", 1);
		}
		else
		{
			playerLevelNum = playerLevel;
		}
		int score = PlayerPrefs.GetInt("Score");

		Vector3 resetStartPos = new Vector3(0, 0, 0);
		// The run starts at the z saved by SaveGameData, or at 0 if that was never saved.
		resetStartPos.z = PlayerPrefs.GetFloat("PlayerZStart");
		
		setPlayerCarPos(resetStartPos);
		
		playerCarIndex = PlayerPrefs.GetInt("CarNum");

		prop_magnetVal = PlayerPrefs.GetInt("Upgrade1");
		prop_multiplierVal = PlayerPrefs.GetInt("Upgrade2");
		prop_shieldVal = PlayerPrefs.GetInt("Upgrade3");
		
		scoreMultiplier = PlayerPrefs.GetInt("PlayerScoreMultiplier");
		if(scoreMultiplier==0)
		{
			PlayerPrefs.SetInt("PlayerScoreMultiplier", 1);
			scoreMultiplier = 1;
		}

		// The multiplier that counts is the profile level; it replaces the loaded value and is
		// written back so getTotalMultiplier reads it later.
		scoreMultiplier = loadingScript.profile_user_level;
		PlayerPrefs.SetInt("PlayerScoreMultiplier", scoreMultiplier);
		
		if(ingameHudObj!=null)
		{
			ingameHudObj.GetComponent<ingameHud>().setMultiplierValue(scoreMultiplier);

			ingameHudObj.GetComponent<ingameHud>().loadGoldCoinsCount();
		}
	}
	
	/// <summary>
	/// Restores the saved start z and marks the run as a retry so the HUD start sequence can tell
	/// it apart.
	/// </summary>
	private void LoadOnRetry()
	{
		ingameHudObj = GameObject.FindGameObjectWithTag("ingamehud");
		obstacleCarModuleObj = GameObject.FindGameObjectWithTag("obstaclecarMod");
		
		int score = PlayerPrefs.GetInt("Score");
		
		Debug.Log("retry game score "+score);
		
		retryStatus = true;
		
		Vector3 resetStartPos = new Vector3(0, 0, 0);
		resetStartPos.z = PlayerPrefs.GetFloat("PlayerZStart");
		setPlayerCarPos(resetStartPos);
		
		Debug.Log("Retry values loaded!");
	}
	
	/// <summary>
	/// Persists the current run so the next load can continue it: coins, level, current z as the
	/// next start, the difficulty multiplier and the obstacle module's pattern state. Needs both
	/// ingameHudObj and obstacleCarModuleObj to be set.
	/// </summary>
	private void SaveGameData()
	{
		int count = ingameHudObj.GetComponent<ingameHud>().getGoldCoinsCount();
		ingameHudObj.GetComponent<ingameHud>().saveGoldCoinsCount(count);
		
		PlayerPrefs.SetInt("PlayerLevelNum", playerLevelNum);
		PlayerPrefs.SetFloat("PlayerZStart", getPlayerCarPos().z);
		
		
		PlayerPrefs.SetFloat("PlayerDifficultyCarSpeed", diffCarSpeedIncrease);
		

		int gameDiff = obstacleCarModuleObj.GetComponent<obstacleCarsModScript>().getGamePatternDifficultyState();
		PlayerPrefs.SetInt("ObstacleCarPatternDifficulty", gameDiff);
		
		int carPattern = obstacleCarModuleObj.GetComponent<obstacleCarsModScript>().getCarPatternNumber();
		PlayerPrefs.SetInt("ObstacleCarPatternNumber", carPattern);

		PlayerPrefs.SetInt("PlayerCarNumber", playerCarIndex);
	
		int goldCoinCount = obstacleCarModuleObj.GetComponent<obstacleCarsModScript>().getGoldCoinPatternCount();
		PlayerPrefs.SetInt("GoldCoinPatternCount", goldCoinCount);
		
		int goldCoinPattern = obstacleCarModuleObj.GetComponent<obstacleCarsModScript>().getGoldCoinPattern();
		PlayerPrefs.SetInt("GoldCoinPattern", goldCoinPattern);
	}
	
	public bool getretryStatus()
	{
		return retryStatus;
	}
	
	private bool respawnDoneStatus;
	
	public bool getRespawnDoneStatus()
	{
		return this.respawnDoneStatus;
	}
	
	/// <summary>
	/// Puts the car back into play after game over. It saves progress, hides the multiplier
	/// screens, refills health, clears game-over and wall state, and recentres the car in x while
	/// keeping its z. It resets the frenzy cycle and restarts the HUD start sequence behind a
	/// 4-second countdown.
	/// </summary>
	private void RespawnCar()
	{
		GameObject gameMusicObjRef = GameObject.FindGameObjectWithTag("gamemusic");
		gameMusicObjRef.GetComponent<gameMusicScript>().playInGameMusic();
		gameMusicObjRef.GetComponent<gameMusicScript>().setVolume(0.5f);
		
		GameObject carengineObj = GameObject.FindGameObjectWithTag("carenginesound");
		if(carengineObj!=null){
			carengineObj.audio.Play();
		}
		
		Debug.Log("starting of respawn routine, car position: "+carObj.transform.position);
		
		SaveGameData();
		
		if(multiplierObjRef==null)
		{
			multiplierObjRef = GameObject.FindGameObjectWithTag("multiplierObj");	
		}
		
		if(multiplierObjRef!=null){
			multiplierObjRef.GetComponent<multiplierScript>().setShowMultiplierStatus(false);
			multiplierObjRef.GetComponent<multiplierScript>().setShowLootBonusStatus(false);
			multiplierObjRef.GetComponent<multiplierScript>().setShowLootResultStatus(false);
			multiplierObjRef.GetComponent<multiplierScript>().resetMultiplierScreens();
		}

		respawnDoneStatus = true;
		
		leftKeyPress = false;
		rightKeyPress = false;
		
		healthBarVal = 100f;

		retryStatus = true;

		showAchvScreenStatus = false;

		// Matching the previous multiplier to the current one stops updateCarSpeedDifficulty from
		// firing speed feedback on resume.
		prevCarSpeedIncrease = diffCarSpeedIncrease;
		
		difficultyTimeDelta = 0f;
	
		gameOverDelayFactor = 0f;
		
		setGameOverStatus(false);
	
		carAngle = 0;
		carPos.x = 0;
		carObj.transform.position = new Vector3(0, 
		                                        carObj.transform.position.y, 
		                                        carObj.transform.position.z);
		
		// Indices 0 to 2 get their stored rotation here. applyCarObjectTransform rebuilds the
		// rotation from car1Rotation every running frame anyway.
		if(playerCarIndex==0)
		{
			carObj.transform.rotation = Quaternion.Euler(car1Rotation);
		}
		if(playerCarIndex==1)
		{
			carObj.transform.rotation = Quaternion.Euler(car2Rotation);
		}
		if(playerCarIndex==2)
		{
			carObj.transform.rotation = Quaternion.Euler(car3Rotation);
		}
		
		obstacleCarModuleObj = GameObject.FindGameObjectWithTag("obstaclecarMod");
		tracklayoutRef = GameObject.FindGameObjectWithTag("tracklayout");
		
		resetFrenzyMode();
		
		accelInputFactor = 0f; move_x_factor = 0f;
		
		// Translate works in the car's local space; x was just zeroed, so only the leftover y and
		// z step from the last frame moves the car.
		carObj.transform.Translate(carPos);
		
		transform.position = carObj.transform.position;
		transform.rotation = Quaternion.Euler(new Vector3(0, 180+carAngle, 0));

		// Clearing startGame sends Update back through handleStartGameStatus, which now passes
		// retry = true to the HUD.
		startGame = false;
		startDelayInput = 0f;
		
		// Setting the count to 0 after resetFrenzyMode raised it means the next normal phase again
		// uses the short 100-unit trigger and the middle lane.
		frenzyModeCount = 0;
		
		ingameHudObj = GameObject.FindGameObjectWithTag("ingamehud");
		ingameHudObj.GetComponent<ingameHud>().resetStartGameTextRoutine();
		ingameHudObj.GetComponent<ingameHud>().setValForHealthBar(100f);
		
		tracklayoutRef.GetComponent<tracklayoutScript>().setActiveStatusForYellowRoad(false);
		
		touchSpeedInc = 1f;
		
		GameObject achvObjRef = GameObject.FindGameObjectWithTag("achvMod");
		achvObjRef.GetComponent<achvScript>().resetAchv();
		achvObjRef.GetComponent<achvScript>().showBlankBGStatus(false);
		
		showAchievementStatus = false;
		
		setGameOverStatus(false);
		
		doOnceSideWallCollision = false;
		sideWallCollisionStatus = false;
		
		Debug.Log("car position: "+carObj.transform.position);
		
		{
			Debug.Log("--------> Game Respawn complete");
		}
		
		ingameHudObj.GetComponent<ingameHud>().showCountdownTimer(true);
		// While this flag is set, Update only advances the timer and returns; it clears after 4
		// seconds and hides the countdown.
		waitForResumeStatus = true;
		waitforresumeTimer = 0;
	}
	
	private float waitforresumeTimer;
	private bool waitForResumeStatus;
	public bool getWaitForResumeStatus ()
	{
		return waitForResumeStatus;
	}
	
	public void setPlayerLevelNum(int _level) 
	{
		playerLevelNum = _level;
	}
	
	public bool getNightStatus()
	{
		return nightModeStatus;
	}
	
	private bool resetgamestatus = false;
	
	/// <summary>
	/// The resetgamestatus guard makes this run once, even though checkGameOverCondition calls it
	/// every frame while the next button reads pressed. It saves state, updates and submits best
	/// values, reloads profile info and switches scene.
	/// </summary>
	private void ResetGame()
	{
		if(resetgamestatus==false)
		{
			if(multiplierObjRef==null)
			{
				multiplierObjRef = GameObject.FindGameObjectWithTag("multiplierObj");	
			}
			
			if(multiplierObjRef!=null){
				multiplierObjRef.GetComponent<multiplierScript>().setShowMultiplierStatus(false);
				multiplierObjRef.GetComponent<multiplierScript>().setShowLootBonusStatus(false);
				multiplierObjRef.GetComponent<multiplierScript>().setShowLootResultStatus(false);
				multiplierObjRef.GetComponent<multiplierScript>().resetMultiplierScreens();
			}
			
			resetgamestatus = true;
			retryStatus = false;
			
			Debug.Log("starting to reset game!");
			
			SaveGameData();

			
			// The frenzy-crash best is stored on every platform, but only submitted to the
			// leaderboard on Android.
			if(frenzyCrashCount>PlayerPrefs.GetInt("FrenzyCount"))
			{
				PlayerPrefs.SetInt("FrenzyCount", frenzyCrashCount);
				if(Application.platform == RuntimePlatform.Android)
				{
					PlayGameServices.submitScore(loadingScript.frenzyLeaderboardID, 
					                             PlayerPrefs.GetInt("FrenzyCount"),
					                             String.Empty);
				}
			}
			if(Application.platform == RuntimePlatform.Android)
			{
			// TopScore is only updated inside the Android branch, so on other platforms it keeps
			// its previous value.
			if( PlayerPrefs.GetInt("Score")>PlayerPrefs.GetInt("TopScore") ) 
				{
					PlayGameServices.submitScore(
						loadingScript.distanceLeaderboardID, 
						PlayerPrefs.GetInt("Score"), 
						System.String.Empty );
					
					PlayerPrefs.SetInt("TopScore", PlayerPrefs.GetInt("Score") );
				}
			}
			
			int totalNeighs = PlayerPrefs.GetInt("totalNeighbours");
			
			// Neighbours are checked in index order, so the last one whose score is beaten sets
			// Distance. With three neighbours where scores 1 and 3 are beaten, Distance becomes
			// PlayerDist3.
			for(int i=0;i<totalNeighs;i++)
			{
				if(PlayerPrefs.GetInt("Score") > PlayerPrefs.GetInt("PlayerScore"+(i+1)))
				{
					float val = PlayerPrefs.GetFloat("PlayerDist"+(i+1));
					PlayerPrefs.SetFloat("Distance", val);
					Debug.Log("Max distance set at "+val);
				}
			}
			
			PlayerPrefs.SetFloat("MaxDistance", PlayerPrefs.GetFloat("Distance"));
			// The distance is submitted ×100 as a whole number; Convert.ToInt64 rounds to the
			// nearest integer instead of truncating, so 2.5 becomes 250.
			Debug.Log("Distance = "+Convert.ToInt64(PlayerPrefs.GetFloat("MaxDistance")*100) );
			if(Application.platform == RuntimePlatform.Android)
			{
				PlayGameServices.submitScore(
					loadingScript.areaLeaderboardID,
					Convert.ToInt64(PlayerPrefs.GetFloat("MaxDistance")*100),
					string.Empty);
			}
			
			loadingScript.resetChallengeKeys();
			
			GameObject loadingObjRef = GameObject.FindGameObjectWithTag("loadingObj");
			loadingScript.loadingCheck = true;
			loadingObjRef.GetComponent<loadingScript>().getProfileInfo();

			// On Android a static Java accessor returns an instance whose launchRatingDialog is
			// called; the using blocks dispose both JNI references afterwards.
			if(Application.platform == RuntimePlatform.Android)
			{
				// Call java code for rating the game	
				using (AndroidJavaClass javaClass = new AndroidJavaClass("com.lanmeno.nitrorush.LocationClass"))
				{
					Debug.Log("Rate this Game");
					using (AndroidJavaObject javaObj = javaClass.CallStatic<AndroidJavaObject>("instance")) 
					{
					                javaObj.Call("launchRatingDialog");
					                Debug.Log("Post Rate this Game");
					        }           
				}
			}
			

	
			// Offline runs go to the home scene, and online runs go to the game-over scene.
			if(loadingScript.isOffline)
			{	
				loadingScript.setBG(false,"homeScene", 200, true);
			}
			else
			{
				loadingScript.setBG(false,"gameOverScene", 200, true);
			}

			loadingScript.setCurrencyBarShowStatus(true);

			loadingScript.ingamestatus = false;
		}
		
	}
	
	/// <summary>
	/// Raised by one each time resetFrenzyMode runs and by one more when a frenzy times out. A full
	/// frenzy cycle therefore adds 2, while a build-up that times out adds 1.
	/// </summary>
	private int frenzyModeCount;
	public int getFrenzyModeCount()
	{
		return this.frenzyModeCount;
	}
	
	/// <summary>
	/// This transform follows carObj every running frame, so it serves as the car's position for
	/// other scripts.
	/// </summary>
	public Vector3 getPlayerCarPos()
	{
		return transform.position;
	}
	public void setPlayerCarPos(Vector3 _pos)
	{
		transform.position = _pos;
		carPos = _pos;
	}
	
	public bool getGameOverStatus()
	{
		return gameOver;
	}
	
	/// <summary>
	/// Only the true case has side effects: it saves the score and coins, stops the boss music and
	/// engine sound, and hides the phase and health bars. Passing false only clears the flag.
	/// </summary>
	public void setGameOverStatus(bool _status ) 
	{
		gameOver = _status;
		
		if(gameOver)
		{
			GameObject gameMusicRef = GameObject.FindGameObjectWithTag("gamemusic");
			if(gameMusicRef!=null)
			{
				gameMusicRef.GetComponent<gameMusicScript>().stopBossMusic();
			}
			
			GameObject bossCarRef = GameObject.FindGameObjectWithTag("bossObj");
			
			showAchievementStatus = true;
			
			doOnceSideWallCollision = false;
			
			ingameHudObj = GameObject.FindGameObjectWithTag("ingamehud");
			int currscore = ingameHudObj.GetComponent<ingameHud>().getGameScore();
			PlayerPrefs.SetInt("Score", currscore);
			
			int count = ingameHudObj.GetComponent<ingameHud>().getGoldCoinsCount();
			ingameHudObj.GetComponent<ingameHud>().saveGoldCoinsCount(count);
			
			GameObject carengineObj = GameObject.FindGameObjectWithTag("carenginesound");
			if(carengineObj!=null){
				carengineObj.audio.Stop();
			}
			
			ingameHudObj.GetComponent<ingameHud>().setProgressBarForBuildUpPhase(false);
			ingameHudObj.GetComponent<ingameHud>().setValForPBBuildUpPhase(0);
			
			ingameHudObj.GetComponent<ingameHud>().setProgressBarForNormalPhase(false);
			
			ingameHudObj.GetComponent<ingameHud>().setProgressBarForHealthBar(false);
			
			Debug.Log("*****************Game Over!!!");
		}
	}
	
	private float accelInputFactor;
	
	/// <summary>
	/// Uses a fixed 1/60 s step. It does nothing while a wall, barricade or side-ramp reaction is
	/// running, so checkSideWallCollision controls carAngle then. Tilt x = 0.5 gives factor 0.55,
	/// move_x_factor ≈ 2.30 and carAngle 11°. applyCarObjectTransform multiplies by the step again,
	/// so the car moves about 0.038 units sideways per frame.
	/// </summary>
	private void handleAccelerometerInput()
	{
		float delta = 0.0167f;
		
		if(gameOver)return;
		
		if(tracklayoutRef==null)
		{
			tracklayoutRef = GameObject.FindGameObjectWithTag("tracklayout");
		}
		
		if(this.sideWallCollisionStatus ||
		   tracklayoutRef.GetComponent<tracklayoutScript>().getBarricadeHitStatus()||
		   tracklayoutRef.GetComponent<tracklayoutScript>().getSideRampHitStatus()>0) return;
		
		move_x_factor = 0;
		carAngle = 0f;
		accelInputFactor = Input.acceleration.x * 1.1f;
		
		move_x_factor = delta * 250f * accelInputFactor;
		carAngle = (Input.acceleration.x * 1.1f) * 20f;
		
	}
	
	/// <summary>
	/// A and D set held flags on key down and clear them on key up. move_x_factor is 360 per
	/// second, so at 60 fps it is 6, which applyCarObjectTransform turns into 0.1 units per frame
	/// in the editor. carAngle leans 20° per second and is held at ±3.5°; releasing the keys does
	/// not bring it back here.
	/// </summary>
	private void handleKeyInput()
	{
		
		if(gameOver)return;

		move_x_factor = 0;
		
		if(Input.GetKeyDown(KeyCode.A))
		{
			leftKeyPress = true;
		}
		if(Input.GetKeyDown(KeyCode.D))
		{
			rightKeyPress = true;
		}

		if(Input.GetKeyUp(KeyCode.A))
		{
			leftKeyPress = false;
		}
		if(Input.GetKeyUp(KeyCode.D))
		{
			rightKeyPress = false;
		}

		if(leftKeyPress){
			move_x_factor = -Time.deltaTime * 360f;
			if(carAngle <= -3.5f)
			{
				carAngle = -3.5f;
			}
			else
			{
				carAngle -= Time.deltaTime * 20f;
			}
		}
		
		if(rightKeyPress){
			move_x_factor = Time.deltaTime * 360f;
			if(carAngle >= 3.5f)
			{
				carAngle = 3.5f;
			}
			else
			{
				carAngle += Time.deltaTime * 20f;
			}
		}
		
		// Touch begin and end also drive touchDownStatus, alongside the mouse-button handling in
		// handlePlayerInput.
		foreach(Touch touch in Input.touches)
		{
			if(touch.phase == TouchPhase.Began)
			{
				touchDownStatus = true;
			}
			else if(touch.phase==TouchPhase.Ended)
			{
				touchDownStatus = false;
			}
		}
	}
	
	private bool sideWallCollisionStatus;
	
	public bool getSideWallCollisionStatus()
	{
		return sideWallCollisionStatus;
	}
	
	/// <summary>
	/// Seconds spent in the wall-recovery state; recovery ends at 0.5 s.
	/// </summary>
	private float stayIdleAfterSidewallDelta;
	
	private bool showAchvScreenStatus;
	
	/// <summary>
	/// Effects and damage run only on the first frame past ±sideWallRange, because
	/// sideWallCollisionStatus blocks repeats. The idle timer is reset every frame the car stays
	/// outside, so the 0.5 s recovery only runs once the car is back inside. While recovering,
	/// carAngle moves 10% of the way per frame toward +10° or -10°: 0 → 1 → 1.9 → 2.71.
	/// </summary>
	private void checkSideWallCollision()
	{
		if(this.carObj.transform.position.x >= sideWallRange || 
		   this.transform.position.x <= -sideWallRange)
		{
			
			//fire here
			if(!sideWallCollisionStatus){
				if(gameFXRef==null)
				{
					gameFXRef = GameObject.FindGameObjectWithTag("gameparticlefx");
				}
				
				if(this.carObj.transform.position.x >= sideWallRange){
					gameFXRef.GetComponent<gameFXScript>().triggerSideWallCollisionFX(new Vector3(this.carObj.transform.position.x+0.5f, 0.75f, this.carObj.transform.position.z+3), -90f);
				}
				if(this.carObj.transform.position.x <= -sideWallRange){
					gameFXRef.GetComponent<gameFXScript>().triggerSideWallCollisionFX(new Vector3(this.carObj.transform.position.x-0.5f, 0.75f, this.carObj.transform.position.z+3), 90f);
				}
				
				// Shield or an ended run skips damage. Health already at 0 ends the run directly.
				// Frenzy and its buffer time skip damage as well.
				if(!gameOver && !this.powerUpsObjRef.GetComponent<powerupsScript>().getShieldPowerupStatus())
				{
					if(this.getHealth()<=0){
						ingameHudObj = GameObject.FindGameObjectWithTag("ingamehud");
						ingameHudObj.GetComponent<ingameHud>().setValForHealthBar(0f);
						setGameOverStatus(true);
					}
					else
					{
						if(!frenzyModeStatus && !frenzyTimeOverStatus)
							triggerHealthBarDecrease();
					}
				}
				
				GameObject carhitObj = GameObject.FindGameObjectWithTag("carhitsound");
				carhitObj.audio.pitch = UnityEngine.Random.Range(0.3f, 0.5f);
				if(!carhitObj.audio.isPlaying)
				{
					carhitObj.audio.Play();
				}
			}
			sideWallCollisionStatus = true;
			
			stayIdleAfterSidewallDelta = 0;
		}
		
		if(tracklayoutRef==null)
		{
			tracklayoutRef = GameObject.FindGameObjectWithTag("tracklayout");
		}
		
		if(this.sideWallCollisionStatus || 
		   tracklayoutRef.GetComponent<tracklayoutScript>().getBarricadeHitStatus()||
		   tracklayoutRef.GetComponent<tracklayoutScript>().getSideRampHitStatus()>0)
		{
			if(this.stayIdleAfterSidewallDelta >= 0.5f)
			{
				sideWallCollisionStatus = false;
				stayIdleAfterSidewallDelta = 0;
			}
			else
			{
				stayIdleAfterSidewallDelta += Time.deltaTime;
				
				// A side-ramp status of 2 leans toward +10° and 1 toward -10°. Without a ramp the
				// lean depends on which side of x = 0 the car is on.
				if(tracklayoutRef.GetComponent<tracklayoutScript>().getSideRampHitStatus()>0)
				{
					if(tracklayoutRef.GetComponent<tracklayoutScript>().getSideRampHitStatus()==2)
					{
						carAngle += (10f-carAngle)*0.1f;
					}
					
					if(tracklayoutRef.GetComponent<tracklayoutScript>().getSideRampHitStatus()==1)
					{
						carAngle += (-10f-carAngle)*0.1f;
					}
				}
				else
				{
					if(this.carObj.transform.position.x < 0)
					{
						carAngle += (10f-carAngle)*0.1f;
					}
					else
					{
						carAngle += (-10f-carAngle)*0.1f;
					}
				}
			}	
		}
	}
	
	/// <summary>
	/// After game over it counts up to gameOverDelayTime while the engine pitch falls by 1 per
	/// second, stopping at 0. It then hides the HUD, shows the achievement screen once, and checks
	/// every frame whether respawn or next has been chosen.
	/// </summary>
	private void checkGameOverCondition()
	{
		if(gameOver){
			if(gameOverDelayFactor >= gameOverDelayTime)
			{
				GameObject achvObjRef = GameObject.FindGameObjectWithTag("achvMod");
			
				ingameHudObj = GameObject.FindGameObjectWithTag("ingamehud");
				if(ingameHudObj!=null)
				{
				ingameHudObj.GetComponent<ingameHud>().setTopStatsBarShowStatus(false);
				ingameHudObj.GetComponent<ingameHud>().setPinsShowStatus(false);
				ingameHudObj.GetComponent<ingameHud>().setGameScoreShowStatus(false);
				ingameHudObj.GetComponent<ingameHud>().setGoldCoinsScoreShowStatus(false);
				ingameHudObj.GetComponent<ingameHud>().setNormalMeterShowStatus(false);
				ingameHudObj.GetComponent<ingameHud>().setHealthBarShowStatus(false);
				ingameHudObj.GetComponent<ingameHud>().showBackButton(false);
				}
	
				powerUpsObjRef.GetComponent<powerupsScript>().setPowerUpsActiveStatus(false);
				
				if(!showAchvScreenStatus)
				{
					showAchvScreenStatus = true;
					Debug.Log("calling achievements module");
					achvObjRef.GetComponent<achvScript>().showBlankBGStatus(true);
					achvObjRef.GetComponent<achvScript>().showAchievementForLevel(playerLevelNum, true);
				}
				
				if(achvObjRef.GetComponent<achvScript>().getRespawnStatus())
				{
					RespawnCar();
				}
				
				if(achvObjRef.GetComponent<achvScript>().getNextButtonPressStatus())
				{
					ResetGame();
				}
			}
			else
			{
				gameOverDelayFactor += Time.deltaTime;
				
				GameObject carengineObj = GameObject.FindGameObjectWithTag("carenginesound");
				if(carengineObj!=null){
					 if(carengineObj.audio.pitch<=0)
					 {
						carengineObj.audio.pitch=0;
					 }
					 else{
							carengineObj.audio.pitch -= Time.deltaTime;
					    }
				}
			}
		}
	}
	
	
	/// <summary>
	/// Does nothing below a score of 1000, so the 30 s timer only runs from then on. Each step
	/// multiplies by 1.05: 1.05, 1.1025 … 1.05⁸ ≈ 1.477, and the ninth step would give 1.551, which
	/// is capped to 1.5. That takes about 4.5 minutes of play.
	/// </summary>
	private void updateCarSpeedDifficulty()
	{
		int score = ingameHudObj.GetComponent<ingameHud>().getGameScore();
		if(score < 1000)return;
		
		// The increase happens in one frame, and this check fires the HUD feedback on the next
		// frame.
		if(prevCarSpeedIncrease!=diffCarSpeedIncrease)
		{
			Debug.Log("Speed increase!");
			
			prevCarSpeedIncrease = diffCarSpeedIncrease;
			
			ingameHudObj.GetComponent<ingameHud>().triggerSpeedFb();
		}
		
		if(difficultyTimeDelta >= 30f )
		{
			difficultyTimeDelta = 0f;
			diffCarSpeedIncrease = diffCarSpeedIncrease*1.05f;
			
			//change the obstacle car pattern on increase of speed
			if(obstacleCarModuleObj==null)
			{
				obstacleCarModuleObj = GameObject.FindGameObjectWithTag("obstaclecarMod");
			}
			if(obstacleCarModuleObj!=null)
			{
			obstacleCarModuleObj.GetComponent<obstacleCarsModScript>().increaseCarPatternTime();
			}
		}
		else
		{
			difficultyTimeDelta += Time.deltaTime;
		}
		
		if(diffCarSpeedIncrease >= 1.5f)
		{
			diffCarSpeedIncrease = 1.5f;
		}
	}
	
	private float difficultyTimeDelta;
	
	public bool getTouchDownStatus()
	{
		return touchDownStatus;
	}
	private bool touchDownStatus;
	
	public float getPlayerCarSpeed()
	{
		return xCarSpeed;
	}
	
	public float getPlayerCarTotalSpeed()
	{
		return totalCarSpeed;
	}
	
	private float totalCarSpeed;
	
	/// <summary>
	/// totalCarSpeed is a distance per frame, not per second. On devices the step is a fixed
	/// 0.0167, so speed follows frame rate; the editor uses Time.deltaTime. In frenzy with
	/// difficulty 1.4 the product is 0.0167 × 25.1 × 1.3 × 1.2 ≈ 0.654 when the other factors are
	/// 1.
	/// </summary>
	private void processCarSpeed()
	{
		float delta = 0.0167f;
		
		if(Application.platform == RuntimePlatform.OSXEditor ||
		   Application.platform == RuntimePlatform.WindowsEditor)
		{
			delta = Time.deltaTime;
		}
		
		float baseCarSpeed = delta * xCarSpeed * diffCarSpeedIncrease * touchSpeedInc;
		
		float basicSpeedFactor = 1f;
		
		float cappedDifficulty = diffCarSpeedIncrease;
		if(cappedDifficulty >= 1.2f)
		{
			cappedDifficulty = 1.2f;
		}
		
		if(frenzyModeStatus)
		{
			totalCarSpeed = delta * xCarSpeed * frenzyCarSpeed * cappedDifficulty * touchSpeedInc * carprop_speed * rampCarSpeed;
		}
		else if(buildUpFrenzyStatus)
		{
			totalCarSpeed = delta * xCarSpeed * buildUpCarSpeed * cappedDifficulty * touchSpeedInc * carprop_speed * rampCarSpeed;
		}
		else
		{
			totalCarSpeed = delta * xCarSpeed * diffCarSpeedIncrease * touchSpeedInc * carprop_speed * rampCarSpeed;
		}
	}
	
	/// <summary>
	/// carPos is reused as this frame's local-space step: forward by totalCarSpeed and sideways by
	/// the step × move_x_factor. The rotation starts from car1Rotation for every car and adds ramp
	/// pitch, steering yaw and ramp roll. This transform is then synced to carObj.
	/// </summary>
	private void applyCarObjectTransform()
	{
		float delta = 0.0167f;
		
		if(Application.platform == RuntimePlatform.OSXEditor ||
		   Application.platform == RuntimePlatform.WindowsEditor)
		{
			delta = Time.deltaTime;
		}
		
		carPos.z = totalCarSpeed;
		carPos.x = delta * move_x_factor;
		carPos.y = 0;
		
		// Important, cannot comment out. Causes break in speed
		carObj.transform.Translate(carPos);
		
		Vector3 rotVec  = Vector3.zero;
		rotVec.x = 0;
		rotVec.y = 1;
		rotVec.x = 0;
		
		carRotEuler.x = car1Rotation.x + rampElevationAngle; 
		carRotEuler.y = car1Rotation.y + carAngle; 
		carRotEuler.z = car1Rotation.z + rampRollAngle;

		
		carRot = Quaternion.Euler(carRotEuler);
		
		transform.rotation = carRot;
		
		carObj.transform.rotation = carRot;
		
		transform.position = carObj.transform.position;
	}
	
	/// <summary>
	/// The shadow copies the car position at y = 0.1 and then applies per-model offsets for indices
	/// 0 to 4; index 5 gets only the shared -0.27 x shift. With planeShadowStatus off, the shadow
	/// is placed at z = 500 instead of following the car.
	/// </summary>
	private void updateCarShadow()
	{
		
		shadowPos = carObj.transform.position;
		shadowPos.y = 0.1f;
		shadowPos.x -= 0.27f;
		
		if(playerCarIndex==0){
			shadowPos.x += 0.575f;
			shadowPos.z += 0.8f;
			shadowPos.y -= 0.28f;
		}
		
		if(playerCarIndex==1){
			shadowPos.x += 0.575f;
			shadowPos.z += 0.9f;
		}
		if(playerCarIndex==2){
			shadowPos.x += 0.575f;
			shadowPos.z += 1;
		}
		if(playerCarIndex==3){
			shadowPos.x += 0.61f;
			shadowPos.z += 0.9f;
		}
		if(playerCarIndex==4){
			shadowPos.x += 0.605f;
			shadowPos.z += 1.07f;
		}
		
		if(planeShadowStatus)
		{
		carshadowObj.transform.position = shadowPos;
		carshadowObj.transform.rotation = carRot;
		}
		else
		{
			shadowPos.z = 500;
		carshadowObj.transform.position = shadowPos;
		carshadowObj.transform.rotation = carRot;
		}
	}
	
	/// <summary>
	/// Reads the multiplier written by LoadGameData and raises 0 or negative values to 1.
	/// </summary>
	public int getTotalMultiplier()
	{
		int val = PlayerPrefs.GetInt("PlayerScoreMultiplier");
		
		if(val<=0)
		{
			val = 1;
		}
		
		return val;
	}
	public bool planeShadowStatus = false;
	
	/// <summary>
	/// Each frame the remaining speed drops by 2%: 0.5 → 0.49 → 0.4802, and after 60 frames about
	/// 0.149. Steering input is ignored and the ramp angles are dropped from the rotation.
	/// </summary>
	private void updateGameOverPlayerCarReaction()
	{
		float delta = 0.0167f;
		
		if(Application.platform == RuntimePlatform.OSXEditor ||
		   Application.platform == RuntimePlatform.WindowsEditor)
		{
			delta = Time.deltaTime;
		}
		
		totalCarSpeed += (0-totalCarSpeed)*0.02f;
		
		carPos.z = totalCarSpeed;

		move_x_factor = 0;
		
		carPos.x = delta * move_x_factor;
		
		// Important, cannot comment out. Causes break in speed
		carObj.transform.Translate(carPos);
		
		transform.position = carObj.transform.position;
		
		carRotEuler.x = car1Rotation.x; 
		carRotEuler.y = car1Rotation.y + carAngle; 
		carRotEuler.z = car1Rotation.z;
		
		carRot = Quaternion.Euler(carRotEuler);
		
		transform.rotation = carRot;
		
		carObj.transform.rotation = carRot;
	}
	
	public bool getFrenzyModeStatus()
	{
		return this.frenzyModeStatus;
	}
	
	/// <summary>
	/// Shares the timeScore accumulator with updateScore and fires at most every 0.1 s. The Y value
	/// is flipped because screen points start at the bottom left while HUD coordinates start at the
	/// top left. Without a current camera the point stays (0,0), so y becomes Screen.height.
	/// </summary>
	public void updateNearMissScore()
	{
		ingameHudObj = GameObject.FindGameObjectWithTag("ingamehud");
		
		//add score here on near miss
		timeScore += Time.deltaTime;
		
		if(timeScore >= 0.1f)
		{
			timeScore = 0;
		
			Vector3 screenSpacePos =  Vector3.zero;
			if(Camera.current!=null){
				 screenSpacePos = Camera.current.WorldToScreenPoint(carObj.transform.position);
			}
			int x = (int)screenSpacePos.x;
			int y = Screen.height - (int)screenSpacePos.y;

			ingameHudObj.GetComponent<ingameHud>().setNearMissStatus(true, x, y);
			
			if(gameFXRef==null)
			{
				gameFXRef = GameObject.FindGameObjectWithTag("gameparticlefx");
			}
			
			if(gameFXRef!=null)
			{
				Vector3 tempPos = transform.position;
				tempPos.y+=5;
				gameFXRef.GetComponent<gameFXScript>().triggerFireFX(tempPos);
			}
			
			setNearMissStatus(true);
		}
	}
	
	private void updateScore()
	{
		timeScore += Time.deltaTime;

		float time = 0.2f;
		if(touchDownStatus)
		{
			time = 0.1f;
		}
		
		// This replaces the touch-based interval. At a speed of 0.5 a point comes every 1/5.25 ≈
		// 0.19 s, and faster driving scores more often. At a speed of 0 the float division gives
		// infinity, so no point is awarded.
		time = 1f/(totalCarSpeed*10.5f);
		
		if(timeScore >= time)
		{
			int mult = getTotalMultiplier();
			if(mult==0){mult=1;}
			
			// The multiplier is fixed at 1 here, so each scoring step passes 1 to the HUD whatever
			// the saved multiplier is.
			mult = 1;

			ingameHudObj.GetComponent<ingameHud>().updateGameScore(mult);
			
			timeScore = 0;
		}
	}
	
	public bool getBuildUpModeStatus()
	{
		return this.buildUpFrenzyStatus;
	}
	
	public bool getStartGameStatus()
	{
		return this.startGame;
	}
	
	public float getHealth()
	{
		return this.healthBarVal;
	}
	
	/// <summary>
	/// Clamps to 100 and pushes the new value to the HUD at once.
	/// </summary>
	public void increaseHealth(float _val)
	{
		healthBarVal += _val;
		if(healthBarVal >= 100)
		{
			healthBarVal = 100;
		}
		updateHealthBar();
	}
	
	public void triggerHealthBarDecrease()
	{
		// Each guard returns before any change, so a shield, godMode, frenzy or its buffer, or a
		// finished run leaves both health and the damage flash untouched.
		if(powerUpsObjRef.GetComponent<powerupsScript>().getShieldPowerupStatus())return;
		
		if(godMode)return;
		
		if(frenzyModeStatus || frenzyTimeOverStatus)return;
		
		if(getGameOverStatus())return;
		
		// Each hit removes an equal share of full health. With healthReduceVal 3, each hit takes
		// 100/3 ≈ 33.3, so the third hit reaches 0 (up to float rounding) and ends the run. With
		// 5, it takes five hits.
		healthBarVal -= (100f/healthReduceVal);
		if(healthBarVal <= 0.001f)
		{
			healthBarVal = 0;
			setGameOverStatus(true);
		}
		
		updateHealthBar();
		triggerLightFxForHealthReduction();
	}
	
	private void updateHealthBar()
	{
		if(ingameHudObj==null)
		{
			ingameHudObj = GameObject.FindGameObjectWithTag("ingamehud");
		}
		
		if(ingameHudObj!=null)
			ingameHudObj.GetComponent<ingameHud>().setValForHealthBar(healthBarVal);
	}
	
	/// <summary>
	/// Health runs from 100 down to 0; RespawnCar refills it to 100.
	/// </summary>
	private float healthBarVal = 100f;
	private int slideMoveCarVal = -1;
	private int moveState = -1;
	/// <summary>
	/// Lane target for the swipe steering: 0, 1 or 2, starting in the middle (1). prevMoveZone
	/// tells lane 1 which side the car is coming from.
	/// </summary>
	private int moveZone = 1;
	private int prevMoveZone = 1;
	
	private float slidemovedelta = 0;
	
	private float maxTouchSpeedInc = 1.5f;
	private int healthReduceVal;
	
	/// <summary>
	/// Swipe steering. On button release, a drag of at least 10 pixels counts; pressedTime holds
	/// that pixel distance, not a time. Dragging from x 300 to 250 gives delta 50 &gt; 0 and moves
	/// moveZone up, for example 1 → 2. Each zone then drives x toward -1.8, 0 or +1.8 at 400 per
	/// second until the bound is passed, and then zeroes the angle and movement.
	/// </summary>
	private void handleSlideMechanic()
	{
		float delta = 0;
		
		float pressedTime = 0;
		float slideInitThreshold = 10;
		
		float moveAngle = 0;
		float maxAngle = 20;
		
		float slideMoveSpeed = 400f;
		
		float doWhenHuggingInSeconds = 0.2f;
		
		float xBoundRight = 1.8f;
		
		float timeDelta = Time.deltaTime;
		
		if(Input.GetMouseButtonUp(0))
		{
			pressedTime = Vector3.Distance(Input.mousePosition, slidefirstTouch);
			
			delta = slidefirstTouch.x - Input.mousePosition.x;
			
			if(delta > 0)
			{
				if(pressedTime >= slideInitThreshold)
				{
					slideMoveCarVal = 2;
					moveState = 0;
					
					prevMoveZone = moveZone;
					
					if(moveZone >= 2)
					{
						moveZone = 2;
					}
					else
					{
						moveZone += 1;
					}
					
					Debug.Log("moveZone: "+moveZone+" prev: "+prevMoveZone);
				}
			}
			if(delta < 0)
			{
				if(pressedTime >= slideInitThreshold)
				{
					slideMoveCarVal = 1;
					moveState = 0;
					
					prevMoveZone = moveZone;
					
					if(moveZone <= 0)
					{
						moveZone = 0;
					}
					else
					{
						moveZone -= 1;
					}
					
					Debug.Log("moveZone: "+moveZone+" prev: "+prevMoveZone);
				}
			}
		}
		
		if(moveZone==0)
		{
			if(transform.position.x <= xBoundRight)
			{
				move_x_factor = timeDelta*slideMoveSpeed;
				carAngle += timeDelta*maxAngle;
				
				Debug.Log("moveZone 0");
			}
			else
			{
				carAngle = 0;
				move_x_factor = 0;
				moveState = 1;
			}
		}
		
		if(moveZone==1)
		{
			if(prevMoveZone == 0)
			{
				if(transform.position.x >=0)
				{
					move_x_factor = -timeDelta*slideMoveSpeed;
					carAngle -= timeDelta*maxAngle;
					
					Debug.Log("moveZone 1");
				}
				else
				{
					carAngle = 0;
					move_x_factor = 0;
					moveState = 1;					
				}
			}
			else
			{
				if(transform.position.x <= 0)
				{
					move_x_factor = timeDelta*slideMoveSpeed;
					carAngle += timeDelta*maxAngle;
					Debug.Log("moveZone 1");
				}
				else
				{
					carAngle = 0;
					move_x_factor = 0;
					moveState = 1;	
				}
			}
		}
		
		if(moveZone==2)
		{
			if(transform.position.x >=-xBoundRight)
			{
				move_x_factor = -timeDelta*slideMoveSpeed;
				carAngle -= timeDelta*maxAngle;
				
				Debug.Log("moveZone 2");
			}
			else
			{
				carAngle = 0;
				move_x_factor = 0;
				moveState = 1;					
			}
		}
	}

	
	public float getTouchDownTime()
	{
		return touchDownTime;
	}
	
	private float touchDownTime;
	
	//FUEL DECUCTION
	private bool doonceFuelDeductStatus;
	
	/// <summary>
	/// Runs every frame until startGame. Fuel feedback fires once per component instance, and the
	/// flag is not cleared on respawn. The HUD's updateStartGame decides when play begins; until
	/// then the HUD bars and power-ups stay hidden, and once it returns true they are shown and the
	/// engine sound starts.
	/// </summary>
	private void handleStartGameStatus()
	{
		if(!startGame)
		{
			bool retry = getretryStatus();
			
			if(!doonceFuelDeductStatus)
			{
				doonceFuelDeductStatus = true;
				loadingScript.triggerFBForFuel();
			}
			
			if( ingameHudObj.GetComponent<ingameHud>().updateStartGame(retry) )
			{

				startGame = true;

				ingameHudObj.GetComponent<ingameHud>().setTopStatsBarShowStatus(true);
				ingameHudObj.GetComponent<ingameHud>().setGameScoreShowStatus(true);
				ingameHudObj.GetComponent<ingameHud>().setGoldCoinsScoreShowStatus(true);
				ingameHudObj.GetComponent<ingameHud>().setNormalMeterShowStatus(true);
				ingameHudObj.GetComponent<ingameHud>().setHealthBarShowStatus(true);
				ingameHudObj.GetComponent<ingameHud>().setPinsShowStatus(true);
				ingameHudObj.GetComponent<ingameHud>().showBackButton(true);
				ingameHudObj.GetComponent<ingameHud>().setMultiplierValue(getTotalMultiplier());
				ingameHudObj.GetComponent<ingameHud>().resetHighScoreSystem();
				
				if(powerUpsObjRef!=null){
					powerUpsObjRef.GetComponent<powerupsScript>().setPowerUpsActiveStatus(true);
				}

				loadingScript.setCurrencyBarShowStatus(false);
				
				if(multiplierObjRef==null)
				{
					multiplierObjRef = GameObject.FindGameObjectWithTag("multiplierObj");	
				}
				
				if(multiplierObjRef!=null)
					multiplierObjRef.GetComponent<multiplierScript>().setShowMultiplierStatus(false);

					GameObject carengineObj = GameObject.FindGameObjectWithTag("carenginesound");
					if(carengineObj!=null){
						carengineObj.audio.Play();
					} else
						Debug.Log("cannot play engine sound!");
				
			}
			else
			{
				ingameHudObj = GameObject.FindGameObjectWithTag("ingamehud");
				if(ingameHudObj!=null)
				{
					ingameHudObj.GetComponent<ingameHud>().setTopStatsBarShowStatus(false);
					ingameHudObj.GetComponent<ingameHud>().setPinsShowStatus(false);
					ingameHudObj.GetComponent<ingameHud>().setGameScoreShowStatus(false);
					ingameHudObj.GetComponent<ingameHud>().setGoldCoinsScoreShowStatus(false);
					ingameHudObj.GetComponent<ingameHud>().setNormalMeterShowStatus(false);
					ingameHudObj.GetComponent<ingameHud>().setHealthBarShowStatus(false);
					ingameHudObj.GetComponent<ingameHud>().showBackButton(false);
				}
				
				if(powerUpsObjRef!=null){
					powerUpsObjRef.GetComponent<powerupsScript>().setPowerUpsActiveStatus(false);
				}
			}
		}
	}

	private void processHudElements()
	{	
		if(ingameHudObj==null)
		{
			ingameHudObj = GameObject.FindGameObjectWithTag("ingamehud");
		}
		handleStartGameStatus();
	}
	
	/// <summary>
	/// Starts the two-stage damage flash that updateOnHealthReductionLightFX plays over 0.25 s.
	/// </summary>
	private void triggerLightFxForHealthReduction()
	{
		healthReductionLightFxStatus = true;
		healthReduceTimer = 0;
	}
	
	/// <summary>
	/// The combo count raises the light target during frenzy: a combo of 8 adds 0.7, giving 1.2.
	/// The intensity moves toward the target by 0.95 × deltaTime of the gap each frame, about 1.6%
	/// at 60 fps.
	/// </summary>
	private void updateLightForCombo()
	{
		GameObject comboScriptRef = GameObject.FindGameObjectWithTag("combo");
		int comboCount = comboScriptRef.GetComponent<comboScript>().getComboCount();
		
		float _inc = (comboCount / 8.0f ) * 0.7f ;
		
		if(frenzyModeStatus)
		{
			directionLightRef.color = new Color(1.20f, 1.20f, 0.85f, 1f);
			directionLightRef.intensity += ( (0.5f + _inc) - directionLightRef.intensity)* 0.95f * Time.deltaTime;
		}
		else
		{
			directionLightRef.color = new Color(1.00f, 1.00f, 1.00f, 1f);
			directionLightRef.intensity += ( (0.5f ) - directionLightRef.intensity)* 0.95f * Time.deltaTime;
		}
	}
	
	private float healthReduceTimer;
	
	private bool healthReductionLightFxStatus;
	
	/// <summary>
	/// For the first 0.125 s it tints the light red and raises it toward 0.8. Until 0.25 s it eases
	/// toward 0.65. Then it clears the flag and the HUD health effect.
	/// </summary>
	private void updateOnHealthReductionLightFX()
	{
		if(!healthReductionLightFxStatus)return;
		
		if(frenzyModeStatus || frenzyTimeOverStatus)return;
		
		if(healthReduceTimer >= 0.125f)
		{
			if(healthReduceTimer >= 0.25f)
			{
				healthReduceTimer = 0;
				healthReductionLightFxStatus = false;
				ingameHudObj.GetComponent<ingameHud>().setHealthFxStatus(false);
			}
			else
			{
				directionLightRef.intensity += ( (0.65f) - directionLightRef.intensity)* 0.95f * Time.deltaTime;
				directionLightRef.color = new Color(1.0f, 1.0f, 0.95f, 1f);
			}
			healthReduceTimer += Time.deltaTime;
		}
		else
		{
			ingameHudObj.GetComponent<ingameHud>().setHealthFxStatus(true);
			directionLightRef.intensity += ( (0.8f) - directionLightRef.intensity)* 0.95f * Time.deltaTime;
			directionLightRef.color = new Color(1.2f, 0.9f, 0.9f, 0.5f);
			healthReduceTimer += Time.deltaTime;
		}
	}
	
	private Color light_1 = Color.white;
	
	/// <summary>
	/// The boost trail follows just behind the car while a touch is held and is parked at x = -1000
	/// otherwise. Frenzy, its buffer and ramp jumps leave the trail where it is.
	/// </summary>
	private void updateTouchDownFX()
	{
		if(frenzyModeStatus || frenzyTimeOverStatus || rampInProgressStatus)return;
		
		if(getTouchDownStatus())
		{
			blueTrailFXPos.x = carObj.transform.position.x;
			blueTrailFXPos.y = carObj.transform.position.y+0.5f;
			blueTrailFXPos.z = carObj.transform.position.z - 1f;
			
			
			blueTrailScale.x = 0.1f;
			blueTrailScale.y = 0.1f;
			blueTrailScale.z = 0.1f;
			blueTrailFx.transform.localScale = blueTrailScale;
			
			blueTrailFx.transform.position = blueTrailFXPos;
			blueTrailFx.transform.rotation = carRot;
		}
		else
		{
			blueTrailScale.x = 0.1f;
			blueTrailScale.y = 0.1f;
			blueTrailScale.z = 0.1f;
			blueTrailFx.transform.localScale = blueTrailScale;
			
			blueTrailFXPos.x = -1000;
			blueTrailFXPos.y = carObj.transform.position.y+1f;
			blueTrailFXPos.z = carObj.transform.position.z;
			
			blueTrailFx.transform.position = blueTrailFXPos;
			blueTrailFx.transform.rotation = transform.rotation;
		}
	}
	
	private Vector3 blueTrailFXPos, blueTrailScale;
	private Vector3 stripTrailFxPos;
	
	/// <summary>
	/// Shows the lane strip and its ground-level base (y 0.05) at the car, or parks both at x =
	/// -1000. Frenzy calls skip it, so the strip stays where build-up last placed it.
	/// </summary>
	private void updateStripFX(bool _status)
	{
		if(frenzyModeStatus || frenzyTimeOverStatus)return;
		
		if(_status)
		{
			stripTrailFxPos.x = carObj.transform.position.x;
			stripTrailFxPos.y = carObj.transform.position.y+1;
			stripTrailFxPos.z = carObj.transform.position.z;
			
			stripTrailFx.transform.position = stripTrailFxPos;
			
			stripTrailFxPos.y = 0.05f;
			stripTrailBaseFx.transform.position = stripTrailFxPos;
		}
		else
		{
			stripTrailFxPos.x = -1000;
			stripTrailFxPos.y = carObj.transform.position.y+1;
			stripTrailFxPos.z = carObj.transform.position.z;
			
			stripTrailFx.transform.position = stripTrailFxPos;
			stripTrailBaseFx.transform.position = stripTrailFxPos;
		}
	}
	
	/// <summary>
	/// On a wall hit the light is pulled quickly toward a warm 0.8 (×10 rate). Otherwise ambient
	/// eases back to 0.6 and the light to a neutral 0.5 (×20 rate).
	/// </summary>
	private void updateOnCarCollisionLightFX()
	{
		if(frenzyModeStatus || frenzyTimeOverStatus)return;
		
		if(sideWallCollisionStatus)
		{
			light_1 = new Color(ambientIntensity, ambientIntensity, ambientIntensity, 1f);
			RenderSettings.ambientLight = light_1;
			
			directionLightRef.intensity += ( (0.8f) - directionLightRef.intensity)* 0.95f * Time.deltaTime*10f;
			directionLightRef.color = new Color(1.0f, 0.9f, 0.7f, 1f);
		}
		else
		{
			ambientIntensity += ( (0.6f) - ambientIntensity)* 0.95f * Time.deltaTime*2f;
			light_1 = new Color(ambientIntensity, ambientIntensity, ambientIntensity, 1f);
			RenderSettings.ambientLight = light_1;
			
			directionLightRef.intensity += ( (0.5f) - directionLightRef.intensity)* 0.99f * Time.deltaTime*20f;
			directionLightRef.color = new Color(1.0f, 1.0f, 1f, 1f);
		}
	}
	
	/// <summary>
	/// With a shield the car is drawn at 10% alpha using a transparent shader, and otherwise
	/// opaque; Shader.Find looks the shader up by name on each call.
	/// </summary>
	private void changePlayerCarShader()
	{
		if(powerUpsObjRef.GetComponent<powerupsScript>().getShieldPowerupStatus())
		{
			carObj.renderer.material.color = new Color(1,1,1, 0.1f);
			carObj.renderer.material.shader = Shader.Find("Transparent/Diffuse");
		}
		else
		{
			carObj.renderer.material.color = new Color(1,1,1, 1f);
			carObj.renderer.material.shader = Shader.Find("Mobile/Diffuse");
		}
	}
	
	/// <summary>
	/// While the boss explosion is showing the car is frozen. Otherwise speed, transform,
	/// difficulty and trail update only during a live run, the shadow follows in every case, and
	/// after game over the car coasts to a stop.
	/// </summary>
	private void updatePlayerCar()
	{
		GameObject bossObjRef = GameObject.FindGameObjectWithTag("bossObj");
		if(bossObjRef.GetComponent<bosscarScript>().getBossBlowUpStatus())
		{
			return;
		}
		
		if(!gameOver)
		{
			processCarSpeed();
			
			applyCarObjectTransform();
			
			updateCarSpeedDifficulty();

			updateTouchDownFX();
		}
		
		updateCarShadow();
		
		if(gameOver)
		{
			updateGameOverPlayerCarReaction();
		}
	}
	
	
	public float getmaxTouchSpeedInc()
	{
		return maxTouchSpeedInc;
	}
	
	/// <summary>
	/// Keyboard steering on desktop editors and players, tilt on all other platforms;
	/// gameplay_mechanic is set to 1 just before the check. The touch boost runs even before
	/// startGame: holding raises touchSpeedInc by 0.0167 per frame from 1 to about 1.501 in 30
	/// frames, and releasing lowers it the same way until it snaps to 1.
	/// </summary>
	private void handlePlayerInput()
	{
		float delta = 0.0167f;
		if(carObj!=null)
		{
			if(startGame)
			{
				gameplay_mechanic = 1;
				
				if(gameplay_mechanic==1)
				{
					if(Application.platform == RuntimePlatform.OSXEditor ||
					   Application.platform == RuntimePlatform.WindowsPlayer ||
					   Application.platform == RuntimePlatform.WindowsEditor ||
					   Application.platform == RuntimePlatform.OSXPlayer)
					{
						handleKeyInput();
					}
					else
					{
						handleAccelerometerInput();
					}
				}
				else
				{
					handleSlideMechanic();
				}
			}
			
			//INPUT TOUCH HANDLING
			if(Input.GetMouseButtonDown(0) ) // maintain touch
			{
				touchDownStatus = true;
				
				slidefirstTouch = Input.mousePosition;
				
				touchDownTime = 0;
			}
			
			if(Input.GetMouseButtonUp(0) ) // maintain touch stop
			{
				touchDownStatus = false;
			}
			
			if(touchDownStatus)
			{ 
				if(touchSpeedInc <= maxTouchSpeedInc)
				{
					touchSpeedInc += 0.0167f;
				}
				
				touchDownTime += Time.deltaTime;
				
				gameFXRef = GameObject.FindGameObjectWithTag("gameparticlefx");
				
				if(gameFXRef!=null)
				{
					gameFXRef.GetComponent<gameFXScript>().triggerYellowFX(transform.position);
				}
				
				if(ingameHudObj!=null)
				{
					ingameHudObj.GetComponent<ingameHud>().setSpeedOnTouchInput(touchSpeedInc);
				}
				
				// Engine pitch rises 0.5 per second while boosting, up to 2, or 3 in frenzy.
				// Volume drops to 0.1 during boss, frenzy or build-up phases.
				GameObject carengineObj = GameObject.FindGameObjectWithTag("carenginesound");
				if(carengineObj!=null){
					float highpiptch = 2f;
					
					if(getFrenzyModeStatus())
					{
						highpiptch = 3f;
					}
					
					if(obstacleCarModuleObj.GetComponent<obstacleCarsModScript>().getBossCarInProgress() ||
					   this.getFrenzyModeStatus() ||
					   this.getBuildUpModeStatus())
					{
						carengineObj.audio.volume = 0.1f;
					}
					else
					{
						carengineObj.audio.volume = 0.3f;
					}
					
					if(carengineObj.audio.pitch <= highpiptch){
						carengineObj.audio.pitch += Time.deltaTime*0.5f;
					}
				}
			}
			else{
				//smaller acceleration
				if(touchSpeedInc <= 1f)
				{
					touchSpeedInc = 1f;
				}
				else
				{
					touchSpeedInc -= 0.0167f;
				}
				
				if(ingameHudObj!=null)
				{
					ingameHudObj.GetComponent<ingameHud>().setSpeedOnTouchInput(touchSpeedInc);
				}
				
				GameObject carengineObj = GameObject.FindGameObjectWithTag("carenginesound");
				if(carengineObj!=null){
					float lowpitch = 0.5f;
					
					if(getFrenzyModeStatus())
					{
						lowpitch = 2f;
					}
					
					if(obstacleCarModuleObj.GetComponent<obstacleCarsModScript>().getBossCarInProgress() ||
					   this.getFrenzyModeStatus() ||
					   this.getBuildUpModeStatus())
					{
						carengineObj.audio.volume = 0.1f;
					}
					else
					{
						carengineObj.audio.volume = 0.3f;
					}
					
					// On release the pitch falls 2 per second down to a floor of 0.5, or 2 in
					// frenzy.
					if(carengineObj.audio.pitch <= lowpitch){
						carengineObj.audio.pitch = lowpitch;
					}
					else
					{
						carengineObj.audio.pitch -= Time.deltaTime*2f;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Order matters. The near-miss flag is cleared before other scripts can set it this frame.
	/// Wall recovery adjusts carAngle before updatePlayerCar applies it, and the game-over check
	/// comes before movement. A ramp hit is latched into rampInProgressStatus and not read again
	/// until updateRampReaction lands the car.
	/// </summary>
	private void updateGameplayConditions()
	{
		if(carObj!=null)
		{
			setNearMissStatus(false);
			
			checkSideWallCollision();
			
			checkGameOverCondition();
			
			updatePlayerCar();
			
			updateDistanceTravelled();

			if(!obstacleCarModuleObj.GetComponent<obstacleCarsModScript>().getBossCarInProgress())
			{
				updateFrenzyModeLogic();
			}
			
			if(tracklayoutRef==null)
			{
				tracklayoutRef = GameObject.FindGameObjectWithTag("tracklayout");
			}
			
			if(!rampInProgressStatus)
			{
				rampHitStatus = tracklayoutRef.GetComponent<tracklayoutScript>().getRampHitStatus();
				rampHitEdgeSide = tracklayoutRef.GetComponent<tracklayoutScript>().getRampHitEdge();
				if(rampHitStatus || rampHitEdgeSide!=-1)
				{
					rampInProgressStatus = true;
				}
			}
			
			updateRampReaction();
			
			updateHealthBar();
			
			if(!gameOver){
				updateScore();
			}
		}
	}
	
	/// <summary>
	/// PAUSE INGAME SOUND PROCEDURE
	/// </summary>
	private void handleInGameSounds()
	{
		if(ingameHudObj!=null){
			
			//PAUSE
			if(ingameHudObj.GetComponent<ingameHud>().getPauseGameStatus())
			{
				GameObject gameMusicObjRef = GameObject.FindGameObjectWithTag("gamemusic");
				if(gameMusicObjRef!=null){
					gameMusicObjRef.GetComponent<gameMusicScript>().pauseMusic();
				}
				
				pauseState_soundBG = true;
				
				GameObject carengineObj = GameObject.FindGameObjectWithTag("carenginesound");
				if(carengineObj!=null && carengineObj.audio.isPlaying){
					pauseState_sound1 = true;
					carengineObj.audio.Pause();
				}
				
				GameObject frenzycharegingObj = GameObject.FindGameObjectWithTag("frenzychargeup");
				if(frenzycharegingObj!=null && frenzycharegingObj.audio.isPlaying){
					pauseState_sound2 = true;
					frenzycharegingObj.audio.Pause();
				}
				GameObject frenzystartObj= GameObject.FindGameObjectWithTag("frenzystartsound");
				if(frenzystartObj!=null ){
					frenzystartObj.audio.pitch = 1;
					if(frenzystartObj.audio.isPlaying){
						pauseState_sound3 = true;
						frenzystartObj.audio.Pause();
					}
				}
			}
			else
			{
				GameObject gameMusicObjRef = GameObject.FindGameObjectWithTag("gamemusic");
				if(gameMusicObjRef!=null){
					gameMusicObjRef.GetComponent<gameMusicScript>().resumeMusic();
				}
				if(pauseState_soundBG)
				{
					pauseState_soundBG = false;
					gameMusicObjRef = GameObject.FindGameObjectWithTag("gamemusic");
					if(gameMusicObjRef!=null){
						gameMusicObjRef.GetComponent<gameMusicScript>().playInGameMusic();
						gameMusicObjRef.GetComponent<gameMusicScript>().setVolume(0.5f);
					}
				}
				
				if(pauseState_sound1)
				{
					pauseState_sound1 = false;
					GameObject carengineObj = GameObject.FindGameObjectWithTag("carenginesound");
					if(carengineObj!=null){
						carengineObj.audio.Play();
					}
				}
				if(pauseState_sound2)
				{
					pauseState_sound2 = false;
					GameObject frenzycharegingObj = GameObject.FindGameObjectWithTag("frenzychargeup");
					if(frenzycharegingObj!=null){
						frenzycharegingObj.audio.Play();
					}
				}
				if(pauseState_sound3)
				{
					pauseState_sound3 = false;
					GameObject frenzystartObj= GameObject.FindGameObjectWithTag("frenzystartsound");
					if(frenzystartObj!=null ){
						frenzystartObj.audio.Play();
					}
				}
			}
		}
	}
	private bool pauseState_sound1,pauseState_sound2, pauseState_sound3, pauseState_sound4, pauseState_soundBG;
	
	// Update is called once per frame
	void Update () 
	{
		if(waitForResumeStatus)
		{
			if(waitforresumeTimer >= 4)
			{
				waitforresumeTimer = 0;
				waitForResumeStatus = false;
				ingameHudObj.GetComponent<ingameHud>().showCountdownTimer(false);
			}
			else
			{
				waitforresumeTimer += Time.deltaTime;
			}
			return;
		}

		handleInGameSounds();

		if(ingameHudObj.GetComponent<ingameHud>().getTutorialStatusFor(0)==1 ||
		   ingameHudObj.GetComponent<ingameHud>().getTutorialStatusFor(1)==1 ||
		   ingameHudObj.GetComponent<ingameHud>().getTutorialStatusFor(2)==1 ||
		   ingameHudObj.GetComponent<ingameHud>().getTutorialStatusFor(3)==1 ||
		   ingameHudObj.GetComponent<ingameHud>().getTutorialStatusFor(4)==1 ||
		   ingameHudObj.GetComponent<ingameHud>().getTutorialStatusFor(5)==1 ||
		   ingameHudObj.GetComponent<ingameHud>().getTutorialStatusFor(6)==1 ||
		   ingameHudObj.GetComponent<ingameHud>().getTutorialStatusFor(7)==1 ||
		   ingameHudObj.GetComponent<ingameHud>().getTutorialStatusFor(8)==1 ||
		   ingameHudObj.GetComponent<ingameHud>().getTutorialStatusFor(9)==1)
		   {
				return;
		   }

		processHudElements();
		
		if(ingameHudObj!=null)
		if(ingameHudObj.GetComponent<ingameHud>().getPauseGameStatus())
		{
			blueTrailFXPos.x = -1000;
			blueTrailFx.transform.position = blueTrailFXPos;
			return;
		}
			
		if(!startGame)
		{
			updatePlayerCar();
			return;
		}
		
		handlePlayerInput();
		
		updateGameplayConditions();
		//ForDayLight
		direcRotVec.y += ( (getPlayerCarPos().x*50) - direcRotVec.y)* 0.9f * Time.deltaTime*10f;
		directionLightRef.transform.rotation = Quaternion.Euler(direcRotVec);
	}
	
	private bool rampInProgressStatus;
	
	public bool getRampInProgressStatus()
	{
		return rampInProgressStatus;
	}
	
	private float carYRampOffset;
	
	private Vector3 carRampTmpPos;
	
	private bool rampHitStatus;
	private int rampHitEdgeSide = -1;
	private int rampYState = -1;
	private float rampCarSpeed = 1f;
	private float dampenSpeedForRamp = 1f;
	
	/// <summary>
	/// A ramp jump has two stages. While rising, the speed factor eases toward 0.25 and height is
	/// added until offsetLimit (2 + 3 × speed; 0.5 gives 3.5); then the jump and any roll are
	/// counted. While falling, height drops by 3 × delta per frame and speed recovers toward 1.
	/// Landing restores speed and awards 500 × multiplier once.
	/// </summary>
	private void updateRampReaction()
	{
		float delta = 0.0167f * dampenSpeedForRamp;
		
		if(Application.platform == RuntimePlatform.OSXEditor ||
		   Application.platform == RuntimePlatform.WindowsEditor)
		{
			delta = Time.deltaTime*dampenSpeedForRamp;
		}
		
		float offsetLimit = 2 + (3*totalCarSpeed);
		
		if(rampHitStatus)
		{
			dampenSpeedForRamp += ( (0.25f) - dampenSpeedForRamp)* 0.95f * Time.deltaTime * 10f;
			rampCarSpeed = dampenSpeedForRamp;
			
			if(carYRampOffset>=offsetLimit)
			{
				rampHitStatus = false;
				
				incrementRampJumpCount();
				if(rampHitEdgeSide!=-1)
				{
					incrementRollCount();
					if(rampHitEdgeSide==1)
					{
						incrementRightRollCount();
					}
					else
					{
						incrementLeftRollCount();
					}
				}
			}
			else
			{
				rampYState = 0;
				// carPos.y is 0 after applyCarObjectTransform, so each frame adds 7.2 × delta:
				// about 0.12 at full speed and 0.03 once dampened to 0.25.
				carYRampOffset += (3.0f-carPos.y)*0.6f*delta*4f;
				
				// The nose pitches down while below a quarter of the limit and then up.
				if(carYRampOffset >= offsetLimit/4)
				{
					rampElevationAngle += (delta*50);
				}
				else
				{
					rampElevationAngle -= (delta*200);
				}
				
				// An edge hit on side 0 rolls toward +720°, and any other side rolls the opposite
				// way. A straight ramp (-1) is zeroed after these branches.
				if(rampHitEdgeSide==0)
				{
					rampRollAngle += (720 - rampRollAngle)*0.3f*(delta);
				}
				else
				{
					rampRollAngle -= (720 - rampRollAngle)*0.3f*(delta);
				}
			}
		}
		else
		{	
			if(carYRampOffset <= 0)
			{
				if(rampInProgressStatus)
				{
					rampInProgressStatus = false;
					
					rampCarSpeed = 1f;
					
					dampenSpeedForRamp = 1f;

					ingameHudObj.GetComponent<ingameHud>().triggerAddScore(this.getTotalMultiplier()*500, getPlayerCarPos());
				}
				
				carYRampOffset = 0;
				rampRollAngle = 0;
				
				if(rampElevationAngle <= 0)
				{
					rampElevationAngle = 0;
				}
				else
				{
					rampElevationAngle -= (delta*120);
				}
			}
			else
			{
				dampenSpeedForRamp += ( (1) - dampenSpeedForRamp)* 0.5f * Time.deltaTime;
				rampCarSpeed = dampenSpeedForRamp;
				
				rampElevationAngle += (delta*12);
				
				carYRampOffset -= (delta*3);
				
				if(rampHitEdgeSide==0)
				{
					// While falling, the roll is held at ±360°, one full turn, so the car lands
					// upright.
					if(rampRollAngle >= 360)
					{
						rampRollAngle = 360;
					}
					else
					{
						rampRollAngle += (1420 - rampRollAngle)*0.4f*(delta);
					}
				}
				else
				{
					if(rampRollAngle <= -360)
					{
						rampRollAngle = -360;
					}
					else
					{
						rampRollAngle -= (1420 - rampRollAngle)*0.4f*(delta);
					}
				}
			}
		}
		
		if(rampHitEdgeSide==-1)
		{
			rampRollAngle = 0;
		}
		
		// Height is applied only to this transform's y, and carObj then copies the whole position.
		carRampTmpPos.x = transform.position.x;
		carRampTmpPos.y = carYRampOffset;
		carRampTmpPos.z = transform.position.z;
		
		transform.position = carRampTmpPos;
		transform.position = carRampTmpPos;
		
		carObj.transform.position = transform.position;
	}
	
	private float rampElevationAngle;
	private float rampRollAngle;
	
	//distance
	
	public int getDistanceTravelled()
	{
		return Mathf.RoundToInt(distanceInMeters);
	}
	
	private float distTravelledByPlayer;
	public float normalPhaseDistTravelled;
	
	private float distTravelledStepSize;
	private float distanceInMeters;
	public float distTravelledStepDelta = 10.0f;
	
	/// <summary>
	/// Distance depends on time, not speed: 10 units per second, shown ×10, so 10 s of play reads
	/// as 1000 m. The same step feeds the normal-phase trigger distance.
	/// </summary>
	private void updateDistanceTravelled()
	{
		if(gameOver)return;
		
		distTravelledStepSize = Time.deltaTime * distTravelledStepDelta;
		
		distTravelledByPlayer += distTravelledStepSize;
		
		distanceInMeters = distTravelledByPlayer*10;
	}
	
	/// <summary>
	/// Zeroes every achievement counter; the counters are raised by other scripts through the
	/// increment methods and by the ramp code.
	/// </summary>
	public void resetAllTrackersForAchievements()
	{
		frenzyCrashCount = 0;
		nearMissCount = 0;
		rampJumpCount = 0;
		shieldCrashCount = 0;
		rollCount = 0;
		magnetUseCount = 0;
		activateFrenzyModeCount = 0;
		carCrashCount = 0;
		nearMissCountDuringPowerBoostMode = 0;
		rightRollCount = 0;
		leftRollCount = 0;
	}
	
	private int leftRollCount;
	private int rightRollCount;
	
	public int getLeftRollCount()
	{
		return leftRollCount;
	}
	public void incrementLeftRollCount()
	{
		leftRollCount+=1;
	}
	
	public int getRightRollCount()
	{
		return rightRollCount;
	}
	
	public void incrementRightRollCount()
	{	
		rightRollCount+=1;
	}
	
	//Near Miss During Boosts
	private int nearMissCountDuringPowerBoostMode;
	
	public int getNearMissCountDuringPBMode()
	{
		return nearMissCountDuringPowerBoostMode;
	}
	public void incrementNearMissDuringPBCount()
	{
		nearMissCountDuringPowerBoostMode+=1;
	}
	
	private int carCrashCount;
	
	public int getCarCrashCountCount()
	{
		return carCrashCount;
	}
	
	public void incrementCarCrashCount()
	{
		carCrashCount+=1;
	}
	
	private int frenzyCrashCount;
	private int nearMissCount;
	private int rampJumpCount;
	private int shieldCrashCount;
	private int rollCount;
	private int magnetUseCount;
	private int activateFrenzyModeCount;
	
	public int getFrenzyCrashCount()
	{
		return frenzyCrashCount;
	}
	
	public int getNearMissCount()
	{
		return nearMissCount;
	}
	
	public int getRampJumpCount()
	{
		return rampJumpCount;
	}
	
	public int getShieldCrashCount()
	{
		return shieldCrashCount;
	}
	
	public int getRollCount()
	{
		return rollCount;
	}
	
	public int getMagnetUseCount()
	{
		return magnetUseCount;
	}
	
	public int getFrenzyModeActivateCount()
	{
		return activateFrenzyModeCount;
	}

	public void incrementShieldCrashCount()
	{
		shieldCrashCount+=1;
	}
	
	public void incrementFrenzyCrashCount()
	{
		frenzyCrashCount+=1;
	}
	
	public void incrementNearMissCount()
	{
		nearMissCount+=1;
	}
	
	public void incrementRampJumpCount()
	{
		rampJumpCount+=1;
	}
	
	public void incrementRollCount()
	{
		rollCount += 1;
	}
	
	public void incrementMagnetUseCount()
	{
		magnetUseCount+=1;
	}
	
	public void incrementFrenzyModeActivateCount()
	{
		activateFrenzyModeCount+=1;
	}
	
	
	/// <summary>
	/// The phase cycle runs normal → build-up → frenzy → 0.5 s buffer → normal. Each stage runs in
	/// sequence within the same frame, so a phase that ends can hand over to the next one at once.
	/// A boss encounter or game over stops the cycle and hides the yellow lane.
	/// </summary>
	private void updateFrenzyModeLogic()
	{
		if(obstacleCarModuleObj.GetComponent<obstacleCarsModScript>().getBossCarInProgress()){
			tracklayoutRef.GetComponent<tracklayoutScript>().setActiveStatusForYellowRoad(false);
			return;
		}
		
		if(gameOver)
		{
			GameObject buildupObjRef = GameObject.FindGameObjectWithTag("frenzychargeup");
			
			if(buildupObjRef!=null)
			{
				buildupObjRef.audio.Stop();
			}
			
			tracklayoutRef.GetComponent<tracklayoutScript>().setActiveStatusForYellowRoad(false);
			return;
		}
		
		if(normalPhaseStatus)
		{
			updateNormalPhase();
		}
		
		if(buildUpFrenzyStatus)
		{
			updateBuildUpFrenzyPhase();
		}
		
		if(frenzyModeStatus || frenzyTimeOverStatus)
		{
			updateInFrenzyPhase();
			updateStripFX(true);
		}
	}
	
	
	/// <summary>
	/// resetFrenzyMode puts the cycle back to normal only; entering build-up clears
	/// normalPhaseStatus, and it stays clear through frenzy.
	/// </summary>
	public bool frenzyModeStatus;
	public bool buildUpFrenzyStatus;
	public bool normalPhaseStatus;
	
	/// <summary>
	/// Distance units from updateDistanceTravelled, so 1000 is about 100 s of play; the first
	/// cycles use 100, about 10 s.
	/// </summary>
	public float triggerBuildUpPhaseDist = 1000.0f;
	
	private float frenzyModeTimeElapsed = 0.0f;
	
	public float timeToBuildUpFrenzy = 10f;
	private float timeToBuildUpFrenzyDelta;
	
	private float frenzyModeTime = 10f;
	
	public float currFrenzyMeterVal;
	private bool frenzyTimeOverStatus;
	private float frenzytimeoverDelta;
	
	/// <summary>
	/// Returns to the normal phase with every meter and timer cleared, shows the normal and health
	/// bars, hides the frenzy bars, and counts one more cycle in frenzyModeCount.
	/// </summary>
	private void resetFrenzyMode()
	{
		frenzytimeoverDelta = 0;
		
		normalPhaseStatus = true;
		
		buildUpFrenzyStatus = false;
		frenzyModeStatus = false;
		
		timeToBuildUpFrenzyDelta = 0;
		
		normalPhaseDistTravelled = 0f;
		
		ingameHudObj = GameObject.FindGameObjectWithTag("ingamehud");
		
		if(ingameHudObj!=null)
		{
			ingameHudObj.GetComponent<ingameHud>().setProgressBarForFrenzyBar(false);
			
			ingameHudObj.GetComponent<ingameHud>().setProgressBarForBuildUpPhase(false);
			
			ingameHudObj.GetComponent<ingameHud>().setValForPBBuildUpPhase(0);
			
			ingameHudObj.GetComponent<ingameHud>().setProgressBarForNormalPhase(true);

			ingameHudObj.GetComponent<ingameHud>().setProgressBarForHealthBar(true);
		}
		
		frenzyModeTimeElapsed = 0;
		
		currFrenzyMeterVal = 0;

		frenzyModeCount +=1;
		
		frenzytimeoverDelta = 0;
		
		frenzyModeStatus = false;
		frenzyTimeOverStatus  = false;
	}
	
	//normal phase updates
	private void updateNormalPhase()
	{
		// When the trigger distance is reached it switches to build-up, empties the frenzy bar,
		// picks the lane the car must hold, lights the yellow road and starts the build-up music.
		normalPhaseDistTravelled += distTravelledStepSize;

		if(ingameHudObj==null)
		{
			ingameHudObj = GameObject.FindGameObjectWithTag("ingamehud");
		}
		
		float _triggerBuildUpPhaseDist = triggerBuildUpPhaseDist;
		if(this.getFrenzyModeCount()<=1)
		{
			_triggerBuildUpPhaseDist = 100f;
		}
		
		if(normalPhaseDistTravelled >= _triggerBuildUpPhaseDist)
		{
			normalPhaseStatus = false;
			buildUpFrenzyStatus = true;
			
			ingameHudObj.GetComponent<ingameHud>().setProgressBarForFrenzyBar(true);
			
			ingameHudObj.GetComponent<ingameHud>().setValForFrenzyBar(0);
			
			// Random.Range with int bounds excludes the maximum, so this picks lane 0, 1 or 2.
			yellowActiveLane = UnityEngine.Random.Range(0, 3);

			if(tracklayoutRef==null)
			{
				tracklayoutRef = GameObject.FindGameObjectWithTag("tracklayout");
			}
			
			// While frenzyModeCount is 2 or less the middle lane is used, and a barricade still
			// ahead of the car also forces the middle lane.
			if(frenzyModeCount<=2)
			{
				yellowActiveLane = 1;
			}
			
			if(tracklayoutRef!=null)
			{
				if(tracklayoutRef.GetComponent<tracklayoutScript>().barricadeObj.transform.position.z > this.getPlayerCarPos().z)
				{
					yellowActiveLane = 1;
				}
				
				tracklayoutRef.GetComponent<tracklayoutScript>().setActiveStatusForYellowRoad(true);
				tracklayoutRef.GetComponent<tracklayoutScript>().setLaneForYellowTrack(yellowActiveLane);
			}
			
			GameObject bgMusicObj = GameObject.FindGameObjectWithTag("gamemusic");
			if(bgMusicObj!=null){
				bgMusicObj.GetComponent<gameMusicScript>().playFrenzyBuildUpMusic();
			}
		}
	}
	
	//buildup phase updates
	private int yellowActiveLane = -1; //3 lanes, 0,1,2 left middle right
	
	public float frenzyFillUpMeterVal = 100f;
	/// <summary>
	/// Meter target for the current build-up; updateBuildUpFrenzyPhase sets it to 50 + 25 ×
	/// frenzyModeCount, capped at frenzyFillUpMeterVal.
	/// </summary>
	private float currfrenzyFillUpMeterVal = 50f;
	
	/// <summary>
	/// Percent toward the target, so 30 of 75 gives 40.
	/// </summary>
	public float getBuildUpToFrenzyMeterVal()
	{
		float temp = (currFrenzyMeterVal/currfrenzyFillUpMeterVal)*100;
		
		return temp;
	}
	
	public bool getFrenzyBufferTimeStatus()
	{
		return frenzyTimeOverStatus;
	}
	
	
	/// <summary>
	/// The bar percentage is computed with the previous target before that target is updated. With
	/// count 1 the target becomes 75, and from count 2 it is 100 and stays capped. Reaching the
	/// target starts frenzy. After timeToBuildUpFrenzy seconds without reaching it, the cycle
	/// resets to normal with no frenzy.
	/// </summary>
	private void updateBuildUpFrenzyPhase()
	{
		if(ingameHudObj==null)
		{
			ingameHudObj = GameObject.FindGameObjectWithTag("ingamehud");
		}
		
		float frenzyBarPercent = (currFrenzyMeterVal/currfrenzyFillUpMeterVal)*100;
		
		ingameHudObj.GetComponent<ingameHud>().setValForFrenzyBar(frenzyBarPercent);
		
		//currentmeter value
		if(currfrenzyFillUpMeterVal >= frenzyFillUpMeterVal)
		{
			currfrenzyFillUpMeterVal = frenzyFillUpMeterVal;
		}
		else
		{
			currfrenzyFillUpMeterVal = (50 + (frenzyModeCount*25));
		}
		
		if(currfrenzyFillUpMeterVal == 0)
		{
			currfrenzyFillUpMeterVal = 50;
		}
		
		if(currFrenzyMeterVal >= currfrenzyFillUpMeterVal)
		{
			buildUpFrenzyStatus = false;
			frenzyModeStatus = true;
			
			incrementFrenzyModeActivateCount();
			
			ingameHudObj.GetComponent<ingameHud>().setValForFrenzyBar(100);
			
			GameObject comboScriptRef = GameObject.FindGameObjectWithTag("combo");
			comboScriptRef.GetComponent<comboScript>().resetComboSystem();
			
			if(tracklayoutRef==null)
			{
				tracklayoutRef = GameObject.FindGameObjectWithTag("tracklayout");
			}
			if(tracklayoutRef!=null)
			{
				tracklayoutRef.GetComponent<tracklayoutScript>().setActiveStatusForYellowRoad(false);
			}
			
			GameObject buildupObjRef = GameObject.FindGameObjectWithTag("frenzychargeup");
			
			if(buildupObjRef!=null)
			{
				buildupObjRef.audio.Stop();
			}
			
			GameObject frenzystartObj= GameObject.FindGameObjectWithTag("frenzystartsound");
			if(frenzystartObj!=null ){
				frenzystartObj.audio.pitch = 0.5f;
				if(!frenzystartObj.audio.isPlaying){
					frenzystartObj.audio.Play();
				}
			}
			
			GameObject bgMusicObj = GameObject.FindGameObjectWithTag("gamemusic");
			if(bgMusicObj!=null){
				bgMusicObj.GetComponent<gameMusicScript>().stopFrenzyBuildUpMusic();
				bgMusicObj.GetComponent<gameMusicScript>().playFrenzyMusic();
			}
		}
		
		if(timeToBuildUpFrenzyDelta>=timeToBuildUpFrenzy && 
		   !frenzyModeStatus && !frenzyTimeOverStatus)
		{
			GameObject buildupObjRef = GameObject.FindGameObjectWithTag("frenzychargeup");
			
			if(buildupObjRef!=null)
			{
				buildupObjRef.audio.Stop();
			}
			
			GameObject bgMusicObj = GameObject.FindGameObjectWithTag("gamemusic");
			if(bgMusicObj!=null){
				bgMusicObj.GetComponent<gameMusicScript>().stopFrenzyBuildUpMusic();
				bgMusicObj.GetComponent<gameMusicScript>().setVolume(0.5f);
			}
			
			buildUpFrenzyStatus = false;
			
			resetFrenzyMode();
			
			tracklayoutRef.GetComponent<tracklayoutScript>().setActiveStatusForYellowRoad(false);
		}
		else
		{
			timeToBuildUpFrenzyDelta += Time.deltaTime;
			
			Vector3 carPos_1 = transform.position;
			
			bool inChosenLane = false;
			
			// The meter fills only on the ground (y ≤ 0.75) inside the chosen lane: lane 0 is x
			// -2.5 to -1.5, lane 1 is -1.25 to 1.25, and lane 2 is 1.5 to 2.5. At a speed of 0.5
			// it gains 0.3 per frame, so a target of 75 takes 250 frames, about 4.2 s at 60 fps.
			if(carPos_1.y<=0.75f)
			{
				if(yellowActiveLane==0 &&
				   carPos_1.x < -1.5f && carPos_1.x > -2.5f )
				{
					inChosenLane = true;
				}
				
				if(yellowActiveLane==1 &&
				   carPos_1.x < 1.25f && carPos_1.x > -1.25f )
				{
					inChosenLane = true;
				}
				
				if(yellowActiveLane==2 &&
				   carPos_1.x < 2.5f && carPos_1.x > 1.5f )
				{
					inChosenLane = true;
				}
			}
			
			if(inChosenLane){
				
				currFrenzyMeterVal += totalCarSpeed*0.6f;
			
				if(!frenzyModeStatus && !frenzyTimeOverStatus)
				{
					GameObject buildupObjRef = GameObject.FindGameObjectWithTag("frenzychargeup");
					
					if(buildupObjRef!=null)
					{
						buildupObjRef.audio.pitch = 0.5f;
						if(!buildupObjRef.audio.isPlaying)
						{
							buildupObjRef.audio.Play();
						}
					}
				}
				
				updateStripFX(true);
				
			}
			else
			{
				GameObject buildupObjRef = GameObject.FindGameObjectWithTag("frenzychargeup");
				
				if(buildupObjRef!=null)
				{
					buildupObjRef.audio.Pause();
				}
				
				updateStripFX(false);
			}
		}
	}
	
	/// <summary>
	/// These frenzy getters give HUD and other scripts the elapsed time, total length and elapsed
	/// percent (2.5 of 10 s is 25).
	/// </summary>
	public float getFrenzyModeTimeElapsed()
	{
		return frenzyModeTimeElapsed;
	}
	public float getFrenzyModeTotalTime()
	{
		return frenzyModeTime;
	}
	public float getFrenzyPercentile()
	{
		return (frenzyModeTimeElapsed/frenzyModeTime)*100;
	}
	
	//in frenzy phase updates
	private void updateInFrenzyPhase()
	{
		if(ingameHudObj==null)
		{
			ingameHudObj = GameObject.FindGameObjectWithTag("ingamehud");
		}
		
		float frenzyBarPercent = 100 - ((frenzyModeTimeElapsed/frenzyModeTime)*100);
		
		ingameHudObj.GetComponent<ingameHud>().setValForFrenzyBar(frenzyBarPercent);
		
		if(frenzyModeTimeElapsed >= frenzyModeTime)
		{
			if(!frenzyTimeOverStatus)
			{
				GameObject fzstartObj = GameObject.FindGameObjectWithTag("frenzystartsound");
				if( fzstartObj != null )
				{
					fzstartObj.audio.Play();
				}
				
				GameObject fzupObj = GameObject.FindGameObjectWithTag("frenzychargeup");
				if( fzupObj != null )
				{
					fzupObj.audio.Stop();
				}

				frenzyTimeOverStatus = true;
				frenzyModeStatus = false;

				ingameHudObj.GetComponent<ingameHud>().setProgressBarForFrenzyBar(false);
				
				frenzyModeCount += 1;
				
				carFrenzyFX.transform.position = new Vector3(-1000,0,0);
				frenzyLight.enabled = false;
				
				GameObject bgMusicObj = GameObject.FindGameObjectWithTag("gamemusic");
				if(bgMusicObj!=null){
					bgMusicObj.GetComponent<gameMusicScript>().stopFrenzyMusic();
					bgMusicObj.GetComponent<gameMusicScript>().setVolume(0.5f);
				}
			}
		}
		else
		{
			frenzyLight.enabled = true;
			frenzyLight.transform.position = new Vector3(getPlayerCarPos().x, 2.0f, getPlayerCarPos().z);
			carFrenzyFX.transform.position = new Vector3(getPlayerCarPos().x, 1.07f, getPlayerCarPos().z-1.2f);
			
			frenzyModeTimeElapsed += Time.deltaTime;
			
			GameObject fzupObj = GameObject.FindGameObjectWithTag("frenzychargeup");
			if( fzupObj != null )
			{
				if( !fzupObj.audio.isPlaying )
				{
					fzupObj.audio.Play();
				}
			}
		}

		//frenzy time over
		if(frenzyTimeOverStatus)
		{
			if(this.frenzytimeoverDelta >= 0.5f)
			{
				frenzytimeoverDelta = 0;
				frenzyModeStatus = false;
				ingameHudObj.GetComponent<ingameHud>().setProgressBarForFrenzyBar(false);
				frenzyTimeOverStatus  = false;
			}
			else
			{
				frenzytimeoverDelta += Time.deltaTime;
			}
		}
		
		//end of frenzy
		if(!frenzyModeStatus && !frenzyTimeOverStatus)
		{
			resetFrenzyMode();
		}
	}
	
	/// <summary>
	/// Whenever Unity sends the application-pause message during a live run, this marks the HUD
	/// paused; Update then returns early until the HUD clears it.
	/// </summary>
	private void OnApplicationPause()
	{
		if(ingameHudObj!=null && !getGameOverStatus())
		{
			ingameHudObj.GetComponent<ingameHud>().setPauseGameStatus(true);
		}
	}
	
}
