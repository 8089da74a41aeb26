/*
 * Runs one boss car in a chase. setupBossCar places the car and resets its state, but it relies on
 * the copies that Start creates. After that, a caller must run updateBossCar every frame with the
 * player's position and speed, because Update does nothing. Each update moves the car forward
 * relative to the player's speed and eases it toward a target lane. It also has the obstacle
 * module drop cars ahead of the player at set intervals and tests the car's footprint against the
 * player's. Each hit takes a per-boss amount from a health of 100. At zero the car tumbles for
 * three seconds with blast effects and is then parked far off the track. OnGUI and a 3D bar read
 * the same state to draw the portrait, the sliding banner and the health.
 */
using UnityEngine;

public class bosscarScript : MonoBehaviour {

	public ParticleSystem bossDefeatedFX;
	public GameObject		health3dfront;

	public Texture bossTex1;
	public Texture bossTex2;
	public Texture bossTex3;
	public Texture bossTex4;
	public Texture bossTex5;
	public Texture bossTex6;

	public GameObject bossPanel1;
	public GameObject bossPanel2;
	public GameObject bossPanel3;
	public GameObject bossPanel4;
	public GameObject bossPanel5;
	public GameObject bossPanel6;

	public AudioClip bossdefeataudio;

	/// <summary>
	/// Spawned copy of bossCar that actually moves. This component's own transform is copied from
	/// it after every move.
	/// </summary>
	private GameObject bossCarObj;
	private GameObject carshadowObj;
	public GameObject carShadow;

	/// <summary>
	/// True while the three-second banner phase runs. During it, OnGUI draws the banner instead of
	/// the portrait, and updateBossCar counts it down with eliminateBossTimer.
	/// </summary>
	private bool eliminateBossStatus = false;
	private float eliminateBossTimer = 0;
	
	private GameObject gameFXRef;

	/// <summary>
	/// Set to the start position in setupBossCar, then reused as the per-frame Translate step. Only
	/// its z is rewritten from player speed. The explicit position set after Translate overrides x
	/// and y.
	/// </summary>
	private Vector3 carPos;
	private int bossNum = 0;
	public GUIStyle textStyle;
	public GUIStyle bossNameStyle;

	private bool bossCarInProgress;
	private Vector3 healthPos;
	private bool bossDefeatedStatus = false;
	
	private bool collisionStatus;
	private bool applyReactionStatus = false;
	
	/// <summary>
	/// Damage per hit, chosen in setupBossCar. With 35, health goes 100 to 65 to 30 to 0, so the
	/// third hit ends the fight. With 15, six hits leave 10 and the seventh hit clamps to 0.
	/// </summary>
	private float healthReduceVal = 35;
	private float healthVal = 100;
	
	/// <summary>
	/// Target lane x (-2, 0 or 2) chosen by the trigger methods. carX eases toward it every frame.
	/// </summary>
	private float moveLaneX = 0;
	private float moveLaneTimer = 0;
	private float carX = 0;
	private float rampTimer = 0;
	
	/// <summary>
	/// Raised when the boss is no further ahead than 1 unit behind the player's z. For the next two
	/// seconds its step is 1.2 times speed instead of 0.9.
	/// </summary>
	private bool moveaheadstatus = false;
	private float moveaheadtimer = 0;

	private Vector3 shadowPos;
	
	/// <summary>
	/// Handle returned by triggerBlastFX and passed back to updateBlastFXPos, so that one blast
	/// follows the car.
	/// </summary>
	private int blastIndex = -1;
	
	public Texture villian1Tex;
	public Texture healthBG;
	public Texture healthBar;
	
	// blowup props
	private bool blowupStatus = false;
	private float blowTimer;

	private float bossyoffset = 0;
	private float bosszoffset = 0;
	private float bossXRot = 0;
	private Vector3 bossFXPos;
	private float bossDefeatedTimer;
	/// <summary>
	/// Screen y of the banner label. It starts 30% of the screen height above the top and eases
	/// down toward 0.
	/// </summary>
	private float bossDefeatTextVal = -Screen.height * 0.3f;

	private string bossName = string.Empty;

	public GameObject trackLayoutObjRef;
	
	public GameObject obstacleCarModRef;

	public GameObject bossCar;
	private Vector3 bossPanelPos;
	
	// Use this for initialization
	void Start ()
	{
		// The boss copy and its shadow are parked at x = -100 at 0.6 scale. setupBossCar moves
		// only the boss; the shadow follows it from updateBossCar.
		bossCarObj = new GameObject();
		bossCarObj = (GameObject)Instantiate(bossCar);
		bossCarObj.transform.position = new Vector3(-100f, 0f, 0);
		bossCarObj.transform.localScale= new Vector3(0.6f, 0.6f, 0.6f);
		
		carshadowObj = new GameObject();
		carshadowObj = (GameObject)Instantiate(carShadow);
		carshadowObj.transform.position = new Vector3(-100f, 0f, 0);
		carshadowObj.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
		
		// set font size
		adjustFontSizes();
		
		// fetch blastfx ref
		gameFXRef = GameObject.FindGameObjectWithTag("gameparticlefx");
	}
	
	/// <summary>
	/// Begins a boss round. It places the car at _pos, refills health to 100, and clears the hit,
	/// lane, move-ahead and defeat state. It also raises the banner phase so the next three seconds
	/// of updates show it.
	/// </summary>
	public void setupBossCar (Vector3 _pos,int _bossNum){
		
		eliminateBossStatus = true;
		
		bossCarInProgress = true;
		bossNum = _bossNum;
		
		carPos = _pos;
		bossCarObj.transform.position = carPos;
		transform.position = bossCarObj.transform.position;
		healthVal = 100;
		collisionStatus = false;
		applyReactionStatus = false;
		
		moveLaneX = 0;
		moveLaneTimer = 0;
		carX = 0f;
		rampTimer = 0;
		
		moveaheadstatus = false;
		moveaheadtimer = 0;
		bossDefeatTextVal = -Screen.height * 0.3f;

		bossDefeatedTimer = 0;
		bossDefeatedStatus = false;
		
		// Boss numbers 4 and above all share the smallest damage, 15. Negative numbers keep
		// whatever value was left from the previous boss.
		if(bossNum == 0){
			healthReduceVal = 35;
		}
		if(bossNum == 1){
			healthReduceVal = 25;
		}
		if(bossNum == 2){
			healthReduceVal = 20;
		}
		if(bossNum == 3){
			healthReduceVal = 17;
		}
		if(bossNum >= 4){
			healthReduceVal = 15;
		}
	}
	
	/// <summary>
	/// The background strip is 10% of screen width, and the fill is that width times health/100,
	/// centred on _pos.x. For example, health 65 on a 1000 px screen gives a 100 px background and
	/// a 65 px fill. _pos.y counts from the bottom, so it is flipped for GUI space.
	/// </summary>
	private void drawHealthBar (Vector3 _pos){
		
		// healthVal runs from 100 down to 0.
		float percent = healthVal / 100;
		
		float barWidth = Screen.width * 0.1f;
		float heightRef = Screen.width * 0.015f;
		
		GUI.DrawTexture(new Rect(_pos.x - barWidth * 0.5f , Screen.height - _pos.y - heightRef * 5.2f, barWidth, heightRef), healthBG);
		GUI.DrawTexture(new Rect(_pos.x - barWidth * 0.5f , Screen.height - _pos.y - heightRef * 5.2f, (barWidth * percent), heightRef), healthBar);
	}
	
	/// <summary>
	/// Applies only on screens at least 640 px wide. Text size becomes 35 below 1080 px and 45 from
	/// 1080 up, and the name style is set 15 smaller. If the resource fails to load, both styles
	/// keep their inspector settings.
	/// </summary>
	private void adjustFontSizes () {

		if(Screen.width >= 640){
			Font tempFont = (Font)Resources.Load("KOMIKAX_ 45");
			int tempFontSize = 45;
	
			if(Screen.width < 1080){
	            tempFontSize = 35;
			}else{
	            tempFontSize = 45;
			}
			
			if(tempFont != null){
				
				Debug.Log("bosscar - BIG SCREEN: Adjust font size to 45");
				textStyle.font = tempFont;
				textStyle.fontSize = tempFontSize;
				
				bossNameStyle.font = tempFont;
				bossNameStyle.fontSize = tempFontSize - 15;
			}else{
				Debug.Log("bosscar - BIG SCREEN font not loaded");
			}
		}
		
	}

	/// <summary>
	/// Reports whether a boss round is active; updateBossCar does nothing while this is false.
	/// </summary>
	public bool getBossCarInProgress (){
		return bossCarInProgress;
	}
	
	public void setBossCarInProgress (bool _status){
		bossCarInProgress = _status;
	}
	
	/// <summary>
	/// The portrait appears only after the banner phase ends while a round is active. Its box is
	/// 0.16 by 0.2 of the screen width, and a bossNum outside 0 to 5 draws none.
	/// </summary>
	void OnGUI (){
		
		if(bossCarInProgress && !eliminateBossStatus){
			
			float portraitHeight = Screen.width * 0.2f;

			if(bossNum == 0){
				GUI.DrawTexture(new Rect(Screen.width*0.01f, Screen.height*0.07f, portraitHeight * 0.8f, portraitHeight), bossTex1);
			}
			if(bossNum == 1){
				GUI.DrawTexture(new Rect(Screen.width*0.01f, Screen.height*0.07f, portraitHeight * 0.8f, portraitHeight), bossTex2);
			}
			if(bossNum == 2){
				GUI.DrawTexture(new Rect(Screen.width*0.01f, Screen.height*0.07f, portraitHeight * 0.8f, portraitHeight), bossTex3);
			}
			if(bossNum == 3){
				GUI.DrawTexture(new Rect(Screen.width*0.01f, Screen.height*0.07f, portraitHeight * 0.8f, portraitHeight), bossTex4);
			}
			if(bossNum == 4){
				GUI.DrawTexture(new Rect(Screen.width*0.01f, Screen.height*0.07f, portraitHeight * 0.8f, portraitHeight), bossTex5);
			}
			if(bossNum == 5){
				GUI.DrawTexture(new Rect(Screen.width*0.01f, Screen.height*0.07f, portraitHeight * 0.8f, portraitHeight), bossTex6);
			}


		}
		
		// The banner's background strip sits 5% of the screen height below the label, so the two
		// slide together through bossDefeatTextVal.
		if(eliminateBossStatus){
			GUI.DrawTexture(new Rect(0, bossDefeatTextVal + Screen.height * 0.05f, Screen.width, Screen.height * 0.1f), healthBG);
			GUI.Label(new Rect(0, bossDefeatTextVal, Screen.width, Screen.height * 0.2f), "Eliminate Boss", textStyle);
		}
		
	}
	
	/// <summary>
	/// Returns true when any corner of the boss's x-z box lies strictly inside the player's box and
	/// the player is no more than 1.5 above the boss. Only the boss corners are tested. Example:
	/// with the player at x 0, z 0, the player's box spans x -0.675 to 0.675. A boss at x 1.2 has
	/// its left corners at 0.68, so there is no hit. At x 1.0 its corner at x 0.48, z 0.1 is
	/// inside, so there is a hit.
	/// </summary>
	private bool checkCollisionWithPlayer (Vector3 playerCarPosRef){
		
		// explicit
		float playerDistX = 1.35f;
		float playerDistZ = 3.0f;
		
		Vector3 playerTopLeft = new Vector3(playerCarPosRef.x - playerDistX/ 2, 0f, playerCarPosRef.z + playerDistZ/ 2);
		Vector3 playerTopRight = new Vector3(playerCarPosRef.x + playerDistX/ 2, 0f, playerCarPosRef.z +playerDistZ/ 2);
		Vector3 playerBottomRight = new Vector3(playerCarPosRef.x + playerDistX/ 2, 0f, playerCarPosRef.z - playerDistZ/ 2);
		Vector3 playerBottomLeft = new Vector3(playerCarPosRef.x - playerDistX/ 2, 0f, playerCarPosRef.z - playerDistZ/ 2);
		
		
		// dummy cars ... all props
		float carDistX = 1.25f; 
		float carDistZ = 2f;


		// These sizes overwrite the two values above and are the ones used for the boss box.
		carDistX = 1.04f; 
		carDistZ = 1.8f;
		
		Vector3 carTopLeft = new Vector3(bossCarObj.transform.position.x - carDistX / 2, 0f, bossCarObj.transform.position.z + carDistZ / 2);
		Vector3 carTopRight = new Vector3(bossCarObj.transform.position.x + carDistX / 2, 0f, bossCarObj.transform.position.z + carDistZ / 2);
		Vector3 carBottomRight = new Vector3(bossCarObj.transform.position.x + carDistX / 2, 0f, bossCarObj.transform.position.z - carDistZ / 2);
		Vector3 carBottomLeft = new Vector3(bossCarObj.transform.position.x - carDistX / 2, 0f, bossCarObj.transform.position.z - carDistZ / 2);
		
		if ( ((carTopLeft.x < playerTopRight.x) && (carTopLeft.x > playerTopLeft.x) &&
		      (carTopLeft.z < playerTopLeft.z) && (carTopLeft.z > playerBottomLeft.z)) ||
		    
		    ((carTopRight.x < playerTopRight.x) && (carTopRight.x > playerTopLeft.x) &&
		     (carTopRight.z < playerTopLeft.z) && (carTopRight.z > playerBottomLeft.z)) || 
		    
		    ((carBottomRight.x < playerTopRight.x) && (carBottomRight.x > playerTopLeft.x) &&
		     (carBottomRight.z < playerTopLeft.z) && (carBottomRight.z > playerBottomLeft.z)) || 
		    
		    ((carBottomLeft.x < playerTopRight.x) && (carBottomLeft.x > playerTopLeft.x) &&
		     (carBottomLeft.z < playerTopLeft.z) && (carBottomLeft.z > playerBottomLeft.z)) )
		{
			// Lets a player far enough above the boss pass over it without a hit.
			if(playerCarPosRef.y <= bossCarObj.transform.position.y + 1.5f){
				return true;
			}
			
		}
		
		return false;
	}


	/// <summary>
	/// True from a hit until the boss is released more than 50 units away.
	/// </summary>
	public bool getCollisionStatus (){
		return collisionStatus;
	}
	public bool getbossdefeatedStatus(){
		
		return bossDefeatedStatus;
	}

	public float getBossHealth () {
		return healthVal;
	}

	/// <summary>
	/// The clip and volume are set on every call, but playback starts only when nothing is playing,
	/// so repeated calls don't restart the sound. _delay goes straight to AudioSource.Play.
	/// </summary>
	public void playBossDefeatedAudio(ulong _delay)
	{
		// play sound only once
		audio.volume = 1;
		audio.clip = bossdefeataudio;
		if(!audio.isPlaying)
		{
			audio.Play(_delay);
		}
	}

	/// <summary>
	/// Picks a new lane target and asks the obstacle module to place one or two cars ahead of the
	/// player. Values 0 to 2 (30%) target -2 and values 8 to 9 (20%) target +2; the remaining 50%
	/// target 0. A second 50/50 roll then picks the layout. The first car goes at player z + 50,
	/// and any second car at +50, +55 or +60. A _numCarDrop other than 1 or 2 places no car but
	/// still changes the lane.
	/// </summary>
	private void triggerMovingCar (Vector3 _playerPos, int _numCarDrop) {
		
		// check whether to trigger standing and moving cars
		int randomNum = Random.Range(0, 10);
		if(randomNum < 3){
			moveLaneX = -2f;
			
			randomNum = Random.Range(0, 10);
			if(randomNum < 5){
				
				if(_numCarDrop == 1){
					obstacleCarModRef.GetComponent<obstacleCarsModScript> ().setCarAtPos(new Vector3(2f, 0f, _playerPos.z + 50f), 0, 0f, 0.95f, 0.8f, 200f);
				}else if(_numCarDrop == 2){
					
					obstacleCarModRef.GetComponent<obstacleCarsModScript> ().setCarAtPos(new Vector3(2f, 0f, _playerPos.z + 50f), 0, 0f, 0.95f, 0.8f, 200f);
					obstacleCarModRef.GetComponent<obstacleCarsModScript> ().setCarAtPos(new Vector3(1.5f, 0f, _playerPos.z + 60f), 0, 0f, 0.65f, 0.7f, 200f);
				}
				
			}else{
				
				if(_numCarDrop == 1){
					obstacleCarModRef.GetComponent<obstacleCarsModScript> ().setCarAtPos(new Vector3(0f, 0f, _playerPos.z + 50f), 1, 0f, 0.95f, 0.8f, 200f);
				}else if(_numCarDrop == 2){
					
					obstacleCarModRef.GetComponent<obstacleCarsModScript> ().setCarAtPos(new Vector3(0f, 0f, _playerPos.z + 50f), 1, 0f, 0.95f, 0.8f, 200f);
					obstacleCarModRef.GetComponent<obstacleCarsModScript> ().setCarAtPos(new Vector3(0.5f, 0f, _playerPos.z + 60f), 1, 0f, 0.65f, 0.7f, 100f);
				}
				
			}
			
		}else if(randomNum > 7){
			moveLaneX = 2f;
			
			randomNum = Random.Range(0, 10);
			if(randomNum < 5){
				
				if(_numCarDrop == 1){
					obstacleCarModRef.GetComponent<obstacleCarsModScript> ().setCarAtPos(new Vector3(0f, 0f, _playerPos.z + 50f), -1, 0f, 0.95f, 0.8f, 200f);
				}else if(_numCarDrop == 2){
					
					obstacleCarModRef.GetComponent<obstacleCarsModScript> ().setCarAtPos(new Vector3(0f, 0f, _playerPos.z + 50f), -1, 0f, 0.95f, 0.8f, 200f);
					obstacleCarModRef.GetComponent<obstacleCarsModScript> ().setCarAtPos(new Vector3(0.5f, 0f, _playerPos.z + 60f), -1, 0f, 0.25f, 0.6f, 100f);
				}
				
			}else{
				
				if(_numCarDrop == 1){
					obstacleCarModRef.GetComponent<obstacleCarsModScript> ().setCarAtPos(new Vector3(-2f, 0f, _playerPos.z + 50f), 0, 0f, 0.95f, 0.8f, 200f);
				}else if(_numCarDrop == 2){
					
					obstacleCarModRef.GetComponent<obstacleCarsModScript> ().setCarAtPos(new Vector3(-2f, 0f, _playerPos.z + 50f), 0, 0f, 0.95f, 0.8f, 200f);
					obstacleCarModRef.GetComponent<obstacleCarsModScript> ().setCarAtPos(new Vector3(-1f, 0f, _playerPos.z + 55f), 0, 0f, 0.35f, 0.4f, 100f);
				}
			}
			
		}else{
			moveLaneX = 0f;
			
			randomNum = Random.Range(0, 10);
			if(randomNum < 5){
				
				if(_numCarDrop == 1){
					obstacleCarModRef.GetComponent<obstacleCarsModScript> ().setCarAtPos(new Vector3(-2f, 0f, _playerPos.z + 50f), 1, 0f, 0.95f, 0.8f, 200f);
				}else if(_numCarDrop == 2){
					
					obstacleCarModRef.GetComponent<obstacleCarsModScript> ().setCarAtPos(new Vector3(-2f, 0f, _playerPos.z + 50f), 1, 0f, 0.95f, 0.8f, 200f);
					obstacleCarModRef.GetComponent<obstacleCarsModScript> ().setCarAtPos(new Vector3(-1f, 0f, _playerPos.z + 50f), 1, 0f, 0.85f, 0.6f, 100f);
				}
				
			}else{
				
				if(_numCarDrop == 1){
					obstacleCarModRef.GetComponent<obstacleCarsModScript> ().setCarAtPos(new Vector3(2f, 0f, _playerPos.z + 50f), -1, 0f, 0.95f, 0.8f, 200f);
				}else if(_numCarDrop == 2){
					
					obstacleCarModRef.GetComponent<obstacleCarsModScript> ().setCarAtPos(new Vector3(2f, 0f, _playerPos.z + 50f), -1, 0f, 0.95f, 0.8f, 200f);
					obstacleCarModRef.GetComponent<obstacleCarsModScript> ().setCarAtPos(new Vector3(1.5f, 0f, _playerPos.z + 55f), -1, 0f, 0.25f, 0.5f, 100f);
				}
				
			}
			
		}
	}
	
	/// <summary>
	/// Same lane odds and layout rolls as triggerMovingCar. Every call here passes -10 and zeros as
	/// the next three arguments to setCarAtPos, unlike the moving layouts.
	/// </summary>
	private void triggerStandingCar (Vector3 _playerPos, int _numCarDrop) {
		
		// check whether to trigger standing and moving cars
		int randomNum = Random.Range(0, 10);
		if(randomNum < 3){
			moveLaneX = -2f;
			
			randomNum = Random.Range(0, 10);
			if(randomNum < 5){
				
				if(_numCarDrop == 1){
					obstacleCarModRef.GetComponent<obstacleCarsModScript> ().setCarAtPos(new Vector3(2f, 0f, _playerPos.z + 50f), -10, 0f, 0f, 0f, 200f);
				}else if(_numCarDrop == 2){
					
					obstacleCarModRef.GetComponent<obstacleCarsModScript> ().setCarAtPos(new Vector3(2f, 0f, _playerPos.z + 50f), -10, 0f, 0f, 0f, 200f);
					obstacleCarModRef.GetComponent<obstacleCarsModScript> ().setCarAtPos(new Vector3(1f, 0f, _playerPos.z + 55f), -10, 0f, 0f, 0f, 150f);
				}
				
			}else{
				
				if(_numCarDrop == 1){
					obstacleCarModRef.GetComponent<obstacleCarsModScript> ().setCarAtPos(new Vector3(0f, 0f, _playerPos.z + 50f), -10, 0f, 0f, 0f, 200f);
				}else if(_numCarDrop == 2){
					
					obstacleCarModRef.GetComponent<obstacleCarsModScript> ().setCarAtPos(new Vector3(0f, 0f, _playerPos.z + 50f), -10, 0f, 0f, 0f, 200f);
					obstacleCarModRef.GetComponent<obstacleCarsModScript> ().setCarAtPos(new Vector3(1f, 0f, _playerPos.z + 60f), -10, 0f, 0f, 0f, 200f);
				}
				
			}
			
		}else if(randomNum > 7){
			moveLaneX = 2f;
			
			randomNum = Random.Range(0, 10);
			if(randomNum < 5){
				
				if(_numCarDrop == 1){
					obstacleCarModRef.GetComponent<obstacleCarsModScript> ().setCarAtPos(new Vector3(0f, 0f, _playerPos.z + 50f), -10, 0f, 0f, 0f, 200f);
				}else if(_numCarDrop == 2){
					
					obstacleCarModRef.GetComponent<obstacleCarsModScript> ().setCarAtPos(new Vector3(-1f, 0f, _playerPos.z + 55f), -10, 0f, 0f, 0f, 200f);
				}
				
			}else{
				
				if(_numCarDrop == 1){
					obstacleCarModRef.GetComponent<obstacleCarsModScript> ().setCarAtPos(new Vector3(-2f, 0f, _playerPos.z + 50f), -10, 0f, 0f, 0f, 200f);
				}else if(_numCarDrop == 2){
					
					obstacleCarModRef.GetComponent<obstacleCarsModScript> ().setCarAtPos(new Vector3(-2f, 0f, _playerPos.z + 50f), -10, 0f, 0f, 0f, 200f);
					obstacleCarModRef.GetComponent<obstacleCarsModScript> ().setCarAtPos(new Vector3(-1f, 0f, _playerPos.z + 70f), -10, 0f, 0f, 0f, 200f);
				}
			}
			
		}else{
			moveLaneX = 0f;
			
			randomNum = Random.Range(0, 10);
			if(randomNum < 5){
				
				if(_numCarDrop == 1){
					obstacleCarModRef.GetComponent<obstacleCarsModScript> ().setCarAtPos(new Vector3(-2f, 0f, _playerPos.z + 50f), -10, 0f, 0f, 0f, 200f);
				}else if(_numCarDrop == 2){
					
					obstacleCarModRef.GetComponent<obstacleCarsModScript> ().setCarAtPos(new Vector3(-2f, 0f, _playerPos.z + 50f), -10, 0f, 0f, 0f, 200f);
					obstacleCarModRef.GetComponent<obstacleCarsModScript> ().setCarAtPos(new Vector3(-1f, 0f, _playerPos.z + 60f), -10, 0f, 0f, 0f, 200f);
				}
				
			}else{
				
				if(_numCarDrop == 1){
					obstacleCarModRef.GetComponent<obstacleCarsModScript> ().setCarAtPos(new Vector3(2f, 0f, _playerPos.z + 50f), -10, 0f, 0f, 0f, 200f);
				}else if(_numCarDrop == 2){
					
					obstacleCarModRef.GetComponent<obstacleCarsModScript> ().setCarAtPos(new Vector3(2f, 0f, _playerPos.z + 50f), -10, 0f, 0f, 0f, 200f);
					obstacleCarModRef.GetComponent<obstacleCarsModScript> ().setCarAtPos(new Vector3(1f, 0f, _playerPos.z + 70f), -10, 0f, 0f, 0f, 200f);
				}
				
			}
			
		}
	}
	
	/// <summary>
	/// True only during the three-second tumble after health reaches zero.
	/// </summary>
	public bool getBossBlowUpStatus (){
		return blowupStatus;
	}

	// 3d health bar sits at boss car y + 0.6, z - 2.7
	void update3dbars(){

		// The x scale is 0.13 times health/100, and the bar is shifted left by that same amount.
		// Full health gives 0.13 and a 0.13 shift; health 50 gives 0.065 both ways.
		float percent = healthVal / 100;
		float healthBarScale = 0.13f * percent;

		health3dfront.transform.localScale = new Vector3(healthBarScale, 0.1f, 0.025f);
		health3dfront.transform.position = new Vector3 (bossCarObj.transform.position.x-healthBarScale, bossCarObj.transform.position.y + 0.6f, bossCarObj.transform.position.z - 2.7f);

	}

	/// <summary>
	/// Does the per-frame work for an active round, in this order: tumble, obstacle drops, lane
	/// easing, hit handling, forward step, timers, wrap-around, shadow, then the 3D bar. The
	/// collision test runs before anything moves, so it uses last frame's boss position.
	/// </summary>
	public void updateBossCar (Vector3 _playerPos, float _playerCarSpeed){
		
		if(!bossCarInProgress){
			return;
		}
		
		int randomNum = 0;
		float tempPlayerCarSpeed = _playerCarSpeed;
		float fakeRoadSpeed = 0;
		bool collision = checkCollisionWithPlayer(_playerPos);
		
		float minDistVal = 8f;
		float minMoveAheadTime = 3f;
		bool standingCarStatus = false;
		int numCarToDrop = 1;
		// Seconds between obstacle drops are 5, 4 and 3 for bosses 0 to 2, and 2 for bosses 3 to
		// 5. Other numbers keep the default of 3.
		if(bossNum == 0){
			minDistVal = 100f;
			minMoveAheadTime = 5f; 
			numCarToDrop = 1;
		}else if(bossNum == 1){
			minDistVal = 15f;
			minMoveAheadTime = 4f; 
			numCarToDrop = 1;
		}else if(bossNum == 2){
			minDistVal = 8f;
			minMoveAheadTime = 3f; 
			numCarToDrop = 1;
		}else if(bossNum == 3){
			minDistVal = 8f;
			minMoveAheadTime = 2f; 
			numCarToDrop = 1;
		}else if(bossNum == 4){
			minDistVal = 8f;
			minMoveAheadTime = 2f; 
			numCarToDrop = 1;
		}else if(bossNum == 5){
			minDistVal = 8f;
			minMoveAheadTime = 2f; 
			numCarToDrop = 1;
		}
		
		// blow up
		if(blowupStatus){
			
			// The tumble rotation closes 90% of its remaining distance to 180 degrees per second.
			// At 60 fps the first frame gives 180 × 0.9 / 60 = 2.7 degrees.
			bossyoffset += Time.deltaTime * 0.001f;
			bosszoffset += Time.deltaTime * 0.03f;
			bossXRot += (180f - bossXRot) * 0.9f * Time.deltaTime;
			
			tempPlayerCarSpeed = 0.01f;
			// A fixed small step of 0.015 per frame. Because the car is rotated, Translate pushes
			// it along its tilted local axes.
			carPos.z = tempPlayerCarSpeed * 1.5f;
			carPos.y = 0;
			bossCarObj.transform.Translate(carPos);
			// Height grows by at least 0.03 per frame plus the accumulating offset, so the car
			// rises faster the longer the tumble runs.
			bossCarObj.transform.position = new Vector3(carX, 0.03f + bossCarObj.transform.position.y + bossyoffset * 1.5f, bossCarObj.transform.position.z + bosszoffset);
			bossCarObj.transform.rotation = Quaternion.Euler(0f + bossXRot, 0, 0);
			transform.position = bossCarObj.transform.position;
			transform.rotation = bossCarObj.transform.rotation;
			
			if(gameFXRef != null){
				gameFXRef.GetComponent<gameFXScript> ().updateBlastFXPos(blastIndex, new Vector3 ( bossCarObj.transform.position.x, bossCarObj.transform.position.y + 1.5f, bossCarObj.transform.position.z));
				
				// The game effects are paused once the tumble has run 0.1 seconds and are resumed
				// when it ends.
				if(blowTimer >= 0.1f){
					gameFXRef.GetComponent<gameFXScript> ().pauseFX();
				}
			}
			
			bossFXPos = _playerPos;
			bossFXPos.x = 0f;
			bossFXPos.y += 3f;
			bossFXPos.z += 7f;
			
			bossDefeatedFX.transform.position = bossFXPos;
			
			// After three seconds the round ends. The banner is turned off, the defeat flag is
			// raised, and the car is parked at x -100000 with its rotation and offsets cleared.
			// bossCarInProgress is set false, so later calls return early.
			if(blowTimer >= 3){
				eliminateBossStatus = false;
				
				blowTimer = 3;
				blowupStatus = false;
				
				bossDefeatedStatus = true;
				gameFXRef.GetComponent<gameFXScript> ().resumeFX();
				
				bossXRot = 0;
				bossCarObj.transform.position = new Vector3(-100000f, 0f, 0);
				bossCarObj.transform.rotation = Quaternion.Euler(0f + bossXRot, 0f, 0);
				bossyoffset = 0f;
				bosszoffset = 0f;

				bossDefeatedTimer = 0;
				bossCarInProgress = false;
			}else{
				blowTimer += Time.deltaTime;
			}
		}
		
		/////////////////////////////////////////////////////////////////////////////////////
		// MOVE IN LANES or STAND AHEAD
		/////////////////////////////////////////////////////////////////////////////////////
		if(moveLaneTimer > minMoveAheadTime){
			// move in lane or stand ahead based on probability
			randomNum = Random.Range(0, 10);
			if(randomNum < 5){
				standingCarStatus = true;
			}else{
				standingCarStatus = false;
			}
			
			if(standingCarStatus){
				// standing car on the track
				triggerStandingCar(_playerPos, numCarToDrop);
			}else{
				// fluctuate lanes
				triggerMovingCar(_playerPos, numCarToDrop);
			}
			
			
			moveLaneTimer = 0;
		}else{
			moveLaneTimer += Time.deltaTime;
		}
		
		if(!blowupStatus){
			// Eases carX toward the target lane at 3 per second of the remaining gap. At 60 fps,
			// going from 0 to 2 the first step is 0.1.
			carX += (moveLaneX - carX) * 1f * Time.deltaTime * 3;
		}

		
		// collisionStatus prevents a second hit until the boss is more than 50 units away again.
		// The hit that drops health to zero or below sets it to zero, plays the defeat sound, ends
		// the boss music and starts the blow-up.
		if(collision && !collisionStatus){
			// apply blast effect
			if(gameFXRef != null){
				// The returned index is kept so the blast can be moved with the car while the
				// reaction lasts.
				blastIndex = gameFXRef.GetComponent<gameFXScript> ().triggerBlastFX(bossCarObj.transform.position);

			}
			
			// car hit sound
			GameObject tempCarHitSound = GameObject.FindGameObjectWithTag("carhitsound");
			// The hit sound is found by tag on each hit and given a random pitch between 0.3 and
			// 0.8.
			tempCarHitSound.audio.pitch = Random.Range(0.3f, 0.8f);
			tempCarHitSound.audio.Play();
			
			// reduce health
			healthVal -= healthReduceVal;
			if(healthVal <= 0){
				healthVal =0f;
				gameFXRef = GameObject.FindGameObjectWithTag("gameparticlefx");
				if(gameFXRef != null){
					blastIndex = gameFXRef.GetComponent<gameFXScript> ().triggerBlastFX(bossCarObj.transform.position);
				}
				GameObject _gameMusic = GameObject.FindGameObjectWithTag ("gamemusic");
				if(_gameMusic != null){
					_gameMusic.GetComponent<gameMusicScript>().stopBossMusic();
				}
				playBossDefeatedAudio(0);

			}
			
			// Runs on the same hit as the block above, after the clamp. A defeating hit therefore
			// starts three blasts, and only the last index is kept.
			if(healthVal <= 0f){
				blowupStatus = true;
				blowTimer = 0;
				gameFXRef = GameObject.FindGameObjectWithTag("gameparticlefx");
				if(gameFXRef != null){
					blastIndex = gameFXRef.GetComponent<gameFXScript> ().triggerBlastFX(bossCarObj.transform.position);
				}
				
				// set smoke burst position
				bossFXPos = _playerPos;
				bossFXPos.x = 0f;
				bossFXPos.y += 3f;
				bossFXPos.z += 5f;
				
				// Stopping first lets the defeat particles restart from a fresh burst even if they
				// were still playing.
				bossDefeatedFX.Stop();
				bossDefeatedFX.Emit(1);
				bossDefeatedFX.Play();
			}
			
			collisionStatus = true;
			applyReactionStatus = true;
			
		}
		
		// Full 3D distance between player and boss, not only the z gap.
		float distCarZ = Vector3.Distance(_playerPos, bossCarObj.transform.position);
		
		// After a hit, the blast follows the car and its step is raised 1.8 times so it pulls
		// ahead. A living boss becomes hittable again once it is more than 50 units away.
		if(applyReactionStatus && !blowupStatus){
			
			if(gameFXRef != null){
				gameFXRef.GetComponent<gameFXScript> ().updateBlastFXPos(blastIndex, new Vector3 ( bossCarObj.transform.position.x, bossCarObj.transform.position.y + 1.5f, bossCarObj.transform.position.z));
			}
			
			// A defeated boss outside the tumble is parked off track as soon as it is 40 or more
			// ahead of the player.
			if(healthVal <= 0f){
				// quickly move the car behind
				if(bossCarObj.transform.position.z >= _playerPos.z + 40){
					bossCarObj.transform.position = new Vector3(-100f, 0f, 0f);
					carX = -1000f;
				}
			}
			tempPlayerCarSpeed *= 1.8f;
			
			if(distCarZ > 50f && healthVal > 0){
				applyReactionStatus = false;
				collisionStatus = false;
			}
		}
		
		// While the boss is at or behind player z - 1, carPos.z is not rewritten here. Instead the
		// move-ahead phase is raised and supplies the step.
		if(bossCarObj.transform.position.z <= (_playerPos.z - 1f)){
			// dont move car back
			moveaheadstatus = true;
		}else{
			carPos.z = tempPlayerCarSpeed * 0.9f;
		}
		
		// check moveahead status
		if(moveaheadstatus){
			
			// Example at speed 1: the normal step is 0.9 and the move-ahead step is 1.2. After a
			// hit, the 1.8 boost makes these 1.62 and 2.16.
			if(moveaheadtimer >= 2f){
				moveaheadtimer = 0;
				moveaheadstatus = false;
			}else{
				// move aggressive against player
				moveaheadtimer += Time.deltaTime;
				carPos.z = tempPlayerCarSpeed * 1.2f;
				
			}
		}
		
		if(!blowupStatus){
			// After Translate, x is forced to the eased lane and y to 0, so only z is left from
			// the step.
			bossCarObj.transform.Translate(carPos);
			bossCarObj.transform.position = new Vector3(carX, 0f, bossCarObj.transform.position.z);
		}
		
		transform.position = bossCarObj.transform.position;

		if(healthVal <= 0){
		
			// Clears the defeat flag three seconds of updates after it was raised. The timer also
			// runs during the tumble, but it is reset to 0 when the tumble ends.
			if(bossDefeatedTimer >= 3){

				bossDefeatedTimer = 0;
				bossDefeatedStatus = false;
			}else{
				bossDefeatedTimer += Time.deltaTime;
			}

			// Slides the banner toward y = 0 at 3 per second of the remaining gap.
			bossDefeatTextVal += (-Screen.height * 0.0f - bossDefeatTextVal) * 1f * Time.deltaTime * 3;


		}
		
		if(eliminateBossStatus){
			// After three seconds the banner is lifted back above the screen, and the banner phase
			// ends.
			if(eliminateBossTimer >= 3){
				
				eliminateBossTimer = 0;
				bossDefeatTextVal = -Screen.height * 0.3f;
				eliminateBossStatus = false;
			}else{
				eliminateBossTimer += Time.deltaTime;
				
				bossDefeatTextVal += (-Screen.height * 0.0f - bossDefeatTextVal) * 1f * Time.deltaTime * 3;


			}
		}
		
		// A boss still in the fight that falls 20 units behind the player is moved 70 units
		// forward.
		if(bossCarObj.transform.position.z <= _playerPos.z - 20f){
			if(!bossDefeatedStatus){
				// reposition the car
				bossCarObj.transform.position = new Vector3(carX, bossCarObj.transform.position.y, bossCarObj.transform.position.z + 70f);
			}
		}
		
		// update other attribs: carshadow
		if(blowupStatus){
			// The shadow is hidden during the tumble. Otherwise it sits 0.575 to the side of the
			// car and 0.9 ahead of it.
			shadowPos = new Vector3(-1000f, 0, 0);
		}else{
			shadowPos = bossCarObj.transform.position;
		}
		
		shadowPos.x += 0.575f;
		shadowPos.z += 0.9f;
		carshadowObj.transform.position = shadowPos;
		
		
		// A bossNum outside 0 to 5 keeps the previous name.
		if(bossNum == 0){
			bossName = "CHAMDU";
		}
		if(bossNum == 1){
			bossName = "TAKLA TAPORI";
		}
		if(bossNum == 2){
			bossName = "VIOLENT VERONA";
		}
		if(bossNum == 3){
			bossName = "DANGER DANGO";
		}
		if(bossNum == 4){
			bossName = "RAJU RANGILA";
		}
		if(bossNum == 5){
			bossName = "RAM SANKI";
		}

		// Runs last, so the 3D bar uses this frame's final position and health.
		update3dbars ();
	}
	
	
	// Update is called once per frame
	void Update () {
		
		
	}
}
