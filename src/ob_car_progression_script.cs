/*
 * Gives fixed spawn positions for three car patterns, all at y 0 and z 30: one car at x 0, two at
 * x -2 and 2, or three at -2, 0 and 2. Pattern indexes run 0 to 2 while the method names count 1
 * to 3. getPatternNumCars returns the car count for an index, and getTypePattern returns type 0
 * for every pattern.
 */
using UnityEngine;

public class ob_car_progression_script : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	// ==========
	
	public Vector3 getPosForPattern1() {
		Vector3 pos;
		pos.x = 0;
		pos.y = 0;
		pos.z = 30;
		return pos;
	}
	
	public Vector3 getPos1ForPattern2() {
		Vector3 pos;
		pos.x = -2;
		pos.y = 0;
		pos.z = 30;
		return pos;
	}
	
	public Vector3 getPos2ForPattern2() {
		Vector3 pos;
		pos.x = 2;
		pos.y = 0;
		pos.z = 30;
		return pos;
	}
	
	public Vector3 getPos1ForPattern3() {
		Vector3 pos;
		pos.x = -2;
		pos.y = 0;
		pos.z = 30;
		return pos;
	}
	public Vector3 getPos2ForPattern3() {
		Vector3 pos;
		pos.x = 0;
		pos.y = 0;
		pos.z = 30;
		return pos;
	}
	public Vector3 getPos3ForPattern3() {
		Vector3 pos;
		pos.x = 2;
		pos.y = 0;
		pos.z = 30;
		return pos;
	}

	private int getTypeForPattern1() {
		return 0;
	}
	
	private int getTypeForPattern2() {
		return 0;
	}
	
	private int getTypeForPattern3() {
		return 0;
	}
	

	/// <summary>
	/// Index 0, 1 and 2 map to the Pattern1, Pattern2 and Pattern3 helpers; any other index keeps
	/// type 0.
	/// </summary>
	public int getTypePattern(int patternNum) {
		
		int type = 0;
		
		switch(patternNum) {
		case 0:
			type = getTypeForPattern1();
			break;
		case 1:
			type = getTypeForPattern2();
			break;
		case 2:
			type = getTypeForPattern3();
			break;
		default:
			break;
		}
		
		return type;
	}
	
	public int getPatternNumCars(int patternNum) {
		switch(patternNum) {
		case 0:
			return 1;
		case 1:
			return 2;
		case 2:
			return 3;
		default:
			// An unknown index falls back to a one-car pattern.
			return 1;
		}
	}
}
