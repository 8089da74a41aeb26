/*
 * Plays menu, race, frenzy and boss music through this object's audio component, with one instance
 * kept across scene loads. Menu and race tracks are picked at random, and their indices are stored
 * in loadingScript. Stopping frenzy, build-up or boss music goes back to the stored race track.
 * The volume is a static value copied to the audio source every frame.
 */
using UnityEngine;
public class gameMusicScript : MonoBehaviour {

	public AudioClip frenzyBuildUpaudio;
	public	AudioClip bossAudio;
	public AudioClip menuaudio1;
	public AudioClip menuaudio2;
	public AudioClip ingameaudio1;
	public AudioClip ingameaudio2;
	public AudioClip ingameaudio3;
	public AudioClip frenzyaudio;
	
	
	public static GameObject menuMusicObj;
	public static GameObject ingameMusicObj;
	
	/// <summary>
	/// Static, so a value from setVolume survives; Update writes it to the source every frame,
	/// overriding any other change.
	/// </summary>
	static float volumeVal = 0.5f;
	static gameMusicScript instance;
	AudioSource auSource1;
	bool isInPause;
	
	/// <summary>
	/// isInPause is set only when this call actually paused something, so resumeMusic never starts
	/// music that was stopped or idle.
	/// </summary>
	public void pauseMusic() {
        if (audio.isPlaying)
        {
            isInPause = true;
            audio.Pause();
        }
    }
    public void resumeMusic() {
        if (isInPause)
        {
            isInPause = false;
            audio.Play();
        }
    }
	
	void Start () 
	{
		volumeVal = 0.5f;
		menuMusicObj = new GameObject();
	}
	
	public void playFrenzyBuildUpMusic()
	{
		audio.clip = frenzyBuildUpaudio;
		audio.Play();
	}
	
	public void stopFrenzyBuildUpMusic()
	{
		playRaceTrackAgain();
	}
	
	public void playBossMusic(ulong _delay)
	{
		audio.clip = bossAudio;
		// Unity's ulong Play overload takes the delay as a sample count at 44100 Hz, not seconds.
		audio.Play(_delay);
	}
	
	public void stopBossMusic()
	{
		// Goes back to the race track only while the boss clip is the one playing.
		if(audio.isPlaying && audio.clip == bossAudio)
		{
			playRaceTrackAgain();
		}
	}
	
	public void playFrenzyMusic()
	{
		audio.clip = frenzyaudio;
		audio.Play();
	}
	
	public void stopFrenzyMusic()
	{
		playRaceTrackAgain();
	}
	
	// The race's own track, as playInGameMusic chose it, takes over again.
	void playRaceTrackAgain()
	{
		AudioClip[] tracks = { ingameaudio1, ingameaudio2, ingameaudio3 };
		// The index must be 0 to 2, as playInGameMusic sets it.
		audio.clip = tracks[loadingScript.ingameMusicId];
		audio.Play();
	}
	
	
	public void playMenuMusic( )
	{
		int musicNo  = 0;
		
		// Random.Range with ints excludes the maximum, giving 0 to 9, so each menu track has a one
		// in two chance.
		int decVal = Random.Range(0,10);
		if(decVal <5)
		{
			loadingScript.menuMusicId = 0;
		}
		else
		{
			loadingScript.menuMusicId = 1;
		}
		
		musicNo = loadingScript.menuMusicId;
		if(musicNo == 0)
		{
			audio.clip= menuaudio1;
			
			audio.Play();
		}
		if(musicNo == 1)
		{
			audio.clip= menuaudio2;
			
			audio.Play();
		}
		
		Debug.Log("play menu music "+musicNo);
	}
	
	public void stopMenuMusic()
	{
		Debug.Log("stop ingame music");
		
		if(audio.isPlaying)
		{
			audio.Stop();
		}
	}
	
	public void playInGameMusic( )
	{
		Debug.Log("play ingame music");
		int musicNo  = 0;
		
		int decVal = Random.Range(0,10);
		// Values 0 to 2 pick track 1 (30%), 3 to 7 pick track 2 (50%) and 8 or 9 pick track 3
		// (20%).
		if(decVal <3)
		{
			loadingScript.ingameMusicId = 0;
		}
		else if(decVal >= 3 && decVal <= 7)
		{
			loadingScript.ingameMusicId = 1;
		}
		else
		{
			loadingScript.ingameMusicId = 2;
		}
		
		musicNo = loadingScript.ingameMusicId;
		if(musicNo == 0)
		{
			audio.clip= ingameaudio1;
			
			// Play is called only when the source is idle.
			if(!audio.isPlaying)
				audio.Play();
		}
		if(musicNo == 1)
		{
			audio.clip= ingameaudio2;
			
			if(!audio.isPlaying)
				audio.Play();
		}
		
		if(musicNo == 2)
		{
			audio.clip= ingameaudio3;
			
			if(!audio.isPlaying)
				audio.Play();
		}
	}
	
	public void pauseInGameMusic()
	{
		Debug.Log("pause ingame music");
		
		if(audio.isPlaying)
		{
			audio.Pause();
		}
	}
	
	public void stopInGameMusic()
	{
		if(audio.isPlaying)
		{
			audio.Stop();
		}
	}
	
	public void setVolume(float _volume)
	{
		volumeVal = _volume;
	}
	
	void Awake()
	{
		// A later copy, for example from reloading a scene, destroys itself and resets the volume
		// to 0.5; the first instance keeps playing.
		if(instance)
		{
			volumeVal = 0.5f;
			Destroy(gameObject);
		}
		else
		{
			instance = this;
			DontDestroyOnLoad(this);
			Debug.Log("gamemusic object created!");
		}
	}
	
	void Update()
	{
		audio.volume = volumeVal;
	}
}
