/*
 * Drives a chasing car that weaves through traffic along a ring of 20 lane waypoints. Each frame,
 * once the car is activated and the game has started, Update refreshes the player position.
 * makeWayPoints then moves every waypoint to a free lane and regularly writes a new one ahead of
 * the chaser, and updateSwitchLane steers the chaser toward the current waypoint. getFreeLanePos
 * asks the obstacle manager which of three lanes, at x = 0, 2 and -2, are occupied. Coloured
 * marker objects show the waypoints and the blocked lanes.
 */
using UnityEngine;

public class copAI : MonoBehaviour {
	public GameObject copCarPrefab;
	public GameObject targetPrefab;

	/// <summary>
	/// Lane markers: slots 0 to 2 show occupied middle, right and left lanes, and slot 3 is the
	/// green one created last.
	/// </summary>
	GameObject[] cubesObj;
	GameObject copCar;
	GameObject obstacleCarModRef;
	GameObject playerCarRef;
	Vector3 playerCarPos;

	GameObject[] wayPointsObj;
	/// <summary>
	/// Ring buffer; currWayPoint is the slot written next and gotoWayPoint the slot the chaser is
	/// heading to, both wrapping from 19 back to 0.
	/// </summary>
	Vector3[] wayPoints;
	int currWayPoint;
	
	Vector3 freeLanePos;
	int totalWayPoints = 20;
	Vector3 middlePos;
	Vector3 leftPos;
	Vector3 rightPos;
	bool middleStatus;
	bool leftStatus;
	bool rightStatus;
	
	bool copCarActiveStatus;
	
	float carSpeed = 10.0f;
	
	bool switchLaneInProgress;
	Vector3 newCarPos;
	Vector3 switchLanePos;
	Vector3 gotoSwitchLanePos;
	int gotoWayPoint;
	
	bool makeWayPointStatus;
	float wayPointTimer;
	Vector3 wayPointLeadPos;

	// Use this for initialization
	void Start () {
		// The chaser spawns at half scale far down the road at z = 300 and stays idle until
		// setCopCarActiveStatus(true) is called.
		copCar = (GameObject) Instantiate(copCarPrefab);
		copCar.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
		copCar.transform.position = new Vector3(0, 0, 300);

		obstacleCarModRef = GameObject.FindGameObjectWithTag("obstaclecarMod");
		playerCarRef = GameObject.FindGameObjectWithTag("Player");

		targetPrefab.renderer.material.color = Color.blue;
		cubesObj = new GameObject[4];
		for(int i = 0; i < 3; i++)
		{
			cubesObj[i] = (GameObject) Instantiate(targetPrefab);
			cubesObj[i].renderer.material.color = Color.cyan;
		}
		cubesObj[3] = (GameObject) Instantiate(targetPrefab);
		cubesObj[3].renderer.material.color = Color.green;

		wayPointsObj = new GameObject[totalWayPoints];
		for(int i = 0; i < totalWayPoints; i++)
		{
			wayPointsObj[i] = (GameObject) Instantiate(targetPrefab);
			wayPointsObj[i].renderer.material.color = Color.white;
		}
		wayPoints = new Vector3[totalWayPoints];
		currWayPoint = 0;
		wayPointLeadPos = copCar.transform.position;

		copCarActiveStatus = false;
	}

	private void resetCopCar()
	{
		if(playerCarRef != null)
		{
			playerCarPos = playerCarRef.GetComponent<playerCarScript>().getPlayerCarPos();
		}

		// Places the chaser 60 units behind the player in the same lane; if no player object was
		// found, the last cached player position is used.
		copCar.transform.position = new Vector3(playerCarPos.x, 0, (playerCarPos.z - 60));
		for(int i = 0; i < totalWayPoints; i++)
		{
			wayPoints[i] = Vector3.zero;
			wayPointsObj[i].transform.position = wayPoints[i];
		}
		currWayPoint = 0;
		wayPointLeadPos = copCar.transform.position;
		copCarActiveStatus = false;
	}

	private Vector3 getFreeLanePos(Vector3 _pos, float _offset)
	{
		float offset = _offset;

		middlePos = new Vector3(0, _pos.y, (_pos.z + offset));
		middleStatus = obstacleCarModRef.GetComponent<obstacleCarsModScript>().checkIfCarIsPresentAtPos(middlePos);

		rightPos = new Vector3(2, _pos.y, (_pos.z + offset));
		rightStatus = obstacleCarModRef.GetComponent<obstacleCarsModScript>().checkIfCarIsPresentAtPos(rightPos);

		leftPos = new Vector3(-2, _pos.y, (_pos.z + offset));
		leftStatus = obstacleCarModRef.GetComponent<obstacleCarsModScript>().checkIfCarIsPresentAtPos(leftPos);

		// The order of preference is middle, then right, then left; if all three lanes are
		// blocked, the middle lane is returned anyway. Example: with the middle blocked and the
		// right free at z = 50, the result is (2, y, 50).
		if(!middleStatus)
			freeLanePos = middlePos;
		else if(!rightStatus)
			freeLanePos = rightPos;
		else if(!leftStatus)
			freeLanePos = leftPos;
		else
		{
			freeLanePos = middlePos;
			Debug.Log("!!!!!!No Lane FREE");
		}

		// Blocked lanes get a marker; the markers of free lanes are parked off to the side at x =
		// -100.
		if(middleStatus)
			cubesObj[0].transform.position = middlePos;
		else cubesObj[0].transform.position = new Vector3(-100, 0, 0);

		if(rightStatus)
			cubesObj[1].transform.position = rightPos;
		else cubesObj[1].transform.position = new Vector3(-100, 0, 0);

		if(leftStatus)
			cubesObj[2].transform.position = leftPos;
		else cubesObj[2].transform.position = new Vector3(-100, 0, 0);
		
		return freeLanePos;
	}

	public bool getActiveStatus()
	{
		return copCarActiveStatus;
	}

	public void setCopCarActiveStatus(bool _status)
	{
		copCarActiveStatus = _status;
	}

	private void gotoFreeLane(Vector3 _pos)
	{
		float zdist = copCar.transform.position.z - playerCarPos.z;
		// Speed in units per second: 10 while the chaser is 20 or more ahead of the player, 28
		// when it is less than 20 ahead, and 40 at 15 or less, including when it is behind.
		// MoveTowards never overshoots the target.
		if(copCar.transform.position.z >= (playerCarPos.z  + 20))
		{
			copCar.transform.position = Vector3.MoveTowards(copCar.transform.position, _pos, (Time.deltaTime * 10));
		}
		else
		{
			float speed = (Time.deltaTime * 28);
			
			if(copCar.transform.position.z <= (playerCarPos.z + 15))
			{
				speed = (Time.deltaTime * 40);
			}
			
			copCar.transform.position = Vector3.MoveTowards(copCar.transform.position, _pos, speed);
		}
	}

	
	private void moveCar()
	{
		float dist = Vector3.Distance(playerCarPos, copCar.transform.position);
		if(dist >= 10)
		{
			carSpeed = (Time.deltaTime * 10);
		}
		else
		{
			carSpeed = (Time.deltaTime * 30);
		}
		
		newCarPos = copCar.transform.position;
		newCarPos.z += carSpeed;
		copCar.transform.position = newCarPos;
	}


	private void makeWayPoints()
	{
		if(!playerCarRef.GetComponent<playerCarScript>().getStartGameStatus())
		{
			return;
		}

		// Re-checks every stored waypoint each frame at its own z, so a waypoint whose lane has
		// become blocked jumps to a free lane.
		for(int i = 0; i < totalWayPoints; i++)
		{
			wayPoints[i] = getFreeLanePos(wayPoints[i], 0.0f);
			wayPointsObj[i].transform.position = wayPoints[i];
		}

		if(makeWayPointStatus == false)
		{
			makeWayPointStatus = true;

			// The lane is chosen at the previous lead z before the lead moves to 40 units past the
			// chaser, so each new waypoint sits at the lead point set by the previous write.
			switchLanePos = getFreeLanePos(wayPointLeadPos, 0.0f);

			wayPointLeadPos.z = copCar.transform.position.z + 40;
			wayPoints[currWayPoint] = switchLanePos;
			wayPointsObj[currWayPoint].transform.position = wayPoints[currWayPoint];
		}

		if(makeWayPointStatus == true)
		{
			// A new waypoint is written about every 0.1 seconds plus a frame, because the write
			// frame already adds its own deltaTime.
			if(wayPointTimer >= (0.1f))
			{
				wayPointTimer = 0.0f;
				makeWayPointStatus = false;
				if(currWayPoint >= (totalWayPoints -1))
					currWayPoint = 0;
				else currWayPoint ++;
			}
			else 
			{
				wayPointTimer += Time.deltaTime;
			}
		}
	}

	private int getNextWayPointIndex()
	{
		int currIndex = gotoWayPoint;
		int retIndex = 0;
		// Returns the last slot from gotoWayPoint onward whose lane differs from the lane at
		// gotoWayPoint, or 0 if there is none. Example: lanes 0, 2, 0 in slots 17 to 19 with
		// gotoWayPoint 17 give 18.
		for(int i = gotoWayPoint; i < totalWayPoints; i++)
		{
			if(wayPoints[currIndex].x != wayPoints[i].x)
			{
				retIndex = i;
			}
		}

		return retIndex;
	}

	private void updateSwitchLane()
	{
		if(!switchLaneInProgress)
		{
			gotoSwitchLanePos = wayPoints[getNextWayPointIndex()];
			switchLaneInProgress = true;
		}

		if(switchLaneInProgress)
		{
			float dist = Vector3.Distance(wayPoints[gotoWayPoint], copCar.transform.position);
			// Within one unit of the waypoint, the chaser moves on to the next slot, wrapping
			// after 19.
			if(dist <= 1.0f)
			{
				switchLaneInProgress = false;
				if(gotoWayPoint >= (totalWayPoints -1))
					gotoWayPoint = 0;
				else gotoWayPoint ++;
			}
		}


		gotoFreeLane(wayPoints[gotoWayPoint]);
		// Keeps this object on the chaser car.
		transform.position = copCar.transform.position;
		targetPrefab.transform.position = switchLanePos;
	}

	// Update is called once per frame
	void Update () {
		if(!copCarActiveStatus)
		{
			return;
		}

		// Both checks must pass before anything moves. The player position is refreshed before the
		// waypoints are built, so gotoFreeLane picks its speed from this frame's position.
		if(!playerCarRef.GetComponent<playerCarScript>().getStartGameStatus())
		{
			return;
		}

		if(playerCarRef != null)
		{
			playerCarPos = playerCarRef.GetComponent<playerCarScript>().getPlayerCarPos();
		}

		makeWayPoints();
		updateSwitchLane();
	}
}
