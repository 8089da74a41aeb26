using UnityEngine;
public class achvStartScript : MonoBehaviour {

	/// <summary>
	/// Assigned from the scene; nothing here reads it.
	/// </summary>
	public GameObject achvObject;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
