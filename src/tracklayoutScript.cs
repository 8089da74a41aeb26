/*
 * Lays out a straight track ahead of the player car and checks it for hazards. Start instantiates
 * five track pieces end to end, a pool of ten hidden ramps and one hidden yellow road sign, and
 * finds the car by its "Player" tag. The environment objects are created only when DONOTSHOW_ENV
 * is false. Each frame, Update saves the car's previous z, refreshes its position, then tests
 * active ramps and the barricade for hits. It then moves any piece the car has passed far enough
 * to the front and recolours the sign. Other scripts place ramps and the barricade through the
 * trigger methods and read the results through the getters; the ramp results describe only the
 * current frame.
 */
using UnityEngine;

public class tracklayoutScript : MonoBehaviour 
{
	public GameObject barricadeObj;
	
	public GameObject siderampPrefab;
	public GameObject rampPrefab;
	public GameObject newTrack1;
	public GameObject newTrack2;
	public GameObject newTrack3;
	public GameObject newTrack4;
	public GameObject newTrack5;
	public GameObject trackMeshPrefab;
	public GameObject grassMeshPrefab;
	public GameObject yRSignMeshPrefab;
	public GameObject sideWallMeshPrefab;
	public GameObject envPrefab1;
	public GameObject envPrefab2;
	public GameObject envPrefab3;
	public GameObject envPrefab4;
	public GameObject envPrefab5;
	public GameObject emptyGObj;
		
	public int setNo;
	/// <summary>
	/// Ramp pool of ten, paired by index with rampStatus, which turns true when a slot is placed by
	/// triggerRampAtPos and is what makes updateRamp test that slot.
	/// </summary>
	GameObject[] rampObj;
	GameObject[] siderampObj;
	GameObject[] trackMeshObj;
	GameObject[] yellowtrackMeshObj;
	GameObject[] envObj;
	GameObject[] envObj2;
	GameObject[] env1Obj;
	GameObject[] env1Obj2;
	GameObject[] env2Obj;
	GameObject[] env2Obj2;
	GameObject[] env3Obj;
	GameObject[] env3Obj2;
	GameObject[] env4Obj;
	GameObject[] env4Obj2;
	GameObject playerCarObjRef;
	Vector3 playerCarPosRef;
	/// <summary>
	/// Car z from the previous frame, saved by Update before playerCarPosRef is refreshed; the ramp
	/// band test compares it with the new z.
	/// </summary>
	float lastPlayerCarPosZ;
	GameObject[] levelQueue;
	
	int[] envRenderOrder;
	
	float sideWallOffset = 3.30f;
	bool[] rampStatus;
	bool yellowRoadSignActiveStatus;
	int yellowLane;
	Color frenzyMeterColor;
	
	bool rampHitStatus;
	/// <summary>
	/// Next pool slot for triggerRampAtPos, cycling 0 to 9.
	/// </summary>
	int rampCount;
	
	float levelStartZOffset = -1280.00f;
	int totalEnvCount = 6;
	
	public int envCount;
	
	/// <summary>
	/// While true, Start, resetTrackLayout and setupEnvRenderOrder skip all environment objects, so
	/// the env arrays and levelQueue hold only nulls.
	/// </summary>
	bool DONOTSHOW_ENV = true;
	
	/// <summary>
	/// 0 means no side contact this frame, 1 means the car is left of a ramp's x, and 2 means right
	/// or level with it.
	/// </summary>
	int sideRampHitStatus;
	bool sideRampWallHit;
	float sideramphittimer;
	
	bool barricadeHitStatus;
	float trackLength = 1497.00f;
	int collCount;
	
	/// <summary>
	/// Start places ramp i at z = 350 + 4000 + i*1000, so 4350 for ramp 0 and 13350 for ramp 9,
	/// before any trigger moves it.
	/// </summary>
	float _rampStartZ = 4000.00f;
	float respawnDist = 1000.00f;
	/// <summary>
	/// −1 means a centred or no hit, 0 means the ramp's x is at least 0.25 greater than the car's
	/// x, and 1 means at least 0.25 smaller.
	/// </summary>
	int rampHitEdgeStatus = -1;
	
	public int currEnvSetIndex;
	public int currEnvRenderIndex;
	public int repeatCounter = 20;
	
	void setupEnvRenderOrder()
	{
		if(DONOTSHOW_ENV)
		{
			return;
		}
		
		envRenderOrder = new int[totalEnvCount];
		envRenderOrder[0] = 0;
		envRenderOrder[1] = 1;
		envRenderOrder[2] = 2;
		envRenderOrder[3] = 3;
		envRenderOrder[4] = 4;
		envRenderOrder[5] = 5;
	}
	
	
	
	
	void Start () 
	{
		Vector3 tempvec = new Vector3(0.00f, 0.00f, 0.00f);
		
		// Ten ramp slots; triggerRampAtPos wraps at index 9, so this size and that wrap must
		// change together.
		rampObj = new GameObject[10];
		rampStatus = new bool[10];
		
		trackMeshObj = new GameObject[5];
		yellowtrackMeshObj = new GameObject[1];
		
		envObj = new GameObject[5];
		envObj2 = new GameObject[5];
		env1Obj = new GameObject[5];
		env1Obj2 = new GameObject[5];
		env2Obj = new GameObject[5];
		env2Obj2 = new GameObject[5];
		env3Obj = new GameObject[5];
		env3Obj2 = new GameObject[5];
		env4Obj = new GameObject[5];
		env4Obj2 = new GameObject[5];
		levelQueue = new GameObject[5];
		
		
		
		//create ramp
		for(int i = 0; i < 10; i++)
		{
			// Random.Range with ints excludes the maximum, giving 0–4: 0 (one chance in five)
			// centres the ramp, 1–2 put it at x 1.5 and 3–4 at x −1.5.
			int _side = Random.Range(0,5);
			
			rampObj[i] = (GameObject) Instantiate(rampPrefab);
			if(_side == 0)
			{
				rampObj[i].transform.position = new Vector3(0.00f,0.43f,350.00f + _rampStartZ + (i*respawnDist));
			}
			
			else if(_side <= 2)
			{
				rampObj[i].transform.position = new Vector3(1.50f,0.43f,350.00f + _rampStartZ + (i*respawnDist));
			}
			
			else if(_side > 2)
			{
				rampObj[i].transform.position = new Vector3(-1.50f,0.43f,350.00f + _rampStartZ + (i*respawnDist));
			}
			
			rampObj[i].renderer.material.color = Color.red;
			rampObj[i].transform.Rotate(new Vector3(0.00f, 270.00f, 0.00f));
			rampStatus[i] = false;
			
			// Inactive with rampStatus false, so a ramp is neither shown nor tested until
			// triggerRampAtPos places it.
			rampObj[i].SetActive(false);
		}
		
		float pieceOffset = 0.00f;
		
		for(int i=0;i <= 4; i++)
		{
			pieceOffset = 0.00f;
			
			tempvec.x = 0.00f;
			tempvec.y = 0.00f;
			tempvec.z = 0.00f;
			
			if(i == 0)
			{	
				tempvec.x = 6.46f;
				trackMeshObj[i] = (GameObject) Instantiate(newTrack1);
			}
			
			if(i == 1)
			{	
				trackMeshObj[i] = (GameObject) Instantiate(newTrack2);
				tempvec.y = -0.20f;
				pieceOffset = 0.00f;
			}
			
			if(i == 2)
			{	
				trackMeshObj[i] = (GameObject) Instantiate(newTrack3);
				tempvec.y = -0.21f;
				pieceOffset = 63.40f;
			}
			
			if(i == 3)
			{	
				trackMeshObj[i] = (GameObject) Instantiate(newTrack4);
				tempvec.y = -0.06f;
				pieceOffset = 125.00f;
			}
			
			if(i == 4)
			{	
				tempvec.x = 0.00f;
				trackMeshObj[i] = (GameObject) Instantiate(newTrack5);
				tempvec.y = 5.00f;
				pieceOffset = 954.00f;
			}
			
			// Piece z is −1280 + i*1497 + pieceOffset, giving −1280, 217, 1777.4, 3336 and 5662
			// for pieces 0 to 4.
			tempvec.z = (levelStartZOffset + (i*trackLength)) + pieceOffset;
			trackMeshObj[i].transform.position = tempvec;
							
			// Pieces 0 and 3 face the opposite way (90°) from the others (270°).
			if(i == 0 || i == 3)
				trackMeshObj[i].transform.rotation = Quaternion.Euler(new Vector3(0.00f, 90.00f, 0.00f));
			else
				trackMeshObj[i].transform.rotation = Quaternion.Euler(new Vector3(0.00f, 270.00f, 0.00f));
		}
		
		if(DONOTSHOW_ENV == false)
		{
			for(int i = 0; i < 5; i++)
			{
				tempvec.x = 0.00f;
				tempvec.y = 2.70f;
				tempvec.z = levelStartZOffset + (i*17.50f);
				envObj[i] = (GameObject) Instantiate(envPrefab1);
				envObj2[i] = (GameObject) Instantiate(envPrefab1);
				levelQueue[i] = (GameObject) Instantiate(emptyGObj);
				envObj[i].transform.position = tempvec;
				levelQueue[i].transform.position = tempvec;
				
				tempvec.x = 100.00f;
				env1Obj[i] = (GameObject) Instantiate(envPrefab2);
				env1Obj2[i] = (GameObject) Instantiate(envPrefab2);
				env1Obj[i].transform.position = tempvec;
				
				env2Obj[i] = (GameObject) Instantiate(envPrefab3);
				env2Obj2[i] = (GameObject) Instantiate(envPrefab3);
				env2Obj[i].transform.position = tempvec;
				
				env3Obj[i] = (GameObject) Instantiate(envPrefab4);
				env3Obj2[i] = (GameObject) Instantiate(envPrefab4);
				env3Obj[i].transform.position = tempvec;
				
				env4Obj[i] = (GameObject) Instantiate(envPrefab5);
				env4Obj2[i] = (GameObject) Instantiate(envPrefab5);
				env4Obj[i].transform.position = tempvec;
				
				tempvec.x = 0.20f;
				envObj2[i].transform.position = tempvec;
				envObj2[i].transform.rotation = Quaternion.Euler(new Vector3(0.00f, 180.00f, 0.00f));
				
				tempvec.x = -100.00f;
				env1Obj2[i].transform.position = tempvec;
				env1Obj2[i].transform.rotation = Quaternion.Euler(new Vector3(0.00f, 180.00f, 0.00f));
				env2Obj2[i].transform.position = tempvec;
				env2Obj2[i].transform.rotation = Quaternion.Euler(new Vector3(0.00f, 180.00f, 0.00f));
				env3Obj2[i].transform.position = tempvec;
				env3Obj2[i].transform.rotation = Quaternion.Euler(new Vector3(0.00f, 180.00f, 0.00f));
				env4Obj2[i].transform.position = tempvec;
				env4Obj2[i].transform.rotation = Quaternion.Euler(new Vector3(0.00f, 180.00f, 0.00f));
			}
		}
		
		for(int i=0;i < 1; i++)
		{
			yellowtrackMeshObj[i] = (GameObject) Instantiate(yRSignMeshPrefab);
			tempvec.x = 0.00f;
			tempvec.y = 1.00f;
			tempvec.z = levelStartZOffset + (i*5.00f);
			
			yellowtrackMeshObj[i].transform.position = tempvec;
			yellowtrackMeshObj[i].transform.rotation = Quaternion.Euler(new Vector3(0.00f, 270.00f, 0.00f));
			yellowtrackMeshObj[i].transform.localScale = new Vector3(1.00f,1.00f,0.50f);		
			// The sign starts hidden; only updateYellowTrack turns its renderer on, and only while
			// yellowRoadSignActiveStatus is true.
			yellowtrackMeshObj[i].GetComponent<MeshRenderer>().enabled = false;	
		}
		
		// Start needs an object tagged "Player", and Update and the hazard checks read
		// playerCarScript from it.
		playerCarObjRef = GameObject.FindGameObjectWithTag("Player");
		playerCarPosRef = playerCarObjRef.transform.position;
		
		setupEnvRenderOrder();
		
		// Parks the barricade off to the side at negative x and z until triggerBarricadeAtPos
		// moves it.
		barricadeObj.transform.position = new Vector3(-100.00f, 0.00f, -100.00f);
	}
	
	/// <summary>
	/// Replaces the track pieces with new ones laid out as Start lays them, destroying the earlier
	/// pieces.
	/// </summary>
	public void resetTrackLayout()
	{
		Vector3 tempvec = new Vector3(0.00f, 0.00f, 0.00f);
		
		//reset loc
		float pieceOffset = 0.00f;
		
		for(int i=0;i <= 4; i++)
		{
			pieceOffset = 0.00f;
			// Destroy removes the old piece at the end of the frame, while the slot is refilled at
			// once with a fresh instance.
			Destroy(trackMeshObj[i]);
			
			tempvec.x = 0.00f;
			tempvec.y = 0.00f;
			tempvec.z = 0.00f;
			
			if(i == 0)
			{	
				tempvec.x = 6.46f;
				trackMeshObj[i] = (GameObject) Instantiate(newTrack1);
			}
			
			if(i == 1)
			{	
				trackMeshObj[i] = (GameObject) Instantiate(newTrack2);
				tempvec.y = -0.20f;
				pieceOffset = 0.00f;
			}
			
			if(i == 2)
			{	
				trackMeshObj[i] = (GameObject) Instantiate(newTrack3);
				tempvec.y = -0.21f;
				pieceOffset = 63.40f;
			}
			
			if(i == 3)
			{	
				trackMeshObj[i] = (GameObject) Instantiate(newTrack4);
				tempvec.y = -0.06f;
				pieceOffset = 125.00f;
			}
			
			if(i == 4)
			{	
				tempvec.x = 0.00f;
				trackMeshObj[i] = (GameObject) Instantiate(newTrack5);
				tempvec.y = 5.00f;
				pieceOffset = 954.00f;
			}
			
			tempvec.z = (levelStartZOffset + (i*trackLength)) + pieceOffset;
			trackMeshObj[i].transform.position = tempvec;
							
			if(i == 0 || i == 3)
				trackMeshObj[i].transform.rotation = Quaternion.Euler(new Vector3(0.00f, 90.00f, 0.00f));
			else
				trackMeshObj[i].transform.rotation = Quaternion.Euler(new Vector3(0.00f, 270.00f, 0.00f));
		}
		
		if(DONOTSHOW_ENV == false)
		{
			for(int i = 0; i < 5; i++)
			{
				tempvec.x = 0.00f;
				tempvec.y = 2.70f;
				tempvec.z = levelStartZOffset + (i*17.50f);
				envObj[i].transform.position = tempvec;
				
				env1Obj[i].transform.position = tempvec;
				env2Obj[i].transform.position = tempvec;
				env3Obj[i].transform.position = tempvec;
				env4Obj[i].transform.position = tempvec;
				
				tempvec.x = 0.20f;
				envObj2[i].transform.position = tempvec;
				envObj2[i].transform.rotation = Quaternion.Euler(new Vector3(0.00f, 180.00f, 0.00f));
				
				env1Obj2[i].transform.position = tempvec;
				env1Obj2[i].transform.rotation = Quaternion.Euler(new Vector3(0.00f, 180.00f, 0.00f));
				env2Obj2[i].transform.position = tempvec;
				env2Obj2[i].transform.rotation = Quaternion.Euler(new Vector3(0.00f, 180.00f, 0.00f));
				env3Obj2[i].transform.position = tempvec;
				env3Obj2[i].transform.rotation = Quaternion.Euler(new Vector3(0.00f, 180.00f, 0.00f));
				env4Obj2[i].transform.position = tempvec;
				env4Obj2[i].transform.rotation = Quaternion.Euler(new Vector3(0.00f, 180.00f, 0.00f));
			}
			
			currEnvRenderIndex = 0;
			envCount = 0;
		}
		
		for(int i=0;i < 1; i++)
		{
			tempvec.x = 0.00f;
			tempvec.y = 0.00f;
			tempvec.z = levelStartZOffset + (i*5.00f);
			// The sign returns to y 0 here, not the y 1 set in Start.
			yellowtrackMeshObj[i].transform.position = tempvec;
		}
	}
	
	/// <summary>
	/// Enabling moves the sign 700 units ahead of the car's position as of the last Update;
	/// disabling only hides its renderer. The renderer is turned back on by updateYellowTrack on
	/// the next frame.
	/// </summary>
	public void setActiveStatusForYellowRoad(bool _status)
	{
		yellowRoadSignActiveStatus = _status;
		
		if(!yellowRoadSignActiveStatus)
		{
			for(int i=0;i < 1; i++)
			{
				if(yellowtrackMeshObj[i] != null)
				{
					yellowtrackMeshObj[i].GetComponent<MeshRenderer>().enabled = false;
				}
				
			}
		}
		//find pos
		else
		{
			if(yellowtrackMeshObj[0] != null)
				{
					yellowtrackMeshObj[0].transform.position = new Vector3(playerCarPosRef.x, 0.00f, playerCarPosRef.z+700.00f);
				}
		}
	}
	
	/// <summary>
	/// Lane 0 maps to x −5.28, lane 2 to −1.28 and any other value to −3.28; the sign keeps its z
	/// and is raised to y 0.3.
	/// </summary>
	public void setLaneForYellowTrack(int _lane)
	{
		yellowLane = _lane;
		
		//change loc
		Vector3 temploc = yellowtrackMeshObj[0].transform.position;
		temploc.y = 0.30f;
		
		if(yellowLane == 0)
		{
			temploc.x = -5.28f;
		}
		
		else if(yellowLane == 2)
		{
			temploc.x = -1.28f;
		}
		
		else
		{
			temploc.x = -3.28f;
		}
		
		yellowtrackMeshObj[0].transform.position = temploc;
	}
	
	void checkIfActive()
	{	
		float _dist = 0.00f;
		float _distFromCar = 50.00f;
		
		// Each mirrored copy is shown or hidden with its primary copy, using only the primary's
		// distance to the car (more than 50 hides both).
		for(int i = 0;i < 5; i++)
		{
			_dist = Vector3.Distance(envObj[i].transform.position, playerCarPosRef);
			if(_dist > _distFromCar)
			{
				envObj[i].SetActive(false);
				envObj2[i].SetActive(false);
			}
			
			else
			{
				envObj[i].SetActive(true);
				envObj2[i].SetActive(true);
			}
			
			_dist = Vector3.Distance(env1Obj[i].transform.position, playerCarPosRef);
			if(_dist > _distFromCar)
			{
				env1Obj[i].SetActive(false);
				env1Obj2[i].SetActive(false);
			}
			
			else
			{
				env1Obj[i].SetActive(true);
				env1Obj2[i].SetActive(true);
			}
			
			_dist = Vector3.Distance(env2Obj[i].transform.position, playerCarPosRef);
			if(_dist > _distFromCar)
			{
				env2Obj[i].SetActive(false);
				env2Obj2[i].SetActive(false);
			}
			
			else
			{
				env2Obj[i].SetActive(true);
				env2Obj2[i].SetActive(true);
			}
			
			_dist = Vector3.Distance(env3Obj[i].transform.position, playerCarPosRef);
			if(_dist > _distFromCar)
			{
				env3Obj[i].SetActive(false);
				env3Obj2[i].SetActive(false);
			}
			
			else
			{
				env3Obj[i].SetActive(true);
				env3Obj2[i].SetActive(true);
			}
			
			_dist = Vector3.Distance(env4Obj[i].transform.position, playerCarPosRef);
			if(_dist > _distFromCar)
			{
				env4Obj[i].SetActive(false);
				env4Obj2[i].SetActive(false);
			}
			
			else
			{
				env4Obj[i].SetActive(true);
				env4Obj2[i].SetActive(true);
			}
			
		}
		
	}
	
	void updateRoadTrack()
	{
		Vector3 temploc = new Vector3(0.00f, 0.00f, 0.00f);
		
		for(int i=0;i <= 4; i++)
		{
			if(trackMeshObj[i] != null)
			{
				// A piece moves once the car is more than a piece length plus 150 past its start;
				// for piece 0 at −1280 that happens when the car reaches z 367.
				if(playerCarPosRef.z >= (trackMeshObj[i].transform.position.z) + (trackLength/1.00f) + 150.00f)
				{
					temploc = trackMeshObj[i].transform.position;
					// The jump is 5*1497 − 640.48 + 995 − 45.5 = 7794.02, so piece 0 goes from
					// −1280 to 6514.02; each piece moves at most once per frame.
					temploc.z += (5.00f*trackLength) - 640.48f + 995.00f - 45.50f;
					trackMeshObj[i].transform.position = temploc;
				}
			}
		}
	}
	
	void updateYellowTrack()
	{
		Vector3 temploc = new Vector3(0.00f, 0.00f, 0.00f);
		
		if(yellowRoadSignActiveStatus)
		{
			for(int i=0;i < 1; i++)
			{
				if(yellowtrackMeshObj[i] != null)
				{
					yellowtrackMeshObj[i].GetComponent<MeshRenderer>().enabled = true;
					float _val = playerCarObjRef.GetComponent<playerCarScript>().getBuildUpToFrenzyMeterVal();
					
					// Colour follows the car's frenzy build-up (0–100 expected): 0 gives yellow
					// (1,1,0), 50 gives (0.5,0.75,0) and 100 gives (0,0.5,0).
					frenzyMeterColor.r = 1.00f - (_val / 100.00f);
					frenzyMeterColor.g = 1.00f - (_val / 200.00f);
					frenzyMeterColor.b = 0.00f;
					frenzyMeterColor.a = 1.00f;
					yellowtrackMeshObj[i].renderer.material.color = frenzyMeterColor;
				}
			}
		}
		else
		{
			frenzyMeterColor.r = 1.00f;
			frenzyMeterColor.g = 1.00f;
			frenzyMeterColor.b = 0.00f;
			frenzyMeterColor.a = 1.00f;
			// While the sign is off, its colour is set back to plain yellow every frame.
			yellowtrackMeshObj[0].renderer.material.color = frenzyMeterColor;
		}
	}
	
	public bool getRampHitStatus()
	{
		return rampHitStatus;
	}
	
	public int getRampHitEdge()
	{
		return rampHitEdgeStatus;
	}
	
	public void triggerRampAtPos(Vector3 _pos)
	{
		// Reuses pool slots in turn, so the eleventh call moves the first ramp; the ramp keeps the
		// rotation set in Start.
		rampObj[rampCount].SetActive(true);
		rampObj[rampCount].transform.position = _pos;
		rampStatus[rampCount] = true;
		
		if(rampCount >= 9)
		{
			rampCount = 0;
		}
		
		else
		{
			rampCount++;
		}
	}
	
	public void triggerBarricadeAtPos(Vector3 _pos)
	{
		barricadeObj.transform.position = _pos;
		
		// An x of exactly 0 counts as the left side and gets the 270° rotation.
		if(_pos.x > 0.00f)
			barricadeObj.transform.rotation = Quaternion.Euler(new Vector3(0.00f, 90.00f, 0.00f));
		else
			barricadeObj.transform.rotation = Quaternion.Euler(new Vector3(0.00f, 270.00f, 0.00f));
	}
	
	/// <summary>
	/// Runs two tests on one active ramp: a front hit inside ±1.1 of its x, then a side contact
	/// inside ±0.8 of its x and ±5 of its z.
	/// </summary>
	void checkRampCollision(int i)
	{
		float _dist = Vector3.Distance(rampObj[i].transform.position, playerCarPosRef);
		float _threshold = 1.10f;
		
		if(playerCarPosRef.x >= rampObj[i].transform.position.x-_threshold && playerCarPosRef.x <= rampObj[i].transform.position.x+_threshold)
		{
			// The ramp hit counts when the car's step since the last frame touches the 1 unit band
			// from 10 to 9 units before the ramp's z, so a fast car can't step across it.
			if(playerCarPosRef.z >= rampObj[i].transform.position.z - 10.00f && lastPlayerCarPosZ <= rampObj[i].transform.position.z - 9.00f)
			{
				// With the ramp at x 1.5 and the car at 1.0, _posval is 0.5, so the edge is 0.
				float _posval =  rampObj[i].transform.position.x - playerCarPosRef.x;
				if(_posval >= 0.25f)
				{
					rampHitEdgeStatus = 0;
				}
				
				else if(_posval <= -0.25f)
				{
					rampHitEdgeStatus = 1;
				}
				
				else
				{
					rampHitEdgeStatus = -1;
				}
				
				// If several active ramps match in one frame, the edge value comes from the last
				// one checked in index order; the sound object is optional here.
				rampHitStatus = true;
				GameObject _gameSoundFXObj = GameObject.FindGameObjectWithTag("gamesoundfx");
				if(_gameSoundFXObj != null)
				{
					_gameSoundFXObj.GetComponent<gameSoundFXScript>().playRampSound();
				}
			}
		}
		
		_threshold = 0.80f;
		
		
		// sideramphittimer is shared by all ramps: a damaging side hit starts it, and it counts
		// frame time until it passes 5 s and resets; damage needs the timer at exactly zero.
		if(sideramphittimer > 0.00f)
		{
			if(sideramphittimer >= 5.00f)
			{
				sideramphittimer = 0.00f;
				sideRampWallHit = false;
			}
			
			else
				sideramphittimer += Time.deltaTime;
		}
		
		if(playerCarPosRef.x >= rampObj[i].transform.position.x-_threshold && playerCarPosRef.x <= rampObj[i].transform.position.x+_threshold)
		{
			if(playerCarPosRef.z > rampObj[i].transform.position.z-5.00f && playerCarPosRef.z <= rampObj[i].transform.position.z+5.00f )
			{
				// Above y 0.5 the car counts as riding over the ramp, so no side contact is
				// recorded and the latch clears.
				if(playerCarPosRef.y > 0.50f)
				{
					sideRampWallHit = false;
				}
				
				else
				{	
					// Damage needs both the latch clear and the shared timer at zero, so staying
					// in contact cannot cause repeated hits.
					if(sideRampWallHit == false)
					{
						sideRampWallHit = true; 
						
						if(sideramphittimer == 0.00f)
						{
							sideramphittimer += Time.deltaTime;
							playerCarObjRef.GetComponent<playerCarScript>().triggerHealthBarDecrease();
							Debug.Log("Health: side ramp hit! - " + playerCarObjRef.GetComponent<playerCarScript>().getHealth());
					
							GameObject _gameObj = GameObject.FindGameObjectWithTag("carhitsound");
			
							// Each hit plays the "carhitsound" object's audio at a random pitch
							// between 0.3 and 0.5.
							_gameObj.audio.pitch = Random.Range(0.30f,0.50f);
							_gameObj.audio.Play();
						}
					}
					
					// Only the first ramp to set the side in a frame counts, because updateRamp
					// resets it to 0 before the loop.
					if(playerCarPosRef.x < rampObj[i].transform.position.x)
					{
						if(sideRampHitStatus == 0)
						{
							sideRampHitStatus = 1;//left
						}
					}
					
					else
					{
						if(sideRampHitStatus == 0)
						{
							sideRampHitStatus = 2;//right
						}
					}
					
				}
				
			}
			
			else
			{
				sideRampWallHit = false;
			}
			
		}
		else
		{
			sideRampWallHit = false;
		}
	}
	
	public int getSideRampHitStatus()
	{
		return sideRampHitStatus;
	}
	
	void checkBarricadeCollision()
	{
		float threshold = 0.50f;
		
		// A barricade at positive x has a hit zone running from 10 before to 200 past its z, at
		// any car x greater than its own. For one at (2,0,500), a car at x 2.5 and z 600 is
		// inside.
		if(barricadeObj.transform.position.x > 0.00f)
		{
			// barricadeHitStatus latches on entry, so damage happens once per stay in the zone and
			// resets only after the car leaves it.
			if(playerCarPosRef.x > barricadeObj.transform.position.x && playerCarPosRef.z >= barricadeObj.transform.position.z - 10.00f && playerCarPosRef.z <= barricadeObj.transform.position.z + 200.00f)
			{
				if(barricadeHitStatus == false)
				{
					Debug.Log("BARRICADE Hit! = RIGHT " + collCount);
					barricadeHitStatus = true;
					collCount += 1;
					
					playerCarObjRef.GetComponent<playerCarScript>().triggerHealthBarDecrease();
					
					GameObject _gameObj = GameObject.FindGameObjectWithTag("carhitsound");
	
					_gameObj.audio.pitch = Random.Range(0.30f,0.50f);
					_gameObj.audio.Play();
				}
			}
			
			else
			{
				collCount = 0;
				barricadeHitStatus = false;
			}
		}
		
		else
		{
			// The left-side zone is mirrored: any car x less than the barricade's, from 200 before
			// its z up to its z.
			if(playerCarPosRef.x < barricadeObj.transform.position.x && playerCarPosRef.z >= barricadeObj.transform.position.z - 200.00f && playerCarPosRef.z <= barricadeObj.transform.position.z)
			{
				if(barricadeHitStatus == false)
				{
					Debug.Log("BARRICADE Hit! = LEFT " + collCount);
					barricadeHitStatus = true;
					collCount += 1;
					
					playerCarObjRef.GetComponent<playerCarScript>().triggerHealthBarDecrease();
					
					GameObject _gameObj = GameObject.FindGameObjectWithTag("carhitsound");
	
					_gameObj.audio.pitch = Random.Range(0.30f,0.50f);
					_gameObj.audio.Play();
				}
			}
			
			else
			{
				barricadeHitStatus = false;
				collCount = 0;
			}
		}
	}
	
	void updateBarricade()
	{
		checkBarricadeCollision();
	}
	
	public bool getBarricadeHitStatus()
	{
		return barricadeHitStatus;
	}
	
	void updateRamp()
	{
		// Cleared every frame, so getRampHitStatus is true only for the frame of contact; the
		// edge and side results hold whichever active ramp the car touches.
		rampHitStatus = false;
		rampHitEdgeStatus = -1;
		sideRampHitStatus = 0;
		
		for(int i = 0; i < 10; i++)
		{
			if(rampStatus[i] == true)
			{
				checkRampCollision(i);
			}
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		// The old z must be saved before the refresh, or the ramp band test would compare the
		// position with itself.
		lastPlayerCarPosZ = playerCarPosRef.z;
		playerCarPosRef = playerCarObjRef.transform.position;
		
		updateRamp();
		updateBarricade();
		updateRoadTrack();
		updateYellowTrack();
	}
}
