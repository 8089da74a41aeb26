/*
 * A Unity IMGUI screen that lists challenge notifications held in static fields of loadingScript.
 * Each row where the player lost gets a Revenge button that stores that opponent's data in
 * PlayerPrefs and loads the upgrades scene. Start builds the button and text styles, picks
 * divFactor from the screen DPI and calls adjustFontSizes, which may switch to a larger font.
 * Update scrolls the list with touch drags, and OnGUI draws the background, the scroll list and a
 * back control that returns to the home scene.
 */
using UnityEngine;

public class challengeLogScript : MonoBehaviour
{
	public Texture menuBG;
	public Texture backIcon;
	public Texture2D greyPanel, buttonTexture;

	public Font smallFont;
	GUIStyle style;
	GUIStyle styleText;
	GUIStyle greenstyleText;
	GUIStyle redstyleText;
	GUIStyle yellowstyleText;
	
	Vector2 scrollPosition;
	
	int scrollY;
	/// <summary>
	/// Starts at -1 so the first Escape press is never mistaken for one already handled in the same
	/// frame.
	/// </summary>
	int escapeFrame = -1;
	float divFactor;
	int startY;
	int endY;

	/// <summary>
	/// Scale factors against a 1080 by 1920 layout, read once when the component is constructed.
	/// </summary>
	float _ratioW = Screen.width / 1080f;
	float _ratioH = Screen.height / 1920f;


	void Start ()
	{
		// The currency bar is turned on here and off at the end of Start; the back actions turn it
		// on again.
		loadingScript.setCurrencyBarShowStatus(true);
		loadingScript.menuCam.enabled = true;

		if (loadingScript.levelBGObj != null){
			loadingScript.levelBGObj.SetActive (true);
		}

		loadingScript.menuCam.GetComponent <moveforward>().setMoveStatus(true);

		loadingScript.menuCam.GetComponent <moveforward>().setRotation (Quaternion.Euler (new Vector3 (12.7f, 0, 0)));		
		
		style = new GUIStyle ();
		style.normal.background = buttonTexture;
		style.active.background = buttonTexture;
		style.hover.background = buttonTexture;		
		style.active.textColor = Color.green;
		style.normal.textColor = Color.white;
		style.hover.textColor = Color.black;
		style.alignment = TextAnchor.MiddleCenter;
		style.wordWrap = true;
		style.font = smallFont;
		
		styleText = new GUIStyle ();
		styleText.normal.textColor = Color.white;
		styleText.alignment = TextAnchor.MiddleLeft;
		styleText.wordWrap = true;
		styleText.font = smallFont;		
		
		greenstyleText = new GUIStyle ();
		greenstyleText.normal.textColor = Color.green;
		greenstyleText.alignment = TextAnchor.MiddleLeft;
		greenstyleText.wordWrap = true;
		greenstyleText.font = smallFont;		
		
		redstyleText = new GUIStyle ();
		redstyleText.normal.textColor = Color.red;
		redstyleText.alignment = TextAnchor.MiddleLeft;
		redstyleText.wordWrap = true;
		redstyleText.font = smallFont;
		
		yellowstyleText = new GUIStyle ();
		yellowstyleText.normal.textColor = Color.yellow;
		yellowstyleText.alignment = TextAnchor.MiddleLeft;
		yellowstyleText.wordWrap = true;
		yellowstyleText.font = smallFont;		
		
		scrollPosition = Vector2.zero;
		
		// divFactor sets how far the Revenge button sits from the right edge. With blockWidth 300
		// the offset is 250 above 400 dpi, about 167 between 200 and 400 dpi, and 200 otherwise.
		if (Screen.dpi > 400) {		// IPhone 6 plus+, IPhone 6+, IPad Mini,
			divFactor = 1.2f;
		} else if (Screen.dpi > 200) {		// IPhone 6,
			divFactor = 1.8f;
		} else {
			divFactor = 1.5f;
		}	
		
		adjustFontSizes ();
		
		loadingScript.setCurrencyBarShowStatus(false);
	}

	/// <summary>
	/// Only screens at least 640 wide change fonts: text is size 20 below 1080 wide and 30 from
	/// 1080 up, with the heading 10 larger. If the resource fails to load, the styles keep
	/// smallFont.
	/// </summary>
	void adjustFontSizes () {
		if (Screen.width >= 640) {
			Font font = (Font)Resources.Load ("KOMIKAX_ 45");
			int textSize = 45;
			if (Screen.width < 1080) {
				textSize = 20;
			} else {
				textSize = 30;
			}
			if (font != null) {
				Debug.Log ("challengelog - BIG SCREEN: Adjust font size to 45");
				style.font = font;
				style.fontSize = textSize;
				styleText.font = font;
				greenstyleText.font = font;
				redstyleText.font = font;
				yellowstyleText.font = font;
				styleText.fontSize = textSize;
				greenstyleText.fontSize = textSize;
				redstyleText.fontSize = textSize;
				yellowstyleText.fontSize = textSize+10;
			} else {
				Debug.Log ("challengelog - BIG SCREEN font not loaded");
			}
		}
	}
	void Update ()
	{
		if (Input.touchCount > 0) {
			foreach (Touch touch in Input.touches) {
				if (touch.phase == TouchPhase.Moved) {
					// Every moving touch adds to the scroll offset, scaled by deltaTime * 50,
					// about 0.83 at 60 fps.
					scrollPosition.y += touch.deltaPosition.y * (Time.deltaTime*50);
				}
			}
		}

	}
	void OnGUI ()
	{
		GUI.DrawTexture (new Rect (0, 0, 1080*_ratioW, 1920*_ratioH), menuBG);
		GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), greyPanel);		
		
		GUI.Label (new Rect (Screen.width/2 - loadingScript.blockWidth, Screen.height/4.5f, loadingScript.blockWidth*2, loadingScript.blockHeight/2), "Notifications:", yellowstyleText);		
		
		// The content is (notifications + 1) rows of blockWidth/3 each, and row i is drawn at (i +
		// 1) * blockWidth/3.
		scrollPosition = GUI.BeginScrollView (new Rect (loadingScript.blockWidth/3, Screen.height/4 + loadingScript.blockWidth/3, Screen.width - loadingScript.blockWidth/2, Screen.height/2), 
													scrollPosition, new Rect (0, loadingScript.blockWidth/3, Screen.width - loadingScript.blockWidth/2, (loadingScript.notifications+1) * (loadingScript.blockWidth/3)));
		for (int i=0;i<loadingScript.notifications;i++) {	
			// A positive xp means the player won that challenge; any other value shows a loss with
			// a Revenge button. xp, opponent_name, opponent_id and opponent_score are indexed up
			// to notifications - 1.
			if (loadingScript.xp[i] > 0) {
				GUI.Label (new Rect (10, (i+1) * (loadingScript.blockWidth/3) - loadingScript.blockWidth/15, loadingScript.blockWidth*4, loadingScript.blockHeight/2), loadingScript.opponent_name[i  ] + " lost.", styleText);	
				GUI.Label (new Rect (10, (i+1) * (loadingScript.blockWidth/3) + loadingScript.blockWidth/15, loadingScript.blockWidth*4, loadingScript.blockHeight/2), " You won ", styleText);	
				GUI.Label (new Rect (10 + loadingScript.blockWidth/1.8f, (i+1) * (loadingScript.blockWidth/3) + loadingScript.blockWidth/15, loadingScript.blockWidth*4, loadingScript.blockHeight/2), loadingScript.xp[i] + " XP.", greenstyleText);	
			} else {
				GUI.Label (new Rect (10, (i+1) * (loadingScript.blockWidth/3) - loadingScript.blockWidth/15, loadingScript.blockWidth*4, loadingScript.blockHeight/2), loadingScript.opponent_name[i] + " won,", styleText);	
				GUI.Label (new Rect (10, (i+1) * (loadingScript.blockWidth/3) + loadingScript.blockWidth/15, loadingScript.blockWidth*4, loadingScript.blockHeight/2), "and looted ", styleText);	
				GUI.Label (new Rect (10 + loadingScript.blockWidth/1.5f, (i+1) * (loadingScript.blockWidth/3) + loadingScript.blockWidth/15, loadingScript.blockWidth*4, loadingScript.blockHeight/2), loadingScript.xp[i] + " XP.", redstyleText);	
				if (GUI.Button (new Rect (Screen.width - 120 - loadingScript.blockWidth/divFactor, (i+1) * (loadingScript.blockWidth/3), loadingScript.blockWidth/2, loadingScript.blockHeight/2), "Revenge", style)) {
					GameObject soundFXObj = GameObject.FindGameObjectWithTag ("gamesoundfx");
					if (soundFXObj != null) {
						soundFXObj.GetComponent <gameSoundFXScript>().playClickSound();
					}
					// These keys are written before the scene change so the upgrades scene can
					// read the opponent, loot and score.
					PlayerPrefs.SetInt ("Op_id", loadingScript.opponent_id[i]);
					PlayerPrefs.SetInt ("Loot", loadingScript.xp[i]);
					PlayerPrefs.SetInt ("Op_Score", loadingScript.opponent_score[i]);

					loadingScript.setBG (false, "upgradesScene", 200, true);
				}
			}
		}
		GUI.EndScrollView ();	

		// The Android back key and the on-screen back button do the same thing; the key acts once
		// a frame, however often OnGUI runs.
		if (Input.GetKeyDown (KeyCode.Escape) && escapeFrame != Time.frameCount) {
			escapeFrame = Time.frameCount;
			GameObject soundFXObj = GameObject.FindGameObjectWithTag ("gamesoundfx");
			if (soundFXObj != null) {
				soundFXObj.GetComponent <gameSoundFXScript>().playClickSound();
			}
			// Hides the web view before leaving, as the back button below also does.
			WebViewObject.Instance.SetInvisible ();
			loadingScript.setCurrencyBarShowStatus(true);
			loadingScript.setBG (false, "homeScene", 200, true);
		}
		// The button is a square one tenth of the screen width, placed one fifth of the width from
		// the right edge, using integer division. Example: at width 1080, 1080/5/2*2 = 216, so the
		// button is at x 864 with size 108 and y at 0.85 of the height.
		if (GUI.Button (new Rect (Screen.width - Screen.width/5/2*2, Screen.height/4*3.4f, Screen.width/5/2, Screen.width/5/2), backIcon, loadingScript.styleWithoutText)) {
			GameObject soundFXObj = GameObject.FindGameObjectWithTag ("gamesoundfx");
			if (soundFXObj != null) {
				soundFXObj.GetComponent <gameSoundFXScript>().playClickSound();
			}
			WebViewObject.Instance.SetInvisible ();
			loadingScript.setCurrencyBarShowStatus(true);
			loadingScript.setBG (false, "homeScene", 200, true);
		}
	}
}
