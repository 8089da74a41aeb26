/*
 * Runs the upgrade screen for six cars. It places the car models, eases the menu camera toward the
 * chosen car, and draws stats, power-up meters, buy buttons and a race button with Unity's
 * immediate-mode GUI. Each car has three power-ups (magnet, multiplier, shield), each with a level
 * from 0 to 5, held in magnet_prop, frenzytime_prop and shield_prop. A level is saved to
 * PlayerPrefs as level + car*5, which also indexes the 30-entry price tables, while durations are
 * read at level + car*6 in 36-entry tables. Awake places the cars, Start builds the tables and
 * loads the saved car's levels, Update runs the tutorial overlay and feeds the camera, and OnGUI
 * handles swipes, purchases and drawing in a fixed order every pass. The race button writes the
 * chosen car's levels and hands off to loadingScript to load "ingameScene".
 */
using UnityEngine; using System; using System.Collections;
public class upgradesSceneObject : MonoBehaviour {
	/// <summary>
	/// Car models in car order, index 0 to 5. Awake lines them up ahead of the menu camera, and
	/// drawDotsForCarSelection aims the camera at the one matching selectedCar.
	/// </summary>
	public GameObject playerCar1,playerCar2,playerCar3,playerCar4,playerCar5,playerCar6;
	public Texture menuBG,selTexture,unselTexture,carPanel,upgradePanel;
	public GUIStyle smallButtonStyle,buyButtonStyle,selectStyle;
	/// <summary>
	/// goldCoin or gemIcon is drawn beside each price according to its currency type, lockIcon over
	/// a car not yet bought, and fuelIcon beside the race button.
	/// </summary>
	public Texture goldCoin,gemIcon,blankBGPanel,fuelIcon,lockIcon;
	public GUIStyle carStatsStyle,carStatsPanelStyle;
	public GUIStyle errorMsgStyle,errorMsgBGStyle,okButtonStyle;
	public GUIStyle descStyle;
	/// <summary>
	/// Gate for the upgrade buy buttons. It stays 0 until OnGUI sets it to 1 just after the first
	/// drawBuyButtonForUpgrades call, so the very first GUI pass draws none of those buttons or
	/// icons.
	/// </summary>
	int selected=0;
	/// <summary>
	/// Car shown on screen, 0 to 5. Swipes clamp it to that range, and it picks the entry in every
	/// per-car array, the PlayerPrefs keys and the row in the price and duration tables.
	/// </summary>
	int selectedCar=0;
	/// <summary>
	/// handleCamera adds frame time to camInSoundTime until it reaches 0.1 seconds, after which
	/// doonceCamInSound turns true and the time stops growing.
	/// </summary>
	bool doonceCamInSound=false;
	float camInSoundTime=0;
	/// <summary>
	/// Six rows of three values, one row per car, worked out in Start from the bar width.
	/// drawDotsForCarSelection copies the selected car's row into car1..car3.
	/// </summary>
	int[,] defaultCar;
	int car1 = 0;
	int car2 = 0;
	int car3 = 0;
	
	/// <summary>
	/// Fill width in pixels of each car's three meters (magnet, multiplier, shield). Each level
	/// adds one fifth of the bar width: with a width of 918, integer division gives 183 per step,
	/// so level 3 fills 549 pixels.
	/// </summary>
	int[] upgrade1;
	int[] upgrade2;
	int[] upgrade3;
	
	/// <summary>
	/// Bar width and height in pixels per car. Start gives every car the same size.
	/// </summary>
	int[] _progressX;
	int[] _progressY;
	/// <summary>
	/// Fills the three price tables of 30 entries each: five prices per car in car order, read at
	/// level + car*5 for levels 0 to 4, since a power-up at level 5 shows no button. Example: car 2
	/// at magnet level 3 reads cost_magnet[13], which is 4000. The matching _type tables pick the
	/// currency, 0 for gold coins and any other value for gems; every entry here is set to 0. Start
	/// calls this before any OnGUI pass reads the tables.
	/// </summary>
	void setupCostValues() {
		cost_magnet = new int[30];
		cost_magnet_type = new int[30];
		
		cost_magnet[0] = 150;
		cost_magnet_type[0] = 0;
		cost_magnet[1] = 200;
		cost_magnet_type[1] = 0;
		cost_magnet[2] = 300;
		cost_magnet_type[2] = 0;
		cost_magnet[3] = 350;
		cost_magnet_type[3] = 0;
		cost_magnet[4] = 400;
		cost_magnet_type[4] = 0;
		
		cost_magnet[5] = 400;
		cost_magnet_type[5] = 0;
		cost_magnet[6] = 600;
		cost_magnet_type[6] = 0;
		cost_magnet[7] = 800;
		cost_magnet_type[7] = 0;
		cost_magnet[8] = 1000;
		cost_magnet_type[8] = 0;
		cost_magnet[9] = 2000;
		cost_magnet_type[9] = 0;
		
		cost_magnet[10] = 1000;
		cost_magnet_type[10] = 0;
		cost_magnet[11] = 2000;
		cost_magnet_type[11] = 0;
		cost_magnet[12] = 3000;
		cost_magnet_type[12] = 0;
		cost_magnet[13] = 4000;
		cost_magnet_type[13] = 0;
		cost_magnet[14] = 5000;
		cost_magnet_type[14] = 0;
		
		cost_magnet[15] = 2500;
		cost_magnet_type[15] = 0;
		cost_magnet[16] = 3500;
		cost_magnet_type[16] = 0;
		cost_magnet[17] = 5000;
		cost_magnet_type[17] = 0;
		cost_magnet[18] = 6000;
		cost_magnet_type[18] = 0;
		cost_magnet[19] = 7000;
		cost_magnet_type[19] = 0;
		
		cost_magnet[20] = 4000;
		cost_magnet_type[20] = 0;
		cost_magnet[21] = 6000;
		cost_magnet_type[21] = 0;
		cost_magnet[22] = 8000;
		cost_magnet_type[22] = 0;
		cost_magnet[23] = 10000;
		cost_magnet_type[23] = 0;
		cost_magnet[24] = 12000;
		cost_magnet_type[24] = 0;
		
		cost_magnet[25] = 8000;
		cost_magnet_type[25] = 0;
		cost_magnet[26] = 12000;
		cost_magnet_type[26] = 0;
		cost_magnet[27] = 16000;
		cost_magnet_type[27] = 0;
		cost_magnet[28] = 20000;
		cost_magnet_type[28] = 0;
		cost_magnet[29] = 24000;
		cost_magnet_type[29] = 0;
	
		
		// Prices for the multiplier power-up, laid out the same way: entries 5n to 5n+4 belong to
		// car n.
		cost_multiplier = new int[30];
		cost_multiplier_type = new int[30];
		
		
		cost_multiplier[0] = 150;
		cost_multiplier_type[0] = 0;
		cost_multiplier[1] = 300;
		cost_multiplier_type[1] = 0;
		cost_multiplier[2] = 450;
		cost_multiplier_type[2] = 0;
		cost_multiplier[3] = 600;
		cost_multiplier_type[3] = 0;
		cost_multiplier[4] = 800;
		cost_multiplier_type[4] = 0;
		
		cost_multiplier[5] = 800;
		cost_multiplier_type[5] = 0;
		cost_multiplier[6] = 1000;
		cost_multiplier_type[6] = 0;
		cost_multiplier[7] = 1200;
		cost_multiplier_type[7] = 0;
		cost_multiplier[8] = 1400;
		cost_multiplier_type[8] = 0;
		cost_multiplier[9] = 1600;
		cost_multiplier_type[9] = 0;
		
		cost_multiplier[10] = 2100;
		cost_multiplier_type[10] = 0;
		cost_multiplier[11] = 2700;
		cost_multiplier_type[11] = 0;
		cost_multiplier[12] = 3000;
		cost_multiplier_type[12] = 0;
		cost_multiplier[13] = 3600;
		cost_multiplier_type[13] = 0;
		cost_multiplier[14] = 4200;
		cost_multiplier_type[14] = 0;
		
		
		cost_multiplier[15] = 3000;
		cost_multiplier_type[15] = 0;
		cost_multiplier[16] = 6000;
		cost_multiplier_type[16] = 0;
		cost_multiplier[17] = 9000;
		cost_multiplier_type[17] = 0;
		cost_multiplier[18] = 10500;
		cost_multiplier_type[18] = 0;
		cost_multiplier[19] = 12000;
		cost_multiplier_type[19] = 0;
		
		cost_multiplier[20] = 6000;
		cost_multiplier_type[20] = 0;
		cost_multiplier[21] = 10000;
		cost_multiplier_type[21] = 0;
		cost_multiplier[22] = 13000;
		cost_multiplier_type[22] = 0;
		cost_multiplier[23] = 15000;
		cost_multiplier_type[23] = 0;
		cost_multiplier[24] = 17000;
		cost_multiplier_type[24] = 0;
		
		cost_multiplier[25] = 8000;
		cost_multiplier_type[25] = 0;
		cost_multiplier[26] = 12000;
		cost_multiplier_type[26] = 0;
		cost_multiplier[27] = 16000;
		cost_multiplier_type[27] = 0;
		cost_multiplier[28] = 20000;
		cost_multiplier_type[28] = 0;
		cost_multiplier[29] = 24000;
		cost_multiplier_type[29] = 0;

			
		// Prices for the shield power-up, same layout as the other two tables.
		cost_shield = new int[30];
		cost_shield_type = new int[30];
		
		cost_shield[0] = 150;
		cost_shield_type[0] = 0;
		cost_shield[1] = 300;
		cost_shield_type[1] = 0;
		cost_shield[2] = 500;
		cost_shield_type[2] = 0;
		cost_shield[3] = 600;
		cost_shield_type[3] = 0;
		cost_shield[4] = 800;
		cost_shield_type[4] = 0;
		
		cost_shield[5] = 900;
		cost_shield_type[5] = 0;
		cost_shield[6] = 1000;
		cost_shield_type[6] = 0;
		cost_shield[7] = 1300;
		cost_shield_type[7] = 0;
		cost_shield[8] = 1600;
		cost_shield_type[8] = 0;
		cost_shield[9] = 2000;
		cost_shield_type[9] = 0;
		
		cost_shield[10] = 2000;
		cost_shield_type[10] = 0;
		cost_shield[11] = 2500;
		cost_shield_type[11] = 0;
		cost_shield[12] = 3000;
		cost_shield_type[12] = 0;
		cost_shield[13] = 3500;
		cost_shield_type[13] = 0;
		cost_shield[14] = 4000;
		cost_shield_type[14] = 0;
		
		cost_shield[15] = 3000;
		cost_shield_type[15] = 0;
		cost_shield[16] = 5000;
		cost_shield_type[16] = 0;
		cost_shield[17] = 7000;
		cost_shield_type[17] = 0;
		cost_shield[18] = 9000;
		cost_shield_type[18] = 0;
		cost_shield[19] = 10000;
		cost_shield_type[19] = 0;
		
		cost_shield[20] = 5000;
		cost_shield_type[20] = 0;
		cost_shield[21] = 7000;
		cost_shield_type[21] = 0;
		cost_shield[22] = 9000;
		cost_shield_type[22] = 0;
		cost_shield[23] = 11000;
		cost_shield_type[23] = 0;
		cost_shield[24] = 12000;
		cost_shield_type[24] = 0;
		
		cost_shield[25] = 7000;
		cost_shield_type[25] = 0;
		cost_shield[26] = 9000;
		cost_shield_type[26] = 0;
		cost_shield[27] = 10500;
		cost_shield_type[27] = 0;
		cost_shield[28] = 12000;
		cost_shield_type[28] = 0;
		cost_shield[29] = 13000;
		cost_shield_type[29] = 0;
	
	}

	

	/// <summary>
	/// Fills the power-up duration tables in seconds. Each table has 36 entries, in six rows of six
	/// (levels 0 to 5), one row per car, so a car's duration is read at level + car*6; the stored
	/// upgrade indexes, level + car*5, index the cost tables only.
	/// </summary>
	void setupUpgradeTimeValues() { 
		// Worked example of the layout: car 1 at level 2 reads index 2 + 6 = 8, giving a magnet
		// duration of 16 seconds, multiplier 18 and shield 16.
		magnet_prop_time = new int[36];
		magnet_prop_time[0]=8;
		magnet_prop_time[1]=10;
		magnet_prop_time[2]=12;
		magnet_prop_time[3]=14;
		magnet_prop_time[4]=16;
		magnet_prop_time[5]=18;
		
		magnet_prop_time[6]=12;
		magnet_prop_time[7]=14;
		magnet_prop_time[8]=16;
		magnet_prop_time[9]=18;
		magnet_prop_time[10]=20;
		magnet_prop_time[11]=22;
		
		magnet_prop_time[12]=16;
		magnet_prop_time[13]=18;
		magnet_prop_time[14]=20;
		magnet_prop_time[15]=22;
		magnet_prop_time[16]=24;
		magnet_prop_time[17]=26;
		
		magnet_prop_time[18]=20;
		magnet_prop_time[19]=22;
		magnet_prop_time[20]=24;
		magnet_prop_time[21]=26;
		magnet_prop_time[22]=28;
		magnet_prop_time[23]=30;
		
		magnet_prop_time[24]=24;
		magnet_prop_time[25]=26;
		magnet_prop_time[26]=28;
		magnet_prop_time[27]=30;
		magnet_prop_time[28]=32;
		magnet_prop_time[29]=36;
		
		magnet_prop_time[30]=28;
		magnet_prop_time[31]=30;
		magnet_prop_time[32]=32;
		magnet_prop_time[33]=34;
		magnet_prop_time[34]=36;
		magnet_prop_time[35]=38;

		frenzy_prop_time = new int[36];
		frenzy_prop_time[0]=10;
		frenzy_prop_time[1]=12;
		frenzy_prop_time[2]=14;
		frenzy_prop_time[3]=16;
		frenzy_prop_time[4]=18;
		frenzy_prop_time[5]=20;
		
		frenzy_prop_time[6]=14;
		frenzy_prop_time[7]=16;
		frenzy_prop_time[8]=18;
		frenzy_prop_time[9]=20;
		frenzy_prop_time[10]=22;
		frenzy_prop_time[11]=24;
		
		frenzy_prop_time[12]=18;
		frenzy_prop_time[13]=20;
		frenzy_prop_time[14]=22;
		frenzy_prop_time[15]=24;
		frenzy_prop_time[16]=26;
		frenzy_prop_time[17]=28;
		
		frenzy_prop_time[18]=22;
		frenzy_prop_time[19]=24;
		frenzy_prop_time[20]=26;
		frenzy_prop_time[21]=28;
		frenzy_prop_time[22]=30;
		frenzy_prop_time[23]=32;
		
		frenzy_prop_time[24]=30;
		frenzy_prop_time[25]=36;
		frenzy_prop_time[26]=40;
		frenzy_prop_time[27]=44;
		frenzy_prop_time[28]=46;
		frenzy_prop_time[29]=50;
		
		frenzy_prop_time[30]=40;
		frenzy_prop_time[31]=42;
		frenzy_prop_time[32]=44;
		frenzy_prop_time[33]=46;
		frenzy_prop_time[34]=48;
		frenzy_prop_time[35]=50;

		shield_prop_time = new int[36];
		shield_prop_time[0]=6;
		shield_prop_time[1]=8;
		shield_prop_time[2]=10;
		shield_prop_time[3]=12;
		shield_prop_time[4]=14;
		shield_prop_time[5]=16;
		
		shield_prop_time[6]=12;
		shield_prop_time[7]=14;
		shield_prop_time[8]=16;
		shield_prop_time[9]=18;
		shield_prop_time[10]=20;
		shield_prop_time[11]=22;
		
		shield_prop_time[12]=16;
		shield_prop_time[13]=18;
		shield_prop_time[14]=20;
		shield_prop_time[15]=22;
		shield_prop_time[16]=24;
		shield_prop_time[17]=26;
		
		shield_prop_time[18]=20;
		shield_prop_time[19]=22;
		shield_prop_time[20]=24;
		shield_prop_time[21]=26;
		shield_prop_time[22]=28;
		shield_prop_time[23]=30;
		
		shield_prop_time[24]=20;
		shield_prop_time[25]=22;
		shield_prop_time[26]=24;
		shield_prop_time[27]=26;
		shield_prop_time[28]=28;
		shield_prop_time[29]=30;
		
		shield_prop_time[30]=24;
		shield_prop_time[31]=26;
		shield_prop_time[32]=28;
		shield_prop_time[33]=30;
		shield_prop_time[34]=32;
		shield_prop_time[35]=34;


	}
	
	/// <summary>
	/// Returns the magnet duration for a table index. A negative index is clamped to 0, but there
	/// is no upper clamp, so callers must keep the index at 35 or below; level 5 of car 5 is 5 + 30
	/// = 35, the last entry.
	/// </summary>
	public int getMagnetPropTime(int _index)
	{
		if(_index<=0){
			_index=0;
		}
		return magnet_prop_time[_index];
	}
	
	/// <summary>
	/// Same clamp and range as getMagnetPropTime, reading the multiplier durations.
	/// </summary>
	public int getFrenzyPropTime(int _index)
	{
		if(_index<=0){
			_index=0;
		}
		return frenzy_prop_time[_index];
	}
	
	/// <summary>
	/// Same clamp and range as getMagnetPropTime, reading the shield durations.
	/// </summary>
	public int getShieldPropTime(int _index)
	{
		if(_index<=0){
			_index=0;
		}
		return shield_prop_time[_index];
	}
	
	
	
	/// <summary>
	/// Duration tables and per-car levels. The level arrays hold 0 to 5 and are derived from the
	/// saved index minus car*5 each time a car is loaded.
	/// </summary>
	int[] magnet_prop_time;
	int[] magnet_prop;
	
	int[] shield_prop_time;
	int[] shield_prop;
	
	int[] frenzy_prop_time;
	int[] frenzytime_prop;
	
	/// <summary>
	/// Swipe state. firstPos is where the press started. swipeDirection is 1 for the next car, -1
	/// for the previous car and 0 before any swipe and once the swipe has been used. swipeRange is
	/// the minimum horizontal drag in pixels.
	/// </summary>
	bool mouseDownStatus=false;
	/// <summary>
	/// Mouse position at press time, in Input.mousePosition coordinates, whose origin is the
	/// bottom-left corner of the screen.
	/// </summary>
	Vector3 firstPos;
	int swipeDirection=0;
	int swipeRange=50;
	/// <summary>
	/// _carPos is where the camera should end up, _lookatpos the point it faces, and _newPos the
	/// next step toward _carPos that handleCamera hands to the camera.
	/// </summary>
	Vector3 _newPos;
	Vector3 _carPos;
	Vector3 _lookatpos;
	/// <summary>
	/// Set on every press and cleared when a swipe changes the car, so one release moves at most
	/// one car.
	/// </summary>
	bool doOnceChangeCar =true;
	
	int[] cost_magnet;
	int[] cost_magnet_type;
	
	int[] cost_multiplier;
	int[] cost_multiplier_type;
	
	int[] cost_shield;
	int[] cost_shield_type;
		
	/// <summary>
	/// Read from PlayerPrefs in Start. Only 0 shows the overlay, and Update stores -1 once it is
	/// dismissed; tutorialtimer counts seconds while it shows and resets on dismissal.
	/// </summary>
	int tutorialStatus_upgrade=1;
	bool showTutorialStatus=false;
	float tutorialtimer=0;
	/// <summary>
	/// Saved indexes (level + car*5) of the selected car, read from "Car{n}Upgrade1" to "Upgrade3"
	/// and written back after each purchase.
	/// </summary>
	int magnetIndex=0;
	int frenzyIndex=0;
	int shieldIndex=0;
	/// <summary>
	/// The two show flags choose which popup drawErrorMsgs draws. carEquipedStatus and raceStatus
	/// carry the race-button decision within handleRaceButton and are cleared there.
	/// </summary>
	bool showInsufficientFundsStatus = false; 
	bool carEquipedStatus = false;
	bool raceStatus=false;
	bool showcarNotEquippedStatus=false;
	
	
// Use this for initialization
void Start () {
		// PlayerPrefs.GetInt returns 0 for a missing key, so with nothing saved the screen opens
		// on car 0.
		selectedCar = PlayerPrefs.GetInt("CarNum");
		
		loadingScript.setCurrencyBarShowStatus(true);
		
		// The duration tables must exist before the getXPropTime calls further down in this
		// method.
		setupUpgradeTimeValues();
		
		
		// Every car gets the same bar size. For example, centeredWidth 540 gives round(918.0) =
		// 918 pixels wide.
		_progressX = new int[6];
		for(int _index=0;_index<6;_index++){	
			
			_progressX[_index]=Mathf.RoundToInt(loadingScript.centeredWidth*1.7f);
		}
		
		_progressY = new int[6];
		for(int _index=0;_index<6;_index++){	
			
			_progressY[_index]=Mathf.RoundToInt(loadingScript.centeredHeight*0.1f);
		}
		
		
		// Values derived from each car's bar width: row 0 uses a fifth, row 1 the width divided by
		// 2.5, and higher rows the full width or width/1.25. With width 918, row 0 holds 918/5 =
		// 183 and row 1 holds round(367.2) = 367.
		defaultCar = new int[6,3];
		defaultCar[0,0] = _progressX[0]/5;
		defaultCar[0,1] = _progressX[0]/5;
		defaultCar[0,2] = _progressX[0]/5;
		
		defaultCar[1,0] = Mathf.RoundToInt(_progressX[1]/2.5f);
		defaultCar[1,1] = Mathf.RoundToInt(_progressX[1]/2.5f);
		defaultCar[1,2] = Mathf.RoundToInt(_progressX[1]/2.5f);
		
		defaultCar[2,0] = _progressX[2]/1;
		defaultCar[2,1] = Mathf.RoundToInt(_progressX[2]/1.25f);
		defaultCar[2,2] = Mathf.RoundToInt(_progressX[2]/1.25f);
		
		defaultCar[3,0] = _progressX[3]/1;
		defaultCar[3,1] = Mathf.RoundToInt(_progressX[3]/1);
		defaultCar[3,2] = Mathf.RoundToInt(_progressX[3]/1.25f);
		
		defaultCar[4,0] = _progressX[4]/1;
		defaultCar[4,1] = Mathf.RoundToInt(_progressX[4]/1);
		defaultCar[4,2] = Mathf.RoundToInt(_progressX[4]/1);
		
		defaultCar[4,0] = _progressX[4]/1;
		defaultCar[4,1] = Mathf.RoundToInt(_progressX[4]/1);
		defaultCar[4,2] = Mathf.RoundToInt(_progressX[4]/1);
		
		car1 = defaultCar[0,0];
		car2 = defaultCar[0,1];
		car3 = defaultCar[0,2];
		
		
		// Per-car arrays indexed by car number. Only selectedCar's entry is filled here; the
		// others are filled when a swipe selects that car.
		upgrade1 = new int[6];
		upgrade2 = new int[6];
		upgrade3 = new int[6];
		
		magnet_prop = new int[6];
		frenzytime_prop = new int[6];
		shield_prop = new int[6];
		
		
		// Converts each saved index back to a level by removing the car's offset. Index 13 for car
		// 2 gives 13 - 10 = 3.
		magnetIndex= PlayerPrefs.GetInt("Car"+selectedCar+"Upgrade1");
		frenzyIndex= PlayerPrefs.GetInt("Car"+selectedCar+"Upgrade2");
		shieldIndex= PlayerPrefs.GetInt("Car"+selectedCar+"Upgrade3");
		
		magnet_prop[selectedCar] = magnetIndex - (5*selectedCar);
		frenzytime_prop[selectedCar]  = frenzyIndex - (5*selectedCar);
		shield_prop[selectedCar]  = shieldIndex - (5*selectedCar);
		
		// Duration index is level + car*6. For car 2 at level 3 that is 15, giving a magnet time
		// of 22 seconds, multiplier 24 and shield 22.
		loadingScript.powerup_magnetTime=getMagnetPropTime(magnet_prop[selectedCar]+selectedCar*6);
		loadingScript.powerup_frenzyTime=getFrenzyPropTime(frenzytime_prop[selectedCar]+selectedCar*6);
		loadingScript.powerup_shieldTime=getShieldPropTime(shield_prop[selectedCar]+selectedCar*6);		
		
		Debug.Log("UPGRADES : selectedCar  "+selectedCar);
		Debug.Log("UPGRADES : prop indexes  "+magnet_prop[selectedCar] +", "+frenzytime_prop[selectedCar]+", "+shield_prop[selectedCar]);
		Debug.Log("UPGRADES : magnet_prop index  "+magnetIndex+" magnetTime "+loadingScript.powerup_magnetTime);
		Debug.Log("UPGRADES : frenzy_prop index  "+frenzyIndex+" frenzyTime "+loadingScript.powerup_frenzyTime);
		Debug.Log("UPGRADES : shield_prop index  "+shieldIndex+" shieldTime "+loadingScript.powerup_shieldTime);
		
		
		// Fill equals one fifth of the width times the level. With width 918, level 5 fills 183*5
		// = 915 pixels, since the integer division drops the remainder.
		upgrade1[selectedCar] = (_progressX[selectedCar]/5)*(magnet_prop[selectedCar]);
		upgrade2[selectedCar] = (_progressX[selectedCar]/5)*(frenzytime_prop[selectedCar]);
		upgrade3[selectedCar] = (_progressX[selectedCar]/5)*(shield_prop[selectedCar]);
			
		Debug.Log("UI meter values---> magnet: " + upgrade1 +  "  multiplier: " + upgrade2 + "  shield: " + upgrade3 );
		
		
		setupCostValues();
		
		// Sets the music volume back to full, but only when an object tagged "gamemusic" exists.
		GameObject _gameMusic = GameObject.FindGameObjectWithTag ("gamemusic");
		if (_gameMusic != null) {
			_gameMusic.audio.volume = 1;				
		}
		
		loadingScript.menuCam.enabled=true;
		
		// First camera target: 1.5 units up and 6 behind car 1 on z, facing a point 5 below it and
		// 7 ahead. Vector3.Slerp with t = Time.deltaTime moves _newPos only a small part of the
		// way from the camera toward that spot.
		_carPos = new Vector3(playerCar1.transform.position.x,1.5f,playerCar1.transform.position.z-6);
		_lookatpos = new Vector3(playerCar1.transform.position.x,-5,playerCar1.transform.position.z+7);
		_newPos =Vector3.Slerp(loadingScript.menuCam.transform.position,_carPos,Time.deltaTime);
		
		
		adjustFontSizes();
		tutorialStatus_upgrade = PlayerPrefs.GetInt("tutorialStatus_upgrade");
		// A missing key also reads as 0, so the tutorial shows on the first visit.
		if(tutorialStatus_upgrade==0){
			showTutorialStatus=true;
		}
	}
	
	/// <summary>
	/// Applies only on screens 640 pixels wide or more; narrower screens keep the styles as set in
	/// the inspector. Loads the font from Resources and picks sizes by width. At 720 wide: buttons
	/// and OK 35, buy 30, stats 15, errors 25, descriptions 20. At 1080 or more: 45, 45, 35, 45 and
	/// 30. If the font fails to load, the styles are left unchanged and a message is logged.
	/// </summary>
	void adjustFontSizes(){
		if(Screen.width>=640){
			Font _font = (Font)Resources.Load ("KOMIKAX_ 45");
			int _fontSize = 45;
			if(Screen.width<1080){
				_fontSize=35;
			}else{
				_fontSize=45;
			}
			if (_font != null) {
				
				Debug.Log("Upgrade - BIG SCREEN: Adjust font size to 45");
				smallButtonStyle.font = _font;
				smallButtonStyle.fontSize = _fontSize;
				
				buyButtonStyle.font = _font;
				if(Screen.width>=1080){
				buyButtonStyle.fontSize = _fontSize;
				}else{
				buyButtonStyle.fontSize = 30;	
				}
				
				carStatsStyle.font = _font;
				if(Screen.width>=1080){
				carStatsStyle.fontSize=35;
				}else{
				carStatsStyle.fontSize=15;	
				}
				
				errorMsgStyle.font = _font;
				if(Screen.width>=1080){
				errorMsgStyle.fontSize=_fontSize;
				}else{
				errorMsgStyle.fontSize = 25;	
				}
				
				okButtonStyle.font = _font;
				okButtonStyle.fontSize = _fontSize;
				
				descStyle.font = _font;
				if(Screen.width>=1080){
					descStyle.fontSize = 30;
				}else{
					descStyle.fontSize = 20;	
				}
				
				
			} else {
				
			Debug.Log("BIG SCREEN font not loaded");
				
			}
		}
		
	
	}
	
	
	/// <summary>
	/// Runs before Start, which reads playerCar1's position for the first camera target. Lines the
	/// cars up along z every 10 units, 10 to 60 ahead of the menu camera, and turns each 45 degrees
	/// about y; Rotate adds to the current rotation. The camera is first aimed at a point 3 below
	/// car 1.
	/// </summary>
	void Awake () {
		
		playerCar1.transform.position = new Vector3(0,0,loadingScript.menuCam.transform.position.z+10);
		playerCar1.transform.Rotate(new Vector3(0,45,0));
		
		playerCar2.transform.position = new Vector3(0,-0,loadingScript.menuCam.transform.position.z+20);
		playerCar2.transform.Rotate(new Vector3(0,45,0));
		
		playerCar3.transform.position = new Vector3(0,-0,loadingScript.menuCam.transform.position.z+30);
		playerCar3.transform.Rotate(new Vector3(0,45,0));
		
		playerCar4.transform.position = new Vector3(0,-0,loadingScript.menuCam.transform.position.z+40);
		playerCar4.transform.Rotate(new Vector3(0,45,0));
		
		playerCar5.transform.position = new Vector3(0,-0,loadingScript.menuCam.transform.position.z+50);
		playerCar5.transform.Rotate(new Vector3(0,45,0));
		
		playerCar6.transform.position = new Vector3(0,-0,loadingScript.menuCam.transform.position.z+60);
		playerCar6.transform.Rotate(new Vector3(0,45,0));
		
		
		Vector3 _lookatpos = new Vector3(playerCar1.transform.position.x,-3,playerCar1.transform.position.z);
		loadingScript.menuCam.GetComponent<moveforward>().setLookAtPos(_lookatpos);
	}


// Update is called once per frame
void Update () {
	// While the overlay shows, the flag is sent to loadingScript every frame. The first release of
	// the left mouse button hides it and stores -1, so Start, which shows the overlay only on 0,
	// does not show it again.
	if(showTutorialStatus){
			loadingScript.setUpgradeTutorialStatus(true);
			if(Input.GetMouseButtonUp(0)){	
				tutorialtimer=0;
				showTutorialStatus= false;	
				PlayerPrefs.SetInt("tutorialStatus_upgrade",-1);
				loadingScript.setUpgradeTutorialStatus(false);
			}else{
				tutorialtimer+=Time.deltaTime;
			}
		}
		// Runs every frame, whether or not the tutorial is showing.
		handleCamera();
	}
	
	/// <summary>
	/// Called from OnGUI, which can run several times per frame, and Input.GetMouseButtonDown/Up
	/// stay true for the whole frame. Resetting swipeDirection to 0 after use, together with
	/// doOnceChangeCar, keeps one release to a single car change.
	/// </summary>
	void handleSwipeInput(){
		
		if (Input.GetMouseButtonDown (0)) {
			mouseDownStatus = true;
			doOnceChangeCar =  true;
			firstPos = Input.mousePosition;
		}
		// Drag distance is start x minus end x. Dragging left by 80 pixels gives 80, which is at
		// least 50, so direction 1 (next car). Dragging right by 80 gives -80, so direction -1. A
		// drag shorter than 50 pixels leaves the direction unchanged.
		if(Input.GetMouseButtonUp(0)){
			GameObject _gamesound = GameObject.FindGameObjectWithTag ("gamesoundfx");
			if(firstPos.x-Input.mousePosition.x <= -swipeRange){
				swipeDirection = -1;
			}
			if(firstPos.x-Input.mousePosition.x >= swipeRange){
				swipeDirection = 1;
			}
			
			mouseDownStatus = false;
		}
		
		
		
		// A swipe is applied only after release, once per press, and only if the press or the
		// release lies between 65% and 95% of the screen height measured from the bottom, which is
		// the upper part of the screen.
		if(swipeDirection == 1 || swipeDirection == -1){
			if((firstPos.y>=Screen.height*0.65f && firstPos.y <=Screen.height*0.95f)|| (Input.mousePosition.y >=Screen.height*0.65f && Input.mousePosition.y <=Screen.height*0.95f)){

				if(!mouseDownStatus && doOnceChangeCar){
					doOnceChangeCar=false;
					if(swipeDirection==1){
						 swipeDirection=0;
						 // Swiping past the last or first car keeps it at 5 or 0, but the saved
						 // levels below are still reloaded.
						 if(selectedCar>=5){
							 selectedCar=5;
						 }else{
							selectedCar++;
						 }
						 
					}
					if(swipeDirection==-1){
						 swipeDirection=0;
						if(selectedCar<=0){
							 selectedCar=0;
						 }else{
							selectedCar--;
						 }
						
					}
					// Loads the newly shown car's saved indexes, levels and meter fills so the
					// buttons and labels match it. loadingScript's power-up times are left as they
					// were.
					magnetIndex= PlayerPrefs.GetInt("Car"+selectedCar+"Upgrade1");
					frenzyIndex= PlayerPrefs.GetInt("Car"+selectedCar+"Upgrade2");
					shieldIndex= PlayerPrefs.GetInt("Car"+selectedCar+"Upgrade3");
					
					magnet_prop[selectedCar] = magnetIndex - (5*selectedCar);
					frenzytime_prop[selectedCar]  = frenzyIndex - (5*selectedCar);
					shield_prop[selectedCar]  = shieldIndex - (5*selectedCar);
					
					 
					upgrade1[selectedCar] = (_progressX[selectedCar]/5)*(magnet_prop[selectedCar]);
					upgrade2[selectedCar] = (_progressX[selectedCar]/5)*(frenzytime_prop[selectedCar]);
					upgrade3[selectedCar] = (_progressX[selectedCar]/5)*(shield_prop[selectedCar]);
					
				}
			}
			
		}
			
	}
	
	/// <summary>
	/// Draws one meter per power-up, all at the same x and stacked by offsets from centeredHeight
	/// in blockHeight units. Each call passes the bar width, the bar height, the width again and
	/// the fill width from the upgrade arrays; the last three arguments are passed to
	/// loadingScript.drawProgressBar as they stand.
	/// </summary>
	void drawProgressBars(){
		int _upgradeMeterX = loadingScript.centeredWidth - Mathf.RoundToInt(loadingScript.centeredWidth*0.67f);
		loadingScript.drawProgressBar(_upgradeMeterX,(loadingScript.centeredHeight-loadingScript.blockHeight)+Mathf.RoundToInt(loadingScript.blockHeight*1.38f),_progressX[selectedCar],_progressY[selectedCar],_progressX[selectedCar],upgrade1[selectedCar],5,2,2);
		loadingScript.drawProgressBar(_upgradeMeterX,(loadingScript.centeredHeight+loadingScript.blockHeight)+Mathf.RoundToInt(loadingScript.blockHeight*1.21f),_progressX[selectedCar],_progressY[selectedCar],_progressX[selectedCar],upgrade2[selectedCar],5,2,2);
		loadingScript.drawProgressBar(_upgradeMeterX,(loadingScript.centeredHeight+loadingScript.blockHeight)+Mathf.RoundToInt(loadingScript.blockHeight*2.90f),_progressX[selectedCar],_progressY[selectedCar],_progressX[selectedCar],upgrade3[selectedCar],5,2,2);
	}

	/// <summary>
	/// For a purchased car, draws a price button for each power-up below level 5, with a coin or
	/// gem icon beside it. A click checks the purchase screen, plays a sound, compares the price
	/// with the balance, deducts it, grows the meter, raises the level up to 5, saves the new index
	/// and updates loadingScript's duration. When funds are short, it raises the insufficient-funds
	/// popup instead.
	/// </summary>
	void drawBuyButtonForUpgrades(){
		
		// An unpurchased car shows no upgrade buttons; drawBuyButtonForCars shows its car price
		// instead.
		if(PlayerPrefs.GetInt("CarPurchased"+selectedCar)!=1){
			return;
		}
		
		if(selected==1){
	
			float _buyButtonX = Screen.width/2f*1.36f;
			float _buyButtonY = Screen.height/2f*0.99f;
			float _buyButtonW = loadingScript.blockWidth*0.67f;
			float _buyButtonH = loadingScript.blockHeight*0.6f;
			
			
			if(magnet_prop[selectedCar]!=5){
				// The label is the price of the next level. GUI.Button returns true only in the
				// pass that handles the click.
				if(GUI.Button (new Rect (_buyButtonX, _buyButtonY, _buyButtonW, _buyButtonH), "" + cost_magnet[magnet_prop[selectedCar]+(selectedCar*5)], buyButtonStyle)) {
					
					// Returns from the whole method while loadingScript reports the purchase
					// screen open, so the remaining buttons and icons are also skipped for that
					// pass.
					if(loadingScript.getPurchaseScreenStatus()){return;}
					
					GameObject _gamesound = GameObject.FindGameObjectWithTag ("gamesoundfx");
					if (_gamesound != null) {
						_gamesound.GetComponent<gameSoundFXScript>().playClickSound();
					}
					
					// The same table index gives the currency type (0 means gold coins) and the
					// price.
					int _type = cost_magnet_type[magnet_prop[selectedCar]+(selectedCar*5)];
					int _totalCost =	cost_magnet[magnet_prop[selectedCar]+(selectedCar*5)];
					
					
					int _balance = 0;
					if(_type==0){
						_balance = loadingScript.getTotalGoldCoins();
					}else{
						_balance = loadingScript.getTotalGems();
					}
					
					// A balance equal to the price is enough: 400 coins buy a 400 price.
					if(_totalCost <=_balance){
						if(_type==0){
							loadingScript.deductFromTotalGoldCoins(_totalCost);
						}else{
							loadingScript.deductFromTotalGems(_totalCost);
						}
						
						//increase amount of props
						if((upgrade1[selectedCar]) <=(_progressX[selectedCar]-(_progressX[selectedCar]/5))){
							// The fill grows only while at least one step of room is left. With
							// width 918 and step 183, fills up to 735 grow, so five purchases
							// reach 915.
							upgrade1[selectedCar] += _progressX[selectedCar]/5;//remaining free movement
						}
						
						// Caps the level at 5, the last level the duration tables cover for each
						// car.
						if(magnet_prop[selectedCar]<5){
							magnet_prop[selectedCar]++;
						}
						
						// Saved form of the level. Level 4 of car 2 is saved as 4 + 10 = 14, and
						// Start and swipes subtract car*5 to get it back.
						magnetIndex = magnet_prop[selectedCar] + (selectedCar*5);
 						PlayerPrefs.SetInt("Car"+selectedCar+"Upgrade1",magnetIndex);
						
						// Updates the duration in loadingScript right away, using the level +
						// car*6 layout.
						loadingScript.powerup_magnetTime=getMagnetPropTime(magnet_prop[selectedCar]+selectedCar*6);
						
						Debug.Log ("UPGRADES : magnet_prop index  "+magnetIndex+" magnetTime "+loadingScript.powerup_magnetTime+" -->index "+PlayerPrefs.GetInt("Car"+selectedCar+"Upgrade1"));
					}else{
						// drawErrorMsgs shows the popup until it is dismissed.
						if(!showInsufficientFundsStatus){
							showInsufficientFundsStatus=true;
						}
					}
				}
			}


//----------------------------------------------------------//		
			float _buyButtonX2 = Screen.width/2f*1.36f;
			float _buyButtonY2 = Screen.height/2f*1.29f;
			float _buyButtonW2 = loadingScript.blockWidth*0.67f;
			float _buyButtonH2 = loadingScript.blockHeight*0.6f;
			// Same purchase flow for the multiplier power-up, using frenzytime_prop,
			// cost_multiplier and the "Upgrade2" key.
			if(frenzytime_prop[selectedCar]!=5){
				if(GUI.Button (new Rect (_buyButtonX2, _buyButtonY2, _buyButtonW2, _buyButtonH2), ""+ cost_multiplier[frenzytime_prop[selectedCar]+(selectedCar*5)], buyButtonStyle)) {
					
					if(loadingScript.getPurchaseScreenStatus()){return;}
					
					GameObject _gamesound = GameObject.FindGameObjectWithTag ("gamesoundfx");
					if (_gamesound != null) {
						_gamesound.GetComponent<gameSoundFXScript>().playClickSound();
					}
					
					int _type = cost_multiplier_type[frenzytime_prop[selectedCar]+(selectedCar*5)];
					int _totalCost =	cost_multiplier[frenzytime_prop[selectedCar]+(selectedCar*5)];
					
					int _balance = 0;
					if(_type==0){
						_balance = loadingScript.getTotalGoldCoins();
					}else{
						_balance = loadingScript.getTotalGems();
					}
					
					if(_totalCost <=_balance){
						if(_type==0){
							loadingScript.deductFromTotalGoldCoins(_totalCost);
						}else{
							loadingScript.deductFromTotalGems(_totalCost);
						}
						
						//increase amount of props
						if((upgrade2[selectedCar]) <=(_progressX[selectedCar]-(_progressX[selectedCar]/5))){
							upgrade2[selectedCar] += _progressX[selectedCar]/5;//remaining free movement
						}
						
						if(frenzytime_prop[selectedCar]<5){
							frenzytime_prop[selectedCar]++;
						}
						
						frenzyIndex =   frenzytime_prop[selectedCar] + (selectedCar*5);
						PlayerPrefs.SetInt("Car"+selectedCar+"Upgrade2",frenzyIndex);
						
						loadingScript.powerup_frenzyTime=getFrenzyPropTime(frenzytime_prop[selectedCar]+selectedCar*6);
						
						Debug.Log ("UPGRADES : frenzytime_prop index  "+frenzyIndex+" frenzyTime "+loadingScript.powerup_frenzyTime+" -->index "+PlayerPrefs.GetInt("Car"+selectedCar+"Upgrade2"));
						
					}else{
						if(!showInsufficientFundsStatus){
							showInsufficientFundsStatus=true;
						}
					}
				}
			}
//----------------------------------------------------------//		
			
			float _buyButtonX3 = Screen.width/2f*1.36f;
			float _buyButtonY3 = Screen.height/2f*1.58f;
			float _buyButtonW3 = loadingScript.blockWidth*0.67f;
			float _buyButtonH3 = loadingScript.blockHeight*0.6f;
			// Same purchase flow for the shield power-up, using shield_prop, cost_shield and the
			// "Upgrade3" key.
			if(shield_prop[selectedCar]!=5){
				if(GUI.Button (new Rect (_buyButtonX3, _buyButtonY3, _buyButtonW3, _buyButtonH3), "" + cost_shield[shield_prop[selectedCar]+(selectedCar*5)], buyButtonStyle)) {
					
					if(loadingScript.getPurchaseScreenStatus()){return;}
					
					GameObject _gamesound = GameObject.FindGameObjectWithTag ("gamesoundfx");
					if (_gamesound != null) {
						_gamesound.GetComponent<gameSoundFXScript>().playClickSound();
					}
					
					int _type = cost_shield_type[shield_prop[selectedCar]+(selectedCar*5)];
					int _totalCost =	cost_shield[shield_prop[selectedCar]+(selectedCar*5)];
					
					int _balance = 0;
					if(_type==0){
						_balance = loadingScript.getTotalGoldCoins();
					}else{
						_balance = loadingScript.getTotalGems();
					}
					
					if(_totalCost <=_balance){
						if(_type==0){
							loadingScript.deductFromTotalGoldCoins(_totalCost);
						}else{
							loadingScript.deductFromTotalGems(_totalCost);
						}
						
						//increase amount of props
						if((upgrade3[selectedCar]) <=(_progressX[selectedCar]-(_progressX[selectedCar]/5))){
							upgrade3[selectedCar] += _progressX[selectedCar]/5;//remaining free movement
						}
						
						if(shield_prop[selectedCar]<5){
							shield_prop[selectedCar]++;
						}
						
						shieldIndex = shield_prop[selectedCar] + (selectedCar*5);
						PlayerPrefs.SetInt("Car"+selectedCar+"Upgrade3",shieldIndex);
						loadingScript.powerup_shieldTime = getShieldPropTime(shield_prop[selectedCar]+selectedCar*6);
						
						Debug.Log ("UPGRADES : shieldtime_prop index  "+shieldIndex+" shieldTime "+loadingScript.powerup_shieldTime+" -->index "+PlayerPrefs.GetInt("Car"+selectedCar+"Upgrade3"));
					}else{
						if(!showInsufficientFundsStatus){
							showInsufficientFundsStatus=true;
						}
					}
				}
			}
			
//----------------------------------------------------------//		
			float _iconOffsetX = 0;
			// Currency icons beside the prices: a gold coin 4% of screen width wide for type 0,
			// otherwise a larger gem placed further left. Each icon is drawn only when its button
			// is.
			float _coinIconSize = Screen.width*0.04f;
			float _gemIconSize = Screen.width*0.10f;
			if(magnet_prop[selectedCar]!=5){
				if(cost_magnet_type[magnet_prop[selectedCar]+(selectedCar*5)] == 0){
					GUI.DrawTexture(new Rect(_iconOffsetX+Screen.width/2f*1.68f, Screen.height/2f*1.01f, _coinIconSize, _coinIconSize),goldCoin);
				}else{
					GUI.DrawTexture(new Rect(_iconOffsetX+Screen.width/2f*1.59f, Screen.height/2f*1.01f, _gemIconSize, _gemIconSize),gemIcon);
					
				}
			}
			if(frenzytime_prop[selectedCar]!=5){
				if(cost_multiplier_type[frenzytime_prop[selectedCar]+(selectedCar*5)] == 0){
					GUI.DrawTexture(new Rect(_iconOffsetX+Screen.width/2f*1.68f, Screen.height/2f*1.31f, _coinIconSize, _coinIconSize),goldCoin);
				}else{
					GUI.DrawTexture(new Rect(_iconOffsetX+Screen.width/2f*1.59f, Screen.height/2f*1.27f, _gemIconSize, _gemIconSize),gemIcon);
				}
			}
			if(shield_prop[selectedCar]!=5){
				if(cost_shield_type[shield_prop[selectedCar]+(selectedCar*5)] == 0){
					GUI.DrawTexture(new Rect(_iconOffsetX+Screen.width/2f*1.68f, Screen.height/2f*1.6f, _coinIconSize, _coinIconSize),goldCoin);
				}else{
					GUI.DrawTexture(new Rect(_iconOffsetX+Screen.width/2f*1.59f, Screen.height/2f*1.6f, _gemIconSize, _gemIconSize),gemIcon);
				}
			}
		}
	}
	
	void showInsufficientFundsPopup(){
	}
	
	/// <summary>
	/// Car 0 never shows a price. Cars 1 to 5 show a price button, a coin icon and a lock until
	/// "CarPurchased{n}" is 1. Prices are 10000, 50000, 100000, 200000 and 400000 gold; the
	/// starting value 4000 is replaced for each of cars 1 to 5.
	/// </summary>
	void drawBuyButtonForCars(){
		if(selectedCar==0){
			return;
		}
		if(selectedCar==1 && PlayerPrefs.GetInt("CarPurchased1")==1){
			return;
		}
		if(selectedCar==2 && PlayerPrefs.GetInt("CarPurchased2")==1){
			return;
		}
		if(selectedCar==3 && PlayerPrefs.GetInt("CarPurchased3")==1){
			return;
		}
		if(selectedCar==4 && PlayerPrefs.GetInt("CarPurchased4")==1){
			return;
		}
		if(selectedCar==5 && PlayerPrefs.GetInt("CarPurchased5")==1){
			return;
		}
		
		if(selectedCar!=0){
			
			int _costToPay=4000;
			int _typeToPay=0;
			if(selectedCar==1 ){
				_costToPay = 10000;
				_typeToPay = 0;
			}
			if(selectedCar==2 ){
				_costToPay = 50000;
				_typeToPay = 0;
			}
			
			if(selectedCar==3 ){
				_costToPay = 100000;
				_typeToPay = 0;
			}
			if(selectedCar==4 ){
				_costToPay = 200000;
				_typeToPay = 0;
			}
			
			if(selectedCar==5 ){
				_costToPay = 400000;
				_typeToPay = 0;
			}

			// Uses the same checks as the upgrade buttons. On success it saves the car number
			// under "CarPurchased", sets the car's own flag and passes an event name to
			// loadingScript. From the next pass on, this button disappears and the upgrade buttons
			// show.
			if(GUI.Button (new Rect (Screen.width*0.3f, Screen.height*0.4f, Screen.width*0.35f, loadingScript.blockHeight*0.6f), "" + _costToPay , buyButtonStyle)) {
					
				
				
				if(loadingScript.getPurchaseScreenStatus()){return;}
				
				GameObject _gamesound = GameObject.FindGameObjectWithTag ("gamesoundfx");
				if (_gamesound != null) {
					_gamesound.GetComponent<gameSoundFXScript>().playClickSound();
				}
				
				int _type = _typeToPay;
				int _totalCost =	_costToPay;
				
				int _balance = 0;
				if(_type==0){
					_balance = loadingScript.getTotalGoldCoins();
				}else{
					_balance = loadingScript.getTotalGems();
				}
				
				
				// A balance equal to the price is enough here too.
				if(_totalCost <=_balance){
					if(_type==0){
						loadingScript.deductFromTotalGoldCoins(_totalCost);
					}else{
						loadingScript.deductFromTotalGems(_totalCost);
					}
					
					PlayerPrefs.SetInt("CarPurchased",selectedCar);
					
					
					if(selectedCar==1 ){
						PlayerPrefs.SetInt("CarPurchased1",1);
						loadingScript.setFlurryEvent("CarPurchased1");
					}
					if(selectedCar==2 ){
						PlayerPrefs.SetInt("CarPurchased2",1);
						loadingScript.setFlurryEvent("CarPurchased2");
					}
					if(selectedCar==3 ){
						PlayerPrefs.SetInt("CarPurchased3",1);
						loadingScript.setFlurryEvent("CarPurchased3");
					}
					if(selectedCar==4 ){
						PlayerPrefs.SetInt("CarPurchased4",1);
						loadingScript.setFlurryEvent("CarPurchased4");
					}
					if(selectedCar==5 ){
						PlayerPrefs.SetInt("CarPurchased5",1);
						loadingScript.setFlurryEvent("CarPurchased5");
					}
					
				}else{
					if(!showInsufficientFundsStatus){
						showInsufficientFundsStatus=true;
					}
				
				}
			}
			
			// _typeToPay is 0 for every car in this method, so the coin icon is the one drawn.
			if(_typeToPay==0){
			GUI.DrawTexture(new Rect((Screen.width*0.59f), Screen.height*0.415f ,Screen.width*0.04f, Screen.width*0.04f),goldCoin);
			}else{
				GUI.DrawTexture(new Rect((Screen.width*0.555f), Screen.height*0.395f ,Screen.width*0.107f, Screen.width*0.107f),gemIcon);
			}
			
			// The lock is drawn on every pass while the car is unpurchased.
			GUI.DrawTexture(new Rect((Screen.width*0.42f), Screen.height*0.22f ,Screen.width*0.15f, Screen.width*0.15f),lockIcon);
			
		}
	}
	
	
	/// <summary>
	/// Each popup draws while its flag is set: a dark band across the middle, a message and an OK
	/// button that clears the flag. If both flags are set, both popups draw in the same place.
	/// Releasing Escape clears only the funds popup.
	/// </summary>
	void drawErrorMsgs(){
		if(showInsufficientFundsStatus){
		
		GUI.Box(new Rect(0, Screen.height*0.4f, Screen.width,Screen.height*0.2f), "", errorMsgBGStyle);
		GUI.Label(new Rect(0, Screen.height*0.33f, Screen.width,Screen.height*0.2f), "Not enough funds to purchase this item.", errorMsgStyle);
		
		if(Input.GetKeyUp(KeyCode.Escape)){
   			showInsufficientFundsStatus= false;	
		}
			
		if(GUI.Button (new Rect (Screen.width*0.5f - Screen.width*0.1f, Screen.height*0.5f, Screen.width*0.2f,Screen.height*0.08f), "OK", okButtonStyle)) {
			
			GameObject _gamesound = GameObject.FindGameObjectWithTag ("gamesoundfx");
			if(_gamesound!=null){
				_gamesound.GetComponent<gameSoundFXScript>().playClickSound();
			}
			showInsufficientFundsStatus= false;
			
		}
		}
		
		if(showcarNotEquippedStatus){
		GUI.Box(new Rect(0, Screen.height*0.4f, Screen.width,Screen.height*0.2f), "", errorMsgBGStyle);
		GUI.Label(new Rect(0, Screen.height*0.33f, Screen.width,Screen.height*0.2f), "Car selected is not purchased.", errorMsgStyle);
		
		if(GUI.Button (new Rect (Screen.width*0.5f - Screen.width*0.1f, Screen.height*0.5f, Screen.width*0.2f,Screen.height*0.08f), "OK", okButtonStyle)) {
			GameObject _gamesound = GameObject.FindGameObjectWithTag ("gamesoundfx");
			if(_gamesound!=null){
				_gamesound.GetComponent<gameSoundFXScript>().playClickSound();
			}
			showcarNotEquippedStatus= false;
		}
		}
	}
	
	/// <summary>
	/// Draws six dots at 0.9 to 1.4 times Screen.width/2.25, using selTexture for the selected car.
	/// For that car it also sets the camera target 6 units behind it and the look point 7 ahead;
	/// the three offset locals stay 0. Then _newPos moves part of the way from the camera toward
	/// the target, with t = Time.deltaTime*2 (about 0.033 at 60 frames per second), so the camera
	/// eases in over many passes.
	/// </summary>
	void drawDotsForCarSelection(){
		
		float _diffPos = 0;
		float _winX = 0;
		float _winZ = 0;
		
		float _dotSize = loadingScript.blockWidth/24f;
		float _dotsY = loadingScript.centeredHeight*0.75f;
		
		float _dotsX_center = Screen.width/2.25f;
		
		if(selectedCar==0){
			GUI.DrawTexture(new Rect(_dotsX_center*0.9f, _dotsY, _dotSize, _dotSize),selTexture);
			car1 = defaultCar[0,0];
			car2 = defaultCar[0,1];
			car3 = defaultCar[0,2];
			
			_carPos = new Vector3(playerCar1.transform.position.x,1.5f+_diffPos,playerCar1.transform.position.z-6+_winZ);
			_lookatpos = new Vector3(playerCar1.transform.position.x,-5+_winX,playerCar1.transform.position.z+7);
			
		}else{
			GUI.DrawTexture(new Rect(_dotsX_center*0.9f, _dotsY, _dotSize, _dotSize),unselTexture);
		}
		
		
		if(selectedCar==1){
			GUI.DrawTexture(new Rect(_dotsX_center*1.0f, _dotsY, _dotSize, _dotSize),selTexture);
			car1 = defaultCar[1,0];
			car2 = defaultCar[1,1];
			car3 = defaultCar[1,2];
			
			_carPos = new Vector3(playerCar2.transform.position.x,1.5f+_diffPos,playerCar2.transform.position.z-6+_winZ);
			_lookatpos = new Vector3(playerCar2.transform.position.x,-5+_winX,playerCar2.transform.position.z+7);
		}else{
			GUI.DrawTexture(new Rect(_dotsX_center*1.0f, _dotsY, _dotSize, _dotSize),unselTexture);
		}
		
		if(selectedCar==2){
			GUI.DrawTexture(new Rect(_dotsX_center*1.1f, _dotsY, _dotSize, _dotSize),selTexture);
			car1 = defaultCar[2,0];
			car2 = defaultCar[2,1];
			car3 = defaultCar[2,2];
			
			_carPos = new Vector3(playerCar3.transform.position.x,1.5f+_diffPos,playerCar3.transform.position.z-6+_winZ);
			_lookatpos = new Vector3(playerCar3.transform.position.x,-5+_winX,playerCar3.transform.position.z+7);
		}else{
			GUI.DrawTexture(new Rect(_dotsX_center*1.1f, _dotsY, _dotSize, _dotSize),unselTexture);
		}
		
		if(selectedCar==3){
			GUI.DrawTexture(new Rect(_dotsX_center*1.2f, _dotsY, _dotSize, _dotSize),selTexture);
			car1 = defaultCar[3,0];
			car2 = defaultCar[3,1];
			car3 = defaultCar[3,2];
			
			_carPos = new Vector3(playerCar4.transform.position.x,1.5f+_diffPos,playerCar4.transform.position.z-6+_winZ);
			_lookatpos = new Vector3(playerCar4.transform.position.x,-5+_winX,playerCar4.transform.position.z+7);
		}else{
			GUI.DrawTexture(new Rect(_dotsX_center*1.2f, _dotsY, _dotSize, _dotSize),unselTexture);
		}
		
		if(selectedCar==4){
			GUI.DrawTexture(new Rect(_dotsX_center*1.3f, _dotsY, _dotSize, _dotSize),selTexture);
			car1 = defaultCar[4,0];
			car2 = defaultCar[4,1];
			car3 = defaultCar[4,2];
			
			_carPos = new Vector3(playerCar5.transform.position.x,1.5f+_diffPos,playerCar5.transform.position.z-6+_winZ);
			_lookatpos = new Vector3(playerCar5.transform.position.x,-5+_winX,playerCar5.transform.position.z+7);
		}else{
			GUI.DrawTexture(new Rect(_dotsX_center*1.3f, _dotsY, _dotSize, _dotSize),unselTexture);
		}
		
		if(selectedCar==5){
			GUI.DrawTexture(new Rect(_dotsX_center*1.4f, _dotsY, _dotSize, _dotSize),selTexture);
			car1 = defaultCar[5,0];
			car2 = defaultCar[5,1];
			car3 = defaultCar[5,2];
			
			_carPos = new Vector3(playerCar6.transform.position.x,1.5f+_diffPos,playerCar6.transform.position.z-6+_winZ);
			_lookatpos = new Vector3(playerCar6.transform.position.x,-5+_winX,playerCar6.transform.position.z+7);
		}else{
			GUI.DrawTexture(new Rect(_dotsX_center*1.4f, _dotsY, _dotSize, _dotSize),unselTexture);
		}
		
		_newPos =Vector3.Slerp(loadingScript.menuCam.transform.position,_carPos,Time.deltaTime*2);

	}
	
	/// <summary>
	/// When the race button is clicked, plays a sound, asks loadingScript.checkForFuelCount and
	/// sends "RACE_STARTED". The race is set up only when the check returns false. Car 0, or a
	/// purchased car, gets its three PROPVAL values saved and goes on to the race; any other car
	/// raises the not-purchased popup.
	/// </summary>
	void handleRaceButton(){
		if(GUI.Button(new Rect(Screen.width/2f - (loadingScript.blockWidth/1.3f),Screen.height*0.89f,loadingScript.blockWidth*1.6f,loadingScript.blockHeight*1.1f),"Race  1",loadingScript.style)){
			GameObject _gamesound = GameObject.FindGameObjectWithTag ("gamesoundfx");
					if(_gamesound!=null){
						_gamesound.GetComponent<gameSoundFXScript>().playClickSound();
					}
					
					bool _checkFuel = loadingScript.checkForFuelCount();
					loadingScript.setFlurryEvent("RACE_STARTED");
					if(_checkFuel==false){
					
					// The key number is one higher than selectedCar: car 0 writes "Car1PROPVAL1"
					// to "Car1PROPVAL3".
					if(selectedCar==0 ){
							PlayerPrefs.SetInt("Car1PROPVAL1",40);
							PlayerPrefs.SetInt("Car1PROPVAL2",3);
							PlayerPrefs.SetInt("Car1PROPVAL3",1);
							carEquipedStatus=true;
						}
					if(selectedCar==1 && PlayerPrefs.GetInt("CarPurchased1")==1){
							PlayerPrefs.SetInt("Car2PROPVAL1",50);
							PlayerPrefs.SetInt("Car2PROPVAL2",4);
							PlayerPrefs.SetInt("Car2PROPVAL3",2);
							carEquipedStatus=true;
						}
					if(selectedCar==2 && PlayerPrefs.GetInt("CarPurchased2")==1){
							PlayerPrefs.SetInt("Car3PROPVAL1",60);
							PlayerPrefs.SetInt("Car3PROPVAL2",5);
							PlayerPrefs.SetInt("Car3PROPVAL3",3);
							carEquipedStatus=true;
						}
					if(selectedCar==3 && PlayerPrefs.GetInt("CarPurchased3")==1){
							PlayerPrefs.SetInt("Car4PROPVAL1",80);
							PlayerPrefs.SetInt("Car4PROPVAL2",6);
							PlayerPrefs.SetInt("Car4PROPVAL3",4);
							carEquipedStatus=true;
						}
					if(selectedCar==4 && PlayerPrefs.GetInt("CarPurchased4")==1){
							PlayerPrefs.SetInt("Car5PROPVAL1",60);
							PlayerPrefs.SetInt("Car5PROPVAL2",8);
							PlayerPrefs.SetInt("Car5PROPVAL3",5);
							carEquipedStatus=true;
						}
					if(selectedCar==5 && PlayerPrefs.GetInt("CarPurchased5")==1){
							PlayerPrefs.SetInt("Car6PROPVAL1",80);
							PlayerPrefs.SetInt("Car6PROPVAL2",10);
							PlayerPrefs.SetInt("Car6PROPVAL3",6);
							carEquipedStatus=true;
						}
					
					// Reloads the durations from this car's levels so the race uses its
					// upgrades, even if the player swiped since the last purchase.
					if(carEquipedStatus){//ok to play
						magnetIndex= PlayerPrefs.GetInt("Car"+selectedCar+"Upgrade1");
						frenzyIndex= PlayerPrefs.GetInt("Car"+selectedCar+"Upgrade2");
						shieldIndex= PlayerPrefs.GetInt("Car"+selectedCar+"Upgrade3");
						
						// Uses the in-memory levels, which Start, swipes and purchases keep in
						// step with the saved indexes of the car on screen.
						loadingScript.powerup_magnetTime=getMagnetPropTime(magnet_prop[selectedCar]+selectedCar*6);
						loadingScript.powerup_frenzyTime=getFrenzyPropTime(frenzytime_prop[selectedCar]+selectedCar*6);
						loadingScript.powerup_shieldTime=getShieldPropTime(shield_prop[selectedCar]+selectedCar*6);		
						
						Debug.Log("UPGRADES : selectedCar  "+selectedCar);
						Debug.Log("UPGRADES : magnet_prop index  "+magnetIndex+" magnetTime "+loadingScript.powerup_magnetTime);
						Debug.Log("UPGRADES : frenzy_prop index  "+frenzyIndex+" frenzyTime "+loadingScript.powerup_frenzyTime);
						Debug.Log("UPGRADES : shield_prop index  "+shieldIndex+" shieldTime "+loadingScript.powerup_shieldTime);
						
						carEquipedStatus=false;
						// Saves the car so that Start opens on it next time.
						PlayerPrefs.SetInt("CarNum",selectedCar);
						raceStatus=true;
					}else{
						showcarNotEquippedStatus=true;
					}
					
					
					if(raceStatus){
						raceStatus=false;
						// The race reads the selected car's levels (0-5) from Upgrade1..Upgrade3.
						PlayerPrefs.SetInt("Upgrade1",magnet_prop[selectedCar]);
						PlayerPrefs.SetInt("Upgrade2",frenzytime_prop[selectedCar]);
						PlayerPrefs.SetInt("Upgrade3",shield_prop[selectedCar]);
						 // Hands off to loadingScript to show the loading text and load
						 // "ingameScene"; the remaining arguments are passed as they stand.
						 loadingScript.loadingText = "Planting Trees...";
					 loadingScript.setBG(true,"ingameScene",200,false);
						Debug.Log("ingamescene trigger: race button");
					}
					
					
				}
		}
		
		// The fuel icon is drawn on every pass beside the race button, whether or not it was
		// clicked.
		GUI.DrawTexture(new Rect((Screen.width*0.66f), Screen.height*0.905f ,Screen.width*0.1f, Screen.width*0.1f),fuelIcon);
	}
	
	/// <summary>
	/// Called every frame from Update. It switches off the moveforward component's own movement and
	/// gives it _newPos and _lookatpos, so the camera follows whatever drawDotsForCarSelection or
	/// Start last computed.
	/// </summary>
	void handleCamera(){
		
		if(camInSoundTime>=0.1f){
			if(!doonceCamInSound){
			doonceCamInSound=true;
			}
		}else{
			camInSoundTime+=Time.deltaTime;
		}
		
		
		loadingScript.menuCam.GetComponent<moveforward>().setMoveStatus(false);
		loadingScript.menuCam.GetComponent<moveforward>().setPos(_newPos);
		loadingScript.menuCam.GetComponent<moveforward>().setLookAtPos(_lookatpos);
	}
	
	/// <summary>
	/// Fixed stat text per car, three lines at 25%, 27% and 29% of the screen height; nothing here
	/// is read from the upgrade levels.
	/// </summary>
	void drawStatsForCars(){
		if(selectedCar==0){
			GUI.Label(new Rect((Screen.width*0.1f), Screen.height*0.25f,Screen.width*0.5f, Screen.height*0.2f), "Speed      120", carStatsStyle);
			GUI.Label(new Rect((Screen.width*0.1f), Screen.height*0.27f,Screen.width*0.5f, Screen.height*0.2f), "Health      3", carStatsStyle);
			GUI.Label(new Rect((Screen.width*0.1f), Screen.height*0.29f,Screen.width*0.5f, Screen.height*0.2f), "Frenzy    1X", carStatsStyle);
		}
		if(selectedCar==1){
			GUI.Label(new Rect((Screen.width*0.1f), Screen.height*0.25f,Screen.width*0.5f, Screen.height*0.2f), "Speed      130", carStatsStyle);
			GUI.Label(new Rect((Screen.width*0.1f), Screen.height*0.27f,Screen.width*0.5f, Screen.height*0.2f), "Health       4", carStatsStyle);
			GUI.Label(new Rect((Screen.width*0.1f), Screen.height*0.29f,Screen.width*0.5f, Screen.height*0.2f), "Frenzy     2X", carStatsStyle);
		}
		if(selectedCar==2){
			GUI.Label(new Rect((Screen.width*0.1f), Screen.height*0.25f,Screen.width*0.5f, Screen.height*0.2f), "Speed      140", carStatsStyle);
			GUI.Label(new Rect((Screen.width*0.1f), Screen.height*0.27f,Screen.width*0.5f, Screen.height*0.2f), "Health      5", carStatsStyle);
			GUI.Label(new Rect((Screen.width*0.1f), Screen.height*0.29f,Screen.width*0.5f, Screen.height*0.2f), "Frenzy     3X", carStatsStyle);
		}
		if(selectedCar==3){
			GUI.Label(new Rect((Screen.width*0.1f), Screen.height*0.25f,Screen.width*0.5f, Screen.height*0.2f), "Speed      160", carStatsStyle);
			GUI.Label(new Rect((Screen.width*0.1f), Screen.height*0.27f,Screen.width*0.5f, Screen.height*0.2f), "Health      6", carStatsStyle);
			GUI.Label(new Rect((Screen.width*0.1f), Screen.height*0.29f,Screen.width*0.5f, Screen.height*0.2f), "Frenzy    4X", carStatsStyle);
		}
		if(selectedCar==4){
			GUI.Label(new Rect((Screen.width*0.1f), Screen.height*0.25f,Screen.width*0.5f, Screen.height*0.2f), "Speed      140", carStatsStyle);
			GUI.Label(new Rect((Screen.width*0.1f), Screen.height*0.27f,Screen.width*0.5f, Screen.height*0.2f), "Health     10", carStatsStyle);
			GUI.Label(new Rect((Screen.width*0.1f), Screen.height*0.29f,Screen.width*0.5f, Screen.height*0.2f), "Frenzy    5X", carStatsStyle);
		}
		if(selectedCar==5){
			GUI.Label(new Rect((Screen.width*0.1f), Screen.height*0.25f,Screen.width*0.5f, Screen.height*0.2f), "Speed      140", carStatsStyle);
			GUI.Label(new Rect((Screen.width*0.1f), Screen.height*0.27f,Screen.width*0.5f, Screen.height*0.2f), "Health     10", carStatsStyle);
			GUI.Label(new Rect((Screen.width*0.1f), Screen.height*0.29f,Screen.width*0.5f, Screen.height*0.2f), "Frenzy    5X", carStatsStyle);
		}
		
	}
	
	/// <summary>
	/// Shows each power-up's current duration. Below level 5 it adds a green gain up to the next
	/// level. Example: car 0 at magnet level 2 reads index 2 (12 s) and index 3 (14 s), showing
	/// "(+2sec)". Reading level + 1 only below level 5 keeps the lookup inside the car's row; at
	/// level 5 "(MAX)" is shown instead.
	/// </summary>
	void drawDescriptionLabels(){
		if(magnet_prop[selectedCar]!=5){
			float _diff = (getMagnetPropTime(magnet_prop[selectedCar]+1+selectedCar*6) - getMagnetPropTime(magnet_prop[selectedCar]+(selectedCar*6)));
			// descStyle is shared by all labels, so its colour is set back to white after each
			// green label.
			descStyle.normal.textColor = Color.white;
			GUI.Label(new Rect((Screen.width*0.12f), Screen.height*0.52f,Screen.width*0.9f, Screen.height*0.1f), "Duration "+getMagnetPropTime(magnet_prop[selectedCar]+selectedCar*6)+" sec ",descStyle);
			descStyle.normal.textColor = Color.green;
			GUI.Label(new Rect((Screen.width*0.48f), Screen.height*0.52f,Screen.width*0.9f, Screen.height*0.1f), "(+"+ _diff +"sec)",descStyle);
			descStyle.normal.textColor = Color.white;
		}else{
			GUI.Label(new Rect((Screen.width*0.12f), Screen.height*0.52f,Screen.width*0.9f, Screen.height*0.1f), "Duration "+getMagnetPropTime(magnet_prop[selectedCar]+selectedCar*6)+" sec (MAX)",descStyle);
		}

		if(frenzytime_prop[selectedCar]!=5){
			float _diff = (getFrenzyPropTime(frenzytime_prop[selectedCar]+1+selectedCar*6) - getFrenzyPropTime(frenzytime_prop[selectedCar]+(selectedCar*6)));
			descStyle.normal.textColor = Color.white;
			GUI.Label(new Rect((Screen.width*0.12f), Screen.height*0.665f,Screen.width*0.9f, Screen.height*0.1f), "Duration  "+getFrenzyPropTime(frenzytime_prop[selectedCar]+selectedCar*6)+" sec ",descStyle);
			descStyle.normal.textColor = Color.green;
			GUI.Label(new Rect((Screen.width*0.48f), Screen.height*0.665f,Screen.width*0.9f, Screen.height*0.1f), "(+"+ _diff +"sec)",descStyle);
			descStyle.normal.textColor = Color.white;
		}else{
			GUI.Label(new Rect((Screen.width*0.12f), Screen.height*0.665f,Screen.width*0.9f, Screen.height*0.1f), "Duration  "+getFrenzyPropTime(frenzytime_prop[selectedCar]+selectedCar*6)+" sec (MAX)",descStyle);
		}
		

		if(shield_prop[selectedCar]!=5){
			float _diff = (getShieldPropTime(shield_prop[selectedCar]+1+selectedCar*6) - getShieldPropTime(shield_prop[selectedCar]+(selectedCar*6)));
			descStyle.normal.textColor = Color.white;
			GUI.Label(new Rect((Screen.width*0.12f), Screen.height*0.81f,Screen.width*0.9f, Screen.height*0.1f), "Duration  "+getShieldPropTime(shield_prop[selectedCar]+selectedCar*6)+" sec ",descStyle);
			descStyle.normal.textColor = Color.green;
			GUI.Label(new Rect((Screen.width*0.48f), Screen.height*0.81f,Screen.width*0.9f, Screen.height*0.1f), "(+"+ _diff +"sec)",descStyle);
			descStyle.normal.textColor = Color.white;
		}else{
			GUI.Label(new Rect((Screen.width*0.12f), Screen.height*0.81f,Screen.width*0.9f, Screen.height*0.1f), "Duration  "+getShieldPropTime(shield_prop[selectedCar]+selectedCar*6)+" sec (MAX) ",descStyle);
		}
	}
	/// <summary>
	/// Order matters. Swipes are handled first so a changed car is drawn in the same pass, later
	/// draws paint over earlier ones, and selected is set only after the first upgrade-button call.
	/// </summary>
	void OnGUI() {
		
		// Scale factors from a 1080 by 1920 layout; 1080*_w equals Screen.width, so the panel
		// fills the screen.
		float _w = Screen.width/1080f;
		float _h = Screen.height/1920f;
		
		handleSwipeInput();
		drawProgressBars();
		 
		GUI.Box(new Rect(Screen.width*0.05f, Screen.height*0.25f,Screen.width*0.27f, Screen.height*0.08f), "", carStatsPanelStyle);
		
		// The full-screen panel is drawn after the meters and the stats box, so it lies on top of
		// them.
		GUI.DrawTexture(new Rect(0f, 0f ,1080*_w, 1920*_h),upgradePanel);
		
		
		
		drawBuyButtonForUpgrades();
		
		drawDotsForCarSelection();
		
		selected =1;
		
		drawBuyButtonForCars();
		
		drawStatsForCars();
		
		handleRaceButton();
		
		drawDescriptionLabels();
		// Popups are drawn last, on top of everything else.
		drawErrorMsgs();

		// Pressing Escape hides the tutorial and asks loadingScript to load "homeScene".
		if(Input.GetKeyDown(KeyCode.Escape)){
			showTutorialStatus = false;
			Debug.Log("Got this here");
			loadingScript.setUpgradeTutorialStatus(false);
			loadingScript.setBG(false,"homeScene",200,true);
		}
	}
}
