/*
 * Drives one traffic car that the player must dodge. init picks one of six prefab sets by car
 * number and clones the intact car, a damaged copy parked off to the side, a shadow and two red
 * back lights. Reset repositions and re-arms the same objects for reuse. Update is empty, so an
 * outside caller must call updateCar every frame. updateCar runs checkCollision (player position
 * refresh, near-miss and crash tests against the player and the boss car) before
 * updateCarObjectTransforms, because the latter reads the HUD reference that checkCollision looks
 * up. carPos is the position that gets copied to the visible objects each frame.
 */
using System;
using UnityEngine;

public class obstacleCarObjects : MonoBehaviour
{
	/// <summary>
	/// Per-type scales for car types 0 to 5. init copies the chosen one into carScale and onto the
	/// shadow.
	/// </summary>
	public float carScale1 = 0.5f;
	public float carScale2 = 0.5f;
	public float carScale3 = 0.5f;
	public float carScale4 = 0.5f;
	public float carScale5 = 0.5f;
	public float carScale6 = 0.5f;
	/// <summary>
	/// Holds the chosen type's scale. It only feeds the y scale of the car and the damaged copy.
	/// </summary>
	private float carScale = 1;
	public GameObject shadowForCar1;
	public GameObject shadowForCar2;
	public GameObject shadowForCar3;
	public GameObject shadowForCar4;
	public GameObject shadowForCar5;
	public GameObject shadowForCar6;
	public GameObject shadowPlane;
	public GameObject obStacleCar1;
	public GameObject obStacleCar2;
	public GameObject obStacleCar3;
	public GameObject obStacleCar4;
	public GameObject obStacleCar5;
	public GameObject obStacleCar6;
	public GameObject dmgobStacleCar1;
	public GameObject dmgobStacleCar2;
	public GameObject dmgobStacleCar3;
	public GameObject dmgobStacleCar4;
	public GameObject dmgobStacleCar5;
	public GameObject dmgobStacleCar6;
	private GameObject carshadowObj;
	private GameObject damageObj;
	private Vector3 shadowPos;
	/// <summary>
	/// Forward step along +z, in units per second of frame time. Reset overwrites it, and
	/// applyReaction changes it after a crash.
	/// </summary>
	public float speed = 15;
	private Vector3 yAxis = Vector3.zero;
	/// <summary>
	/// Refilled to 125 by Reset and drained during the frenzy crash reaction until the wreck is
	/// sent away.
	/// </summary>
	private float frenzySpeed = 50;
	private int whereToMove = -1;
	private float speedOfMoveSide = 2.5f;
	private float moveTime = 1;
	/// <summary>
	/// Set per car type. It scales both the post-crash slowdown and the sideways drift.
	/// </summary>
	private float carWeight = 3;
	public GameObject redBackLight;
	private float originalSpeed;
	private GameObject obstacleCarObj;
	private GameObject redBackLitObj;
	private GameObject redBackLit2Obj;
	/// <summary>
	/// Authoritative position, advanced each frame and copied to obstacleCarObj.
	/// </summary>
	private Vector3 carPos;
	public float carAngle = 0f;
	private float move_x_factor;
	private float _dist;
	private float _dist2;
	private float _dist3;
	/// <summary>
	/// Latched true on first contact with the player or boss car; only Reset clears it.
	/// </summary>
	public bool collisionStatus;
	private bool nearMissStatus = false;
	/// <summary>
	/// Refreshed from the tagged Player object in checkCollision and checkIfCarHasPassedPlayer.
	/// </summary>
	public Vector3 playerCarPosRef;
	private GameObject playerCarObjRef;
	public Quaternion originalRotation;
	private GameObject ingameHudObjRef;
	/// <summary>
	/// Multiplier on the forward step. Reset and the end of a lane switch both return it to 1.
	/// </summary>
	private float moveHeightSpeed = 1;
	private Vector3 redLightPos;
	private GameObject gameFXRef;
	private GameObject powerUpsRef;
	/// <summary>
	/// Only z is used, as the distance behind the car's centre at which the back lights are drawn.
	/// </summary>
	private Vector3 redLightOffset;
	private int carType;
	private int blastIndex;
	/// <summary>
	/// Supplied from outside through setBossCarPos and tested with the same footprint check as the
	/// player.
	/// </summary>
	private Vector3 bossCarPos;
	/// <summary>
	/// When false, the shadow is parked at z -500 out of view.
	/// </summary>
	public bool planeShadowStatus;
	private float moveDelayTimer;
	private bool decideOnceToMove = false;
	private bool startedtomove;
	private bool doonceApplySpeed;
	private float collisionAngle;
	private Vector3 playerCarBeforeCollPos;
	private int frenzyCarDirection;
	private float frenzyCarAngle;
	private int whichDirection;
	private bool applyFrenzyModeReactionStatus;
	private bool frenzyReactionCompleteStatus;
	private float slerpTimeDelta;
	/// <summary>
	/// Becomes true the first time the car comes within 25 units of the player; lane switching
	/// waits for it.
	/// </summary>
	private bool carHasEnteredScreen;
	private float laneHeightZ;
	private float currlaneHeightZ;
	private bool getBackRot;
	/// <summary>
	/// Any nonzero value lifts the car toward y 1.5 and tilts it during a crash.
	/// </summary>
	private float flipAngleX;
	private float flipAngleZ;
	/// <summary>
	/// Static, so one counter is shared by every car instance; it is incremented on each score
	/// award.
	/// </summary>
	private static int triggeraddscorecounter = 0;
	private Vector3 carRotation;
	private bool showRedBackLight;
	/// <summary>
	/// 0 means no turn side, 1 shifts the light toward -x, and 2 toward +x. Set in
	/// setupRedLightMovement.
	/// </summary>
	private int redLightMove;
	private bool blinkerStatus;
	private float blinkerDelta;
	private bool blinkerSwitchStatus;
	/// <summary>
	/// Copied from the player's night status in Reset. While set, the lights show even without a
	/// lane switch.
	/// </summary>
	private bool alwaysOn;
	private bool moveStatus;
	private bool stationaryStatus;
	/// <summary>
	/// While true, the car steers toward newPlaceToReach.
	/// </summary>
	private bool switchLaneStatus;
	/// <summary>
	/// Lanes -1, 0 and 1 map to x -2, 0 and 2 in Reset. Other values keep _pos.x and hide the
	/// lights unless alwaysOn.
	/// </summary>
	private int switchLaneNumber;
	private Vector3 newPlaceToReach;
	private bool moveHeightStatus;
	private int moveHeightSpeedIncrease;
	private float diffHeightVal;
	/// <summary>
	/// Speed used while a lane switch is in progress; originalSpeed comes back when it ends.
	/// </summary>
	private float postChangeSpeed;
	private float laneChangeSpeed;
	private bool carHasPassedPlayer;
	private bool burnthecars;
	private bool tmpNearmissStatus;
	private bool applyReactionStatus;
	private bool _chkCollision;
	private bool _chkCollisionWithBossCar=false;
	private bool collisionStatusForBossCar;
	
	/// <summary>
	/// Latched once the boss car overlaps this car; only Reset clears it. After that, player
	/// overlap is tested without a height check.
	/// </summary>
	private bool bossCarCollided;
	
	public void setBossCarPos(Vector3 _pos)
	{
		bossCarPos=_pos;
	}
	public void init(Vector3 _pos,int _carNum)
	{
		carPos = _pos;
		// Kept on the ground. The lights start at the same spot.
		carPos.y = 0;
		redLightPos = carPos;
		carType = _carNum;
		// The switch below reassigns carshadowObj for every carType, default included.
		if (carshadowObj == null) {
			carshadowObj = new GameObject ();	
		}

		// Each case picks the prefab trio, light offset and weight. The default case uses car 1's
		// prefabs but leaves carScale and carWeight at their current values.
		switch (carType) {
		case 0:
			carshadowObj = GameObject.Instantiate (shadowForCar1)as GameObject;
			// The template is moved to the origin before cloning, so the clone starts there until
			// it is placed at carPos below.
			obStacleCar1.transform.position = new Vector3 (0, 0, 0);
			obstacleCarObj = GameObject.Instantiate (obStacleCar1)as GameObject;
			damageObj = GameObject.Instantiate (dmgobStacleCar1)as GameObject;
			carScale=carScale1;
			redLightOffset.z = 1.6f;
			redLightOffset.x = 0;
			carshadowObj.transform.localScale = new Vector3 (carScale1, carScale1, carScale1);
			carWeight =3;
		
			break;
		case 1:
			carshadowObj = GameObject.Instantiate (shadowForCar2)as GameObject;
			obStacleCar2.transform.position = new Vector3 (0, 0, 0);
			obstacleCarObj = GameObject.Instantiate (obStacleCar2)as GameObject;
			damageObj = GameObject.Instantiate (dmgobStacleCar2)as GameObject;
			carScale=carScale2;
			redLightOffset.z = 1.7f;
			redLightOffset.x = 0;
			carshadowObj.transform.localScale = new Vector3 (carScale2, carScale2, carScale2);
			carWeight =2.75f;
		
			break;
		case 2:
			carshadowObj = GameObject.Instantiate (shadowForCar3)as GameObject;
			obStacleCar3.transform.position = new Vector3 (0, 0, 0);
			obstacleCarObj = GameObject.Instantiate (obStacleCar3)as GameObject;	
			damageObj = GameObject.Instantiate (dmgobStacleCar3)as GameObject;
			carScale=carScale3;
			redLightOffset.z = 1.9f;
			redLightOffset.x = 0;
			carshadowObj.transform.localScale = new Vector3 (carScale3, carScale3, carScale3);
			carWeight =2;
		
			break;
		case 3:
			carshadowObj = GameObject.Instantiate (shadowForCar4)as GameObject;
			obStacleCar4.transform.position = new Vector3 (0, 0, 0);
			obstacleCarObj = GameObject.Instantiate (obStacleCar4)as GameObject;	
			damageObj = GameObject.Instantiate (dmgobStacleCar4)as GameObject;
			carScale=carScale4;
			redLightOffset.z = 1.7f;
			redLightOffset.x = 0;
			carshadowObj.transform.localScale = new Vector3 (carScale4, carScale4, carScale4);
			carWeight =3.5f;
		
			break;
		case 4:
			carshadowObj = GameObject.Instantiate (shadowForCar5)as GameObject;
			obStacleCar5.transform.position = new Vector3 (0, 0, 0);
			obstacleCarObj = GameObject.Instantiate (obStacleCar5)as GameObject;
			damageObj = GameObject.Instantiate (dmgobStacleCar5)as GameObject;
			carScale=carScale5;
			redLightOffset.z = 2;
			redLightOffset.x = 0;
			carshadowObj.transform.localScale = new Vector3 (carScale5, carScale5, carScale5);
			carWeight =2;
		
			break;
		case 5:
			carshadowObj = GameObject.Instantiate (shadowForCar6)as GameObject;
			obStacleCar6.transform.position = new Vector3 (0, 0, 0);
			obstacleCarObj = GameObject.Instantiate (obStacleCar6)as GameObject;
			damageObj = GameObject.Instantiate (dmgobStacleCar6)as GameObject;
			carScale=carScale6;
			redLightOffset.z = 2.5f;
			redLightOffset.x = 0;
			// The second assignment replaces the first, so the shadow ends up uniformly scaled by
			// carScale6.
			carshadowObj.transform.localScale = new Vector3 (0.23f, 1, 0.45f);
			carshadowObj.transform.localScale = new Vector3 (carScale6, carScale6, carScale6);
			carWeight =1;
		
			break;
		default:
			carshadowObj = GameObject.Instantiate (shadowForCar1)as GameObject;
			obStacleCar1.transform.position = new Vector3 (0, 0, 0);
			obstacleCarObj = GameObject.Instantiate (obStacleCar1)as GameObject;
			damageObj = GameObject.Instantiate (dmgobStacleCar1)as GameObject;
			redLightOffset.z = 1.6f;
			redLightOffset.x = 0;
			carshadowObj.transform.localScale = new Vector3 (carScale1, carScale1, carScale1);
			break;
		}
		
		// Both lights are clones of one prefab. They share a position until updateRedBackLit
		// spreads them apart.
		redBackLitObj = GameObject.Instantiate (redBackLight)as GameObject;
		redBackLit2Obj = GameObject.Instantiate (redBackLight)as GameObject;
		// x and z always come from carScale1 and y from the chosen type. For example, type 2 with
		// carScale1 0.5 and carScale3 0.8 gives (0.5, 0.8, 0.5).
		Vector3 _scale = new Vector3 ();
		_scale.x = carScale1;
		_scale.y = carScale;
		_scale.z = carScale1;
		obstacleCarObj.transform.position = carPos;
		obstacleCarObj.transform.localScale = _scale;
		// The damaged copy waits at x -100 until a collision moves it onto carPos.
		damageObj.transform.position = new Vector3 (-100, 0, 0);
		damageObj.transform.localScale = _scale;
		
		// Captured once and restored on every Reset.
		originalRotation = transform.rotation;
		
		redBackLitObj.transform.position = redLightPos;
		redBackLitObj.transform.RotateAroundLocal (new Vector3 (1.0f, 0.0f, 0.0f), -95);
		
		redBackLit2Obj.transform.position = redLightPos;
		redBackLit2Obj.transform.RotateAroundLocal (new Vector3 (1.0f, 0.0f, 0.0f), -95);
		// Needs an object tagged Player; Reset later also relies on this reference.
		playerCarObjRef = GameObject.FindGameObjectWithTag ("Player");
		playerCarPosRef = playerCarObjRef.transform.position;
		
		showRedBackLight = false;
		// Baseline for setCarSpeedPercentile and for restoring speed after a lane switch.
		originalSpeed = speed;
	}
	
	private void Awake ()
	{
		// Looked up once; checkCollision reads the shield status through it.
		powerUpsRef = GameObject.FindGameObjectWithTag ("powerupsMod");
	}
	
	private void Start ()
	{
		// Only when Start runs before any init has created a shadow does a shadowPlane clone serve
		// as the shadow.
		if (carshadowObj == null) {
			carshadowObj = new GameObject ();	
			
			carshadowObj = GameObject.Instantiate (shadowPlane)as GameObject;
		}
	}
	
	/// <summary>
	/// The returned value is a random integer yaw from -60 to 59 (the integer Range excludes its
	/// maximum). It becomes the crashed car's spin angle.
	/// </summary>
	private float getCollisionAngle ()
	{
		float cosVal = Vector3.Dot (playerCarPosRef, obstacleCarObj.transform.position);
		float ang = Mathf.Acos (cosVal);
		float colAngle = Vector3.Angle (playerCarPosRef, obstacleCarObj.transform.position);
		float diffX = (playerCarPosRef.x - obstacleCarObj.transform.position.x);
		if (playerCarPosRef.x <= obstacleCarObj.transform.position.x) {
			colAngle = -diffX * 20;
		} else {
			colAngle = diffX * 20;
		}
		
		return UnityEngine.Random.Range (-60, 60);
	}
	
	private void applyReaction ()
	{
		// Assumes a fixed 60 fps step outside the editor and uses the real frame time inside it.
		float tmptime = 0.0167f;
		if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor) {
			tmptime = Time.deltaTime;
		}
		// One-time crash setup. Reset clears the flag, and so does the boss-car hit path in
		// checkCollision, which makes this block run again.
		if (!doonceApplySpeed) {
			doonceApplySpeed = true;
			speed = 35f;
			collisionAngle = getCollisionAngle ();
			// Values 0 to 9: 6 to 9 give direction 0 (drift toward -x) and 0 to 5 give direction 1
			// (toward +x), so +x wins 6 times in 10.
			int randNum = UnityEngine.Random.Range (0, 10);
			if (randNum > 5) {
				whichDirection = 0;
			} else {
				whichDirection = 1;
			}
			
			playerCarBeforeCollPos = playerCarPosRef;
			move_x_factor = 0;
			// Values -10 to 9. Values of 0 or more drift toward -x, which is 10 of the 20
			// outcomes.
			frenzyCarDirection = UnityEngine.Random.Range (-10, 10);
			frenzyCarAngle = UnityEngine.Random.Range (20f, -20f);
		
			flipAngleX = 0;
			flipAngleZ = 0;
			gameFXRef = GameObject.FindGameObjectWithTag ("gameparticlefx");
			if (gameFXRef != null) {
				// The returned index is kept so updateCarObjectTransforms can move this blast with
				// the wreck each frame.
				blastIndex = gameFXRef.GetComponent<gameFXScript> ().triggerBlastFX (obstacleCarObj.transform.position);
			}
			
			// Needs an object tagged carhitsound. The pitch is randomized per crash, but a sound
			// already playing is not restarted.
			GameObject carHitSound=GameObject.FindGameObjectWithTag("carhitsound");
			carHitSound.audio.pitch=UnityEngine.Random.Range(0.3f,0.8f);
			
			if(!carHitSound.audio.isPlaying){
				carHitSound.audio.Play();
			}
			
		}
		
		float tmpangle = collisionAngle;
	
		// Sticky: once set, it stays true until the frenzy reaction finishes or Reset runs.
		if (playerCarObjRef.GetComponent<playerCarScript> ().getFrenzyModeStatus () || playerCarObjRef.GetComponent<playerCarScript> ().getFrenzyBufferTimeStatus ()) {
			applyFrenzyModeReactionStatus = true;
		}
		
		if (!applyFrenzyModeReactionStatus) {
			if (speed <= 0f) {            
				speed = 0;
			} else {
				// With weight 3 at the 0.0167 step the car loses about 0.25 speed per frame, so
				// from 35 it stops in about 140 frames.
				speed -= tmptime * (carWeight * 5);
				carAngle = tmpangle;
				float distX = -(playerCarPosRef.x - obstacleCarObj.transform.position.x) * 2;
				if (whichDirection == 0) {
					move_x_factor = -tmptime * (carWeight);
				} else {
					move_x_factor = tmptime * (carWeight);
				}
			}
		}
		
		if (applyFrenzyModeReactionStatus) {
			carAngle = tmpangle + frenzyCarAngle;
			speed = frenzySpeed;
			
			// Eases toward 1440 degrees (four turns) by 10% of the remaining gap per scaled step;
			// the first frame at weight 3 adds about 7.2. flipAngleZ takes the same increment,
			// computed from X.
			flipAngleX += ((1440 - flipAngleX) * 0.1f) * tmptime * (carWeight);
			flipAngleZ += ((1440 - flipAngleX) * 0.1f) * tmptime * (carWeight);
			
			float distX = -(playerCarPosRef.x - obstacleCarObj.transform.position.x) * 2;
			if (frenzyCarDirection >= 0) {
				move_x_factor = -tmptime * (2.5f);
			} else {
				move_x_factor = tmptime * (2.5f);
			}
			
			// Draining 100 per second from 125 takes about 75 frames at the fixed step. The wreck
			// is then sent to z -1000 and the reaction flags are cleared.
			if (frenzySpeed <= 0) {
				carPos.z = -1000;
				
				frenzySpeed = 0;
				applyFrenzyModeReactionStatus = false;
				applyReactionStatus = false;
				frenzyReactionCompleteStatus = true;
			
			} else {
				frenzySpeed -= (tmptime * 100);
			}
		}
	}
	
	public void setRedLightAlwaysOnStatus (bool _status)
	{
		alwaysOn = _status;
	}
	
	private void handleSwitchLane ()
	{
		
	}
	
	private void updateCarObjectTransforms ()
	{
		
		
		// The car freezes completely while any tutorial status 0 to 9 equals 1. ingameHudObjRef
		// must already be set by checkCollision.
		if (ingameHudObjRef.GetComponent<ingameHud> ().getTutorialStatusFor (0) == 1 
			|| ingameHudObjRef.GetComponent<ingameHud> ().getTutorialStatusFor (1) == 1 
			|| ingameHudObjRef.GetComponent<ingameHud> ().getTutorialStatusFor (2) == 1
			|| ingameHudObjRef.GetComponent<ingameHud> ().getTutorialStatusFor (3) == 1
			|| ingameHudObjRef.GetComponent<ingameHud> ().getTutorialStatusFor (4) == 1
			|| ingameHudObjRef.GetComponent<ingameHud> ().getTutorialStatusFor (5) == 1
			|| ingameHudObjRef.GetComponent<ingameHud> ().getTutorialStatusFor (6) == 1
			|| ingameHudObjRef.GetComponent<ingameHud> ().getTutorialStatusFor (7) == 1
			|| ingameHudObjRef.GetComponent<ingameHud> ().getTutorialStatusFor (8) == 1
			|| ingameHudObjRef.GetComponent<ingameHud> ().getTutorialStatusFor (9) == 1
		
		) {
			return;
		}
		
		float timeSpeed = 0.0167f;
		if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor) {
			timeSpeed = Time.deltaTime;
		}
		if (playerCarObjRef.GetComponent<playerCarScript> ().getRampInProgressStatus ()) {
			// Traffic runs at half speed while the player is on a ramp.
			timeSpeed *= 0.5f;
		}
		
		if (applyReactionStatus) {
			// Runs before the step is computed, so a speed change takes effect in the same frame.
			applyReaction ();
		}
		// Example: speed 15 at step 0.0167 with moveHeightSpeed 1 advances about 0.25 units per
		// frame.
		float tmpspeed = timeSpeed * speed * moveHeightSpeed;
		
		// tmpspeed was taken above, so this zero only takes effect from the next frame.
		if (!collisionStatus  && stationaryStatus ) {
			speed = 0f;
		}
		
		// Uses the 3D distance. Entry is recorded once per Reset, or again after a lane switch
		// completes.
		float tempDistZ = Vector3.Distance (obstacleCarObj.transform.position, playerCarPosRef);
		if (tempDistZ <= 25 && !carHasEnteredScreen) {
			carHasEnteredScreen = true;
			
			laneHeightZ = obstacleCarObj.transform.position.z;
		}
		
		
		if (switchLaneStatus) {
			setMoveStatus (true);
			startedtomove = true;
		}
		// The sideways move below multiplies by the step again, so it scales with the square of
		// frame time. For example, laneChangeSpeed 60 gives about 0.0167 x per frame at 60 fps.
		float laneChangeStep = laneChangeSpeed * timeSpeed;
		
		if (switchLaneStatus && carHasEnteredScreen && !collisionStatus) {
			float tmpdiffpos = Mathf.Abs (obstacleCarObj.transform.position.x - newPlaceToReach.x);
			speed = postChangeSpeed;
			
			// Within 1 unit the yaw starts easing back to straight. Within 0.1 the switch ends and
			// the normal speed returns.
			if (tmpdiffpos <= 1.0f) {
				getBackRot = true;
			}
			if (tmpdiffpos <= 0.1f) {
				switchLaneStatus = false;
				
				move_x_factor = 0;
				moveHeightSpeed = 1;
				carHasEnteredScreen = false;
				speed = originalSpeed;
			}
			float rotspeed = 1.0f;
		
			// Lane 0 steers toward the centre from whichever side the car is on. Yaw grows only
			// while it is within about ±6 degrees.
			if (switchLaneNumber == 0) {
				if (obstacleCarObj.transform.position.x <= 0) {
					move_x_factor = timeSpeed * laneChangeStep;
					if (carAngle <= 6) {
						carAngle += timeSpeed * (laneChangeStep / 10) * rotspeed;
					}
				
				} else {
					move_x_factor = -timeSpeed * laneChangeStep;
				
					if (carAngle >= -6) {
						carAngle -= timeSpeed * (laneChangeStep / 10) * rotspeed;
					}
				
				}
			}
			if (switchLaneNumber == -1) {
				move_x_factor = -timeSpeed * laneChangeStep;
				if (carAngle >= -6) {
					carAngle -= timeSpeed * (laneChangeStep / 10) * rotspeed;
				}
				
			}
			if (switchLaneNumber == 1) {
				move_x_factor = timeSpeed * laneChangeStep;
				if (carAngle <= 6) {
					carAngle += timeSpeed * (laneChangeStep / 10) * rotspeed;
				}
				
			}
		}
		
		
		// z always advances. x changes only while switching or after a crash. The ±2 clamp sits
		// between those two moves, so a crashed car can end each frame up to one drift step past
		// the road edge.
		carPos.z += tmpspeed;
		if (switchLaneStatus) {
			carPos.x += move_x_factor;
		}
		
		if (carPos.x <= -2f) {
			carPos.x = -2f;
		}
		if (carPos.x >= 2f) {
			carPos.x = 2f;
		}
		
		if (collisionStatus) {
			carPos.x += move_x_factor;
		}
		
		if (flipAngleX != 0f) {
			// While flipping, the car rises 10% of the remaining gap toward 1.5 each frame.
			carPos.y += (1.5f - carPos.y) * 0.1f;
		} else {
			carPos.y = 0f;
		}
		
		obstacleCarObj.transform.position = carPos;
		
		if (collisionStatus) {
			damageObj.transform.position = carPos;
		}
		yAxis.x = 0;
		yAxis.y = 1;
		yAxis.x = 0;
		// This transform mirrors the car so that rotation and effects can be read from it.
		transform.position = obstacleCarObj.transform.position;
		
		// Rotation only updates while the car moves, so a stopped car keeps its last pose.
		if (speed != 0) {
			if (getBackRot) {
				// Yaw returns toward 0 by the same step used to turn, snapping to 0 once within
				// one step.
				if (carAngle > 0) {
					
					if (carAngle <= timeSpeed * (laneChangeStep / 10) * 1.0f) {
						getBackRot = false;
						carAngle = 0f;
					} else {
						carAngle -= timeSpeed * (laneChangeStep / 10) * 1.0f;
					}
				} else if (carAngle < 0) {
					if (carAngle >= -timeSpeed * (laneChangeStep / 10) * 1.0f) {
						carAngle = 0;
						getBackRot = false;
					} else {
						carAngle += timeSpeed * (laneChangeStep / 10) * 1.0f;
					}
				}
			} else {
				carRotation = obstacleCarObj.transform.rotation.eulerAngles;
			}
			
			if (collisionStatus) {
				transform.rotation = (Quaternion.Euler (new Vector3 (flipAngleX, carAngle, flipAngleZ)));
			} else {
				transform.rotation = (Quaternion.Euler (new Vector3 (0, carAngle, 0)));
			}
			
			obstacleCarObj.transform.rotation = transform.rotation;
			
			damageObj.transform.rotation = transform.rotation;
		}
		
		
		// While crashed, the intact model is pushed to x -100 every frame and the blast follows
		// 1.5 above the wreck.
		if (collisionStatus) {
			obstacleCarObj.transform.position = new Vector3 (-100, obstacleCarObj.transform.position.y, obstacleCarObj.transform.position.z);
			gameFXRef = GameObject.FindGameObjectWithTag ("gameparticlefx");
			if (gameFXRef != null) {
				gameFXRef.GetComponent<gameFXScript> ().updateBlastFXPos (blastIndex, new Vector3 (transform.position.x, transform.position.y + 1.5f, transform.position.z));
			}
		}
		
		updateRedBackLit ();	
		
		
		
		// The shadow sits slightly offset on the road. Otherwise it is parked at z -500.
		if (planeShadowStatus) {
			shadowPos = transform.position;
			shadowPos.y = 0.01f;
			shadowPos.x += 0.27f;
			shadowPos.z += 0.6f;
			carshadowObj.transform.position = shadowPos;
			carshadowObj.transform.rotation = transform.rotation;
		} else {
			shadowPos = transform.position;
			shadowPos.y = 0.01f;
			shadowPos.x -= 0.17f;
			shadowPos.z = -500;
			
			carshadowObj.transform.position = shadowPos;
			carshadowObj.transform.rotation = transform.rotation;
		}
		
		
	}
	
	/// <summary>
	/// Picks the blinking side from the target lane. A lane-0 target approached from x at or below
	/// 0 blinks on the +x side, and from the right on the -x side.
	/// </summary>
	private void setupRedLightMovement ()
	{
		redLightMove = 0;
		
		if (switchLaneNumber == 0) {
			if (obstacleCarObj.transform.position.x <= 0) {
				redLightMove = 2;
			} else {
				redLightMove = 1;
			}
			
		}
		
		if (switchLaneNumber == 1) {
			redLightMove = 2;
		}
		
		if (switchLaneNumber == -1) {
			redLightMove = 1;
		}
		
		
		
	}
	
	private void updateRedBackLit ()
	{
		// Both lights are hidden at z -1000 if the car crashed, or if the lane number is outside
		// -1..1 without night mode.
		if (((switchLaneNumber < -1 || switchLaneNumber > 1) && !alwaysOn ) || collisionStatus) {
			redLightPos.z = -1000;
			redBackLitObj.transform.position = redLightPos;
			redBackLit2Obj.transform.position = redLightPos;
			return;
		}
		
		// Lights show only during a lane switch or in night mode.
		if (switchLaneStatus || alwaysOn) {
			showRedBackLight = true;
		} else {
			showRedBackLight = false;
			redLightPos.z = -1000;
			redBackLitObj.transform.position = redLightPos;
			redBackLit2Obj.transform.position = redLightPos;
			return;
		}
		
		if (showRedBackLight) {
			redLightPos = transform.position;
		
			redLightPos.z -= redLightOffset.z;
			
			if (redLightMove == 2) {
				redLightPos.x += 0.5f;
			} else if (redLightMove == 1) {
				redLightPos.x -= 0.5f;
			}
			
			
			// Uses real Time.deltaTime rather than the fixed step. At 60 fps, six frames reach
			// 0.1002, and the toggle happens on the seventh.
			if (blinkerDelta >= 0.1f) {
				blinkerSwitchStatus = true;
			} else {
				blinkerDelta += Time.deltaTime;
			}
			
			if (blinkerSwitchStatus) {
				blinkerDelta = 0;
				blinkerSwitchStatus = false;
				if (blinkerStatus) {
					blinkerStatus = false;
				} else {
					blinkerStatus = true;
				}
				
			}
			
			redLightPos.y += 0.57f;
			
			Vector3 blinkSca = new Vector3 ();
			blinkSca.x = 0.06f;
			blinkSca.y = 0.06f;
			blinkSca.z = 0.06f;
			
			// During the off phase the turn light is lifted 1000 out of view. Night lights without
			// a turn never blink.
			if (!blinkerStatus) {
				if (redLightMove == 2 || redLightMove == 1) {
					redLightPos.y += 1000;
				}
			}
			
			redBackLitObj.transform.localScale = blinkSca;
			redBackLit2Obj.transform.localScale = blinkSca;
			
			redBackLitObj.transform.position = redLightPos;
			
			// A night car without a turn shows two brake lights, one at x-0.5 and one at x+0.5.
			if (alwaysOn && redLightMove != 2 && redLightMove != 1) {
				
				redLightPos.x -= 0.5f;
		
				redBackLitObj.transform.position = redLightPos;
				redLightPos.x += 1;
				redBackLit2Obj.transform.position = redLightPos;
			}
		} else {
			redLightPos.x = -1000f;
		}
		
	}
	
	public void setCarSpeed (float _speed)
	{
		speed = _speed;
	}
	
	/// <summary>
	/// Always relative to originalSpeed, so repeated calls don't compound. For example, 15 at 0.5
	/// gives 7.5.
	/// </summary>
	public void setCarSpeedPercentile (float _speedPercentile)
	{
		speed = originalSpeed * _speedPercentile;
	}
	
	/// <summary>
	/// After a crash this reports the intact model, which sits at x -100.
	/// </summary>
	public Vector3 getPosition( )
	{
		return (obstacleCarObj.transform.position);
	}
	
	public void setMoveStatus (bool _status)
	{
		moveStatus = _status;
	}
	
	/// <summary>
	/// Re-arms the car for reuse. It must follow init, because it uses playerCarObjRef,
	/// obstacleCarObj and damageObj.
	/// </summary>
	public void Reset (bool _changePos, Vector3 _pos, float _speedFactor, float postChangeSpeedFactor, bool _moveStatus, bool _stationary, bool _switchLaneStatus, int _laneNumber, float _laneChangeSpeed)
	{
		
		setRedLightAlwaysOnStatus(playerCarObjRef.GetComponent<playerCarScript>().getNightStatus());
		
		bossCarCollided=false;
	
		_chkCollision=false;
		_chkCollisionWithBossCar=false;
		collisionStatusForBossCar=false;
		
		// This y lasts only until the next transform update, which sets carPos.y to 0 unless the
		// car is flipping.
		_pos.y = 0.5f;
		postChangeSpeed = postChangeSpeedFactor;
		switchLaneStatus = _switchLaneStatus;
		switchLaneNumber = _laneNumber;
		laneChangeSpeed = _laneChangeSpeed;
		newPlaceToReach = _pos;
		 slerpTimeDelta = 0;
		 carHasEnteredScreen = false;
		
		
		setMoveStatus (false);
		startedtomove = false;
		moveHeightSpeed = 1;
		
		laneHeightZ = 0;
		carHasPassedPlayer = false;
		
		
		getBackRot = false;
		doonceApplySpeed = false;
		
		// Lanes -1, 0 and 1 map to x -2, 0 and 2. Any other lane number keeps _pos.x as the
		// target.
		if (_laneNumber == 0) {
			newPlaceToReach.x = 0f;
		}
		if (_laneNumber == 1) {
			newPlaceToReach.x = 2f;
		}
		if (_laneNumber == -1) {
			newPlaceToReach.x = -2f;
		}
		stationaryStatus = _stationary;
		nearMissStatus = false;
		tmpNearmissStatus = false;
		blinkerStatus = false;
		blinkerDelta = 0;
		blinkerSwitchStatus = false;
		showRedBackLight = false;
		
		move_x_factor = 0f;
		decideOnceToMove = false;
		moveDelayTimer = 0;
		whereToMove = -1;
		moveStatus = _moveStatus;
		
		
		yAxis.x = 0;
		yAxis.y = 1;
		yAxis.x = 0;
		// Both values come from _speedFactor, so later percentile calls scale this speed.
		speed = _speedFactor;
		originalSpeed = speed;
		frenzySpeed = 125;

		carPos = _pos;
		obstacleCarObj.transform.position = carPos;
		collisionStatus = false;
		carAngle = 0;
		transform.rotation = originalRotation;
		transform.position = obstacleCarObj.transform.position;
		
		obstacleCarObj.transform.rotation = originalRotation;
		
		
		// The obStacleCar1 object that init clones for type 0 is moved to this car's position and
		// rotation.
		obStacleCar1.transform.position = transform.position;
		obStacleCar1.transform.rotation = originalRotation;
		
		// The damaged copy goes back off to the side until the next crash.
		damageObj.transform.position = new Vector3 (-100, 0, 0);
		damageObj.transform.rotation = originalRotation;
		
		burnthecars = false;
		applyReactionStatus = false;
		applyFrenzyModeReactionStatus = false;
		flipAngleX = 0;
		flipAngleZ = 0;
		// Runs after the car has been placed at _pos, so a lane-0 target picks its side from the
		// new x.
		setupRedLightMovement ();
	}
	
	/// <summary>
	/// Latched once the car is more than 5 units behind the player; Reset clears it.
	/// </summary>
	public bool checkIfCarHasPassedPlayer ()
	{
		playerCarPosRef = playerCarObjRef.transform.position;
		if (obstacleCarObj.transform.position.z < (playerCarPosRef.z - 5.0f)) {
			carHasPassedPlayer = true;
		}
		
		return  (carHasPassedPlayer);
	}
	
	
	
	
	/// <summary>
	/// Tests footprints in the x–z plane. The player box is 1.25 by 2.1 around _pos, and this car's
	/// box size depends on carType. It reports a hit when any car corner lies strictly inside the
	/// player box.
	/// </summary>
	private bool checkCollisionWithPlayer(Vector3 _pos,bool _chkHeight){
		
		float tmpxScale=1.25f;
		float tmpzScale=2.1f;
		
	
		
		// Despite the names, the Right corners hold the smaller x and the Left corners the larger.
		Vector3 playerTopRight =new Vector3(_pos.x-(tmpxScale/2) , 0 ,_pos.z+(tmpzScale/2) );
		Vector3 playerTopLeft =new Vector3(_pos.x+(tmpxScale/2) , 0 ,_pos.z+(tmpzScale/2) );
		
		Vector3 playerBottomLeft =new Vector3(_pos.x+(tmpxScale/2) , 0 ,_pos.z-(tmpzScale/2) );
		Vector3 playerBottomRight =new Vector3(_pos.x-(tmpxScale/2) , 0 ,_pos.z-(tmpzScale/2) );
		
		
		float tmpxScale2=1.25f;
		float tmpzScale2=2.0f;
		
		if (carType==0 || carType==1 || carType==3 || carType==6 ||carType==7 ||carType==9){
			tmpxScale2=1;
			tmpzScale2=3;
		}
		
		if (carType==2 || carType==8){
			tmpxScale2=1.04f;
			tmpzScale2=2.25f;
		}
		
		if (carType==4 || carType==10){
			tmpxScale2=1.04f;
			tmpzScale2=1.8f;
		}
		
		if (carType==5 || carType==11){
			tmpxScale2=1.04f;
			tmpzScale2=3.6f;
		}
		
		
		
		// Built from carPos rather than the transform, so it still tracks a crashed car whose
		// model was moved to x -100. Example: player at x 0, z 0 and a type 0 car at x 0.5, z 1.2
		// put the corner (0, -0.3) inside the box.
		Vector3 carTopRight =new Vector3(carPos.x-(tmpxScale2/2) , 0 ,carPos.z+(tmpzScale2/2) );
		Vector3 carTopLeft =new Vector3(carPos.x+(tmpxScale2/2) , 0 ,carPos.z+(tmpzScale2/2) );
		
		Vector3 carBottomLeft =new Vector3(carPos.x+(tmpxScale2/2) , 0 ,carPos.z-(tmpzScale2/2) );
		Vector3 carBottomRight =new Vector3(carPos.x-(tmpxScale2/2) , 0 ,carPos.z-(tmpzScale2/2) );
		
		
		if ( ( (carTopRight.x<playerTopLeft.x && carTopRight.x>playerTopRight.x) && (carTopRight.z<(playerTopRight.z) && carTopRight.z>playerBottomRight.z) ) 
			|| ((carTopLeft.x<playerTopLeft.x && carTopLeft.x>playerTopRight.x) && (carTopLeft.z<(playerTopLeft.z) && carTopLeft.z>playerBottomLeft.z)) 
			|| ((carBottomLeft.x<playerTopLeft.x && carBottomLeft.x>playerTopRight.x) && (carBottomLeft.z<(playerTopLeft.z) && carBottomLeft.z>playerBottomLeft.z))  
			|| ((carBottomRight.x<playerTopLeft.x && carBottomRight.x>playerTopRight.x) && (carBottomRight.z<(playerTopLeft.z) && carBottomRight.z>playerBottomLeft.z)) 
		    
		
			){
			if (_chkHeight){
					// With the height check, a player more than 1.5 above the car clears it.
					if (_pos.y<=(obstacleCarObj.transform.position.y+1.5f)){
						return true;
					}
			}else{
				return true;
			}
		}
		return false;
	}
	
	private void triggerFrenzyModeCrashUpdate(){
		
		// A crash is not scored if this car already gave a near miss.
		if (nearMissStatus) {
							return;
		}
		triggeraddscorecounter++;
		int tmpscore=playerCarObjRef.GetComponent<playerCarScript>().getTotalMultiplier()*100;
								ingameHudObjRef.GetComponent<ingameHud>().triggerAddScore(tmpscore,transform.position);
		GameObject tmpcombo=GameObject.FindGameObjectWithTag("combo");
		tmpcombo.GetComponent<comboScript>().incrementcarComboCount();
		
		
	}
	
	
	
	private void triggerNearMissUpdate(){
		// No near misses are scored in frenzy mode. nearMissStatus limits each car to one until
		// Reset.
		if (playerCarObjRef.GetComponent<playerCarScript>().getFrenzyModeStatus () || playerCarObjRef.GetComponent<playerCarScript>().getFrenzyBufferTimeStatus ()){
			return;
		}
		if (!nearMissStatus) {
			triggeraddscorecounter++;
				
				int tmpscore=playerCarObjRef.GetComponent<playerCarScript>().getTotalMultiplier()*100;
				ingameHudObjRef.GetComponent<ingameHud>().triggerAddScore(tmpscore,transform.position);
			playerCarObjRef.GetComponent<playerCarScript> ().incrementNearMissCount ();
			
			if(playerCarObjRef.GetComponent<playerCarScript> ().getTouchDownStatus()){
				playerCarObjRef.GetComponent<playerCarScript> ().incrementNearMissDuringPBCount ();
			}
			
			nearMissStatus = true;
			playerCarObjRef.GetComponent<playerCarScript> ().updateNearMissScore ();
		
			GameObject gameSFXRef = GameObject.FindGameObjectWithTag ("gamesoundfx");
			if (gameSFXRef != null) {
				gameSFXRef.GetComponent<gameSoundFXScript> ().playNearMissSound ();
			}
		}
	}
	
	private void checkCollision ()
	{
		// These lookups happen lazily on first use and only repeat if the reference is null.
		if (playerCarObjRef == null) {
			playerCarObjRef = GameObject.FindGameObjectWithTag ("Player");
		}
		if (ingameHudObjRef == null) {
			ingameHudObjRef = GameObject.FindGameObjectWithTag ("ingamehud");
		}
		playerCarPosRef = playerCarObjRef.transform.position;
		playerCarPosRef = playerCarObjRef.transform.position;
		
		// Positive when the player is ahead of the car in z.
		_dist = playerCarPosRef.z - obstacleCarObj.transform.position.z;
		_dist2 = playerCarPosRef.x - obstacleCarObj.transform.position.x;
		
		_dist3 = _dist * _dist + _dist2 * _dist2;
		
		_dist3 = Mathf.Sqrt (_dist3);
		
		// A near miss is armed when the player passes within a radius above 1 and up to 1.6 while
		// low. For example, dx 1.2 and dz 0.5 give 1.3. It is awarded once the car falls 2 units
		// behind without a crash.
		if (_dist >= 2f && !collisionStatus) {
			if (tmpNearmissStatus) {
				tmpNearmissStatus = false;
				triggerNearMissUpdate ();
			}
		}
		
		
		if (_dist3 <= 1.6f && _dist3 > 1f && (playerCarPosRef.y <= 0.75f)) {
			tmpNearmissStatus = true;
		}
				
		float playerWidth=2f;
		float playerHeight=2f;
		
		float carWidth=0;
		float carHeight=0;
		
		Rect playerRect = new Rect(playerCarPosRef.x,playerCarPosRef.z,playerWidth,playerHeight);
		Rect carRect = new Rect(obstacleCarObj.transform.position.x,obstacleCarObj.transform.position.z,carWidth,carHeight);
		
		
		
		_chkCollision=checkCollisionWithPlayer(playerCarPosRef,true);
		
		
		// The boss car uses the same footprint test with no height check.
		_chkCollisionWithBossCar=checkCollisionWithPlayer(bossCarPos,false);
		
		if (_chkCollisionWithBossCar){
			bossCarCollided=true;
			
		}
		
		// Once the boss car has hit this car, the player is hit by the wreck regardless of height.
		// The first such hit per Reset restarts the reaction and costs health or ends the game.
		if (bossCarCollided){
			playerCarPosRef=playerCarObjRef.transform.position;
			_chkCollision=checkCollisionWithPlayer(playerCarPosRef,false);
			if (_chkCollision && !collisionStatusForBossCar){
				Debug.Log("------------------>  hit the player!");
				collisionStatusForBossCar=true;
				applyReactionStatus=true;
				doonceApplySpeed=false;
				if (playerCarObjRef.GetComponent<playerCarScript>().getHealth()<=0){
					ingameHudObjRef = GameObject.FindGameObjectWithTag ("ingamehud");
					ingameHudObjRef.GetComponent<ingameHud>().setValForHealthBar(0);
					playerCarObjRef.GetComponent<playerCarScript>().setGameOverStatus(true);
					Debug.Log("*************car collision gameover!!");
						} else {
					
							playerCarObjRef.GetComponent<playerCarScript>().triggerHealthBarDecrease();
				
						}
			}
		}
		
		// First contact only. Outside frenzy, shield or god mode skips damage. Health drops only
		// outside the frenzy buffer and when the boss car isn't involved. In frenzy, the crash
		// scores and is counted instead.
		if (_chkCollision || _chkCollisionWithBossCar) {
			if (!collisionStatus) {
				
				collisionStatus=true;
				applyReactionStatus=true;
			
				if (!playerCarObjRef.GetComponent<playerCarScript>().getFrenzyModeStatus()) {
						
					if (!powerUpsRef.GetComponent<powerupsScript> ().getShieldPowerupStatus ()) 
						 {
						if (!playerCarObjRef.GetComponent<playerCarScript>().getGodModeStatus ()) 
						 {
							 playerCarObjRef.GetComponent<playerCarScript> ().incrementCarCrashCount ();
							if (!playerCarObjRef.GetComponent<playerCarScript>().getFrenzyBufferTimeStatus () && !_chkCollisionWithBossCar) {
								if (playerCarObjRef.GetComponent<playerCarScript>().getHealth()<=0){
									ingameHudObjRef = GameObject.FindGameObjectWithTag ("ingamehud");
									ingameHudObjRef.GetComponent<ingameHud>().setValForHealthBar(0);
									playerCarObjRef.GetComponent<playerCarScript>().setGameOverStatus(true);
									Debug.Log("*************car collision gameover!!");
								} else {
							
								playerCarObjRef.GetComponent<playerCarScript>().triggerHealthBarDecrease();
					
							}
		
							
							}
						}
						
						}
					
					} else {
						burnthecars = true;
						triggerFrenzyModeCrashUpdate ();
						
					
						playerCarObjRef.GetComponent<playerCarScript> ().incrementFrenzyCrashCount ();
						
						GameObject pwpRef=GameObject.FindGameObjectWithTag("powerupsMod");
						if (pwpRef.GetComponent<powerupsScript>().getShieldPowerupStatus()){
							playerCarObjRef.GetComponent<playerCarScript>().incrementShieldCrashCount();
					
						}
					
					}
				}
			}
	}
	
	/// <summary>
	/// The per-frame entry point. After game over, cars at or behind the player freeze, judged
	/// against the position from the previous checkCollision.
	/// </summary>
	public void updateCar ()
	{
		if (playerCarObjRef.GetComponent<playerCarScript> ().getGameOverStatus ()) {
			if (transform.position.z <= playerCarPosRef.z) {
				return;
			}
		}
		
		if (obstacleCarObj != null) {
			
			float tmpdist = Mathf.Abs (playerCarPosRef.z - obstacleCarObj.transform.position.z);
				checkCollision ();
	
			bool gameOverAndCarPassed = false;
			// After game over, a car the player is 10 or more units ahead of stops moving.
			if (playerCarPosRef.z >= obstacleCarObj.transform.position.z + 10 && playerCarObjRef.GetComponent<playerCarScript> ().getGameOverStatus ()) {
				gameOverAndCarPassed = true;
			}
			if (!gameOverAndCarPassed) {
				updateCarObjectTransforms ();
			}
		}
	}
	
	private void Update ()
	{
	}
	
	public bool getNearMissStatus(){
		return nearMissStatus;
	}
}
