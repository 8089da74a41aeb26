/*
 * Draws one progress bar with Unity's immediate-mode GUI each time another script calls drawBar,
 * which must happen during a GUI event because GUI.DrawTexture only works there. The value arrives
 * as a percentage through setValForProgressBar and is stored as a 0–1 fraction in barDisplay.
 * initProgressBar fixes position, size and texture set, then leaves the bar inactive until
 * setProgressBarActiveStatus(true). drawBar uses a horizontal layout or, after
 * setVerticalFlipStatus(true), a vertical one. It draws nothing while the object tagged
 * "ingamehud" reports the game paused.
 */
using UnityEngine;

public class progressBarScript : MonoBehaviour {
	
	public Vector2 pos = new Vector2(20,40);
	public Vector2 size = new Vector2(60,40);	
	public Vector2 size2 = new Vector2(60,40);

	
	public Texture greenGlow;
	public Texture blueGlow;

	/// <summary>
	/// Multiplies the filled width or height directly and is not clamped, so a value above 1 draws
	/// past the empty frame.
	/// </summary>
	public float barDisplay; //between 0 and 1
	
	public Texture emptyTex;
	public Texture fullTex;
	
	public Texture emptyTexOp1;
	public Texture fullTexOp1;
	
	public Texture blackTex;
	public Texture whiteTex;
	public Texture bgflip;
	
	public GUIStyle progress_empty;
	public GUIStyle progress_full;
	
	public bool progressBarActive;
	/// <summary>
	/// Set only by initProgressBar: 0 picks fullTex, healthbarBG and the white flash, 1 picks
	/// fullTexOp1 and frenzybarBG; in the horizontal layout any other value draws only the empty
	/// texture.
	/// </summary>
	private int textureOption;
		
	public Texture healthbarBG;
	public Texture frenzybarBG;
	
	private float currBarDisplay;
	private float prevBarDisplay;
	private bool whiteFxStatus;
	private float whitefxdelta;
	private bool verticalFlip;
	
	private GameObject ingameHudObj;
	private bool rotationStatus;
	
	public void setVerticalFlipStatus(bool _status)
	{
		verticalFlip = _status;
	}
	
	public void drawBar()
	{
		if(ingameHudObj != null)
		{
			if(ingameHudObj.GetComponent<ingameHud>().getPauseGameStatus())
			{
				return;
			}
		}
		
		if(!progressBarActive)
		{
			return;
		}
		
		float _dwidth;
		_dwidth = Screen.width/697.00f;
		float _sizeratio = 0.25f;
		
		currBarDisplay = barDisplay;
		// Any change of barDisplay since the last drawBar call restarts the white flash from zero,
		// including a change made by resetProgressBar.
		if(currBarDisplay != prevBarDisplay)
		{
			prevBarDisplay = currBarDisplay;
			whiteFxStatus = true;
			whitefxdelta = 0.00f;
		}
		
		
		if(!verticalFlip)
		{
			//draw full texture
			if(textureOption == 1)
			GUI.DrawTexture(new Rect(pos.x*1.01f, pos.y*1.006f,size2.x*barDisplay*0.96f,size2.y*_sizeratio*0.7f*0.5f), fullTexOp1);
			
			if(textureOption == 0)
			GUI.DrawTexture(new Rect(pos.x*1.01f, pos.y*1.006f,size2.x*barDisplay*0.96f,size2.y*_sizeratio*0.7f*0.5f), fullTex);
				
			//draw empty progress
			GUI.DrawTexture(new Rect(pos.x, pos.y,(size2.x),size2.y*_sizeratio*0.7f*0.7f), emptyTexOp1);
			
			//add white fx
			if(textureOption == 0 && whiteFxStatus == true)
			{				
				// The timer grows by frame time on each call, so the flash ends on the first call
				// after 0.2 s of accumulated time.
				if(whitefxdelta >= 0.20f)
				{
					whitefxdelta = 0.00f;
					whiteFxStatus = false;
				}
				
				else
				{
					whitefxdelta += Time.deltaTime;
				}				
				
				// Height uses the constant 94 rather than size2.y: 94*0.25*0.49 ≈ 11.5 px whatever
				// the bar size.
				GUI.DrawTexture(new Rect(pos.x*1.01f,pos.y*1.005f, size2.x*barDisplay*0.96f,94.00f*_sizeratio*0.7f*0.7f), whiteTex);
			}
		}
		
		else
		{
			//vertical
			
			//calc offset
			float sizex = 110.00f / Screen.width;
			float sizey = 466.00f / Screen.height;
			float offx = 156.00f / Screen.width;
			float offy = 455.00f / Screen.height;
			
			// The vertical layout scales with the screen: on a 600 px tall screen bgyoffset and
			// fxyoffset are both 198.
			float bgxoffset = Screen.width * 0.12f;
			float bgyoffset = Screen.height * 0.33f;
			float fxxoffset = Screen.width * 0.15f;
			float fxyoffset = Screen.height * 0.33f;
			float fgxoffset = 0.00f; 
			float fgyoffset = 0.00f;
						
			if(textureOption == 1)
			{
				// Heights are negative, so each rect spans upward from its y. With a 600 px screen
				// the black backing is 198−42 = 156 px tall, and at barDisplay 0.5 the fill is 78
				// px.
				GUI.DrawTexture(new Rect((pos.x*1.12f), (pos.y*0.998f), fgyoffset+2.23f*size2.y*_sizeratio*0.7f*0.5f, -fxyoffset + (Screen.height * 0.07f)), blackTex);
				GUI.DrawTexture(new Rect((pos.x*1.12f), (pos.y*0.998f), fgyoffset+2.20f*size2.y*_sizeratio*0.7f*0.5f, -((fxyoffset-(Screen.height * 0.07f))*barDisplay)), fullTexOp1);
			}
				
			if(textureOption == 0)
			{
				GUI.DrawTexture(new Rect((pos.x*1.125f), (pos.y*0.995f), fgxoffset+1.50f*size2.y*_sizeratio*0.7f*0.5f, -bgyoffset + (Screen.height * 0.08f)), blackTex);
				GUI.DrawTexture(new Rect((pos.x*1.125f), (pos.y*0.995f), fgxoffset+1.50f*size2.y*_sizeratio*0.7f*0.5f, -((bgyoffset-(Screen.height * 0.08f))*barDisplay)), fullTex);
			}
				
			//draw empty progress
			if(textureOption == 0)
			{
				// The frame texture is drawn after the fill and over it, offset left by 29% of its
				// width and up by 82% of its height.
				GUI.DrawTexture(new Rect((pos.x - bgxoffset*0.29f), (pos.y - bgyoffset*0.82f), bgxoffset, bgyoffset), healthbarBG);
			}
			
			if(textureOption == 1)
			{
				GUI.DrawTexture(new Rect((pos.x+fxxoffset*0.31f), (pos.y-fxyoffset*0.82f), fxxoffset, fxyoffset), frenzybarBG);
			}
		}
	}
	
	void OnGUI () 
	{
	}
	
	// Use this for initialization
	void Start () 
	{
		// If no object has this tag, drawBar skips the pause check and draws whenever active.
		ingameHudObj = GameObject.FindGameObjectWithTag("ingamehud");
	}
	
	public void setRotation(bool _status)
	{
		rotationStatus = _status;
	}
	
	/// <summary>
	/// The bar starts inactive, so callers must call setProgressBarActiveStatus(true) after this
	/// before anything is drawn.
	/// </summary>
	public void initProgressBar(Vector2 _pos, Vector2 _size, int _option)
	{
		pos = _pos;
		size2 = _size;
		textureOption = _option;
		
		
		
		setProgressBarActiveStatus(false);
	}
	
	public Vector2 getSize()
	{
		return size2;
	}
	
	public void resetProgressBar()
	{
		barDisplay = 0.00f;
	}
	
	public void updateProgressBar()
	{
	}
	
	public void setProgressBarActiveStatus(bool _status)
	{
		progressBarActive = _status;
	}
	
	public void setPosition(Vector2 _pos)
	{
		pos = _pos;
	}
	
	/// <summary>
	/// Takes a percentage, so 75 stores 0.75.
	/// </summary>
	public void setValForProgressBar(float _val)
	{
		barDisplay = _val/100.00f;
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
