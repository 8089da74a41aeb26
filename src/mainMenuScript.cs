/*
 * Runs the main menu: Start prepares a button style, restores music volume, places and starts the
 * shared menu camera through loadingScript and hides the multiplier bar, then OnGUI draws a
 * screen-filling background and the ARCADE and CHALLENGE buttons each frame. Both buttons ease in
 * from off-screen left to a resting x; a click plays a sound and sends both buttons easing off to
 * the right. Once the clicked button passes 2.6 screen widths, the mode and a zero score go into
 * PlayerPrefs and loadingScript is asked to load the upgrades scene.
 */
using UnityEngine;


public class mainMenuScript : MonoBehaviour {
	
	public Texture menuBG;
	public Texture2D buttonTexture;
	
	/// <summary>
	/// Built in Start and given a font by adjustFontSizes; OnGUI draws the buttons with
	/// loadingScript.style instead.
	/// </summary>
	private GUIStyle style;
	
	private  float buttonPos_arcade = -300;
	private  float buttonPos_challenge = -300;
	
	private  bool buttonPress_arcade = false;
	private  bool buttonPress_challenge = false;
	
	// Use this for initialization
	void Start () {
		
		style = new GUIStyle();
		style.normal.background = buttonTexture;
		style.active.background = buttonTexture;
		style.hover.background = buttonTexture;
		style.active.textColor = Color.green;
		style.normal.textColor = Color.white;
		style.hover.textColor = Color.black;
		style.alignment = TextAnchor.MiddleCenter;
		
		
		GameObject goMusic = GameObject.FindGameObjectWithTag("gamemusic");
		if(null != goMusic) {
			// Brings the music object, found by tag, back to full volume.
			goMusic.audio.volume = 1;
		}
		
		
		// The menu camera and level background are static objects owned by loadingScript;
		// moveforward places and tilts the camera and lets it drift forward.
		loadingScript.menuCam.enabled = true;
		loadingScript.levelBGObj.SetActive(true);
		loadingScript.menuCam.GetComponent<moveforward>().setMoveStatus(true);
		loadingScript.menuCam.GetComponent<moveforward>().setPos(new Vector3(-0.2f, 4.0f, -17.53f));
		loadingScript.menuCam.GetComponent<moveforward>().setRotation(Quaternion.Euler(new Vector3(12.7f, 0, 0)));
		
		// Starting one screen width to the left keeps both buttons off-screen until the easing in
		// OnGUI brings them in.
		buttonPos_arcade = -Screen.width;
		buttonPos_challenge = -Screen.width;
		
		
		GameObject goMultiplier = GameObject.FindGameObjectWithTag("multiplierObj");
		if(null != goMultiplier) {
			goMultiplier.GetComponent<multiplierScript>().setShowMultiplierStatus(false);
		}
		
		adjustFontSizes();
	}
	
	private void adjustFontSizes() {
		// BIG SCREEN font
		if(Screen.width >= 640) {
			// Only screens at least 640 wide load this font; narrower screens keep the style's
			// default font and size.
			Font tempFont = (Font)Resources.Load("KOMIKAX_ 45");
			
			// For smaller screens, reduce font size
			int fontSize = 45;
			// A 800-wide screen gets size 35, while a 1080-wide or wider one gets 45.
			if(Screen.width < 1080) {
				fontSize = 35;
			}
			else {
				fontSize = 45;
			}
			
			if(null != tempFont) {
				Debug.Log("BIG SCREEN: Adjust font size to 45");
				style.font = tempFont;
				style.fontSize = fontSize;
			}
			else {
				Debug.Log("BIG SCREEN font not loaded");
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	
	/// <summary>
	/// Builds a per-platform path by cutting the last path segment off a Unity data folder and
	/// appending the filename, so the filename should begin with a slash; on Android, for example,
	/// "/x/y/files" becomes "/x/y" + filename.
	/// </summary>
	public string pathForDocumentsFile( string filename )
	{
		if ( Application.platform == RuntimePlatform.IPhonePlayer ) {
			// On iOS the last five characters of dataPath are cut, then the last slash and
			// everything after it, before appending "/Documents" and the filename; the filename
			// should start with a slash.
			string path = Application.dataPath.Substring( 0, Application.dataPath.Length - 5 );
			path = path.Substring( 0, path.LastIndexOf( '/' ) );
			path = path + "/Documents" + filename ;
			
			return path;
		}
		else if (Application.platform == RuntimePlatform.Android) {
			string path = Application.persistentDataPath;
			path = path.Substring(0, path.LastIndexOf('/'));
			return path + filename;
		}
		else {
			string path = Application.dataPath;
			path = path.Substring(0, path.LastIndexOf('/'));
			return path + filename;
		}
	}
	
	void OnGUI() {
		
		// Ratio calculation for menu background
		float ratioX = Screen.width / 1080f;
		// The ratios map a 1080 by 1920 layout onto the screen, so 1080 * ratioX is simply
		// Screen.width and the background always fills the screen.
		float ratioY = Screen.height / 1920f;
		
		
		
		GUI.DrawTexture(new Rect(0, 0, 1080f * ratioX,
			  									1920f * ratioY), menuBG);

		// Box text scales with height: a 1920-high screen gets size 64.
		GUI.skin.box.fontSize = Screen.height/30;
		
		// ARCADE, CHALLENGE button
		if(GUI.Button(new Rect(buttonPos_arcade,
			Screen.height/2 - loadingScript.blockHeight,
			loadingScript.blockWidth * 1.6f,
			loadingScript.blockHeight * 1.2f), "ARCADE", loadingScript.style)) {
			
			GameObject goFX = GameObject.FindGameObjectWithTag("gamesoundfx");
			if(null != goFX) {
				goFX.GetComponent<gameSoundFXScript>().playClickSound();
			}
			buttonPress_arcade = true;
		}
		// button movement animation
		if(buttonPress_arcade) {
			// Each frame moves a button a share of its remaining distance to 2.7 screen widths, so
			// it slows near the target; arcade uses twice the rate of challenge, and the 2.6-width
			// check fires before the target is reached.
			buttonPos_arcade += (Screen.width * 2.7f - buttonPos_arcade) *0.95f * Time.deltaTime * 2f;
			buttonPos_challenge += (Screen.width * 2.7f - buttonPos_challenge) *0.95f * Time.deltaTime * 1f;
			if(buttonPos_arcade >= Screen.width * 2.6f) {
				// load car choice
				PlayerPrefs.SetInt("State", 0); // arcade mode
				PlayerPrefs.SetInt("Score", 0);
				Debug.Log ("load upgrade scene");
				loadingScript.setBG(false, "upgradesScene",200,true);
			}
		}
		else {
			// While idle, the arcade button eases toward centeredWidth minus a quarter block at
			// rate 3, faster than challenge's rate 2, so it settles first.
			buttonPos_arcade += (loadingScript.centeredWidth - loadingScript.blockWidth/4 - buttonPos_arcade)*0.95f* Time.deltaTime * 3f;
		}

		if(GUI.Button(new Rect(buttonPos_challenge,
			Screen.height/2 + loadingScript.blockHeight,
			loadingScript.blockWidth * 1.6f,
			loadingScript.blockHeight * 1.2f), "CHALLENGE", loadingScript.style)) {
			
			GameObject goFX = GameObject.FindGameObjectWithTag("gamesoundfx");
			if(null != goFX) {
				goFX.GetComponent<gameSoundFXScript>().playClickSound();
			}
			buttonPress_challenge = true;
		}
		
		// button movement animation
		if(buttonPress_challenge) {
			buttonPos_arcade += (Screen.width * 2.7f - buttonPos_arcade)*0.95f*Time.deltaTime * 2f;
			buttonPos_challenge += (Screen.width * 2.7f - buttonPos_challenge) *0.95f * Time.deltaTime * 1f;
			if(buttonPos_challenge >= Screen.width * 2.6f) {
				// load car choice
				Debug.Log ("load challenge scene");
				// Both modes load the same scene; only the "State" value tells them apart.
				PlayerPrefs.SetInt("State", 1); // challenge mode
				PlayerPrefs.SetInt("Score", 0);
				loadingScript.setBG(false, "upgradesScene",200,true);
			}
		}
		else {
			buttonPos_challenge += (loadingScript.centeredWidth - loadingScript.blockWidth/4 - buttonPos_challenge)*0.95f* Time.deltaTime * 2f;
		}
		
		// Any loadingScript error message is shown in a 20-pixel strip across the bottom.
		if(null != loadingScript.errorMsg) {
			GUI.Box(new Rect(0, Screen.height-20, Screen.width, 20), loadingScript.errorMsg);
		}
		
	}
	
}
