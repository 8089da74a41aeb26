/*
 * Creates one AI car at a fixed start point when the scene starts, then waits for the player car
 * to report that the game has started and activates the AI car's steering exactly once.
 */
using UnityEngine;

public class aiCarModuleScript : MonoBehaviour {

	public GameObject aiCar;
	GameObject aiCarObj;

	private GameObject ingamehudref;
	private GameObject playerCarObjRef;
	private bool startgamestatus;

	// Use this for initialization
	void Start () {

		init(new Vector3(-2f,0f,206f));
		playerCarObjRef = GameObject.FindGameObjectWithTag("Player");
	}

	public void init(Vector3 _pos) {
		aiCarObj = (GameObject)Instantiate(aiCar);
		aiCarObj.GetComponent<aiCarScript>().init(_pos);
	}
	
	// Update is called once per frame
	void Update () {

		if(playerCarObjRef != null){

			// The startgamestatus latch makes activation happen on the first started frame only.
			if(playerCarObjRef.GetComponent<playerCarScript>().getStartGameStatus() && !startgamestatus) {
				startgamestatus = true;

				aiCarObj.GetComponent<aiCarScript>().setActiveStatus(true);
			}
		}
	
	}
}
