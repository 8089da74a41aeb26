/*
 * Drives an AI car that follows the player's pace and dodges obstacle cars across three lanes at x
 * = -2, 0 and 2. init must run first: it spawns the model and looks up the player and obstacle
 * module by tag. After that, Update checks each lane 10 units ahead and builds a sideways steering
 * factor away from blocked lanes. The car moves forward by the player's total speed, and it is
 * held inside the outer lanes. setActiveStatus decides whether the steering factor may build up or
 * is reset every frame.
 */
using UnityEngine;

public class aiCarScript : MonoBehaviour {

	public GameObject carModel;
	public float carScale1;
	Vector3 carRotation;

	GameObject carObj;
	Vector3 carPos;
	float carAngle;

	private GameObject playerCarObjRef;
	private Vector3 playerCarPos;

	private GameObject obstacleCarModObjRef;

	private bool carUpdateStatus;

	private float xCarSpeed = 26f;
	private float diffCarSpeedIncrease = 1f;

	private float touchSpeedInc = 1f;

	private float move_x_factor;

	private int carLaneNumber = -2;

	// Use this for initialization
	void Start () {
	
	}

	public void init(Vector3 _pos) {
		carObj = (GameObject) Instantiate(carModel);

		carRotation.x = 0;
		carRotation.y = 0;
		carRotation.z = 0;

		carPos = _pos;
		carObj.transform.position = carPos;
		carObj.transform.rotation = Quaternion.Euler(carRotation.x,carRotation.y,carRotation.z);
		carObj.transform.localScale = new Vector3(carScale1,carScale1,carScale1);
		// init expects objects tagged Player (with playerCarScript) and obstaclecarMod to exist
		// already.
		playerCarObjRef = GameObject.FindGameObjectWithTag("Player");
		playerCarPos = playerCarObjRef.GetComponent<playerCarScript>().getPlayerCarPos();

		obstacleCarModObjRef = GameObject.FindGameObjectWithTag("obstaclecarMod");
	}

	public void setActiveStatus(bool _status){
		carUpdateStatus = _status;
	}

	/// <summary>
	/// 0.5 matches the first branch, so 0.5 gives -1 and 1.0 gives 1. Any x beyond ±2.5 gives 0, so
	/// 0 means outside both ranges.
	/// </summary>
	private int checkWhichLaneIsTheCar() {

		int retVal = -2;

		if(carObj.transform.position.x >= -2.5f && carObj.transform.position.x <= 0.5f) {
			retVal = -1;
		} else if (carObj.transform.position.x <= 2.5f && carObj.transform.position.x >= 0.5f) {
			retVal = 1;
		} else {
			retVal = 0;
		}
		return retVal;
	}

	// Update is called once per frame
	void Update () {

		if(carObj != null) {

			float chkCarDistFromCurrPos = 10f;

			// The probe points sit on the three lane centres, 10 units ahead of the car's current
			// z.
			Vector3 chkCenterLanePos = new Vector3(0f,0f,carObj.transform.position.z + chkCarDistFromCurrPos);
			Vector3 chkLeftLanePos = new Vector3(-2f,0f,carObj.transform.position.z + chkCarDistFromCurrPos);
			Vector3 chkRightLanePos = new Vector3(2f,0f,carObj.transform.position.z + chkCarDistFromCurrPos);

			playerCarPos = playerCarObjRef.GetComponent<playerCarScript>().getPlayerCarPos();

			bool isCenterLaneHasCarAhead = obstacleCarModObjRef.GetComponent<obstacleCarsModScript>().checkIfCarIsPresentAtPos(chkCenterLanePos);
			bool isLeftLaneHasCarAhead = obstacleCarModObjRef.GetComponent<obstacleCarsModScript>().checkIfCarIsPresentAtPos(chkLeftLanePos);
			bool isRightLaneHasCarAhead = obstacleCarModObjRef.GetComponent<obstacleCarsModScript>().checkIfCarIsPresentAtPos(chkRightLanePos);


			// Change lanes 
			
			float steerRate = 15f;
			carLaneNumber = checkWhichLaneIsTheCar();
			
			// A blocked left lane pushes the factor positive and a blocked right lane pushes it
			// negative, by deltaTime*15 per frame; after 0.5 s of blocking the factor reaches 7.5.
			if(isLeftLaneHasCarAhead) {
				Debug.Log("do something! car is ahead!! - LEFT");
				move_x_factor += (Time.deltaTime * steerRate);
			}
			
			if(isRightLaneHasCarAhead) {
				Debug.Log("do something! car is ahead!! - RIGHT");
				move_x_factor -= (Time.deltaTime * steerRate);
			}
			
			if(isCenterLaneHasCarAhead) {
				
				Debug.Log("do something! car is ahead!! - CENTER");
				
				// With the centre blocked, a blocked side adds a second push in the same
				// direction. If neither side is blocked, the car steers toward the opposite half:
				// x <= 0 goes positive.
				if(isLeftLaneHasCarAhead) {
					move_x_factor += (Time.deltaTime * steerRate);
				} else if (isRightLaneHasCarAhead) {
					move_x_factor -= (Time.deltaTime * steerRate);
				} else {
					if(carObj.transform.position.x <= 0f)
					{
						move_x_factor += (Time.deltaTime * steerRate);
					}
					else 
					{
						move_x_factor -= (Time.deltaTime * steerRate);
					}
				}
				
				
			}
			
			// Steering builds while any lane ahead is blocked, once the race has activated the car;
			// otherwise the factor resets so the car keeps its lane.
			if(!carUpdateStatus || (!isCenterLaneHasCarAhead && !isLeftLaneHasCarAhead && !isRightLaneHasCarAhead)) {
				
				move_x_factor = 0;
				
			}
		
			float totSpeed = playerCarObjRef.GetComponent<playerCarScript>().getPlayerCarTotalSpeed();

			// carPos is reused here as a per-frame offset, not a position; with deltaTime 0.02 and
			// factor 7.5, x moves 0.15.
			carPos.x = Time.deltaTime * move_x_factor;
			carPos.z = totSpeed;

			// to make sure car does not go out of the lanes and more towards another lane.

			if((carObj.transform.position.x <= -2f && carPos.x < 0) || (carObj.transform.position.x >= 2f && carPos.x > 0))
			{
				// This stops sideways motion that would carry the car past the outer lane centres,
				// while still letting it move back inward.
				carPos.x = 0;
			}
			
			carObj.transform.Translate(carPos);

			// The script's own object and the car model get the same yaw.
			transform.rotation = Quaternion.Euler(new Vector3(carRotation.x,carRotation.y + carAngle, carRotation.z));
			carObj.transform.rotation = Quaternion.Euler(new Vector3(carRotation.x,carRotation.y + carAngle, carRotation.z));

		}
	}
}
