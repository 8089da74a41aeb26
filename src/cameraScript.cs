/*
 * A Unity camera that follows a target along z while easing shared offsets toward goals set by the
 * game state. Each frame Update hands control to updatebossblowCam and returns if the boss is
 * blowing up. Otherwise it eases the ramp offset and calls updateFrenzyModeCam, then
 * updatePauseCam. Those two move frenzyTransPos, frenzyTransRot, camPauseRotAngle and the field of
 * view toward their goals. Update then builds the position from target.position plus those offsets
 * and sets the pitch, orbiting the car while camPauseStatus is set. updatePauseCam sets
 * camPauseStatus, so updateFrenzyModeCam sees the value from the previous frame.
 */
using System;
using UnityEngine;

public class cameraScript : MonoBehaviour
{
	public Transform target;						// Object to follow
	public float zDist = 20f;						// Offset distance between gameobject and camera
	public float yHeight = 10;						// Offset height between gameobject and camera
	public float camSpeed = 10;
	private GameObject playerCarObjRef;
	GameObject tracklayoutRef;

	/// <summary>
	/// Working copies of yHeight and zDist, taken in Start; these, not the public fields, feed the
	/// camera position each frame.
	/// </summary>
	private float curryHeight;
	private float currzDist;
	
	GameObject copAIRef = null;

	GameObject bossRef;
	
	public float zoomInFXVal_buildUp = 1.1f;
	public float zoomInFXVal_frenzy = 1.1f;		// ZoomIn distance effect of camera - game mode
	public float zoomInFXVal_gameover = 1.1f;		// ZoomIn distance effect of camera - game mode
	public float zoomInFXVal_nearmiss = 1.05f;		// ZoomIn distance effect of camera - game mode
	public float zoomInFXVal_touchdown = 0.7f;		// ZoomIn distance effect of camera - game mode

	public float timeTozoomInFXVal_buildUp = 5f;
	public float timeTozoomInFXVal_frenzy = 5f;		// ZoomIn distance time effect of camera - game mode
	public float timeTozoomInFXVal_gameover = 5f;		// ZoomIn distance time effect of camera - game mode
	public float timeTozoomInFXVal_nearmiss = 5f;		// ZoomIn distance time effect of camera - game mode
	public float timeTozoomInFXVal_touchdown = 5f;		// ZoomIn distance time effect of camera - game mode

	float timeToZoomIn = 5f;
	
	float zoomOutFXVal_touchDown = 15f;		// ZoomIn distance effect of camera - game mode
	
	
	private Vector3 camPos;
	private float camZoomInDelta;
	private bool triggerZoomInEffect = false;
	private bool triggerZoomInEffectFinish = false;
	private bool triggerZoomOutEffect = false;
	private bool triggerZoomOutEffectFinish = false;
	
	private bool copAIStatus = false;
	
	private Vector3 playerCarPos;
	private Vector3 targetObjPos;
	
	private float carZOffset = 0;

	/// <summary>
	/// Offset added to the camera position; every state method eases it toward its own goal with
	/// value += (goal - value) * rate * dt, so state changes blend instead of snapping.
	/// </summary>
	private Vector3 frenzyTransPos ;
	private Vector3 frenzyTransRot;

	private float bossRotAngle = 0;
	
	private Vector3 bossPos;
	
	/// <summary>
	/// Written by updatePauseCam each frame; when true, updateFrenzyModeCam returns early and
	/// Update orbits the camera around the car.
	/// </summary>
	private bool camPauseStatus = false;
	/// <summary>
	/// Yaw in degrees passed to RotateAround about the world up axis.
	/// </summary>
	private float camPauseRotAngle = 0;

	/// <summary>
	/// Ramp camera flag and its timer; once set, the ramp view is held until the timer reaches 2
	/// seconds.
	/// </summary>
	private bool rampCamStatus = false;
	private float rampCamTimer = 0;
	private bool camPauseOn = false;
	/// <summary>
	/// Eased toward 3 while a ramp is in progress; it raises the camera and pulls it back in z by
	/// the same amount.
	/// </summary>
	private float rampYOffset = 0f;
	
	
	// Use this for initialization
	void Start ()
	{
		curryHeight = yHeight;
		currzDist = zDist;
		
		copAIRef = GameObject.FindGameObjectWithTag ("copai");	
		
		camPos.z = 150f;
		
		if (playerCarObjRef == null) {
			playerCarObjRef = GameObject.FindGameObjectWithTag ("Player");
		}
		
		// Needs an object tagged Player with playerCarScript; if none is found,
		// FindGameObjectWithTag returns null and this line throws.
		playerCarPos = playerCarObjRef.GetComponent <playerCarScript> ().getPlayerCarPos ();
		
		transform.position = playerCarPos;
		
		tracklayoutRef = GameObject.FindGameObjectWithTag ("tracklayout");	
		
		bossRef = GameObject.FindGameObjectWithTag ("bossObj");	
	}
	
	/// <summary>
	/// Looks up the copai object again on every call; if it is missing, copAIStatus keeps its last
	/// value. While active, it eases curryHeight toward 16 and zDist toward 20.
	/// </summary>
	void updateCopAICamera ()
	{
		copAIRef = GameObject.FindGameObjectWithTag ("copai");	
		if (copAIRef != null) {
			copAIStatus = copAIRef.GetComponent <copAI> ().getActiveStatus ();					
		}
		
		if (copAIStatus) {
			Debug.Log ("zoomout cam ON");
			// Example: curryHeight 10, deltaTime 0.02 gives 10 + 6 * 0.4 * 0.02 = 10.048.
			curryHeight += (16.0f - curryHeight) * 0.4f * Time.deltaTime;
			zDist += (20.0f - zDist) * 0.4f * Time.deltaTime;
		}
	}
	
	/// <summary>
	/// Boss blow-up view: the FOV widens toward 80, the offsets move toward (car x, -8, 12), the
	/// pitch gains 8 degrees, and the camera orbits the boss.
	/// </summary>
	void updatebossblowCam ()
	{
		float normalFOV = 33;
		float frenzyFOV = 80;
		
		bossPos = bossRef.GetComponent<bosscarScript> ().transform.position;
		
		// Example: FOV 33 and deltaTime 0.0167 give a factor of 0.75 * 0.0167 * 2 = 0.02505, so 33
		// + 47 * 0.02505 ≈ 34.18.
		camera.fieldOfView = camera.fieldOfView + (frenzyFOV - camera.fieldOfView) * 0.75f * Time.deltaTime * 2;

		frenzyTransPos.x = frenzyTransPos.x + (playerCarPos.x - frenzyTransPos.x) * 0.75f * Time.deltaTime * 2;
		frenzyTransPos.y = frenzyTransPos.y + (-8.0f - frenzyTransPos.y) * 0.75f * Time.deltaTime * 2;
		frenzyTransPos.z = frenzyTransPos.z + (12.0f - frenzyTransPos.z) * 0.75f * Time.deltaTime * 2;
		
		frenzyTransRot.x = frenzyTransRot.x + (8.0f - frenzyTransRot.x) * 0.75f * Time.deltaTime * 2;


		// Below 70 degrees the angle grows linearly at 25 degrees per second, about 2.8 s from 0.
		// Above that it eases toward 360, a full turn that matches the unrotated view.
		if (camPauseRotAngle < 70) {
			camPauseRotAngle += Time.deltaTime * 25.0f;
		} else {
			camPauseRotAngle += (360.0f - camPauseRotAngle) * Time.deltaTime * 5.0f;			
		}

		// This refresh comes after the x goal above was computed, so that goal uses the car
		// position from the previous frame.
		playerCarPos = playerCarObjRef.GetComponent <playerCarScript> ().getPlayerCarPos ();

		camPos = target.position;	// Position of the gameobject attached to the Camera script
		camPos.x = 0 + frenzyTransPos.x;	// Offset distance between playerCarPos and camera in x co-ordinate
		// Example: target z 100, currzDist 20, frenzy z 12 and ramp 0 give 100 + (0 - 20 + 12) - 0
		// = 92.
		camPos.z = camPos.z + (targetObjPos.z - currzDist +	frenzyTransPos.z) - rampYOffset;			// Offset distance between playerCarPos and camera in z co-ordinate
		camPos.y = curryHeight + frenzyTransPos.y + rampYOffset;		// Offset height between playerCarPos and camera	
	
		transform.position = camPos;
		
		transform.rotation = Quaternion.Euler(new Vector3(28.9f + frenzyTransRot.x, 0, 0));
		// Orbits about a point 1 unit above the boss, around the world y axis.
		transform.RotateAround(new Vector3(bossPos.x, bossPos.y+1.0f, bossPos.z) , 
												new Vector3(0f, 1f, 0f), camPauseRotAngle);			
		
	}

	/// <summary>
	/// Does nothing while paused. In frenzy mode it widens the FOV toward 60, drops y toward -6,
	/// moves z toward 10 and adds 6 degrees of pitch. Otherwise it returns everything to zero and
	/// the FOV to 33, the FOV at a third of the rate (0.25 against 0.75).
	/// </summary>
	void updateFrenzyModeCam ()
	{
		float normalFOV = 33;
		float frenzyFOV = 60;
		
		if (camPauseStatus)	return;
		
		// Check to see if FrenzyMode active
		if (playerCarObjRef.GetComponent <playerCarScript>().getFrenzyModeStatus()) {	
			
			camPauseRotAngle = camPauseRotAngle + (0f - camPauseRotAngle) * 0.75f * Time.deltaTime * 2;

			frenzyTransPos.x = frenzyTransPos.x + (0f - frenzyTransPos.x) * 0.75f * Time.deltaTime * 2;
			camera.fieldOfView = camera.fieldOfView + (frenzyFOV - camera.fieldOfView) * 0.75f * Time.deltaTime * 2;
			
			frenzyTransPos.y = frenzyTransPos.y + (-6.0f - frenzyTransPos.y) * 0.75f * Time.deltaTime * 2; 
			frenzyTransPos.z = frenzyTransPos.z + (10.0f - frenzyTransPos.z) * 0.75f * Time.deltaTime * 2;
			
			frenzyTransRot.x = frenzyTransRot.x + (6.0f - frenzyTransRot.x) * 0.75f * Time.deltaTime * 2;
		} else {
			camPauseRotAngle = camPauseRotAngle + (0f - camPauseRotAngle) * 0.75f * Time.deltaTime * 2;
			
			frenzyTransPos.x = frenzyTransPos.x + (0f - frenzyTransPos.x) * 0.75f * Time.deltaTime * 2;
			camera.fieldOfView = camera.fieldOfView + (normalFOV - camera.fieldOfView) * 0.25f * Time.deltaTime * 2;
			
			frenzyTransPos.y = frenzyTransPos.y + (0f - frenzyTransPos.y) * 0.75f * Time.deltaTime * 2; 
			frenzyTransPos.z = frenzyTransPos.z + (0f - frenzyTransPos.z) * 0.75f * Time.deltaTime * 2;
			
			frenzyTransRot.x = frenzyTransRot.x + (0f - frenzyTransRot.x) * 0.75f * Time.deltaTime * 2;			
		}		
	}

	
	
	void updatePauseCam ()
	{
		float normalFOV = 33;
		float frenzyFOV = 60;

		// A ramp hit starts the ramp camera unless the game is over; while the hit status stays
		// true, the flag is set again on each frame.
		if (tracklayoutRef.GetComponent <tracklayoutScript>().getRampHitStatus() && 
			!playerCarObjRef.GetComponent <playerCarScript>().getGameOverStatus()) {
			rampCamStatus = true;
		}
		if (rampCamStatus) {
			// After 2 seconds the flag and the timer reset together, so the next ramp hit starts a
			// fresh 2-second view.
			if (rampCamTimer >= 2) {
				rampCamStatus = false;
				rampCamTimer = 0;
			} else {
				rampCamTimer += Time.deltaTime;
			}
		}
		GameObject trackgenObj = GameObject.FindGameObjectWithTag ("ingamehud");
		// Without an ingamehud object, camPauseStatus keeps its previous value.
		if (trackgenObj != null){
			if (trackgenObj.GetComponent<ingameHud> ().getPauseGameStatus () || 
				playerCarObjRef.GetComponent <playerCarScript> ().getGameOverStatus () || rampCamStatus) {	// Pause or GameOver active
			
				camPauseStatus = true;	

			} else {
				camPauseStatus = false;	
			}
		}

		if (camPauseStatus) {
			// The ramp view sits lower and further back (-12, 14) than the pause or game-over view
			// (-8, 12). Only the pause or game-over view rotates, at 10 degrees per second.
			if (rampCamStatus) {
				camera.fieldOfView = camera.fieldOfView + (frenzyFOV - camera.fieldOfView) * 0.75f * Time.deltaTime * 2;
				
				frenzyTransPos.x = frenzyTransPos.x + (playerCarPos.x - frenzyTransPos.x) * 0.75f * Time.deltaTime * 2;
				frenzyTransPos.y = frenzyTransPos.y + (-12.0f - frenzyTransPos.y) * 0.75f * Time.deltaTime * 2;
				frenzyTransPos.z = frenzyTransPos.z + (14.0f - frenzyTransPos.z) * 0.75f * Time.deltaTime * 2;
				
				frenzyTransRot.x = frenzyTransRot.x + (8.0f - frenzyTransRot.x) * 0.75f * Time.deltaTime * 2;
			} else {
				camPauseOn = true;
				camera.fieldOfView = camera.fieldOfView + (frenzyFOV - camera.fieldOfView) * 0.75f * Time.deltaTime * 2;

				frenzyTransPos.x = frenzyTransPos.x + (playerCarPos.x - frenzyTransPos.x) * 0.75f * Time.deltaTime * 2;
				frenzyTransPos.y = frenzyTransPos.y + (-8.0f - frenzyTransPos.y) * 0.75f * Time.deltaTime * 2;
				frenzyTransPos.z = frenzyTransPos.z + (12.0f - frenzyTransPos.z) * 0.75f * Time.deltaTime * 2;
				
				frenzyTransRot.x = frenzyTransRot.x + (8.0f - frenzyTransRot.x) * 0.75f * Time.deltaTime * 2;
				
				camPauseRotAngle += Time.deltaTime * 10;
			}
		} else {
			// Check to see if FrenzyMode active
			if (!playerCarObjRef.GetComponent <playerCarScript>().getFrenzyModeStatus()) {	
				
				camera.fieldOfView = camera.fieldOfView + (normalFOV - camera.fieldOfView) * 0.25f * Time.deltaTime * 2;
				
				frenzyTransPos.x = frenzyTransPos.x + (0f - frenzyTransPos.x) * 0.75f * Time.deltaTime * 2;
				frenzyTransPos.y = frenzyTransPos.y + (0f - frenzyTransPos.y) * 0.75f * Time.deltaTime * 2; 
				frenzyTransPos.z = frenzyTransPos.z + (0f - frenzyTransPos.z) * 0.75f * Time.deltaTime * 2;
				
				frenzyTransRot.x = frenzyTransRot.x + (0f - frenzyTransRot.x) * 0.75f * Time.deltaTime * 2;			
			}		
		}
	}
	void Update ()
	{
		float zoomInFXVal = zoomInFXVal_buildUp;
		// Fixed at about 1/60 s except in the macOS editor, where the real frame time is used; it
		// drives the ramp easing.
		float currentDT = 0.0167f;
		
		if (Application.platform == RuntimePlatform.OSXEditor) {
			currentDT = Time.deltaTime;
		}
		
		if (playerCarObjRef == null) {
			playerCarObjRef = GameObject.FindGameObjectWithTag ("Player");
		}
		
		// Needs the bossObj found in Start; during a blow-up, the rest of this method is skipped.
		if (bossRef.GetComponent <bosscarScript> ().getBossBlowUpStatus ()) {
			updatebossblowCam (); 
			return;
		}
		
		if (playerCarObjRef.GetComponent <playerCarScript> ().getRampInProgressStatus ()) {
			// Example: from 0 with currentDT 0.0167, the offset rises by 3 * 0.75 * 0.0167 * 4 ≈
			// 0.150 in the first frame.
			rampYOffset += (3.0f - rampYOffset) * 0.75f * currentDT * 4; 
		} else {
			rampYOffset += (0f - rampYOffset) * 0.75f * currentDT * 2; 
		}
		
		updateFrenzyModeCam ();
		updatePauseCam ();	// Pause cam
		
		carZOffset += (currentDT * 45.0f);
		
		float playerCarSpeed = playerCarObjRef.GetComponent	<playerCarScript> ().getPlayerCarTotalSpeed ();
		
		playerCarPos = playerCarObjRef.GetComponent <playerCarScript> ().getPlayerCarPos ();

        camPos = target.position;   // Position of the gameobject attached to the Camera script
		camPos.x = frenzyTransPos.x;   // Offset distance between playerCarPos and camera in x co-ordinate
		camPos.z = camPos.z + (targetObjPos.z - currzDist + frenzyTransPos.z) - rampYOffset;            // Offset distance between playerCarPos and camera in z co-ordinate
		camPos.y = curryHeight + frenzyTransPos.y + rampYOffset;        // Offset height between playerCarPos and camera	
		
		transform.position = camPos;

		
		// The pitch is the same in both branches; only a paused camera is also rotated around a
		// point 1 unit above the car.
		if (camPauseStatus) {
			transform.rotation = Quaternion.Euler(new Vector3(28.9f + frenzyTransRot.x, 0, 0));
			transform.RotateAround(new Vector3(playerCarPos.x, playerCarPos.y+1.0f, playerCarPos.z), 
		                                       new Vector3(0f, 1f, 0f), camPauseRotAngle);			
		} else {
			transform.rotation = Quaternion.Euler(new Vector3(28.9f + frenzyTransRot.x, 0, 0));
		}
	}
}
