using UnityEngine;

/// <summary>
/// The race's traffic manager, on the object tagged obstaclecarMod. It keeps one pool of obstacle
/// cars, places a traffic pattern from ob_car_progression_script ahead of the player each time its
/// timer runs out (with a coin pattern behind it, and now and then a ramp, a barricade or a magnet),
/// drives every car in use each frame, frees the cars the player has passed, and starts boss rounds
/// and the cop as the race gets harder.
/// </summary>
public class obstacleCarsModScript : MonoBehaviour {

	public GameObject obstacleCar;		// prefab carrying obstacleCarObjects

	const int POOL_SIZE = 12;
	const float SPAWN_AHEAD = 50f;		// the pattern table's z offsets start 50 units ahead of the player, out of sight
	const float COINS_AHEAD = 15f;		// coins go 15 units past a pattern's cars
	const float FIRST_INTERVAL = 3f;	// seconds between patterns at the start
	const float MIN_INTERVAL = 1.2f;	// patterns never come closer than this
	const int MAX_DIFFICULTY = 10;
	const int BOSS_EVERY = 3;			// a boss round every third difficulty step (30 s each)
	const int COIN_PATTERNS = 18;		// coinsScript knows patterns 1..18
	const float LANE_HALF_WIDTH = 1f;	// checkIfCarIsPresentAtPos: same lane within 1 unit of x
	const float CHECK_Z_RANGE = 5f;		// and within 5 units of z

	obstacleCarObjects[] pool;
	bool[] inUse;
	float baseSpeed;
	float patternTimer, patternInterval = FIRST_INTERVAL;
	int difficultyState;
	int carPatternNumber;
	int patternsPlaced;
	int goldCoinPatternCount;
	int goldCoinPattern;
	int bossNum;

	GameObject playerRef, hudRef, bossRef, coinsRef, trackRef, powerupsRef, copRef;
	ob_car_progression_script progression;

	void Start () {
		playerRef = GameObject.FindGameObjectWithTag ("Player");
		hudRef = GameObject.FindGameObjectWithTag ("ingamehud");
		bossRef = GameObject.FindGameObjectWithTag ("bossObj");
		coinsRef = GameObject.FindGameObjectWithTag ("coinsMod");
		trackRef = GameObject.FindGameObjectWithTag ("tracklayout");
		powerupsRef = GameObject.FindGameObjectWithTag ("powerupsMod");
		copRef = GameObject.FindGameObjectWithTag ("copai");
		progression = GetComponent<ob_car_progression_script> ();

		baseSpeed = obstacleCar.GetComponent<obstacleCarObjects> ().speed;
		pool = new obstacleCarObjects[POOL_SIZE];
		inUse = new bool[POOL_SIZE];
		for (int i = 0; i < POOL_SIZE; i++) {
			GameObject car = (GameObject)Instantiate (obstacleCar);
			pool [i] = car.GetComponent<obstacleCarObjects> ();
			// the pool is made of the car types that the patterns ask for
			pool [i].init (new Vector3 (0, 0, -1000), progression.getTypePattern (i % 3));
		}
	}

	bool raceRunning () {
		ingameHud hud = hudRef.GetComponent<ingameHud> ();
		if (hud.getPauseGameStatus ()) return false;
		for (int i = 0; i < 10; i++) {
			if (hud.getTutorialStatusFor (i) == 1) return false;
		}
		return playerRef.GetComponent<playerCarScript> ().getStartGameStatus ();
	}

	void Update () {
		if (!raceRunning ()) return;
		playerCarScript player = playerRef.GetComponent<playerCarScript> ();
		Vector3 playerPos = player.getPlayerCarPos ();
		bosscarScript boss = bossRef.GetComponent<bosscarScript> ();

		if (boss.getBossCarInProgress ()) {
			boss.updateBossCar (playerPos, player.getPlayerCarTotalSpeed ());
		} else if (!player.getGameOverStatus ()) {
			patternTimer += Time.deltaTime;
			if (patternTimer >= patternInterval) {
				patternTimer = 0;
				placePattern (playerPos);
			}
		}

		for (int i = 0; i < POOL_SIZE; i++) {
			if (!inUse [i]) continue;
			pool [i].setBossCarPos (boss.transform.position);
			pool [i].updateCar ();
			if (pool [i].checkIfCarHasPassedPlayer ()) {
				inUse [i] = false;
			}
		}
	}

	// position of the car `index` of pattern `pattern` in the table, relative to the spawn line
	Vector3 patternPos (int pattern, int index) {
		if (pattern == 0) return progression.getPosForPattern1 ();
		if (pattern == 1) return index == 0 ? progression.getPos1ForPattern2 () : progression.getPos2ForPattern2 ();
		if (index == 0) return progression.getPos1ForPattern3 ();
		return index == 1 ? progression.getPos2ForPattern3 () : progression.getPos3ForPattern3 ();
	}

	int takeFreeCar () {
		for (int i = 0; i < POOL_SIZE; i++) {
			if (!inUse [i]) {
				inUse [i] = true;
				return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// One pattern: up to difficulty 1 only the one- and two-car patterns come. The cars of a
	/// pattern drive at 60%, 80% and 100% of the base speed, so a full row opens up before the
	/// player reaches it.
	/// </summary>
	void placePattern (Vector3 playerPos) {
		int highest = difficultyState >= 2 ? 3 : 2;
		carPatternNumber = Random.Range (0, highest);
		int cars = progression.getPatternNumCars (carPatternNumber);
		for (int c = 0; c < cars; c++) {
			int i = takeFreeCar ();
			if (i < 0) break;
			Vector3 pos = patternPos (carPatternNumber, c);
			pos.z += playerPos.z + SPAWN_AHEAD;
			float speed = baseSpeed * (0.6f + 0.2f * c);
			pool [i].Reset (true, pos, speed, speed, true, false, false, -10, 0);
		}

		goldCoinPattern = goldCoinPatternCount % COIN_PATTERNS + 1;
		goldCoinPatternCount++;
		coinsRef.GetComponent<coinsScript> ().setGoldCoinsAtPos (new Vector3 (0, 0, playerPos.z + SPAWN_AHEAD + COINS_AHEAD), 10, goldCoinPattern, true, 1, 1);

		// now and then: a ramp every 5th pattern, a barricade every 7th, a magnet every 6th
		patternsPlaced++;
		Vector3 ahead = new Vector3 (2f * Random.Range (-1, 2), 0, playerPos.z + SPAWN_AHEAD * 2);
		if (patternsPlaced % 5 == 0) trackRef.GetComponent<tracklayoutScript> ().triggerRampAtPos (ahead);
		if (patternsPlaced % 7 == 0) trackRef.GetComponent<tracklayoutScript> ().triggerBarricadeAtPos (new Vector3 (Random.Range (0, 2) == 0 ? -2.5f : 2.5f, 0, ahead.z));
		if (patternsPlaced % 6 == 0) powerupsRef.GetComponent<powerupsScript> ().triggerMagnetPowerup (ahead);
	}

	/// <summary>True when a traffic car in use is in the lane of pos near its z (y is not looked at).</summary>
	public bool checkIfCarIsPresentAtPos (Vector3 pos) {
		for (int i = 0; i < POOL_SIZE; i++) {
			if (!inUse [i]) continue;
			Vector3 car = pool [i].getPosition ();
			if (Mathf.Abs (car.x - pos.x) < LANE_HALF_WIDTH && Mathf.Abs (car.z - pos.z) < CHECK_Z_RANGE) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// The boss drops a car now. Lane -1/0/1 makes it change to x -2/0/2 (-10 keeps its lane);
	/// speed factors are fractions of the base speed, 0 standing.
	/// </summary>
	public void setCarAtPos (Vector3 pos, int lane, float unused, float speedFactor, float postChangeSpeedFactor, float laneChangeSpeed) {
		int i = takeFreeCar ();
		if (i < 0) return;
		pool [i].Reset (true, pos, baseSpeed * speedFactor, baseSpeed * postChangeSpeedFactor, true, speedFactor == 0, lane != -10, lane, laneChangeSpeed);
	}

	/// <summary>One difficulty step (each 30 s speed step): patterns come sooner, bosses and the cop join.</summary>
	public void increaseCarPatternTime () {
		patternInterval = Mathf.Max (MIN_INTERVAL, patternInterval * 0.85f);
		difficultyState = Mathf.Min (MAX_DIFFICULTY, difficultyState + 1);
		if (difficultyState == 1 && copRef != null) {
			copRef.GetComponent<copAI> ().setCopCarActiveStatus (true);
		}
		if (difficultyState % BOSS_EVERY == 0) {
			Vector3 playerPos = playerRef.GetComponent<playerCarScript> ().getPlayerCarPos ();
			bossRef.GetComponent<bosscarScript> ().setupBossCar (new Vector3 (0, 0, playerPos.z + SPAWN_AHEAD), bossNum);
			bossNum = (bossNum + 1) % 6;
			GameObject music = GameObject.FindGameObjectWithTag ("gamemusic");
			if (music != null) {
				music.GetComponent<gameMusicScript> ().playBossMusic (0);
			}
		}
	}

	public bool getBossCarInProgress () {
		return bossRef.GetComponent<bosscarScript> ().getBossCarInProgress ();
	}

	public int getGamePatternDifficultyState () {
		return difficultyState;
	}

	public int getCarPatternNumber () {
		return carPatternNumber;
	}

	public int getGoldCoinPatternCount () {
		return goldCoinPatternCount;
	}

	public int getGoldCoinPattern () {
		return goldCoinPattern;
	}
}
