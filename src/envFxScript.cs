/*
 * Holds a rain particle system, plus status, duration and position fields for fog and rain. The
 * setters, the reset methods, Start and Update all have empty bodies, so calling them changes no
 * state.
 */
using UnityEngine;

public class envFxScript : MonoBehaviour {
	public ParticleSystem rainParticle;

	
	private bool fogStatus;
	private bool rainStatus;
	
	private float fogDuration;
	private float rainDuration;
	
	private float currFogDuration;
	private float currRainDuration;
	
	private Vector3 rainPos;

	// Use this for initialization
	void Start () {
	
	}

	public void setRainStatus(bool _status, float _duration, Vector3 _pos)
	{
	}

	public void setFogStatus(bool _status, float _duration)
	{
	}

	private void resetFog()
	{
	}

	private void resetRain()
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
}
