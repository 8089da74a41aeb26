/*
 * Tracks a run of cars counted by incrementcarComboCount and, at fixed counts, plays a feedback
 * sound and fires one particle from the matching combo effect. Update then keeps all the effects
 * above and ahead of the player car for three seconds, but only while tracking is on.
 * resetComboSystem clears the counters, and getComboCount reports how many thresholds have been
 * reached.
 */
using UnityEngine;

public class comboScript : MonoBehaviour {
	public AudioClip feedbackaudio;

	public ParticleSystem bossDefeatedFX;

	public ParticleSystem junkieFX;
	public ParticleSystem havocFX;
	public ParticleSystem slayerFX;
	public ParticleSystem slaughterFX;
	public ParticleSystem maniacFX;
	public ParticleSystem monsterFX;
	public ParticleSystem rampageFX;
	public ParticleSystem stampedeFX;

	/// <summary>
	/// Cars counted since the last reset; only the exact values 5, 10, 15, 20, 25, 30, 40 and 50
	/// trigger anything.
	/// </summary>
	private int carComboCount;
	private bool showComboFXStatus;
	private int comboIndex;
	/// <summary>
	/// Number of thresholds passed, so after 12 cars it is 2.
	/// </summary>
	private int comboCount;
	private bool comboTrackStatus;
	private float comboTimer;
	private float pitchVal = 0.6f;
	private float comboMaxTime = 3.0f;
	private float showComboFXTimer;

	private GameObject playerCarObjRef;
	private Vector3 comboFXPos;

	// Use this for initialization
	void Start () 
	{
		// Update reads this object's playerCarScript position whenever an effect is showing, so a
		// Player-tagged object with that component must exist by then.
		playerCarObjRef = GameObject.FindGameObjectWithTag("Player");
	}

	public int getComboCount()
	{
		return comboCount;
	}

	private void playFeedbackAudio()
	{
		// Plays through this object's own audio source, so an AudioSource component must be
		// attached.
		audio.PlayOneShot(feedbackaudio);
	}

	public void incrementcarComboCount()
	{
		carComboCount++;
		comboTrackStatus = true;
		comboTimer = 0f;

		// Each threshold stops its system, emits one particle, restarts it and restarts the
		// three-second display timer; counts above 50 add nothing.
		if(carComboCount == 5)
		{
			playFeedbackAudio();
			showComboFXTimer = 0.0f;
			showComboFXStatus = true;

			junkieFX.Stop();
			junkieFX.Emit(1);
			junkieFX.Play();

			comboCount++;
		}
		if(carComboCount == 10)
		{
			playFeedbackAudio();
			showComboFXTimer = 0.0f;
			showComboFXStatus = true;

			havocFX.Stop();
			havocFX.Emit(1);
			havocFX.Play();

			comboCount++;
		}
		if(carComboCount == 15)
		{
			playFeedbackAudio();
			showComboFXTimer = 0.0f;
			showComboFXStatus = true;

			slayerFX.Stop();
			slayerFX.Emit(1);
			slayerFX.Play();

			comboCount++;
		}
		if(carComboCount == 20)
		{
			playFeedbackAudio();
			showComboFXTimer = 0.0f;
			showComboFXStatus = true;

			slaughterFX.Stop();
			slaughterFX.Emit(1);
			slaughterFX.Play();

			comboCount++;
		}
		if(carComboCount == 25)
		{
			playFeedbackAudio();
			showComboFXTimer = 0.0f;
			showComboFXStatus = true;

			maniacFX.Stop();
			maniacFX.Emit(1);
			maniacFX.Play();

			comboCount++;
		}
		if(carComboCount == 30)
		{
			playFeedbackAudio();
			showComboFXTimer = 0.0f;
			showComboFXStatus = true;

			monsterFX.Stop();
			monsterFX.Emit(1);
			monsterFX.Play();

			comboCount++;
		}
		if(carComboCount == 40)
		{
			playFeedbackAudio();
			showComboFXTimer = 0.0f;
			showComboFXStatus = true;

			rampageFX.Stop();
			rampageFX.Emit(1);
			rampageFX.Play();

			comboCount++;
		}
		if(carComboCount == 50)
		{
			playFeedbackAudio();
			showComboFXTimer = 0.0f;
			showComboFXStatus = true;

			stampedeFX.Stop();
			stampedeFX.Emit(1);
			stampedeFX.Play();

			comboCount++;
		}
	}

	public void resetComboSystem()
	{
		pitchVal = 0.6f;
		comboTrackStatus = false;
		comboTimer = 0f;
		carComboCount = 0;
		showComboFXTimer = 0.0f;
		showComboFXStatus = false;
		comboCount = 0;
	}

	public void setComboTrackingStatus(bool _status)
	{
		comboTrackStatus = _status;
	}

	// Update is called once per frame
	void Update ()
	{
		// Turning tracking off freezes the display timer, so an effect that is showing resumes
		// where it stopped when tracking comes back on.
		if(comboTrackStatus == true)
		{
			if(showComboFXStatus == true)
			{
				if(showComboFXTimer >= 3.0f)
				{
					showComboFXTimer = 0.0f;
					showComboFXStatus = false;
				}
				else
				{
					showComboFXTimer += Time.deltaTime;

					// Example: a player car at (2, 0, 100) puts all eight effects at (0, 3, 105),
					// centred on the road whatever lane the car is in.
					comboFXPos = playerCarObjRef.GetComponent<playerCarScript>().getPlayerCarPos();
					comboFXPos.x = 0.0f;
					comboFXPos.y += 3;
					comboFXPos.z += 5;

					junkieFX.transform.position	= comboFXPos;
					havocFX.transform.position	= comboFXPos;
					slayerFX.transform.position	= comboFXPos;
					slaughterFX.transform.position	= comboFXPos;
					maniacFX.transform.position	= comboFXPos;
					monsterFX.transform.position	= comboFXPos;
					rampageFX.transform.position	= comboFXPos;
					stampedeFX.transform.position	= comboFXPos;
				}
			}
		}
	}
}
