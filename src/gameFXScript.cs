/*
 * Runs the race's particle effects and two lights, with a pool of seven blast and coin particle
 * copies. Each trigger method moves a system, sets its status flag and restarts it, and ignores
 * the call while that flag is set. Update skips everything while the HUD reports a pause.
 * Otherwise it adds Time.deltaTime to each active timer and calls the matching reset once the
 * timer reaches its limit, which parks the system far to the side and clears its flag. While their
 * effect is active, the fire, yellow and blue systems follow the player car each frame; the
 * frenzy, electric, shield and magnet effects follow it while the player car script or the
 * powerups script reports their mode on. pauseFX and resumeFX pause the systems that are playing
 * and replay the ones that are paused.
 */
using UnityEngine;

public class gameFXScript : MonoBehaviour {
	
	public ParticleSystem magnetModeFX;
	public ParticleSystem shieldModeFX;
	public ParticleSystem frenzyspeedFX;
	public ParticleSystem tonSideWallFX;
	public ParticleSystem toonExplodeFX;
	public ParticleSystem electricFX;
	public ParticleSystem coinParticles;
	public ParticleSystem dustFX;
	public ParticleSystem fireFX;
	public ParticleSystem yellowFX;
	public ParticleSystem frenzyFX;
	public ParticleSystem blueFX;
	public ParticleSystem blastFX;
	public GameObject explodeFX;
	GameObject explodeFxObj;
	public Light blueLightFX;
	public Light yellowLightFX;
	
	public float fireFXTime = 3.0f;
	public float yellowFXTime = 3.0f;
	public float blastFXTime = 3.0f;
	public float blueFXTime = 3.0f;
	public float frenzyFXTime = 3.0f;
	/// <summary>
	/// Not public, so dust bursts always last 3 seconds.
	/// </summary>
	float dustFXTime = 3.0f;
	
	GameObject playerObjRef;
	GameObject ingameHudObj;
	
	Vector3 particlePos;
	Vector3 yellowparticlePos;
	Vector3 frenzyparticlePos;
	Vector3 blastParticlePos;
	
	float fireFXTimeDelta;
	float yellowFXTimeDelta;
	/// <summary>
	/// Per-slot timers and flags; index i here, in carBlastfx and in coinfxObj all describe the
	/// same pooled blast.
	/// </summary>
	float[] carblastFXTimeDelta;
	float blueFXTimeDelta;
	float frenzyFXTimeDelta;
	
	bool fireFXStatus;
	bool yellowFXStatus;
	bool[] carblastFXStatus;
	bool blueFXStatus;
	bool frenzyFXStatus;
	
	Vector3 playerCarPos;	
	
	
	ParticleSystem[] carBlastfx;
	ParticleSystem[] coinfxObj;
	
	/// <summary>
	/// Next pool slot to hand out; it cycles 0 through 6.
	/// </summary>
	int blastCounter;
	
	bool dustFXStatus;
	float dustFXTimeDelta;
	
	void Start () {
		
		// Both lights start at x = -1000, away from the scene, until a trigger or frenzy mode
		// moves them.
		blueLightFX.transform.position =  new Vector3(-1000,0,0);
		yellowLightFX.transform.position =  new Vector3(-1000,0,0);
		
		carBlastfx = new ParticleSystem[7];
		coinfxObj = new ParticleSystem[7];
		carblastFXStatus = new bool[7];
		carblastFXTimeDelta = new float[7];
		
		// Seven copies let up to seven blasts play at once, each with its own timer.
		for(int i=0;i<7;i++)
		{
			carBlastfx[i] = (ParticleSystem) (Object.Instantiate(blastFX));
			coinfxObj[i] = (ParticleSystem) (Object.Instantiate(coinParticles));
			carblastFXStatus[i] = false;
			carblastFXTimeDelta[i] = 0.0f;
		}
		
		
		
		// Each shared system emits one particle and starts at its scene position; the trigger
		// methods later move and restart them.
		fireFX.Emit( 1);
		fireFX.Play();
		
		yellowFX.Emit( 1);
		yellowFX.Play();
		
		blueFX.Emit( 1);
		blueFX.Play();
		
		frenzyFX.Emit( 1);
		frenzyFX.Play();
		
		blastFX.Emit( 1);
		blastFX.Play(true);
		
		dustFX.Emit( 1);
		dustFX.Play(true);
	}
	
	void Awake()
	{
		// Awake runs before Start and Update, so these references exist before any per-frame work.
		// ingameHudObj can stay null, and Update checks for that.
		playerObjRef = GameObject.FindGameObjectWithTag("Player");
		ingameHudObj = GameObject.FindGameObjectWithTag("ingamehud"); 
	}
	
	public void triggerFireFX(Vector3 _pos)
	{
		// Ignored while a fire burst is running; updateFireFX ends it after fireFXTime.
		if(!fireFXStatus)
		{
			fireFXStatus = true;
			fireFX.transform.position = _pos;
			fireFX.enableEmission = true;
			fireFX.Emit( 1);
			fireFX.Play();
		}
	}
	
	/// <summary>
	/// Moves a slot already handed out, for example the index returned by triggerBlastFX. The
	/// slot's coin copy follows only while frenzy mode is on, at height 1 and 8 units ahead in z.
	/// </summary>
	public void updateBlastFXPos(int _index,Vector3 _pos)
	{
        carBlastfx[_index].transform.position = _pos;
		carBlastfx[_index].enableEmission = true;
		
		explodeFX.transform.position = new Vector3(_pos.x,_pos.y,_pos.z+20);
		
        if(playerObjRef.GetComponent<playerCarScript>().getFrenzyModeStatus())
        {
            coinfxObj[_index].transform.position = new Vector3(_pos.x, 1, _pos.z + 8);
        }
	}
	
	public void resumeFX()
	{
		// Only systems that report isPaused are replayed, so systems that a reset has stopped stay
		// stopped.
		if(toonExplodeFX.isPaused)
		{
			toonExplodeFX.Play();
		}
		
		for(int i=0;i<7;i++)
		{
			if( carBlastfx[i].isPaused)
			{
				carBlastfx[i].Play();
			}
		}
		
		if(magnetModeFX.isPaused)
		{
			magnetModeFX.Play();
		}
		
		if(shieldModeFX.isPaused)
		{
			shieldModeFX.Play();
		}
		
		if(frenzyspeedFX.isPaused)
		{
			frenzyspeedFX.Play();
		}
		
		if(tonSideWallFX.isPaused)
		{
			tonSideWallFX.Play();
		}
		
		if(electricFX.isPaused)
		{
			electricFX.Play();
		}
		
		if(coinParticles.isPaused)
		{
			coinParticles.Play();
		}
		
		if(dustFX.isPaused)
		{
			dustFX.Play();
		}
		if(fireFX.isPaused)
		{
			fireFX.Play();
		}
		
		if(yellowFX.isPaused)
		{
			yellowFX.Play();
		}
		
		if(frenzyFX.isPaused)
		{
			frenzyFX.Play();
		}
		
		if( blueFX.isPaused)
		{
			blueFX.Play();
		}
		
		if(blastFX.isPaused)
		{
			blastFX.Play();
		}
	}
	
	public void pauseFX()
	{
				// Pairs with resumeFX and pauses only the systems that are playing. The timers are
				// frozen separately, because Update returns early while the HUD reports a pause.
				if(toonExplodeFX.isPlaying)
		{
			toonExplodeFX.Pause();
		}
		
		for(int i=0;i<7;i++)
		{
			if( carBlastfx[i].isPlaying)
			{
				carBlastfx[i].Pause();
			}
		}
		
		if(magnetModeFX.isPlaying)
		{
			magnetModeFX.Pause();
		}
		
		if(shieldModeFX.isPlaying)
		{
			shieldModeFX.Pause();
		}
		
		if(frenzyspeedFX.isPlaying)
		{
			frenzyspeedFX.Pause();
		}
		
		if(tonSideWallFX.isPlaying)
		{
			tonSideWallFX.Pause();
		}
		
		if(electricFX.isPlaying)
		{
			electricFX.Pause();
		}
		
		if(coinParticles.isPlaying)
		{
			coinParticles.Pause();
		}
		
		if(dustFX.isPlaying)
		{
			dustFX.Pause();
		}
		if(fireFX.isPlaying)
		{
			fireFX.Pause();
		}
		
		if(yellowFX.isPlaying)
		{
			yellowFX.Pause();
		}
		
		if(frenzyFX.isPlaying)
		{
			frenzyFX.Pause();
		}
		
		if( blueFX.isPlaying)
		{
			blueFX.Pause();
		}
		
		if(blastFX.isPlaying)
		{
			blastFX.Pause();
		}
	}
	
	/// <summary>
	/// Uses the slot at blastCounter and returns it, so the caller can move it later with
	/// updateBlastFXPos. Stop before Emit restarts a slot that is still running. After slot 6 the
	/// counter wraps to 0, so an eighth blast reuses slot 0 even if its 3 seconds have not passed,
	/// and that slot's timer starts again at zero.
	/// </summary>
	public int triggerBlastFX(Vector3 _pos)
	{
		// Captured before the counter advances, so the coin placement and the return value refer
		// to the slot used here.
		int blastCount  = blastCounter;
		carblastFXStatus[blastCounter] = true;
		carblastFXTimeDelta[blastCounter] = 0.0f;
		
		carBlastfx[blastCounter].transform.position = _pos;
		carBlastfx[blastCounter].enableEmission = true;
		carBlastfx[blastCounter].Stop();
		carBlastfx[blastCounter].Emit( 1);
		carBlastfx[blastCounter].Play();
		
		if(blastCounter >= 6)
		{
			blastCounter = 0;
		}
		else
			blastCounter ++;
		
		explodeFX.transform.position = new Vector3(_pos.x,_pos.y,_pos.z+20);
		
		// A single shared system restarted on every blast, 2 units ahead in z, so a new blast
		// moves it away from the previous one.
		toonExplodeFX.Stop();
		toonExplodeFX.Emit( 1);
		toonExplodeFX.Play();
		toonExplodeFX.transform.position = new Vector3(_pos.x,_pos.y,_pos.z+2);
		
		// The slot's coin copy is shown while frenzy mode or its buffer time is on, 1 unit up and
		// 3 ahead; resetBlastParticle parks it again.
		if(playerObjRef.GetComponent<playerCarScript>().getFrenzyModeStatus() ||
            playerObjRef.GetComponent<playerCarScript>().getFrenzyBufferTimeStatus()	)
		{
			coinfxObj[blastCount].transform.position = new Vector3(_pos.x,_pos.y+1,_pos.z+3);
		}
		return blastCount;
	}
	
	public void triggerYellowFX(Vector3 _pos)
	{
		// Ignored while a yellow burst is running; updateYellowFX ends it after yellowFXTime.
		if(!yellowFXStatus)
		{
			yellowparticlePos = _pos;
			yellowFXStatus = true;
			yellowFX.transform.position = _pos;
			yellowFX.enableEmission = true;
			yellowFX.Emit( 1);
			yellowFX.Play();
			// The yellow light follows the burst only outside frenzy mode; during frenzy it stays
			// where it was.
			if(!playerObjRef.GetComponent<playerCarScript>().getFrenzyModeStatus())
			{
				yellowLightFX.transform.position = yellowFX.transform.position;
			}
		}
	}
	
	public void triggerDustFX(Vector3 _pos)
	{
		// Same pattern as fire, but updateDustFX never moves the system, so dust stays where it
		// was triggered.
		if(!dustFXStatus)
		{
			dustFXStatus = true;
			dustFX.transform.position = _pos;
			dustFX.enableEmission = true;
			dustFX.Emit( 1);
			dustFX.Play();
			Debug.Log("DUST!!!!!");
		}
	}
	
	public void triggerBlueFX(Vector3 _pos)
	{
		if(!blueFXStatus)
		{
			particlePos = _pos;
			particlePos.y = 6;
			blueFXStatus = true;
			blueFX.transform.position = _pos;
			blueFX.enableEmission = true;
			blueFX.Emit( 1);
			blueFX.Play();
			// Outside frenzy mode the blue light marks the burst; during frenzy updateFrenzyFX
			// places that light.
			if(!playerObjRef.GetComponent<playerCarScript>().getFrenzyModeStatus())
			{
				blueLightFX.transform.position = blueFX.transform.position;
			}
		}
	}
	
	public void triggerFrenzyFX(Vector3 _pos)
	{
		// Ignored while a frenzy burst is running; resetFrenzyParticle ends it.
		if(!frenzyFXStatus)
		{
			frenzyparticlePos = _pos;
			frenzyFXStatus = true;
			frenzyFX.transform.position = _pos;
			frenzyFX.enableEmission = true;
			frenzyFX.Emit( 1);
			frenzyFX.Play();
		}
	}
	
	/// <summary>
	/// Every reset parks its system far off in x (-100 here and in the frenzy reset, -1000 in the
	/// others), stops it, turns emission off, and clears the flag and timer so the next trigger is
	/// accepted.
	/// </summary>
	public void resetFireParticle()
	{
		Vector3 newpos = new Vector3(0,0,0);
		newpos.x = -100;  
		fireFX.transform.position = newpos;
		fireFXStatus = false;
		fireFX.Stop();
		fireFX.enableEmission = false;
		fireFXTimeDelta = 0.0f;
	}
	
	public void resetBlastParticle(int _count)
	{
		Vector3 newpos = new Vector3(0,0,0);
		newpos.x = -1000;  
		carBlastfx[_count].transform.position = newpos;
		coinfxObj[_count].transform.position = newpos;
		carblastFXStatus[_count] = false;
		carBlastfx[_count].Stop();
		carBlastfx[_count].enableEmission = false;
		carblastFXTimeDelta[_count] = 0.0f;
		// Puts the yellow light back on the yellow system, which is either following the car or
		// parked at x = -1000.
		yellowLightFX.transform.position = yellowFX.transform.position;
	}
	
	public void resetYellowParticle()
	{
		Vector3 newpos = new Vector3(0,0,0);
		newpos.x = -1000;  
		yellowFX.transform.position = newpos;
		yellowFXStatus = false;
		yellowFX.Stop();
		yellowFX.enableEmission = false;
		yellowFXTimeDelta = 0.0f;
		// The system has just been parked, so the light is parked at x = -1000 with it.
		yellowLightFX.transform.position = yellowFX.transform.position;
	}
	
	public void resetDustParticle()
	{
		Vector3 newpos = new Vector3(0,0,0);
		newpos.x = -1000;  
		dustFX.transform.position = newpos;
		dustFXStatus = false;
		dustFX.Stop();
		dustFX.enableEmission = false;
		dustFXTimeDelta = 0.0f;
	}
	
	public void resetBlueParticle()
	{
		Vector3 newpos = new Vector3(0,0,0);
		newpos.x = -1000;  
		blueFX.transform.position = newpos;
		blueFXStatus = false;
		blueFX.Stop();
		blueFX.enableEmission = false;
		blueFXTimeDelta = 0.0f;
		blueLightFX.transform.position = blueFX.transform.position;
	}
	
	public void resetFrenzyParticle()
	{
		Vector3 newpos = new Vector3(0,0,0);
		newpos.x = -100;  
		frenzyFX.transform.position = newpos;
		frenzyFXStatus = false;
		frenzyFX.Stop();
		frenzyFX.enableEmission = false;
		frenzyFXTimeDelta = 0.0f;
	}
	
	/// <summary>
	/// While active, places fire 3 units above the player car each frame, finding the Player tag
	/// again each time. It ends on the first frame the timer reaches fireFXTime; at 60 frames per
	/// second with 3 seconds, that is about 180 frames.
	/// </summary>
	void updateFireFX()
	{
		if(fireFXStatus)
		{
			if(fireFXTimeDelta >= fireFXTime)
			{
				fireFXTimeDelta = 0.0f;
				fireFXStatus = false;
				resetFireParticle();
			}
			else
			{
				fireFXTimeDelta  += Time.deltaTime;
				
				playerObjRef = GameObject.FindGameObjectWithTag("Player");
				playerCarPos = playerObjRef.GetComponent<playerCarScript>().getPlayerCarPos();
				playerCarPos.y += 3.0f;
				
				fireFX.transform.position =  playerCarPos;
			}
		}
	}
	
	/// <summary>
	/// Each slot is timed on its own, so slots that were triggered at different times expire at
	/// different times.
	/// </summary>
	void updateBlastFX()
	{
		for(int i=0;i<7;i++)
		{
			if(carblastFXStatus[i])
			{
				if(carblastFXTimeDelta[i]>= blastFXTime)
				{
					carblastFXTimeDelta[i] = 0.0f;
					carblastFXStatus[i] = false;
					resetBlastParticle(i);
				}
				else
				{
					carblastFXTimeDelta[i]  += Time.deltaTime;
				}
			}
		}
	}
	
	void updateYellowFX()
	{
		if(yellowFXStatus)
		{
			if(yellowFXTimeDelta >= yellowFXTime)
			{
				yellowFXTimeDelta = 0.0f;
				yellowFXStatus = false;
				resetYellowParticle();
			}
			else
			{
				yellowFXTimeDelta  += Time.deltaTime;
				
				playerObjRef = GameObject.FindGameObjectWithTag("Player");
				playerCarPos = playerObjRef.GetComponent<playerCarScript>().getPlayerCarPos();
				// Yellow sits 1 unit above the car, lower than fire's 3.
				playerCarPos.y ++;
				
				yellowFX.transform.position =  playerCarPos;
				if(!playerObjRef.GetComponent<playerCarScript>().getFrenzyModeStatus())
				{
					yellowLightFX.transform.position = yellowFX.transform.position;
				}
			}
		}
	}
	
	void updateDustFX()
	{

		if(dustFXStatus)
		{
			if(dustFXTimeDelta >= dustFXTime)
			{
				dustFXTimeDelta = 0.0f;
				dustFXStatus = false;
				resetDustParticle();
			}
			else
			{
				dustFXTimeDelta  += Time.deltaTime;
				
			}
		}
	}
	
	Vector3 somewhere_pos;
	
	void updateBlueFX()
	{
		if(blueFXStatus)
		{
			if(blueFXTimeDelta >= blueFXTime)
			{
				blueFXTimeDelta = 0.0f;
				blueFXStatus = false;
				resetBlueParticle();
			}
			else
			{
				blueFXTimeDelta  += Time.deltaTime;
				
				// Uses the reference cached in Awake, unlike the fire and yellow updates, which
				// look up the tag again.
				playerCarPos = playerObjRef.GetComponent<playerCarScript>().getPlayerCarPos();
				playerCarPos.y ++;
				
				blueFX.transform.position =  playerCarPos;
				
				if(!playerObjRef.GetComponent<playerCarScript>().getFrenzyModeStatus())
				{
					blueLightFX.transform.position = blueFX.transform.position;
				}
			}
		}
	}
	
	bool blinkFrenzy;
	float blinkFrenzyDelta = 0.0f;
	bool showFrenzySphere;
	GameObject frenzySphereFxchild1;
	GameObject frenzySphereFxchild2;
	
	/// <summary>
	/// Bands by frenzy percentile: at 90 or below the light is steady and the blink state resets;
	/// at 97 or above it is steady; in between, for example at 93, it blinks. newPos comes from
	/// playerCarPos, the field last written by another update. Because updateElectricFX runs after
	/// this method, it holds the previous frame's car position unless fire, yellow or blue wrote it
	/// earlier this frame.
	/// </summary>
	void updateFrenzyFX()
	{
		float frenzyPerc = playerObjRef.GetComponent<playerCarScript>().getFrenzyPercentile();
		if(playerObjRef.GetComponent<playerCarScript>().getFrenzyModeStatus())
		{
			Vector3 newPos = playerCarPos;
			// The light sits at height 1.5, 1.5 units behind the car.
			newPos.y =1.5f;
			newPos.z -=1.5f;
			
			if(frenzyPerc<= 90)
			{
				blinkFrenzy = false;
				blinkFrenzyDelta = 0.0f;
				showFrenzySphere = false;
				
				blueLightFX.transform.position = newPos;
			}
			else if( frenzyPerc>= 97)
			{
				blinkFrenzy = false;
				blueLightFX.transform.position = newPos;
			}
			else
			{
				blinkFrenzy = true;
			}
			
			if(blinkFrenzy)
			{
				// Toggles once the accumulated time reaches 0.2 seconds. At 60 frames per second,
				// about 12 frames add time and the next frame flips the state, so each state lasts
				// about 13 frames.
				if(blinkFrenzyDelta >= 0.2f)
				{
					blinkFrenzyDelta = 0.0f;
					if(showFrenzySphere)
					{
						showFrenzySphere = false;
					}
					else
					{
					   showFrenzySphere = true;
					}
				}
				else
				{
					blinkFrenzyDelta  += Time.deltaTime;
				}
				
				if(showFrenzySphere)
				{
					blueLightFX.transform.position = newPos;
				}
				else
				{
					// While the sphere is hidden, the light moves to somewhere_pos instead of
					// following the car.
					blueLightFX.transform.position = somewhere_pos;
				}
			}
			// The speed effect stays at x 0 and height 3.3, 10 units ahead of the car in z.
			frenzyspeedFX.transform.position = new Vector3(0,3.3f,playerCarPos.z+10);
			
		}
		else
		{
			// Outside frenzy mode nothing moves. Only the blink flag is cleared; showFrenzySphere
			// and the blink timer keep their values.
			blinkFrenzy = false;
		}
	}
	
	void updateElectricFX()
	{
		if(playerObjRef.GetComponent<playerCarScript>().getFrenzyModeStatus())
		{
			playerCarPos = playerObjRef.GetComponent<playerCarScript>().getPlayerCarPos();
			// Height 1, 0.8 units behind the car.
			electricFX.transform.position = new Vector3(playerCarPos.x,1,playerCarPos.z  - 0.8f);
		}
	}
	
	/// <summary>
	/// Restarts the single wall system at the hit point, turned about the vertical axis by _angle
	/// degrees.
	/// </summary>
	public void triggerSideWallCollisionFX(Vector3 _pos, float _angle)
	{
		tonSideWallFX.Stop();
		tonSideWallFX.transform.rotation = Quaternion.Euler(new Vector3(0,_angle,0));
		tonSideWallFX.transform.position = _pos;
		tonSideWallFX.Emit( 1);
		tonSideWallFX.Play();
	}	
	
	void updateShieldFX()
	{
		// The powerups object is looked up by tag every frame; if it is missing, the shield effect
		// is not moved.
		GameObject powerupsModObj = GameObject.FindGameObjectWithTag("powerupsMod");
		if(powerupsModObj != null)
		{
			if(powerupsModObj.GetComponent<powerupsScript>().getShieldPowerupStatus())
			{
				playerCarPos = playerObjRef.GetComponent<playerCarScript>().getPlayerCarPos();
				shieldModeFX.transform.position = new Vector3(playerCarPos.x,playerCarPos.y +1,playerCarPos.z  - 0.5f);
			}
		}
	}
	
	void updateMagnetFX()
	{
		GameObject powerupsModObj = GameObject.FindGameObjectWithTag("powerupsMod");
		if(powerupsModObj != null)
		{
			if(powerupsModObj.GetComponent<powerupsScript>().getMagnetPowerupStatus())
			{
				playerCarPos = playerObjRef.GetComponent<playerCarScript>().getPlayerCarPos();
				magnetModeFX.transform.position = new Vector3(playerCarPos.x,playerCarPos.y + 1f,playerCarPos.z  - 0.5f);
			}
		}
	}
	void Update () 
	{
		// While paused, no timer advances and nothing follows the car; active bursts continue
		// counting once the pause ends.
		if(ingameHudObj != null && ingameHudObj.GetComponent<ingameHud>().getPauseGameStatus())
		{
			return;
		}
		// Order matters: fire, yellow and blue refresh playerCarPos before updateFrenzyFX reads
		// it.
		updateFireFX();
		updateYellowFX();
		updateBlastFX();
		updateBlueFX();
		updateFrenzyFX();
		updateDustFX();
		updateElectricFX();
		updateShieldFX();
		updateMagnetFX();
	}
}
