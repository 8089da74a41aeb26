using UnityEngine;

public class localScoreScript : MonoBehaviour {
	
	// User Score text
	public GameObject text3d_score;
	public GameObject text3d_name;
	
	private Vector3 textPos;
	
	
	// Use this for initialization
	void Start () {
	
	}
	
	/// <summary>
	/// Places the name and score labels at the x and z of _pos but at fixed heights 2.6 and 2, so
	/// the y of _pos is kept only in textPos.
	/// </summary>
	public void setLocalScorePosition(Vector3 _pos, int _score, string _name) {
		
		// update position
		Vector3 labelPos = _pos;
		textPos = labelPos;
		labelPos.y = 2.6f;
		
		// update name
		TextMesh mesh_name = text3d_name.GetComponent<TextMesh>();
		mesh_name.text = _name;
		text3d_name.transform.position = labelPos;
		
		// update score
		labelPos.y = 2f;
		TextMesh mesh = text3d_score.GetComponent<TextMesh>();
		// Concatenating with an empty string turns the int score into text.
		mesh.text = ""+_score;
		text3d_score.transform.position = labelPos;
	}
	
	// Update is called once per frame
	void Update () {
	}
}
