/*
 * Keeps one persistent sound-effect player that other scripts call to play named clips on this
 * object's AudioSource. Awake keeps the first instance across scene loads and destroys any later
 * copies.
 */
using UnityEngine;

public class gameSoundFXScript : MonoBehaviour {
	public AudioClip cutscene1audio;
	public AudioClip cutscene2audio;
	public AudioClip cutscene3audio;
	public AudioClip nearmissaudio;
	public AudioClip rampaudio;
	public AudioClip achvaudio;
	public AudioClip pickupaudio;
	public AudioClip scoreaddaudio;
	public AudioClip clickaudio;
	public AudioClip transitionaudio;
	private static gameSoundFXScript instance;
	
	// Use this for initialization
	void Start () {
	
	}

	void Awake()
	{
		// Any later copy destroys its own GameObject and returns before replacing the stored
		// instance.
		if(instance)
		{
			Destroy(gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(this);
		Debug.Log("gamesoundfx object created!");
	}
	public void playCutscene1Sound()
	{
		// Assigning audio.clip only records the last clip. PlayOneShot plays the clip passed to
		// it.
		audio.clip = cutscene1audio;
		audio.PlayOneShot (cutscene1audio);
	}
	public void playCutscene2Sound()
	{
		audio.clip = cutscene2audio;
		audio.PlayOneShot (cutscene2audio);
	}
	public void playCutscene3Sound()
	{
		audio.clip = cutscene3audio;
		audio.PlayOneShot (cutscene3audio);
	}
	public void playNearMissSound()
	{
		audio.clip = nearmissaudio;
		audio.PlayOneShot (nearmissaudio);
	}
	public void playRampSound()
	{
		audio.clip = rampaudio;
		audio.PlayOneShot (rampaudio);
	}
	public void playAchvSound()
	{
		// Resets pitch, since playClickSound changes it.
		audio.pitch = 1.0f;
		audio.clip = achvaudio;
		// Skipped whenever audio.isPlaying reports true, so rapid repeats can be dropped.
		if (!audio.isPlaying)
		{
			audio.PlayOneShot(achvaudio);
		}
	}
	public void playPickupSound()
	{
		audio.clip = pickupaudio;
		if (!audio.isPlaying)
		{
			audio.PlayOneShot(pickupaudio);
		}
	}
	public void playScoreAddSound()
	{
		
		audio.clip = scoreaddaudio;
		if (!audio.isPlaying)
		{
			audio.PlayOneShot(scoreaddaudio);
		}
	}
	public void playClickSound()
	{
		// Random.Range(0.5f, 1f) puts the pitch between 1.0 and 1.5. The volume of 0.5 stays on
		// the source after this call.
		audio.pitch=0.5f+Random.Range(0.5f,1f);
		audio.volume = 0.5f;
		audio.clip = clickaudio;
		if (!audio.isPlaying)
		{
			audio.PlayOneShot(clickaudio);
		}
		audio.pitch = 1.0f;
	}
	public void playTransitionSound()
	{
		audio.clip = transitionaudio;
		audio.PlayOneShot (transitionaudio);
	}
	// Update is called once per frame
	void Update () {
	
	}
}
