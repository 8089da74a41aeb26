/*
 * Spawns and runs three pickups (magnet, shield, repair) for the player's car. Each pickup is an
 * instantiated object that drifts forward along z every frame until the car comes within 1.6
 * units; it is then parked at x = -1000 and a timed effect starts. Update stops on pause or game
 * over and does nothing while powerUpsActive is false. Otherwise it picks a throwPowerUpType every
 * powerupThrowTime seconds from score, health and frenzy state. The per-type update methods read
 * that shared value and reset it to -1 when they act, and other scripts poll collected flags and
 * effect percentages.
 */
using UnityEngine;

public class powerupsScript : MonoBehaviour {

	public AudioClip shieldEndAudio;
	public AudioClip magnetAudio;
	public AudioClip shieldAudio;
	public AudioClip repairAudio;
	/// <summary>
	/// These particle systems are moved to the pickup positions each frame, not to the car.
	/// </summary>
	public ParticleSystem magnetParticleFX,shieldParticleFX,repairParticleFX;

	public GameObject magnetAsset;
	public GameObject shieldAsset;
	public GameObject shieldFXAsset; 
	public GameObject repairAsset;

	/// <summary>
	/// Live instances created in Start from the *Asset prefabs; the set* and update methods move
	/// these, never the prefabs.
	/// </summary>
	GameObject magnetObj;
	GameObject shieldObj;
	GameObject shieldFXObj; 
	GameObject repairObj;

	public float magnetpowerUpTime = 3.0f;
	public float shieldpowerUpTime = 3.0f;
	public float repairpowerUpTime = 3.0f;

	/// <summary>
	/// Units per second a pickup drifts along +z; with the default 2, a pickup moves 2 units
	/// forward per second.
	/// </summary>
	public float magnetSpeed = 2.0f;
	public float shieldSpeed = 2.0f;
	public float repairSpeed = 2.0f;

	/// <summary>
	/// Set only through setPowerUpsActiveStatus; while false, Update neither counts toward throws
	/// nor moves pickups.
	/// </summary>
	bool powerUpsActive;
	float magnetpowerupTimer,shieldpowerupTimer,repairpowerupTimer;

	/// <summary>
	/// Seconds an effect lasts once collected; loadUpgradeProperties replaces the magnet and shield
	/// values, while repair keeps 5.
	/// </summary>
	float magnetEffectTime = 5.0f;
	float shieldEffectTime = 5.0f;
	float repairEffectTime = 5.0f;


	/// <summary>
	/// Seconds between throw decisions, measured by curr_powerupthrowtime in Update.
	/// </summary>
	float powerupThrowTime = 40.0f;

	/// <summary>
	/// Working positions of each pickup; x = -1000 serves as the off-screen parking spot.
	/// </summary>
	Vector3 magnetPos,shieldPos,repairPos;
	bool magnetPowerUpCollected,shieldPowerUpCollected,repairPowerUpCollected;

	GameObject playerCarObjRef;
	Vector3 playerPosRef;
	GameObject gameFXRef, ingameHudRef;

	/// <summary>
	/// Seconds elapsed in each active effect, compared against the matching *EffectTime and set
	/// back to 0 when it runs out.
	/// </summary>
	float magnetEffectDelta,shieldEffectDelta,repairEffectDelta;

	float gameplayTimeForPowerUp;
	int scoreLimit = 10000;
	int currScoreLimit;

	/// <summary>
	/// Hand-off between Update and the update methods: 0 magnet, 1 shield, 2 repair, -1 nothing
	/// pending; each method clears its own code to -1 on the frame it acts.
	/// </summary>
	int throwPowerUpType = -1;

	int upgrade_magnet;
	int upgrade_shield;
	int upgrade_repair;
	int upgrade_frenzyTime;
	int[] magnet_prop_time;
	int[] shield_prop_time;
	int[] frenzy_prop_time;

	Vector3 somewhere_pos;

	/// <summary>
	/// Shield end warning: once 75% of the shield time has passed, blinkFrenzy turns on and
	/// showFrenzySphere toggles every 0.2 s.
	/// </summary>
	bool blinkFrenzy;
	float blinkFrenzyDelta;
	bool showFrenzySphere;
	float curr_powerupthrowtime = 0;
	int whichpower = -1;

	/// <summary>
	/// Fills three six-entry tables indexed 0–5, read through the get*PropTime accessors; an index
	/// outside 0–5 throws IndexOutOfRangeException.
	/// </summary>
	void setupUpgradeTimeValues(){
		magnet_prop_time = new int[6];
		magnet_prop_time[0] = 8;
		magnet_prop_time[1] = 12;
		magnet_prop_time[2] = 16;
		magnet_prop_time[3] = 26;
		magnet_prop_time[4] = 36;
		magnet_prop_time[5] = 50;

		frenzy_prop_time = new int[6];
		frenzy_prop_time[0] = 10;
		frenzy_prop_time[1] = 14;
		frenzy_prop_time[2] = 20;
		frenzy_prop_time[3] = 30;
		frenzy_prop_time[4] = 40;
		frenzy_prop_time[5] = 50;

		shield_prop_time = new int[6];
		shield_prop_time[0] = 6;
		shield_prop_time[1] = 8;
		shield_prop_time[2] = 14;
		shield_prop_time[3] = 18;
		shield_prop_time[4] = 23;
		shield_prop_time[5] = 30;

	}
	/// <summary>
	/// Rebuilds the tables and reads the saved upgrade levels (PlayerPrefs.GetInt gives 0 for an
	/// absent key); the effect durations come from loadingScript's static values, not from the
	/// tables.
	/// </summary>
	void loadUpgradeProperties(){
		setupUpgradeTimeValues();
		upgrade_magnet = PlayerPrefs.GetInt("Upgrade1");
		upgrade_shield = PlayerPrefs.GetInt("Upgrade2");
		upgrade_frenzyTime = PlayerPrefs.GetInt("Upgrade3");

		magnetEffectTime = loadingScript.powerup_magnetTime;
		shieldEffectTime = loadingScript.powerup_shieldTime;

		Debug.Log("UPGRADES: Ingame magnet powerup time: " + magnetEffectTime + " seconds");
		Debug.Log("UPGRADES: Ingame shield powerup time: " + shieldEffectTime + " seconds");

	}

	public int getMagnetPropTime(int _index){
		return magnet_prop_time[_index];
	}
	public int getFrenzyPropTime(int _index){
		return frenzy_prop_time[_index];
	}
	public int getShieldPropTime(int _index){
		return shield_prop_time[_index];
	}

	/// <summary>
	/// Parks the magnet, shield and shield sphere at x = -1000, then copies the transforms back
	/// into the working positions; the repair instance keeps its prefab position, which repairPos
	/// copies.
	/// </summary>
	void Start () {
		Vector3 tempPos = new Vector3(0,0,0);

		magnetObj = (GameObject)Instantiate(magnetAsset);
		shieldObj = (GameObject)Instantiate(shieldAsset);
		repairObj = (GameObject)Instantiate(repairAsset);
		shieldFXObj = (GameObject)Instantiate(shieldFXAsset);

		tempPos.x = -1000;

		magnetObj.transform.position = tempPos;
		shieldObj.transform.position = tempPos;
		shieldFXObj.transform.position = tempPos;

		magnetPos = magnetObj.transform.position;
		shieldPos = shieldObj.transform.position;
		repairPos = repairObj.transform.position;

		loadUpgradeProperties();
	}

	/// <summary>
	/// Awake runs before any Start, so these tag lookups are done before Start or Update use them.
	/// </summary>
	void Awake(){
		playerCarObjRef = GameObject.FindGameObjectWithTag("Player");
		gameFXRef = GameObject.FindGameObjectWithTag("gameparticlefx");
		ingameHudRef = GameObject.FindGameObjectWithTag("ingamehud");
	}

	public void setMagnet(Vector3 _pos){
		magnetObj.transform.position = _pos;
	}

	public void setRepair(Vector3 _pos){
		repairObj.transform.position = _pos;
	}

	public void setShield(Vector3 _pos){
		shieldObj.transform.position = _pos;
	}

	public void setPowerUpsActiveStatus(bool _status){
		powerUpsActive = _status;
	}

	/// <summary>
	/// Moves the magnet's working position to _pos and queues code 0, so the pickup drifts on from
	/// _pos at the next update.
	/// </summary>
	public void triggerMagnetPowerup(Vector3 _pos){
		magnetPos = _pos;
		throwPowerUpType = 0;
	}

	/// <summary>
	/// Percent of the magnet effect used, e.g. 2.5 s into a 5 s effect gives 50; it reads 0 after
	/// expiry because the delta is reset.
	/// </summary>
	public float getMagnetTimeInPercentile(){
		return (magnetEffectDelta / magnetEffectTime) * 100;
	}

	public float getShieldTimeInPercentile(){
		return (shieldEffectDelta / shieldEffectTime) * 100;
	}

	void updateMagnetPowerUps(){
		if(throwPowerUpType == 0){
			throwPowerUpType = -1;
			magnetpowerupTimer = 0;
			Vector3 tempPos = new Vector3(0,0,0);

			playerPosRef = playerCarObjRef.GetComponent<playerCarScript>().getPlayerCarPos();

			tempPos = playerPosRef;
			tempPos.y = 1;
			tempPos.x = Random.Range(-2f,2f);
			tempPos.z += 200 + Random.Range(5f,10f); 
		}

		// The pickup drifts every frame even while parked at x = -1000, so its z keeps growing
		// off-screen; only x hides it.
		magnetPos.z += Time.deltaTime * magnetSpeed;

		setMagnet(magnetPos);

		magnetParticleFX.transform.position = magnetPos;

		playerPosRef = playerCarObjRef.GetComponent<playerCarScript>().getPlayerCarPos();

		// A distance under 1.6 units between pickup and car counts as a collection.
		float distDiff = Vector3.Distance(magnetPos,playerPosRef);

		// Unlike the shield, the magnet's elapsed time is not reset here, so touching another
		// magnet mid-effect does not extend it.
		if(distDiff < 1.6f){

			GameObject sfxObj = GameObject.FindGameObjectWithTag("gamesoundfx");
			if (sfxObj != null) {
				sfxObj.GetComponent<gameSoundFXScript> ().playPickupSound ();
			}
			magnetPowerUpCollected = true;

			gameFXRef.GetComponent<gameFXScript>().triggerYellowFX(playerPosRef);

			magnetPos.x = -1000;
			magnetObj.transform.position = magnetPos;

		}

		if(magnetPowerUpCollected){

			magnetObj.transform.position = magnetPos;

			// At expiry the delta returns to 0, the flag clears and the car's magnet use count
			// rises by one, once per finished effect.
			if(magnetEffectDelta >= magnetEffectTime){
				magnetPos.x = -1000;
				magnetEffectDelta = 0;
				magnetPowerUpCollected = false;
				playerCarObjRef.GetComponent<playerCarScript>().incrementMagnetUseCount();
				audio.Stop();
			}else{

				// While any tutorial slot 0–9 reports status 1, the method returns before adding
				// time, so the effect is frozen during the tutorial.
				if(ingameHudRef.GetComponent<ingameHud>().getTutorialStatusFor(0) == 1 ||
					ingameHudRef.GetComponent<ingameHud>().getTutorialStatusFor(1) == 1 ||
					ingameHudRef.GetComponent<ingameHud>().getTutorialStatusFor(2) == 1 ||
					ingameHudRef.GetComponent<ingameHud>().getTutorialStatusFor(3) == 1 ||
					ingameHudRef.GetComponent<ingameHud>().getTutorialStatusFor(4) == 1 ||
					ingameHudRef.GetComponent<ingameHud>().getTutorialStatusFor(5) == 1 ||
					ingameHudRef.GetComponent<ingameHud>().getTutorialStatusFor(6) == 1 ||
					ingameHudRef.GetComponent<ingameHud>().getTutorialStatusFor(7) == 1 ||
					ingameHudRef.GetComponent<ingameHud>().getTutorialStatusFor(8) == 1 ||
					ingameHudRef.GetComponent<ingameHud>().getTutorialStatusFor(9) == 1)
					return;

				magnetEffectDelta += Time.deltaTime;

			}


		}
	}

	void updateRepairPowerUps(){

		// Places a repair pickup 55–60 units ahead of the car in z (50 plus 5–10), at height 1 and
		// a lane offset between -2 and 2.
		if(throwPowerUpType == 2){
			throwPowerUpType = -1;
			repairpowerupTimer = 0;
			
			Vector3 tempPos = new Vector3(0,0,0);
			
			playerPosRef = playerCarObjRef.GetComponent<playerCarScript>().getPlayerCarPos();
			
			tempPos = playerPosRef;
			tempPos.y = 1;
			tempPos.x = Random.Range(-2f,2f);
			tempPos.z += 50 + Random.Range(5f,10f);  
			
			repairPos = tempPos;
			setRepair(repairPos);
		}


		repairPos.z += Time.deltaTime * repairSpeed;

		setRepair(repairPos);

		repairParticleFX.transform.position = repairPos;

		playerPosRef = playerCarObjRef.GetComponent<playerCarScript>().getPlayerCarPos();
		
		float distDiff = Vector3.Distance(repairPos,playerPosRef);

		repairObj.transform.rotation = Quaternion.Euler(new Vector3(0,180,0));
		if(distDiff < 1.6f){
			GameObject sfxObj = GameObject.FindGameObjectWithTag("gamesoundfx");
			if (sfxObj != null) {
				sfxObj.GetComponent<gameSoundFXScript> ().playPickupSound ();
			}

			// The collected flag guards the heal: within the 5 s repairEffectTime window a second
			// touch plays the sound but adds no health.
			if(!repairPowerUpCollected){

				repairPowerUpCollected = true;

				gameFXRef.GetComponent<gameFXScript>().triggerYellowFX(playerPosRef);

				repairPos.x = -1000;
				repairObj.transform.position = repairPos;

				playerCarObjRef.GetComponent<playerCarScript>().increaseHealth(25);
			}
		}

		// The repair timer only serves as that cooldown; the 25 health is granted once, at pickup.
		if(repairPowerUpCollected){
			
			if(repairEffectDelta >= repairEffectTime){
				repairEffectDelta = 0;
				repairPowerUpCollected = false;
			}else{
				repairEffectDelta += Time.deltaTime;
			}
		}
	}

	/// <summary>
	/// Only the gameplay time is zeroed; the throw timer, pending code and running effects are
	/// untouched.
	/// </summary>
	public void resetPowerUps(){
		gameplayTimeForPowerUp = 0;
	}

	void updateShieldPowerUps(){

		// Same placement as repair, 55–60 units ahead, and the shield sphere is moved to the car
		// at throw time.
		if(throwPowerUpType == 1){
			
			throwPowerUpType = -1;
			shieldpowerupTimer = 0;
			
			Vector3 tempPos = new Vector3(0,0,0);
			
			playerPosRef = playerCarObjRef.GetComponent<playerCarScript>().getPlayerCarPos();
			
			tempPos = playerPosRef;
			tempPos.y = 1;
			tempPos.x = Random.Range(-2f,2f);
			tempPos.z += 50 + Random.Range(5f,10f);  
			
			shieldPos = tempPos;
			setShield(shieldPos); 

			shieldFXObj.transform.position = playerPosRef;
			shieldFXObj.transform.RotateAroundLocal(new Vector3(0,1,0),0.1f);

		}

		shieldPos.z += Time.deltaTime * shieldSpeed;
		setShield(shieldPos); 

		shieldParticleFX.transform.position = shieldPos;

		playerPosRef = playerCarObjRef.GetComponent<playerCarScript>().getPlayerCarPos();
		
		float distDiff = Vector3.Distance(shieldPos,playerPosRef);

		shieldObj.transform.Rotate(new Vector3(0,0,0));

		if(distDiff < 1.6f){
			
			GameObject sfxObj = GameObject.FindGameObjectWithTag("gamesoundfx");
			if (sfxObj != null) {
				sfxObj.GetComponent<gameSoundFXScript> ().playPickupSound ();
			}

			gameFXRef.GetComponent<gameFXScript>().triggerBlueFX(playerPosRef);

			// Here the collected flag is set on every touch, not only the first.
			shieldPowerUpCollected = true;

			// Restarting the timer (and the end blink) means a second shield picked up mid-effect
			// gives a full fresh duration.
			shieldEffectDelta = 0;
			blinkFrenzy = false;
			
			shieldPos.x = -1000;
			shieldObj.transform.position = shieldPos;

			shieldFXObj.transform.position = shieldPos;
			
		}
		
		if(shieldPowerUpCollected){
			
			// At expiry the sphere goes to x = -1000 and the blue effect is moved off-screen, then
			// reset.
			if(shieldEffectDelta >= shieldEffectTime){
				shieldEffectDelta = 0;
				shieldPowerUpCollected = false;

				blinkFrenzy = false;
				
				shieldFXObj.transform.position = new Vector3(-1000,0,0);

				gameFXRef.GetComponent<gameFXScript>().triggerBlueFX(new Vector3(-1000,0,0));
				gameFXRef.GetComponent<gameFXScript>().resetBlueParticle();

			}else{

				// The tutorial check returns before both the timer and the blink logic, so the
				// sphere is not repositioned while a tutorial is active.
				if(ingameHudRef.GetComponent<ingameHud>().getTutorialStatusFor(0) == 1 ||
					ingameHudRef.GetComponent<ingameHud>().getTutorialStatusFor(1) == 1 ||
					ingameHudRef.GetComponent<ingameHud>().getTutorialStatusFor(2) == 1 ||
					ingameHudRef.GetComponent<ingameHud>().getTutorialStatusFor(3) == 1 ||
					ingameHudRef.GetComponent<ingameHud>().getTutorialStatusFor(4) == 1 ||
					ingameHudRef.GetComponent<ingameHud>().getTutorialStatusFor(5) == 1 ||
					ingameHudRef.GetComponent<ingameHud>().getTutorialStatusFor(6) == 1 ||
					ingameHudRef.GetComponent<ingameHud>().getTutorialStatusFor(7) == 1 ||
					ingameHudRef.GetComponent<ingameHud>().getTutorialStatusFor(8) == 1 ||
					ingameHudRef.GetComponent<ingameHud>().getTutorialStatusFor(9) == 1)
					return;

				shieldEffectDelta += Time.deltaTime;

				// With a 5 s shield, blinking starts at 3.75 s and lasts until expiry.
				if (shieldEffectDelta >= shieldEffectTime * 0.75f && !blinkFrenzy){
					
					blinkFrenzy = true;
				}


				if (blinkFrenzy){

					// Every 0.2 s the end clip plays and showFrenzySphere flips, so the sphere is
					// shown for one interval and hidden for the next.
					if(blinkFrenzyDelta >= 0.2f){
						audio.clip = shieldEndAudio;
						audio.PlayOneShot(shieldEndAudio);
						blinkFrenzyDelta = 0;
						if(showFrenzySphere){
							showFrenzySphere = false;

						}
						else{
							showFrenzySphere = true;	
						}
					}else{
						blinkFrenzyDelta += Time.deltaTime;
					}
					
					if(showFrenzySphere){
						shieldFXObj.transform.position = playerPosRef;
						shieldFXObj.transform.RotateAroundLocal(new Vector3(0,1,0),0.1f);
						gameFXRef.GetComponent<gameFXScript>().triggerBlueFX(playerPosRef);
					}else{
						shieldFXObj.transform.position = new Vector3(1000,0,0);
						gameFXRef.GetComponent<gameFXScript>().resetBlueParticle();
					}
				}else{
					// Before the 75% mark the sphere follows the car each frame and the blue
					// effect is kept at the car.
					shieldFXObj.transform.position = playerPosRef;

					if(!shieldPowerUpCollected){
						shieldFXObj.transform.RotateAroundLocal(new Vector3(0,1,0),0.1f);
					}
					gameFXRef.GetComponent<gameFXScript>().triggerBlueFX(playerPosRef);

				}

			}
		}
	}

	public bool getMagnetPowerupStatus(){
		return magnetPowerUpCollected;
	}

	public bool getRepairPowerupStatus(){
		return repairPowerUpCollected;
	}

	public bool getShieldPowerupStatus(){
		return shieldPowerUpCollected;
	}

	/// <summary>
	/// Runs magnet, shield, then repair each frame; each method handles only its own throw code.
	/// </summary>
	void updatePowerUps(){
		updateMagnetPowerUps();
		updateShieldPowerUps();
		updateRepairPowerUps();
	}


	void Update () {

		if(ingameHudRef != null){
			if(ingameHudRef.GetComponent<ingameHud>().getPauseGameStatus())
				return;
		}


		// On game over the audio source is stopped and nothing else runs, so pickups freeze in
		// place.
		if(playerCarObjRef.GetComponent<playerCarScript>().getGameOverStatus()){

			if(audio.isPlaying){
				audio.Stop();
			}
			return;
		}

		if(powerUpsActive){

			gameplayTimeForPowerUp += Time.deltaTime;

			int currScore = ingameHudRef.GetComponent<ingameHud>().getGameScore();

			// Until the score passes 200, Update returns before updatePowerUps, so no throw is
			// counted and no pickup moves.
			if(currScore <= 200){
				currScoreLimit = currScore + scoreLimit;
				return;
			}
			if(curr_powerupthrowtime >= powerupThrowTime){
				curr_powerupthrowtime = 0;
				// Random.Range with ints excludes the max, so throw_chances is 0–5: 0–3 (4 of 6)
				// pick shield, 4–5 pick repair.
				int throw_chances = Random.Range(0,6);
				if(throw_chances <= 3){

					whichpower = 1;
				}else{
					whichpower = 2;
				}

				if(whichpower == 1){
					throwPowerUpType = 1;
				}else{
					// Repair is offered only below 100 health; at full health the roll falls back
					// to shield.
					if(playerCarObjRef.GetComponent<playerCarScript>().getHealth() < 100){
						throwPowerUpType = 2;
					}else{
						throwPowerUpType = 1;
					}
				}


				

				// The overrides run in order, so later ones win: frenzy cancels the throw, then
				// health at or below 35 forces repair even in frenzy.
				if(playerCarObjRef.GetComponent<playerCarScript>().getFrenzyModeStatus()){
					throwPowerUpType = -1;
				}

				if(playerCarObjRef.GetComponent<playerCarScript>().getHealth() <= 35){
					throwPowerUpType = 2;	
				}

				if(throwPowerUpType == 1 && playerCarObjRef.GetComponent<playerCarScript>().getFrenzyModeStatus()){
					throwPowerUpType = 2;
				}

				// Up to score 1500 only repair survives, e.g. score 1000 with health 30 throws
				// repair, while health 80 with a shield roll throws nothing.
				if(currScore <= 1500 && throwPowerUpType < 2){
					throwPowerUpType = -1;
				}

			}else{
				// The throw timer restarts at 0 on each decision and counts only while active and
				// the score exceeds 200.
				curr_powerupthrowtime += Time.deltaTime;
			}

			updatePowerUps();
		}
	}
}
