/*
 * Builds six opaque grey colours in Start, ranging from 0.1 to 1.0 brightness, and picks the 0.8
 * grey as the current light colour; Update is empty, so nothing changes per frame.
 */
using UnityEngine;

public class daylightScript : MonoBehaviour {
	public Light directionLightRef;
	
	Color currLight;
	
	Color light_1;
	Color light_2;
	Color light_3;
	Color light_4;
	Color light_5;
	Color light_6;

	// Use this for initialization
	void Start () {
		light_1 = new Color(0.6f, 0.6f, 0.6f, 1);
		light_2 = new Color(0.8f, 0.8f, 0.8f, 1);
		light_3 = new Color(1.0f, 1.0f, 1.0f, 1);
		light_4 = new Color(0.7f, 0.7f, 0.7f, 1);
		light_5 = new Color(0.4f, 0.4f, 0.4f, 1);
		light_6 = new Color(0.1f, 0.1f, 0.1f, 1);
		currLight = light_2;
	}
	
	// Update is called once per frame
	void Update () {
	}
}
