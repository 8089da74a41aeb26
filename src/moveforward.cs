/*
 * Keeps the object at a z taken from a static counter shared by every instance; each enabled
 * instance adds elapsed seconds to that counter every frame until it passes 1000, and its Update
 * overrides any z given by setPos while movement is on.
 */
using UnityEngine;

public class moveforward : MonoBehaviour {
	
	private bool moveStatus = true;
	
	public static  float moveZ = 0;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(moveStatus) {
			transform.position = new Vector3(transform.position.x, transform.position.y, moveZ);
			if(moveZ <= 1000) {
				moveZ+= Time.deltaTime;
			}
		}
	}
	
	public void setLookAtPos(Vector3 _pos) {
		transform.LookAt(_pos);
	}
	
	public void setPos(Vector3 _pos) {
		transform.position = _pos;
	}
	
	public void setRotation(Quaternion _rot) {
		transform.rotation = _rot;
	}
	
	public void setMoveStatus(bool _status) {
		moveStatus = _status;
	}
}
