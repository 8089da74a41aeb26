/*
 * Draws a leaderboard screen with Unity's immediate-mode GUI, using static state held on
 * loadingScript. Start re-enables the shared menu camera and background and builds the text
 * styles, and adjustFontSizes may then replace their fonts. Update sets checkMap once
 * loadingScript.loadingBG is false, and checkMap gates all drawing in OnGUI. OnGUI lists the first
 * PlayerPrefs "leaderBoardData" rows of loadingScript.leaderBoardData and shows the stored "Rank".
 * Escape or the back button plays a click sound and calls loadingScript.setBG to go to
 * "homeScene".
 */
using UnityEngine;
using System.Text;

public class leaderBoardScript : MonoBehaviour {
	public Texture menuBG;
	public Texture2D greyPanel;
	public Texture backIcon;
	public Font font,font_small;
	private GUIStyle style,buttonstyle,rankStyle, greenstyleText, redstyleText;
	private GameObject loadingObj;
	private bool checkMap =false;
	private int escapeFrame = -1;
	private Vector2 scrollPosition;
	public Texture2D leaderboardTex,gameCenterTex,googlePlayTex;
	
	/// <summary>
	/// These are read from Screen when the component is constructed, so later resolution changes
	/// don't update them; at a width of 540, _ratioW is 0.5.
	/// </summary>
	private float _ratioW = Screen.width / 1080f;
	private float _ratioH = Screen.height / 1920f;
	
	void Start(){
		
		loadingScript.menuCam.enabled = true;
		if (loadingScript.levelBGObj != null) {
			loadingScript.levelBGObj.SetActive (true);
		}		
		loadingScript.menuCam.GetComponent ("moveforward").GetComponent<moveforward> ().setMoveStatus (true);
		loadingScript.menuCam.GetComponent ("moveforward").GetComponent<moveforward> ().setRotation (Quaternion.Euler (new Vector3 (12.7f, 0, 0)));
		
		style = new GUIStyle();		
		style.normal.textColor = Color.white;		
		style.alignment = TextAnchor.MiddleCenter;
		
		rankStyle = new GUIStyle();		
		rankStyle.normal.textColor = Color.green;		
		rankStyle.alignment = TextAnchor.MiddleCenter;
		rankStyle.wordWrap = true;
		rankStyle.font = font;
		
		greenstyleText = new GUIStyle();		
		greenstyleText.normal.textColor = Color.green;		
		greenstyleText.alignment = TextAnchor.MiddleLeft;
		greenstyleText.wordWrap = true;	
		greenstyleText.font = font;
		
		redstyleText = new GUIStyle();		
		redstyleText.normal.textColor = Color.yellow;		
		redstyleText.alignment = TextAnchor.MiddleCenter;
		redstyleText.wordWrap = true;		
		redstyleText.font = font;
		
		if(Screen.width>1500){
			rankStyle.fontSize = 60;
		}else{
			rankStyle.fontSize = 40;
		}
		
		if(Screen.width>1500){
			rankStyle.fontSize = 60;
		}else{
			rankStyle.fontSize = 40;
		}		
			
		if(Screen.width>720){
			style.font = font;
		}else{
			style.font = font_small;
		}		
		// Runs last so that on wide screens the loaded font and size overwrite what was set above.
		adjustFontSizes();
		Debug.Log("Leaderboard Data::"+PlayerPrefs.GetInt("leaderBoardData"));
		
	}
	
	/// <summary>
	/// Acts only at widths of 640 or more; a width of 720 gives size 20 and 1080 gives 30. If the
	/// resource fails to load, the styles keep their fonts from Start and sizes are unchanged.
	/// </summary>
	void adjustFontSizes()
    {
        if (Screen.width >= 640)
        {
            Font customFont = (Font)Resources.Load("KOMIKAX_ 45");
			int targetFontSize=45;

			if(Screen.width<1080){
				 targetFontSize=20;
			}else{
				 targetFontSize=30;
			}
            if (customFont != null)
            {
                Debug.Log("challengelog - BIG SCREEN: Adjust font size to 45");
                style.font = customFont;
                greenstyleText.font = customFont;
				redstyleText.font = customFont;
                style.fontSize = targetFontSize;
                greenstyleText.fontSize = targetFontSize;
				redstyleText.fontSize = targetFontSize;
            }
            else
            {
                Debug.Log("challengelog - BIG SCREEN font not loaded");
            }
        }
    }
	
	
	void Update(){
		
		// Once checkMap is set, every later frame takes the else branch; that branch also runs
		// while loadingBG is still true.
		if (!loadingScript.loadingBG && !checkMap) {
			checkMap = true;
		} else {	
			if (Input.touchCount > 0) {
				foreach (Touch touch in Input.touches) {
					if (touch.phase == TouchPhase.Moved) {					
						// Scaling by deltaTime*50 keeps drag speed roughly tied to time rather
						// than frame rate; at 0.02 s per frame a 10-pixel drag moves the view 10
						// units.
						scrollPosition.y += touch.deltaPosition.y * (Time.deltaTime * 50);
					}
				}
			}
		}
	}
	
	
	
	void OnGUI(){
		if (checkMap) {
			// 1080*_ratioW equals the screen width when the ratio was taken, so the background
			// fills the screen, and the grey panel is drawn over it.
			GUI.DrawTexture (new Rect (0, 0, 1080* _ratioW, 1920* _ratioH), menuBG);
			GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), greyPanel);
			GUI.DrawTexture(new Rect(Screen.width/2-loadingScript.blockWidth*0.75f,Screen.height/7,loadingScript.blockWidth*1.3f,loadingScript.blockHeight), leaderboardTex);
			// With integer division at width 1080, x is 1080-108*2.25 = 837 and the square side is
			// 216/1.5 = 144.
			if (GUI.Button(new Rect((Screen.width - (Screen.width / 5 / 2*2.25f)), Screen.height/7, Screen.width/5/1.5f, Screen.width/5/1.5f), googlePlayTex, style)) {
				PlayGameServices.showLeaderboards();
			}
			// A count of zero or less is treated as a failed fetch and shows the message in the
			// else branch.
			if(PlayerPrefs.GetInt("leaderBoardData")>0){
				GUI.Label(new Rect(Screen.width/4-loadingScript.blockWidth/2,(Screen.height/10)*2.0f,loadingScript.blockWidth, loadingScript.blockHeight), "Rank", redstyleText);
				GUI.Label(new Rect(Screen.width/2-loadingScript.blockWidth/2,(Screen.height/10)*2.0f,loadingScript.blockWidth, loadingScript.blockHeight), "Name", redstyleText);
				GUI.Label(new Rect(Screen.width/4*3-loadingScript.blockWidth/2,(Screen.height/10)*2.0f,loadingScript.blockWidth, loadingScript.blockHeight), "Score", redstyleText);
				
				scrollPosition = GUI.BeginScrollView(new Rect((loadingScript.blockWidth/3),Screen.height/5 + (loadingScript.blockWidth/3),Screen.width-(loadingScript.blockWidth/2),Screen.height/2),scrollPosition, new Rect(0,(loadingScript.blockWidth/3),Screen.width-(loadingScript.blockWidth/2),loadingScript.leaderBoardData.Length*(loadingScript.blockWidth/3)));
					// The stored count must not exceed the rows in leaderBoardData, or indexing
					// throws; columns 0, 1 and 2 fill the Rank, Name and Score headers.
					for(int i=0;i<PlayerPrefs.GetInt("leaderBoardData");i++){
						// Row y is (i+1)*(blockWidth/3)+40-blockWidth/10; with blockWidth 300, row
						// 0 sits at 110 and row 1 at 210.
						GUI.Label(new Rect(Screen.width/4-loadingScript.blockWidth*1.1f,((i+1)*(loadingScript.blockWidth/3))+40-(loadingScript.blockWidth/10),loadingScript.blockWidth, (loadingScript.blockHeight/4)), loadingScript.leaderBoardData[i,0],style);
						GUI.Label(new Rect(Screen.width/2-loadingScript.blockWidth*2.8f,((i+1)*(loadingScript.blockWidth/3))+40-(loadingScript.blockWidth/10),(loadingScript.blockWidth*4), (loadingScript.blockHeight/4)), "   "+loadingScript.leaderBoardData[i,1],style);
						GUI.Label(new Rect(Screen.width/4*3-loadingScript.blockWidth*2.5f,((i+1)*(loadingScript.blockWidth/3))+40-(loadingScript.blockWidth/10),(loadingScript.blockWidth*4), (loadingScript.blockHeight/4)), "  "+loadingScript.leaderBoardData[i,2],style);
					}
				GUI.EndScrollView();
				
				GUI.Box(new Rect(Screen.width/2-loadingScript.blockWidth*1.5f,Screen.height-(loadingScript.blockHeight*2.3f),loadingScript.blockWidth*3, loadingScript.blockHeight), "You are Ranked : # "+PlayerPrefs.GetString("Rank"),rankStyle);
			}else{
				GUI.Label(new Rect(Screen.width/2-loadingScript.blockWidth,Screen.height/2,loadingScript.blockWidth*2, loadingScript.blockHeight), "Unable to fetch Leaderboard Data",style);
			}
			// Escape is read inside OnGUI, which can run several times per frame, so it acts only on
			// the first run of the frame.
			if(Input.GetKeyDown (KeyCode.Escape ) && escapeFrame != Time.frameCount){
				// Storing the frame number makes the check above false for the rest of this frame.
				escapeFrame = Time.frameCount;
				GameObject obj = GameObject.FindGameObjectWithTag("gamesoundfx");
				if(obj!=null){
					obj.GetComponent<gameSoundFXScript>().playClickSound();
				}
				loadingScript.setBG(false,"homeScene",200,true);
				
			}
			// Does the same as Escape, but without the once-per-frame guard, since a GUI button
			// reports a click only once.
			if (GUI.Button(new Rect((Screen.width - (Screen.width / 5 / 2*2.25f)), Screen.height/4*3.5f,Screen.width/5/2, Screen.width/5/2), backIcon, style)) {
				GameObject obj = GameObject.FindGameObjectWithTag("gamesoundfx");
				if(obj!=null){
					obj.GetComponent<gameSoundFXScript>().playClickSound();
				}
				loadingScript.setBG(false,"homeScene",200,true);	
				
			}
       }
    }
}
