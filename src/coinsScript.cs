/*
 * Keeps a fixed pool of coin objects that are laid out in preset shapes ahead of the player's car,
 * then pulled toward the car and collected. setGoldCoinsAtPos stores whether new coins are shown
 * and hands the position to one of the pattern builders. Each builder writes coin positions into
 * the pool one by one from a shared ring index that wraps after the last slot, so each new layout
 * reuses the slots that were placed longest ago. Each builder also records where its run began and
 * a count, which getCoinPos and getTotalCoinsForCurrentPattern read back for other code. While
 * coins are enabled and the game is neither paused nor over, Update moves every pooled coin within
 * reach toward the car and, once it is close enough, plays an effect, raises the score and parks
 * the coin far to the side. resetGoldCoins parks the whole pool and clears the ring index, the
 * shown flag and the collected count, and Start calls it once right after creating the pool.
 */
using UnityEngine;

public class coinsScript : MonoBehaviour 
{
	public AudioClip goldSound;
	/// <summary>
	/// Template that Start copies once for each pool slot, so it must be set before Start runs.
	/// </summary>
	public GameObject goldCoin;
	/// <summary>
	/// The pool: totalGoldCoins objects created once in Start and afterwards only moved, shown or
	/// hidden by this class.
	/// </summary>
	private GameObject[] goldCoinObj;
	private float[] goldRotateAngle;
	/// <summary>
	/// Ring index of the next pool slot a pattern will write; incrementCoinCounter keeps it within
	/// 0 to totalGoldCoins - 1.
	/// </summary>
	private int currCoinCounter = 0;
	
	/// <summary>
	/// Found by tag in Awake; Update reads the game-over state and car position through its
	/// playerCarScript every frame.
	/// </summary>
	private GameObject playerCarRef;
	/// <summary>
	/// Cached car position, refreshed only in Update while coins are enabled, so between those
	/// frames it can be old.
	/// </summary>
	private Vector3 playerCarPos;
	/// <summary>
	/// Overwritten by every setGoldCoinsAtPos call from _showStatus and cleared by resetGoldCoins;
	/// it decides whether newly placed coins are made active and whether Update moves or collects
	/// anything at all.
	/// </summary>
	private bool goldCoinsEnabled = false;
	/// <summary>
	/// HUD found in Awake; Update skips its pause check when this was not found.
	/// </summary>
	private GameObject ingameHud;
	
	private GameObject gameFXRef;
	private GameObject powerUpRef;
	
	/// <summary>
	/// Count stored by the last pattern builder and returned unchanged by
	/// getTotalCoinsForCurrentPattern; patterns 1 to 8 store the number of coins they place, all
	/// later patterns store 5.
	/// </summary>
	private int totalCoinsForPattern = 0;
	/// <summary>
	/// Pool size: Start sizes the arrays from it, and incrementCoinCounter and getCoinPos wrap
	/// against it, so changing it here resizes and rewraps everything together.
	/// </summary>
	private int totalGoldCoins = 50;
	/// <summary>
	/// Pool slot where the last pattern began writing; getCoinPos adds its index to this.
	/// </summary>
	private int currPatternIndexStart = 0;
	
	/// <summary>
	/// Coins collected since the last resetGoldCoins, raised by one per pickup in Update.
	/// </summary>
	private int currGoldCoinCount = 0;
	
	
	/// <summary>
	/// Unity runs Awake before Start, so the tag lookups are done by the time the pool exists;
	/// Start builds the pool and then parks every coin through resetGoldCoins.
	/// </summary>
	void Start () 
	{
		int counter;
		goldCoinObj = new GameObject[totalGoldCoins];
		goldRotateAngle = new float[totalGoldCoins];
		
		// gold coin go
        for(counter=0;counter<totalGoldCoins;counter++)
        {
            // Each slot gets its own copy of the template; the cast is needed because Instantiate
            // returns a plain Object here.
            goldCoinObj[counter] = (GameObject)Instantiate(goldCoin);	
            goldCoinObj[counter].transform.Rotate(new Vector3 (0,0,0));
        }
		
		// Without this the fresh copies would stay at the template's position, where Update could
		// pull and collect them, instead of parked at x = 1000 with the ring index at 0.
		resetGoldCoins();
	}
	
	/// <summary>
	/// Looks up the scene objects by tag; the car lookup is used on the very next line, so an
	/// object tagged Player must exist when this runs.
	/// </summary>
	void Awake()
	{
		playerCarRef = GameObject.FindGameObjectWithTag("Player");	
		// Only a starting value; Update replaces it every frame while coins are enabled.
		playerCarPos = playerCarRef.GetComponent<playerCarScript>().getPlayerCarPos();
		gameFXRef = GameObject.FindGameObjectWithTag("gameparticlefx");
		
		ingameHud = GameObject.FindGameObjectWithTag("ingamehud");
		powerUpRef = GameObject.FindGameObjectWithTag("powerupsMod");
	}
	
	/// <summary>
	/// Reports the shown flag as last set by setGoldCoinsAtPos or cleared by resetGoldCoins.
	/// </summary>
	public bool getGoldCoinStatus()
	{
		return goldCoinsEnabled;
	}
	
	/// <summary>
	/// Advances the ring index with wrap: at totalGoldCoins - 1 (49) it returns to 0, otherwise it
	/// adds one, so a layout longer than the pool would overwrite its own first coins.
	/// </summary>
	private void incrementCoinCounter()
	{
		if(currCoinCounter>=totalGoldCoins-1)
		{
			currCoinCounter = 0;
		}
		else
		{
			currCoinCounter++;
		}
	}
	
	/// <summary>
	/// Lays ten coins in a straight line along z at one random side offset. Only _pos.z is kept: x
	/// becomes a value drawn between -1.5 and 1.5 times _width, and y becomes 1. Rows are 4 *
	/// _height apart, so with _height 1 the coins sit at _pos.z + 0, 4, 8 and so on up to 36.
	/// </summary>
	private void setPattern1(Vector3 _pos, float _width, float _height)
	{
		// Stored before any coin is placed so getCoinPos can find this layout's first coin even
		// after the ring index wraps mid-pattern.
		currPatternIndexStart = currCoinCounter;
		
		Vector3 posOffset = new Vector3();
		int lineCounter = 0;
		
		// sine wave
		float xpos = 0.0f;
		
		// left//right
		int ranMultiplier = 0;
		bool isRandom = false;
		ranMultiplier = UnityEngine.Random.Range (0, 3);	
		if(ranMultiplier ==1)
			isRandom = true;
		
		// Drawn once for the whole pattern, so all ten coins share the same x.
		float ranAddedVal = UnityEngine.Random.Range(1.5f, -1.5f);
		for(lineCounter=0;lineCounter<5;lineCounter++)
		{
			// Vector3 is a struct, so this copies _pos, and the edits below leave the caller's
			// value unchanged.
			posOffset = _pos;
			
			if(isRandom)
				posOffset.x = ranAddedVal * Mathf.Sin(xpos);
			
			posOffset.x = ranAddedVal * _width;
			posOffset.y = 1;
			posOffset.z += lineCounter * 4 * _height;
			
			goldCoinObj[currCoinCounter].transform.position = posOffset;
			// A hidden coin still takes its new position but stays inactive until a later
			// placement writes this slot with goldCoinsEnabled true.
			if(goldCoinsEnabled)
			{
				goldCoinObj[currCoinCounter].SetActive(true);
			}	
			else
			{
				goldCoinObj[currCoinCounter].SetActive(false);
			}
			incrementCoinCounter();
		}
		
		// Continues the same line: rows 5 to 9 use the same x and extend z further, for ten coins
		// in total.
		for(lineCounter=5;lineCounter<10;lineCounter++)
		{
			posOffset = _pos;
			posOffset.x = ranAddedVal * _width;
			posOffset.y = 1;
			posOffset.z += lineCounter * 4 * _height;
			
			goldCoinObj[currCoinCounter].transform.position = posOffset;
			if(goldCoinsEnabled)
			{
				goldCoinObj[currCoinCounter].SetActive(true);
			}	
			else
			{
				goldCoinObj[currCoinCounter].SetActive(false);
			}
			incrementCoinCounter();
		}
		totalCoinsForPattern = 10;
	}
	
	/// <summary>
	/// Places 15 coins along one sine curve: x = 1.5 * sin(xpos) * _width, with xpos rising 0.5 per
	/// coin and z stepping 4 * _height. For _width 1 the first coins sit at x 0, 0.72, 1.26 and
	/// 1.50, then swing back across the centre; xpos ends at 7, a little past one full turn.
	/// </summary>
	private void setPattern2(Vector3 _pos, float _width, float _height)
	{	
		currPatternIndexStart = currCoinCounter;
		
		// single sine wave
		Vector3 posOffset = new Vector3();
		int lineCounter = 0;
		
		// sine wave
		float xpos = 0.0f;
		
		for(lineCounter=0;lineCounter<15;lineCounter++)
		{
			posOffset = _pos;
			
			posOffset.x = 1.5f * Mathf.Sin(xpos) * _width;
			posOffset.y = 1;
			posOffset.z += lineCounter * 4 * _height;
				
			goldCoinObj[currCoinCounter].transform.position = posOffset;
			
			// Stepped after the coin is placed, so the first coin sits on the centre line at x 0.
			xpos +=  0.5f;
			if(goldCoinsEnabled)
			{
				goldCoinObj[currCoinCounter].SetActive(true);
			}	
			else
			{
				goldCoinObj[currCoinCounter].SetActive(false);
			}
			incrementCoinCounter();
		}
		totalCoinsForPattern = 15;
	}
	
	/// <summary>
	/// Same 15-coin curve as setPattern2 with the sign flipped, so it swings to negative x first:
	/// for _width 1 the x values go 0, -0.72, -1.26, -1.50.
	/// </summary>
	private void setPattern3(Vector3 _pos, float _width, float _height)
	{	
		
		currPatternIndexStart = currCoinCounter;
		
		// single sine wave
		Vector3 posOffset = new Vector3();
		int lineCounter = 0;
		
		// sine wave
		float xpos = 0.0f;
		
		// start right
		for(lineCounter=0;lineCounter<15;lineCounter++)
		{
			posOffset = _pos;
			
			posOffset.x = -1.5f * Mathf.Sin(xpos) * _width;
			posOffset.y = 1;
			posOffset.z += lineCounter * 4 * _height;
				
			goldCoinObj[currCoinCounter].transform.position = posOffset;
			
			xpos +=  0.5f;
			if(goldCoinsEnabled)
			{
				goldCoinObj[currCoinCounter].SetActive(true);
			}	
			else
			{
				goldCoinObj[currCoinCounter].SetActive(false);
			}
			incrementCoinCounter();
		}
		totalCoinsForPattern = 15;
	}
	
	/// <summary>
	/// Two short curves drawn over the same z rows. The first seven coins follow -1.5 * sin and the
	/// next eight follow +1.5 * sin, each starting from xpos 0, so they bulge to opposite sides and
	/// come back near the centre; the first coin of each curve lands on the same spot, (0, 1,
	/// _pos.z).
	/// </summary>
	private void setPattern4(Vector3 _pos, float _width, float _height)
	{
		currPatternIndexStart = currCoinCounter;
		
		// single sine wave
		Vector3 posOffset = new Vector3();
		int lineCounter = 0;
		
		// sine wave
		float xpos = 0.0f;
		
		for(lineCounter=0;lineCounter<7;lineCounter++)
		{
			posOffset = _pos;
			
			posOffset.x = -1.5f * Mathf.Sin(xpos) * _width;
			posOffset.y = 1;
			posOffset.z += lineCounter * 4 * _height;
				
			goldCoinObj[currCoinCounter].transform.position = posOffset;
			
			xpos +=  0.5f;
			if(goldCoinsEnabled)
			{
				goldCoinObj[currCoinCounter].SetActive(true);
			}	
			else
			{
				goldCoinObj[currCoinCounter].SetActive(false);
			}
			incrementCoinCounter();
		}
		
		// Restarting xpos makes the second curve begin at the centre again instead of continuing
		// the phase of the first.
		xpos = 0.0f;
		for(lineCounter=7;lineCounter<15;lineCounter++)
		{
			posOffset = _pos;
			
			posOffset.x = 1.5f * Mathf.Sin(xpos) * _width;
			posOffset.y = 1;
			// Subtracting 7 reuses the first curve's rows instead of extending past them, which is
			// why the two curves sit side by side.
			posOffset.z += (lineCounter-7) * 4 * _height;
				
			goldCoinObj[currCoinCounter].transform.position = posOffset;
			
			xpos +=  0.5f;
			if(goldCoinsEnabled)
			{
				goldCoinObj[currCoinCounter].SetActive(true);
			}	
			else
			{
				goldCoinObj[currCoinCounter].SetActive(false);
			}
			incrementCoinCounter();
		}
		totalCoinsForPattern = 15;
	}
	
	/// <summary>
	/// Two crossing diagonals of ten coins each, over the same z rows. Only the step is scaled by
	/// _width, not the 1.5 start: with _width 1 the first line runs x 1.5, 1.1, 0.7 and so on down
	/// to -2.1, and the mirror line runs from -1.5 up to 2.1. Their x values pass each other
	/// between the fourth row (0.3 against -0.3) and the fifth (-0.1 against 0.1).
	/// </summary>
	private void setPattern5(Vector3 _pos, float _width, float _height)
	{	
		currPatternIndexStart = currCoinCounter;
		
		// line wave + random
		Vector3 posOffset = new Vector3();
		int lineCounter = 0;
		
		float xpos = 0.0f;
		
		// left//right
		int ranMultiplier = 0;
		bool isRandom = false;
		ranMultiplier = UnityEngine.Random.Range (0, 3);	
		if(ranMultiplier ==1)
			isRandom = true;
		
		float ranAddedVal = UnityEngine.Random.Range(1.5f, -1.5f);
		for(lineCounter=0;lineCounter<10;lineCounter++)
		{
			posOffset = _pos;
			
			// Operator precedence applies the _width factor to the step only, so the line always
			// starts at x 1.5.
			posOffset.x = 1.5f - lineCounter*0.4f * _width;
			posOffset.y = 1;
			posOffset.z += lineCounter * 4 * _height;
			
			goldCoinObj[currCoinCounter].transform.position = posOffset;
			if(goldCoinsEnabled)
			{
				goldCoinObj[currCoinCounter].SetActive(true);
			}	
			else
			{
				goldCoinObj[currCoinCounter].SetActive(false);
			}
			incrementCoinCounter();
		}
		
		for(lineCounter=10;lineCounter<20;lineCounter++)
		{
			posOffset = _pos;
			// The mirror of the first ten, over the same z rows, so the two lines cross.
			posOffset.x = -1.5f + (lineCounter-10)*0.4f * _width;
			posOffset.y = 1;
			posOffset.z += (lineCounter-10) * 4 * _height;
			
			goldCoinObj[currCoinCounter].transform.position = posOffset;
			if(goldCoinsEnabled)
			{
				goldCoinObj[currCoinCounter].SetActive(true);
			}	
			else
			{
				goldCoinObj[currCoinCounter].SetActive(false);
			}
			incrementCoinCounter();
		}
		totalCoinsForPattern = 20;
	}
	
	/// <summary>
	/// One diagonal of ten coins, the first line of setPattern5 mirrored: x = -1.5 + k * 0.4 *
	/// _width, so with _width 1 it runs from -1.5 at _pos.z to 2.1 at row 9, 36 * _height further
	/// along.
	/// </summary>
	private void setPattern6(Vector3 _pos, float _width, float _height)
	{
		currPatternIndexStart = currCoinCounter;
		
		// line wave + random
		Vector3 posOffset = new Vector3();
		int lineCounter = 0;
		
		float xpos = 0.0f;
		
		// left//right
		int ranMultiplier = 0;
		bool isRandom = false;
		ranMultiplier = UnityEngine.Random.Range (0, 3);	
		if(ranMultiplier ==1)
			isRandom = true;
		
		float ranAddedVal = UnityEngine.Random.Range(1.5f, -1.5f);
		for(lineCounter=0;lineCounter<10;lineCounter++)
		{
			posOffset = _pos;
			
			posOffset.x = -1.5f + lineCounter*0.4f * _width;
			posOffset.y = 1;
			posOffset.z += lineCounter * 4 * _height;
			
			goldCoinObj[currCoinCounter].transform.position = posOffset;
			if(goldCoinsEnabled)
			{
				goldCoinObj[currCoinCounter].SetActive(true);
			}	
			else
			{
				goldCoinObj[currCoinCounter].SetActive(false);
			}
			incrementCoinCounter();
		}
		totalCoinsForPattern = 10;
	}
	
	/// <summary>
	/// Fourteen coins in two diagonal runs that keep advancing in z. The first seven start at x
	/// -1.5 and move right by 0.6 * _width per row, reaching 2.1 for _width 1; the next seven
	/// restart at 1.5 and move left by the same step, ending at -2.1.
	/// </summary>
	private void setPattern7(Vector3 _pos, float _width, float _height)
	{	
		currPatternIndexStart = currCoinCounter;
		
		// (v) inverted glide
		Vector3 posOffset = new Vector3();
		int lineCounter = 0;
		
		float xpos = 0.0f;
		
		for(lineCounter=0;lineCounter<7;lineCounter++)
		{
			posOffset = _pos;
			
			posOffset.x = -1.5f + lineCounter*0.6f * _width;
			posOffset.y = 1;
			posOffset.z += lineCounter * 4 * _height;
			
			goldCoinObj[currCoinCounter].transform.position = posOffset;
			if(goldCoinsEnabled)
			{
				goldCoinObj[currCoinCounter].SetActive(true);
			}	
			else
			{
				goldCoinObj[currCoinCounter].SetActive(false);
			}
			incrementCoinCounter();
		}		
		
		for(lineCounter=7;lineCounter<14;lineCounter++)
		{
			posOffset = _pos;
			
			posOffset.x = 1.5f - (lineCounter-7)*0.6f * _width;
			posOffset.y = 1;
			// Unlike setPattern4 and setPattern5, lineCounter is used unshifted, so these rows lie
			// beyond the first run, at 28 to 52 times _height past _pos.z.
			posOffset.z += lineCounter * 4 * _height;
				
			goldCoinObj[currCoinCounter].transform.position = posOffset;
			if(goldCoinsEnabled)
			{
				goldCoinObj[currCoinCounter].SetActive(true);
			}	
			else
			{
				goldCoinObj[currCoinCounter].SetActive(false);
			}
			incrementCoinCounter();
		}
		totalCoinsForPattern = 14;
	}
	
	/// <summary>
	/// Mirror of setPattern7: the first run starts at x 1.5 and moves left, the second starts at
	/// -1.5 and moves right, with the same 14 coins and the same rows.
	/// </summary>
	private void setPattern8(Vector3 _pos, float _width, float _height)
	{
		currPatternIndexStart = currCoinCounter;
		
		// (v) inverted glide
		Vector3 posOffset = new Vector3();
		int lineCounter = 0;
		
		float xpos = 0.0f;
		
		for(lineCounter=0;lineCounter<7;lineCounter++)
		{
			posOffset = _pos;
			
			posOffset.x = 1.5f - lineCounter*0.6f * _width;
			posOffset.y = 1;
			posOffset.z += lineCounter * 4 * _height;
			
			goldCoinObj[currCoinCounter].transform.position = posOffset;
			if(goldCoinsEnabled)
			{
				goldCoinObj[currCoinCounter].SetActive(true);
			}	
			else
			{
				goldCoinObj[currCoinCounter].SetActive(false);
			}
			incrementCoinCounter();
		}		
		
		for(lineCounter=7;lineCounter<14;lineCounter++)
		{
			posOffset = _pos;
			
			posOffset.x = -1.5f + (lineCounter-7)*0.6f * _width;
			posOffset.y = 1;
			posOffset.z += lineCounter * 4 * _height;
				
			goldCoinObj[currCoinCounter].transform.position = posOffset;
			if(goldCoinsEnabled)
			{
				goldCoinObj[currCoinCounter].SetActive(true);
			}	
			else
			{
				goldCoinObj[currCoinCounter].SetActive(false);
			}
			incrementCoinCounter();
		}
		totalCoinsForPattern = 14;
	}
	
	/// <summary>
	/// Places a single coin at an absolute position, shown as goldCoinsEnabled says, as the loop
	/// patterns do.
	/// </summary>
	private void setGoldCoinByIndex(Vector3 _pos1)
	{
		// Writes the slot the ring index points at and then advances the index, so each call in
		// the fixed patterns below takes the next pool slot in order.
		goldCoinObj[currCoinCounter].transform.position = _pos1;
		goldCoinObj[currCoinCounter].SetActive(goldCoinsEnabled);	
		incrementCoinCounter ();
	}
	
	/// <summary>
	/// Fixed layout of 32 coins in pairs 0.6 apart: five rows at x -1.8 and -1.2 from _pos.z + 10
	/// down to + 2, five at x ±0.3 from - 2 to - 10, and six at 1.2 and 1.8 from - 14 to - 24, each
	/// row 2 apart in z. Only _pos.z is used; the x values are absolute, and _width and _height
	/// have no effect. The count stored at the end is 5.
	/// </summary>
	private void setPattern9(Vector3 _pos, float _width, float _height)
	{
		currPatternIndexStart = currCoinCounter;
		
		setGoldCoinByIndex(new Vector3(-1.8f, 1, _pos.z+10));
		setGoldCoinByIndex(new Vector3(-1.2f, 1, _pos.z+10));
		
		setGoldCoinByIndex(new Vector3(-1.8f, 1, _pos.z+8));
		setGoldCoinByIndex (new Vector3(-1.2f, 1, _pos.z+8));		

		setGoldCoinByIndex(new Vector3(-1.8f, 1, _pos.z+6));
		setGoldCoinByIndex (new Vector3(-1.2f, 1, _pos.z+6));
		
		setGoldCoinByIndex(new Vector3(-1.8f, 1, _pos.z+4));
		setGoldCoinByIndex (new Vector3(-1.2f, 1,  _pos.z+4));		

		setGoldCoinByIndex(new Vector3(-1.8f, 1, _pos.z+2));
		setGoldCoinByIndex (new Vector3(-1.2f, 1, _pos.z+2));

		
		// Centre pairs start 4 below the lowest left row, leaving a gap in z between groups.
		setGoldCoinByIndex(new Vector3(-0.3f, 1, _pos.z-2));
		setGoldCoinByIndex (new Vector3(0.3f, 1, _pos.z-2));
		
		setGoldCoinByIndex(new Vector3(-0.3f, 1, _pos.z-4));
		setGoldCoinByIndex (new Vector3(0.3f, 1,  _pos.z-4));		
		
		setGoldCoinByIndex(new Vector3(-0.3f, 1, _pos.z-6));
		setGoldCoinByIndex (new Vector3(0.3f, 1, _pos.z-6));
		
		setGoldCoinByIndex(new Vector3(-0.3f, 1, _pos.z-8));
		setGoldCoinByIndex (new Vector3(0.3f, 1,  _pos.z-8));		
		
		setGoldCoinByIndex(new Vector3(-0.3f, 1, _pos.z-10));
		setGoldCoinByIndex (new Vector3(0.3f, 1, _pos.z-10));
		
		
		// Right-side group, again after a 4-unit gap; it has six rows where the others have five.
		setGoldCoinByIndex(new Vector3(1.2f, 1, _pos.z-14));
		setGoldCoinByIndex (new Vector3(1.8f, 1, _pos.z-14));
		
		setGoldCoinByIndex(new Vector3(1.2f, 1, _pos.z-16));
		setGoldCoinByIndex (new Vector3(1.8f, 1,  _pos.z-16));		

		setGoldCoinByIndex(new Vector3(1.2f, 1, _pos.z-18));
		setGoldCoinByIndex (new Vector3(1.8f, 1, _pos.z-18));
		
		setGoldCoinByIndex(new Vector3(1.2f, 1, _pos.z-20));
		setGoldCoinByIndex (new Vector3(1.8f, 1,  _pos.z-20));		

		setGoldCoinByIndex(new Vector3(1.2f, 1, _pos.z-22));
		setGoldCoinByIndex (new Vector3(1.8f, 1, _pos.z-22));
		
		setGoldCoinByIndex(new Vector3(1.2f, 1, _pos.z-24));
		setGoldCoinByIndex (new Vector3(1.8f, 1, _pos.z-24));			
		
		totalCoinsForPattern = 5;
	}
	
	/// <summary>
	/// Same three groups of pairs as setPattern9, 32 coins, with the z order reversed: left pairs
	/// at _pos.z - 24 to - 16, centre pairs at - 12 to - 4, right pairs at _pos.z to + 10. In
	/// increasing z the coins therefore go left, centre, right, where setPattern9 goes right,
	/// centre, left.
	/// </summary>
	private void setPattern10(Vector3 _pos, float _width, float _height)
	{
		currPatternIndexStart = currCoinCounter;
		
		setGoldCoinByIndex(new Vector3(-1.8f, 1, _pos.z-24));
		setGoldCoinByIndex(new Vector3(-1.2f, 1, _pos.z-24));
		
		setGoldCoinByIndex(new Vector3(-1.8f, 1, _pos.z-22));
		setGoldCoinByIndex (new Vector3(-1.2f, 1, _pos.z-22));		

		setGoldCoinByIndex(new Vector3(-1.8f, 1, _pos.z-20));
		setGoldCoinByIndex (new Vector3(-1.2f, 1, _pos.z-20));
		
		setGoldCoinByIndex(new Vector3(-1.8f, 1, _pos.z-18));
		setGoldCoinByIndex (new Vector3(-1.2f, 1,  _pos.z-18));		

		setGoldCoinByIndex(new Vector3(-1.8f, 1, _pos.z-16));
		setGoldCoinByIndex (new Vector3(-1.2f, 1, _pos.z-16));

		
		setGoldCoinByIndex(new Vector3(-0.3f, 1, _pos.z-12));
		setGoldCoinByIndex (new Vector3(0.3f, 1, _pos.z-12));
		
		setGoldCoinByIndex(new Vector3(-0.3f, 1, _pos.z-10));
		setGoldCoinByIndex (new Vector3(0.3f, 1,  _pos.z-10));		
		
		setGoldCoinByIndex(new Vector3(-0.3f, 1, _pos.z-8));
		setGoldCoinByIndex (new Vector3(0.3f, 1, _pos.z-8));
		
		setGoldCoinByIndex(new Vector3(-0.3f, 1, _pos.z-6));
		setGoldCoinByIndex (new Vector3(0.3f, 1,  _pos.z-6));		
		
		setGoldCoinByIndex(new Vector3(-0.3f, 1, _pos.z-4));
		setGoldCoinByIndex (new Vector3(0.3f, 1, _pos.z-4));
		
		
		setGoldCoinByIndex(new Vector3(1.2f, 1, _pos.z));
		setGoldCoinByIndex (new Vector3(1.8f, 1, _pos.z));
		
		setGoldCoinByIndex(new Vector3(1.2f, 1, _pos.z+2));
		setGoldCoinByIndex (new Vector3(1.8f, 1,  _pos.z+2));		

		setGoldCoinByIndex(new Vector3(1.2f, 1, _pos.z+4));
		setGoldCoinByIndex (new Vector3(1.8f, 1, _pos.z+4));
		
		setGoldCoinByIndex(new Vector3(1.2f, 1, _pos.z+6));
		setGoldCoinByIndex (new Vector3(1.8f, 1,  _pos.z+6));		

		setGoldCoinByIndex(new Vector3(1.2f, 1, _pos.z+8));
		setGoldCoinByIndex (new Vector3(1.8f, 1, _pos.z+8));
		
		setGoldCoinByIndex(new Vector3(1.2f, 1, _pos.z+10));
		setGoldCoinByIndex (new Vector3(1.8f, 1, _pos.z+10));			
		
		totalCoinsForPattern = 5;
	}
	
	/// <summary>
	/// Eight rows of four coins 0.6 apart, 32 in all, in pairs of rows at z + 9 and + 7.5, + 4.5
	/// and + 3, 0 and - 1.5, - 4.5 and - 6. Each pair of rows shifts the block 0.6 to the right,
	/// from x -1.8 to 0 at the top to 0 to 1.8 at the bottom.
	/// </summary>
	private void setPattern11(Vector3 _pos, float _width, float _height)
	{
		currPatternIndexStart = currCoinCounter;
		
		setGoldCoinByIndex(new Vector3(-1.8f, 1, _pos.z+9));
		setGoldCoinByIndex(new Vector3(-1.2f, 1, _pos.z+9));
		setGoldCoinByIndex(new Vector3(-0.6f, 1,  _pos.z+9));
		setGoldCoinByIndex(new Vector3(0.0f, 1, _pos.z+9));
		
		
		setGoldCoinByIndex(new Vector3(-1.8f, 1, _pos.z+7.5f));
		setGoldCoinByIndex (new Vector3(-1.2f, 1, _pos.z+7.5f));		
		setGoldCoinByIndex(new Vector3(-0.6f, 1, _pos.z+7.5f));
		setGoldCoinByIndex (new Vector3(0.0f, 1, _pos.z+7.5f));		

		setGoldCoinByIndex(new Vector3(-1.2f, 1, _pos.z+4.5f));
		setGoldCoinByIndex (new Vector3(-0.6f, 1,  _pos.z+4.5f));		
		setGoldCoinByIndex(new Vector3(0.0f, 1, _pos.z+4.5f));
		setGoldCoinByIndex (new Vector3(0.6f, 1, _pos.z+4.5f));

		setGoldCoinByIndex(new Vector3(-1.2f, 1, _pos.z+3));
		setGoldCoinByIndex (new Vector3(-0.6f, 1, _pos.z+3));		

		setGoldCoinByIndex(new Vector3(0.0f, 1, _pos.z+3));
		setGoldCoinByIndex (new Vector3(0.6f, 1, _pos.z+3));
		
		setGoldCoinByIndex(new Vector3(-0.6f, 1, _pos.z));
		setGoldCoinByIndex (new Vector3(0.0f, 1,  _pos.z));		
		setGoldCoinByIndex(new Vector3(0.6f, 1, _pos.z));
		setGoldCoinByIndex (new Vector3(1.2f, 1, _pos.z));		

		setGoldCoinByIndex(new Vector3(-0.6f, 1, _pos.z-1.5f));
		setGoldCoinByIndex (new Vector3(0.0f, 1,  _pos.z-1.5f));		
		setGoldCoinByIndex(new Vector3(0.6f, 1, _pos.z-1.5f));
		setGoldCoinByIndex (new Vector3(1.2f, 1, _pos.z-1.5f));

		setGoldCoinByIndex(new Vector3(0.0f, 1, _pos.z-4.5f));
		setGoldCoinByIndex (new Vector3(0.6f, 1, _pos.z-4.5f));		
		setGoldCoinByIndex(new Vector3(1.2f, 1,  _pos.z-4.5f));		
		setGoldCoinByIndex (new Vector3(1.8f, 1, _pos.z-4.5f));

		setGoldCoinByIndex(new Vector3(0.0f, 1, _pos.z-6));
		setGoldCoinByIndex (new Vector3(0.6f, 1, _pos.z-6));		
		setGoldCoinByIndex(new Vector3(1.2f, 1,  _pos.z-6));		
		setGoldCoinByIndex (new Vector3(1.8f, 1, _pos.z-6));
		
		totalCoinsForPattern = 5;
	}
	
	/// <summary>
	/// Like setPattern9, but the first group is on the right side: right pairs at + 10 to + 2,
	/// centre pairs at - 2 to - 10, then right pairs again at - 14 to - 24, for 32 coins.
	/// </summary>
	private void setPattern12(Vector3 _pos, float _width, float _height)
	{
		currPatternIndexStart = currCoinCounter;
		
		setGoldCoinByIndex(new Vector3(1.8f, 1, _pos.z+10));
		setGoldCoinByIndex(new Vector3(1.2f, 1, _pos.z+10));
		
		setGoldCoinByIndex(new Vector3(1.8f, 1, _pos.z+8));
		setGoldCoinByIndex (new Vector3(1.2f, 1, _pos.z+8));		

		setGoldCoinByIndex(new Vector3(1.8f, 1, _pos.z+6));
		setGoldCoinByIndex (new Vector3(1.2f, 1, _pos.z+6));
		
		setGoldCoinByIndex(new Vector3(1.8f, 1, _pos.z+4));
		setGoldCoinByIndex (new Vector3(1.2f, 1,  _pos.z+4));		

		setGoldCoinByIndex(new Vector3(1.8f, 1, _pos.z+2));
		setGoldCoinByIndex (new Vector3(1.2f, 1, _pos.z+2));

		
		setGoldCoinByIndex(new Vector3(-0.3f, 1, _pos.z-2));
		setGoldCoinByIndex (new Vector3(0.3f, 1, _pos.z-2));
		
		setGoldCoinByIndex(new Vector3(-0.3f, 1, _pos.z-4));
		setGoldCoinByIndex (new Vector3(0.3f, 1,  _pos.z-4));		
		
		setGoldCoinByIndex(new Vector3(-0.3f, 1, _pos.z-6));
		setGoldCoinByIndex (new Vector3(0.3f, 1, _pos.z-6));
		
		setGoldCoinByIndex(new Vector3(-0.3f, 1, _pos.z-8));
		setGoldCoinByIndex (new Vector3(0.3f, 1,  _pos.z-8));		
		
		setGoldCoinByIndex(new Vector3(-0.3f, 1, _pos.z-10));
		setGoldCoinByIndex (new Vector3(0.3f, 1, _pos.z-10));
		
		
		setGoldCoinByIndex(new Vector3(1.2f, 1, _pos.z-14));
		setGoldCoinByIndex (new Vector3(1.8f, 1, _pos.z-14));
		
		setGoldCoinByIndex(new Vector3(1.2f, 1, _pos.z-16));
		setGoldCoinByIndex (new Vector3(1.8f, 1,  _pos.z-16));		

		setGoldCoinByIndex(new Vector3(1.2f, 1, _pos.z-18));
		setGoldCoinByIndex (new Vector3(1.8f, 1, _pos.z-18));
		
		setGoldCoinByIndex(new Vector3(1.2f, 1, _pos.z-20));
		setGoldCoinByIndex (new Vector3(1.8f, 1,  _pos.z-20));		

		setGoldCoinByIndex(new Vector3(1.2f, 1, _pos.z-22));
		setGoldCoinByIndex (new Vector3(1.8f, 1, _pos.z-22));
		
		setGoldCoinByIndex(new Vector3(1.2f, 1, _pos.z-24));
		setGoldCoinByIndex (new Vector3(1.8f, 1, _pos.z-24));			
		
		totalCoinsForPattern = 5;
	}
	
	/// <summary>
	/// Left-side counterpart of setPattern12: left pairs, then centre pairs, then left pairs again,
	/// at the same z offsets, for 32 coins.
	/// </summary>
	private void setPattern13(Vector3 _pos, float _width, float _height)
	{
		currPatternIndexStart = currCoinCounter;
		
		setGoldCoinByIndex(new Vector3(-1.8f, 1, _pos.z+10));
		setGoldCoinByIndex(new Vector3(-1.2f, 1, _pos.z+10));
		
		setGoldCoinByIndex(new Vector3(-1.8f, 1, _pos.z+8));
		setGoldCoinByIndex (new Vector3(-1.2f, 1, _pos.z+8));		

		setGoldCoinByIndex(new Vector3(-1.8f, 1, _pos.z+6));
		setGoldCoinByIndex (new Vector3(-1.2f, 1, _pos.z+6));
		
		setGoldCoinByIndex(new Vector3(-1.8f, 1, _pos.z+4));
		setGoldCoinByIndex (new Vector3(-1.2f, 1,  _pos.z+4));		

		setGoldCoinByIndex(new Vector3(-1.8f, 1, _pos.z+2));
		setGoldCoinByIndex (new Vector3(-1.2f, 1, _pos.z+2));

		
		setGoldCoinByIndex(new Vector3(-0.3f, 1, _pos.z-2));
		setGoldCoinByIndex (new Vector3(0.3f, 1, _pos.z-2));
		
		setGoldCoinByIndex(new Vector3(-0.3f, 1, _pos.z-4));
		setGoldCoinByIndex (new Vector3(0.3f, 1,  _pos.z-4));		
		
		setGoldCoinByIndex(new Vector3(-0.3f, 1, _pos.z-6));
		setGoldCoinByIndex (new Vector3(0.3f, 1, _pos.z-6));
		
		setGoldCoinByIndex(new Vector3(-0.3f, 1, _pos.z-8));
		setGoldCoinByIndex (new Vector3(0.3f, 1,  _pos.z-8));		
		
		setGoldCoinByIndex(new Vector3(-0.3f, 1, _pos.z-10));
		setGoldCoinByIndex (new Vector3(0.3f, 1, _pos.z-10));
		
		
		setGoldCoinByIndex(new Vector3(-1.2f, 1, _pos.z-14));
		setGoldCoinByIndex (new Vector3(-1.8f, 1, _pos.z-14));
		
		setGoldCoinByIndex(new Vector3(-1.2f, 1, _pos.z-16));
		setGoldCoinByIndex (new Vector3(-1.8f, 1,  _pos.z-16));		

		setGoldCoinByIndex(new Vector3(-1.2f, 1, _pos.z-18));
		setGoldCoinByIndex (new Vector3(-1.8f, 1, _pos.z-18));
		
		setGoldCoinByIndex(new Vector3(-1.2f, 1, _pos.z-20));
		setGoldCoinByIndex (new Vector3(-1.8f, 1,  _pos.z-20));		

		setGoldCoinByIndex(new Vector3(-1.2f, 1, _pos.z-22));
		setGoldCoinByIndex (new Vector3(-1.8f, 1, _pos.z-22));
		
		setGoldCoinByIndex(new Vector3(-1.2f, 1, _pos.z-24));
		setGoldCoinByIndex (new Vector3(-1.8f, 1, _pos.z-24));			
		
		totalCoinsForPattern = 5;
	}
	
	/// <summary>
	/// A 19-coin outline drawn point by point between _pos.z and + 10: a three-coin row on top, a
	/// curve down the left side to a middle row at + 5, a curve down the right side, and a bottom
	/// row at _pos.z, with one more coin at (-0.9, + 1).
	/// </summary>
	private void setPattern14(Vector3 _pos, float _width, float _height)
	{
		currPatternIndexStart = currCoinCounter;
		
		setGoldCoinByIndex(new Vector3(-0.6f, 1, _pos.z+10));
		setGoldCoinByIndex(new Vector3(0.0f, 1, _pos.z+10));
		setGoldCoinByIndex(new Vector3(0.6f, 1,  _pos.z+10));
		
		setGoldCoinByIndex(new Vector3(-0.9f, 1, _pos.z+9));
		setGoldCoinByIndex (new Vector3(0.9f, 1, _pos.z+9));		
		
		setGoldCoinByIndex(new Vector3(-1.1f, 1, _pos.z+8));
		setGoldCoinByIndex (new Vector3(-1.1f, 1, _pos.z+7));

		setGoldCoinByIndex(new Vector3(-0.9f, 1, _pos.z+6));
		setGoldCoinByIndex (new Vector3(-0.6f, 1,  _pos.z+5));		

		setGoldCoinByIndex(new Vector3(0.0f, 1, _pos.z+5));
		setGoldCoinByIndex (new Vector3(0.6f, 1, _pos.z+5));

		
		setGoldCoinByIndex(new Vector3(0.9f, 1, _pos.z+4));
		setGoldCoinByIndex (new Vector3(1.1f, 1, _pos.z+3));
		
		setGoldCoinByIndex(new Vector3(1.1f, 1, _pos.z+2));
		setGoldCoinByIndex (new Vector3(0.9f, 1,  _pos.z+1));		
		
		setGoldCoinByIndex(new Vector3(-0.9f, 1, _pos.z+1));
		setGoldCoinByIndex (new Vector3(-0.6f, 1, _pos.z));
		
		setGoldCoinByIndex(new Vector3(0.0f, 1, _pos.z));
		setGoldCoinByIndex (new Vector3(0.6f, 1,  _pos.z));		
					
		totalCoinsForPattern = 5;
	}
	
	/// <summary>
	/// 27 coins: two rows of nine from x -1.5 to 1.5 in 0.375 steps at _pos.z + 10 and _pos.z,
	/// joined by a column at x 0 filling z + 1 to + 9; the even offsets of the column are placed
	/// first, then the odd ones.
	/// </summary>
	private void setPattern15(Vector3 _pos, float _width, float _height)
	{
		currPatternIndexStart = currCoinCounter;
		
		setGoldCoinByIndex(new Vector3(-1.5f, 1, _pos.z+10));
		setGoldCoinByIndex(new Vector3(-1.125f, 1, _pos.z+10));
		setGoldCoinByIndex(new Vector3(-0.75f, 1,  _pos.z+10));
		setGoldCoinByIndex(new Vector3(-0.375f, 1, _pos.z+10));
		setGoldCoinByIndex(new Vector3(0.0f, 1, _pos.z+10));
		setGoldCoinByIndex(new Vector3(0.375f, 1,  _pos.z+10));
		setGoldCoinByIndex(new Vector3(0.75f, 1, _pos.z+10));
		setGoldCoinByIndex(new Vector3(1.125f, 1, _pos.z+10));
		setGoldCoinByIndex(new Vector3(1.5f, 1, _pos.z+10));
		
		setGoldCoinByIndex(new Vector3(0.0f, 1, _pos.z+8));
		setGoldCoinByIndex (new Vector3(0.0f, 1, _pos.z+6));
		setGoldCoinByIndex (new Vector3(0.0f, 1, _pos.z+4));
		setGoldCoinByIndex (new Vector3(0.0f, 1, _pos.z+2));
		
		setGoldCoinByIndex(new Vector3(0.0f, 1, _pos.z+9));
		setGoldCoinByIndex (new Vector3(0.0f, 1, _pos.z+7));
		setGoldCoinByIndex (new Vector3(0.0f, 1, _pos.z+5));
		setGoldCoinByIndex (new Vector3(0.0f, 1, _pos.z+3));
		setGoldCoinByIndex (new Vector3(0.0f, 1, _pos.z+1));
		
		setGoldCoinByIndex(new Vector3(-1.5f, 1, _pos.z));
		setGoldCoinByIndex (new Vector3(-1.125f, 1, _pos.z));
		setGoldCoinByIndex(new Vector3(-0.75f, 1, _pos.z));
		setGoldCoinByIndex (new Vector3(-0.375f, 1, _pos.z));
		setGoldCoinByIndex (new Vector3(0.0f, 1, _pos.z));
		setGoldCoinByIndex (new Vector3(0.375f, 1, _pos.z));
		setGoldCoinByIndex (new Vector3(0.75f, 1, _pos.z));
		setGoldCoinByIndex (new Vector3(1.125f, 1, _pos.z));
		setGoldCoinByIndex (new Vector3(1.5f, 1, _pos.z));

		totalCoinsForPattern = 5;
	}
	
	/// <summary>
	/// 31 coins: a column at x -1.5 from _pos.z to + 10, a diagonal from (-1.2, + 9) down to (1.2,
	/// + 1) that steps 0.3 in x per unit of z, and a column at x 1.5 over the same z range as the
	/// first.
	/// </summary>
	private void setPattern16(Vector3 _pos, float _width, float _height)
	{
		currPatternIndexStart = currCoinCounter;
		
		setGoldCoinByIndex(new Vector3(-1.5f, 1, _pos.z+10));
		setGoldCoinByIndex(new Vector3(-1.5f, 1, _pos.z+9));
		setGoldCoinByIndex(new Vector3(-1.5f, 1, _pos.z+8));
		setGoldCoinByIndex(new Vector3(-1.5f, 1, _pos.z+7));
		setGoldCoinByIndex(new Vector3(-1.5f, 1, _pos.z+6));
		setGoldCoinByIndex(new Vector3(-1.5f, 1, _pos.z+5));
		setGoldCoinByIndex(new Vector3(-1.5f, 1, _pos.z+4));
		setGoldCoinByIndex(new Vector3(-1.5f, 1, _pos.z+3));
		setGoldCoinByIndex(new Vector3(-1.5f, 1, _pos.z+2));
		setGoldCoinByIndex(new Vector3(-1.5f, 1, _pos.z+1));
		setGoldCoinByIndex(new Vector3(-1.5f, 1, _pos.z));
		
		setGoldCoinByIndex(new Vector3(-1.2f, 1, _pos.z+9));
		setGoldCoinByIndex (new Vector3(-0.9f, 1, _pos.z+8));
		setGoldCoinByIndex (new Vector3(-0.6f, 1, _pos.z+7));
		setGoldCoinByIndex (new Vector3(-0.3f, 1, _pos.z+6));
		setGoldCoinByIndex (new Vector3(0.0f, 1, _pos.z+5));
		setGoldCoinByIndex (new Vector3(0.3f, 1, _pos.z+4));
		setGoldCoinByIndex (new Vector3(0.6f, 1, _pos.z+3));
		setGoldCoinByIndex (new Vector3(0.9f, 1, _pos.z+2));
		setGoldCoinByIndex (new Vector3(1.2f, 1, _pos.z+1));
		
		setGoldCoinByIndex(new Vector3(1.5f, 1, _pos.z));
		setGoldCoinByIndex (new Vector3(1.5f, 1, _pos.z+10));
		setGoldCoinByIndex (new Vector3(1.5f, 1, _pos.z+9));
		setGoldCoinByIndex (new Vector3(1.5f, 1, _pos.z+8));
		setGoldCoinByIndex (new Vector3(1.5f, 1, _pos.z+7));
		setGoldCoinByIndex (new Vector3(1.5f, 1, _pos.z+6));
		setGoldCoinByIndex (new Vector3(1.5f, 1, _pos.z+5));
		setGoldCoinByIndex (new Vector3(1.5f, 1, _pos.z+4));
		setGoldCoinByIndex (new Vector3(1.5f, 1, _pos.z+3));
		setGoldCoinByIndex (new Vector3(1.5f, 1, _pos.z+2));
		setGoldCoinByIndex (new Vector3(1.5f, 1, _pos.z+1));
		
		totalCoinsForPattern = 5;
	}
	
	/// <summary>
	/// A 21-coin closed outline between _pos.z and + 9: three-coin rows at the top (+ 9) and bottom
	/// (_pos.z), a left side bowing out to x -1.2, a straight right side at x 1.0 from + 8 down to
	/// + 1, and two more coins at (0, + 3) and (0.6, + 3).
	/// </summary>
	private void setPattern17(Vector3 _pos, float _width, float _height)
	{
		currPatternIndexStart = currCoinCounter;
		
		setGoldCoinByIndex(new Vector3(-0.6f, 1, _pos.z+9));
		setGoldCoinByIndex(new Vector3(0.0f, 1, _pos.z+9));
		setGoldCoinByIndex(new Vector3(0.6f, 1,  _pos.z+9));
		
		setGoldCoinByIndex(new Vector3(-0.9f, 1, _pos.z+8));
		setGoldCoinByIndex (new Vector3(1.0f, 1, _pos.z+8));		
		setGoldCoinByIndex(new Vector3(-1.1f, 1, _pos.z+7));
		
		setGoldCoinByIndex (new Vector3(1.0f, 1, _pos.z+7));
		setGoldCoinByIndex(new Vector3(-1.2f, 1, _pos.z+6));
		setGoldCoinByIndex (new Vector3(-1.2f, 1, _pos.z+5));
		
		setGoldCoinByIndex (new Vector3(-1.2f, 1, _pos.z+4));
		setGoldCoinByIndex(new Vector3(0.0f, 1, _pos.z+3));
		setGoldCoinByIndex (new Vector3(0.6f, 1, _pos.z+3));		

		setGoldCoinByIndex(new Vector3(1.0f, 1, _pos.z+3));
		setGoldCoinByIndex (new Vector3(-1.2f, 1, _pos.z+3));
		setGoldCoinByIndex(new Vector3(-1.1f, 1, _pos.z+2));
		
		setGoldCoinByIndex (new Vector3(1.0f, 1, _pos.z+2));
		setGoldCoinByIndex(new Vector3(-0.9f, 1, _pos.z+1));
		setGoldCoinByIndex (new Vector3(1.0f, 1, _pos.z+1));

		setGoldCoinByIndex(new Vector3(-0.6f, 1, _pos.z));
		setGoldCoinByIndex (new Vector3(0f, 1,  _pos.z));		
		setGoldCoinByIndex(new Vector3(0.6f, 1, _pos.z));
		
		totalCoinsForPattern = 5;
	}
	
	/// <summary>
	/// 23 coins: columns at x ±1.125 covering z + 1 to + 9, and a seven-coin row across them at +
	/// 5. The columns skip + 5 because the row already puts coins at ±1.125 there.
	/// </summary>
	private void setPattern18(Vector3 _pos, float _width, float _height)
	{
		currPatternIndexStart = currCoinCounter;
		
		setGoldCoinByIndex(new Vector3(-1.125f, 1, _pos.z+5));
		setGoldCoinByIndex(new Vector3(-0.75f, 1, _pos.z+5));
		setGoldCoinByIndex(new Vector3(-0.375f, 1,  _pos.z+5));
		setGoldCoinByIndex(new Vector3(0.0f, 1, _pos.z+5));
		setGoldCoinByIndex(new Vector3(0.375f, 1,  _pos.z+5));
		setGoldCoinByIndex(new Vector3(0.75f, 1, _pos.z+5));
		setGoldCoinByIndex(new Vector3(1.125f, 1, _pos.z+5));
		
		setGoldCoinByIndex(new Vector3(-1.125f, 1, _pos.z+8));
		setGoldCoinByIndex (new Vector3(-1.125f, 1,  _pos.z+6));
		
		setGoldCoinByIndex(new Vector3(-1.125f, 1, _pos.z+4));
		setGoldCoinByIndex (new Vector3(-1.125f, 1, _pos.z+2));

		setGoldCoinByIndex (new Vector3(-1.125f, 1, _pos.z+9));
		setGoldCoinByIndex(new Vector3(-1.125f, 1, _pos.z+7));
		setGoldCoinByIndex (new Vector3(-1.125f, 1,  _pos.z+3));

		setGoldCoinByIndex(new Vector3(-1.125f, 1, _pos.z+1));
		setGoldCoinByIndex (new Vector3(1.125f, 1, _pos.z+8));
		setGoldCoinByIndex (new Vector3(1.125f, 1, _pos.z+6));
				
		setGoldCoinByIndex (new Vector3(1.125f, 1,  _pos.z+4));
		setGoldCoinByIndex(new Vector3(1.125f, 1, _pos.z+2));
		setGoldCoinByIndex (new Vector3(1.125f, 1, _pos.z+9));		

		setGoldCoinByIndex(new Vector3(1.125f, 1, _pos.z+7));
		setGoldCoinByIndex (new Vector3(1.125f, 1, _pos.z+3));
		setGoldCoinByIndex (new Vector3(1.125f, 1, _pos.z+1));
		totalCoinsForPattern = 5;
	}
	
	/// <summary>
	/// 22 coins: an apex at (0, + 10), two diagonals that widen by 0.15 in x per unit of z down to
	/// ±1.2 at + 2, and a five-coin bar from -0.5 to 0.5 at + 5.
	/// </summary>
	private void setPattern19(Vector3 _pos, float _width, float _height)
	{
		currPatternIndexStart = currCoinCounter;
		
		setGoldCoinByIndex(new Vector3(0.0f, 1, _pos.z+10));
		setGoldCoinByIndex(new Vector3(0.15f, 1, _pos.z+9));
		setGoldCoinByIndex(new Vector3(0.3f, 1,  _pos.z+8));
		
		setGoldCoinByIndex(new Vector3(0.45f, 1, _pos.z+7));
		setGoldCoinByIndex (new Vector3(0.6f, 1,  _pos.z+6));
		setGoldCoinByIndex (new Vector3(0.75f, 1, _pos.z+5));
		
		setGoldCoinByIndex(new Vector3(0.9f, 1, _pos.z+4));
		setGoldCoinByIndex (new Vector3(1.05f, 1,  _pos.z+3));
		setGoldCoinByIndex (new Vector3(1.2f, 1, _pos.z+2));
		
		setGoldCoinByIndex(new Vector3(-0.15f, 1, _pos.z+9));
		setGoldCoinByIndex(new Vector3(-0.3f, 1, _pos.z+8));
		setGoldCoinByIndex(new Vector3(-0.45f, 1,  _pos.z+7));
		
		setGoldCoinByIndex(new Vector3(-0.6f, 1, _pos.z+6));
		setGoldCoinByIndex (new Vector3(-0.75f, 1,  _pos.z+5));		
		setGoldCoinByIndex (new Vector3(-0.9f, 1, _pos.z+4));
		
		setGoldCoinByIndex(new Vector3(-1.05f, 1, _pos.z+3));
		setGoldCoinByIndex (new Vector3(-1.2f, 1,  _pos.z+2));		
		
		setGoldCoinByIndex(new Vector3(-0.5f, 1, _pos.z+5));
		setGoldCoinByIndex (new Vector3(-0.25f, 1,  _pos.z+5));	
		setGoldCoinByIndex (new Vector3(0.0f, 1, _pos.z+5));
		setGoldCoinByIndex (new Vector3(0.25f, 1,  _pos.z+5));
		setGoldCoinByIndex (new Vector3(0.5f, 1, _pos.z+5));
		totalCoinsForPattern = 5;
	}
	
	/// <summary>
	/// 23 coins: columns at x ±1.35 from + 3 to + 10, and two inward diagonals from ±1.2 at + 9
	/// that meet at (0, + 6).
	/// </summary>
	private void setPattern20(Vector3 _pos, float _width, float _height)
	{
		currPatternIndexStart = currCoinCounter;
		
		setGoldCoinByIndex(new Vector3(1.35f, 1, _pos.z+10));
		setGoldCoinByIndex(new Vector3(1.35f, 1, _pos.z+9));
		setGoldCoinByIndex(new Vector3(1.35f, 1,  _pos.z+8));
		
		setGoldCoinByIndex(new Vector3(1.35f, 1, _pos.z+7));
		setGoldCoinByIndex (new Vector3(1.35f, 1,  _pos.z+6));
		setGoldCoinByIndex (new Vector3(1.35f, 1, _pos.z+5));
		
		setGoldCoinByIndex(new Vector3(1.35f, 1, _pos.z+4));
		setGoldCoinByIndex (new Vector3(1.35f, 1,  _pos.z+3));
		
		setGoldCoinByIndex(new Vector3(-1.35f, 1, _pos.z+10));
		setGoldCoinByIndex(new Vector3(-1.35f, 1, _pos.z+9));
		setGoldCoinByIndex(new Vector3(-1.35f, 1,  _pos.z+8));
		
		setGoldCoinByIndex(new Vector3(-1.35f, 1, _pos.z+7));
		setGoldCoinByIndex (new Vector3(-1.35f, 1,  _pos.z+6));
		setGoldCoinByIndex (new Vector3(-1.35f, 1, _pos.z+5));
		
		setGoldCoinByIndex(new Vector3(-1.35f, 1, _pos.z+4));
		setGoldCoinByIndex (new Vector3(-1.35f, 1,  _pos.z+3));		
		
		setGoldCoinByIndex(new Vector3(-1.2f, 1, _pos.z+9));
		setGoldCoinByIndex (new Vector3(1.2f, 1,  _pos.z+9));	
		setGoldCoinByIndex (new Vector3(-0.9f, 1, _pos.z+8));
		setGoldCoinByIndex (new Vector3(0.9f, 1,  _pos.z+8));
		setGoldCoinByIndex (new Vector3(-0.5f, 1, _pos.z+7));
		setGoldCoinByIndex (new Vector3(0.5f, 1,  _pos.z+7));		
		
		setGoldCoinByIndex (new Vector3(0.0f, 1,  _pos.z+6));		
		
		totalCoinsForPattern = 5;
	}
	
	/// <summary>
	/// A full block of 49 coins: seven rows 1.5 apart from _pos.z to + 9, each with seven coins 0.6
	/// apart from x -1.8 to 1.8. With a 50-slot pool this rewrites all but one slot, so nearly
	/// every coin from earlier layouts is moved here.
	/// </summary>
	private void setPattern21(Vector3 _pos, float _width, float _height)
	{
		currPatternIndexStart = currCoinCounter;

		setGoldCoinByIndex(new Vector3(-1.8f, 1, _pos.z+9));
		setGoldCoinByIndex(new Vector3(-1.2f, 1, _pos.z+9));
		setGoldCoinByIndex (new Vector3(-0.6f, 1,  _pos.z+9));
		
		setGoldCoinByIndex(new Vector3(0, 1, _pos.z+9));
		setGoldCoinByIndex (new Vector3(0.6f, 1,  _pos.z+9));
		
		setGoldCoinByIndex(new Vector3(1.2f, 1, _pos.z+9));
		setGoldCoinByIndex (new Vector3(1.8f, 1,  _pos.z+9));
		
		setGoldCoinByIndex(new Vector3(-1.8f, 1, _pos.z+7.5f));
		setGoldCoinByIndex (new Vector3(-1.2f, 1, _pos.z+7.5f));
		setGoldCoinByIndex (new Vector3(-0.6f, 1, _pos.z+7.5f));
		
		setGoldCoinByIndex(new Vector3(0, 1, _pos.z+7.5f));
		setGoldCoinByIndex (new Vector3(0.6f, 1, _pos.z+7.5f));
		setGoldCoinByIndex (new Vector3(1.2f, 1, _pos.z+7.5f));
		setGoldCoinByIndex (new Vector3(1.8f, 1, _pos.z+7.5f));
		
		setGoldCoinByIndex(new Vector3(-1.8f, 1, _pos.z+6));
		setGoldCoinByIndex (new Vector3(-1.2f, 1,  _pos.z+6));		
		setGoldCoinByIndex(new Vector3(-0.6f, 1, _pos.z+6));
		
		setGoldCoinByIndex(new Vector3(0.0f, 1, _pos.z+6));
		setGoldCoinByIndex (new Vector3(0.6f, 1,  _pos.z+6));		

		setGoldCoinByIndex(new Vector3(1.2f, 1, _pos.z+6));
		setGoldCoinByIndex (new Vector3(1.8f, 1, _pos.z+6));		

		setGoldCoinByIndex(new Vector3(-1.8f, 1, _pos.z+4.5f));
		setGoldCoinByIndex (new Vector3(-1.2f, 1, _pos.z+4.5f));
		
		setGoldCoinByIndex(new Vector3(-0.6f, 1, _pos.z+4.5f));
		setGoldCoinByIndex (new Vector3(0.0f, 1,  _pos.z+4.5f));
		
		setGoldCoinByIndex(new Vector3(0.6f, 1, _pos.z+4.5f));
		setGoldCoinByIndex (new Vector3(1.2f, 1,  _pos.z+4.5f));		
		setGoldCoinByIndex (new Vector3(1.8f, 1, _pos.z+4.5f));
		
		setGoldCoinByIndex(new Vector3(-1.8f, 1, _pos.z+3));
		setGoldCoinByIndex (new Vector3(-1.2f, 1,  _pos.z+3));		
		setGoldCoinByIndex(new Vector3(-0.6f, 1, _pos.z+3));
		setGoldCoinByIndex (new Vector3(0.0f, 1,  _pos.z+3));		

		setGoldCoinByIndex(new Vector3(0.6f, 1, _pos.z+3));
		setGoldCoinByIndex (new Vector3(1.2f, 1,  _pos.z+3));
		setGoldCoinByIndex (new Vector3(1.8f, 1,  _pos.z+3));
		
		setGoldCoinByIndex(new Vector3(-1.8f, 1, _pos.z+1.5f));
		setGoldCoinByIndex (new Vector3(-1.2f, 1,  _pos.z+1.5f));	
		setGoldCoinByIndex(new Vector3(-0.6f, 1, _pos.z+1.5f));
		
		setGoldCoinByIndex(new Vector3(0.0f, 1, _pos.z+1.5f));
		setGoldCoinByIndex (new Vector3(0.6f, 1,  _pos.z+1.5f));
		
		setGoldCoinByIndex(new Vector3(1.2f, 1, _pos.z+1.5f));
		setGoldCoinByIndex (new Vector3(1.8f, 1,  _pos.z+1.5f));		
				
		
		setGoldCoinByIndex(new Vector3(-1.8f, 1, _pos.z));
		setGoldCoinByIndex (new Vector3(-1.2f, 1, _pos.z));
		
		setGoldCoinByIndex(new Vector3(-0.6f, 1, _pos.z));
		setGoldCoinByIndex (new Vector3(0.0f, 1, _pos.z));
		setGoldCoinByIndex (new Vector3(0.6f, 1, _pos.z));		

		setGoldCoinByIndex(new Vector3(1.2f, 1, _pos.z));
		setGoldCoinByIndex (new Vector3(1.8f, 1, _pos.z));
		
		totalCoinsForPattern = 5;
	}
	
	/// <summary>
	/// Returns whatever the last builder stored; see totalCoinsForPattern for which patterns store
	/// what.
	/// </summary>
	public int getTotalCoinsForCurrentPattern()
	{
		return totalCoinsForPattern;
	}
	
	/// <summary>
	/// Maps an index within the last placed layout to its pool slot. The wrap is a single
	/// subtraction, so it holds for any _index from 0 to 50 whatever the start slot; for example,
	/// start 45 and _index 7 give 52, then slot 2. A negative _index larger than the start slot
	/// gives an array index below zero.
	/// </summary>
	public Vector3 getCoinPos(int _index)
	{
		int coinIndex = currPatternIndexStart + _index;
		if(coinIndex >= totalGoldCoins)
		{
        	coinIndex -= totalGoldCoins;
		}	
		return goldCoinObj[coinIndex].transform.position;	
	}
	
	/// <summary>
	/// Entry point for laying out a pattern. The shown flag is stored first because every builder
	/// reads it for each coin. Numbers 1 to 19 select a builder; any other number places nothing
	/// and leaves the ring index, start slot and count as they were, but the flag still changes.
	/// </summary>
	public void setGoldCoinsAtPos(Vector3 _pos, int _count, int _patternNum, bool _showStatus, float _width, float _height)
	{
		goldCoinsEnabled = _showStatus;
		if(_patternNum==1)
		{
			setPattern1(_pos, _width, _height);
		}
		else if(_patternNum==2)
		{
			setPattern2(_pos, _width, _height);	
		}
		else if(_patternNum==3)
		{
			setPattern3(_pos, _width, _height);
		}
		else if(_patternNum==4)
		{
			setPattern4(_pos, _width, _height);	
		}
		else if(_patternNum==5)
		{
			setPattern5(_pos, _width, _height);
		}
		else if(_patternNum==6)
		{
			setPattern6(_pos, _width, _height);
		}
		else if(_patternNum==7)
		{
			setPattern7(_pos, _width, _height);
		}	
		else if(_patternNum==8)
		{
			setPattern8(_pos, _width, _height);
		}
		else if(_patternNum==9)
		{
			setPattern9(_pos, _width, _height);
		}
		else if(_patternNum==10)
		{
			setPattern10(_pos, _width, _height);
		}	
		else if(_patternNum==11)
		{
			setPattern11(_pos, _width, _height);
		}
		else if(_patternNum==12)
		{
			setPattern12(_pos, _width, _height);
		}
		else if(_patternNum==13)
		{
			setPattern13(_pos, _width, _height);
		}	
		else if(_patternNum==14)
		{
			setPattern14(_pos, _width, _height);
		}
		else if(_patternNum==15)
		{
			setPattern15(_pos, _width, _height);
		}
		else if(_patternNum==16)
		{
			setPattern16(_pos, _width, _height);
		}	
		else if(_patternNum==17)
		{
			setPattern17(_pos, _width, _height);
		}
		else if(_patternNum==18)
		{
			setPattern18(_pos, _width, _height);
		}
		else if(_patternNum==19)
		{
			setPattern19(_pos, _width, _height);
		}
	}
	
	/// <summary>
	/// Clears the ring index, the shown flag and the collected count, and moves every coin to the
	/// parking spot. Active state is left as it is, so a coin that was shown stays shown but far
	/// away.
	/// </summary>
	public void resetGoldCoins()
	{
		currCoinCounter = 0;
		Vector3 tmpPosMove = new Vector3();
		// setting gold coins start pos
        for(int counter=0;counter<totalGoldCoins;counter++)
        {
            // Only x is set; y and z stay 0 from the fresh Vector3, so every coin ends at (1000,
            // 0, 0).
            tmpPosMove.x = 1000.0f;
            goldCoinObj[counter].transform.position = tmpPosMove;
        }
        goldCoinsEnabled = false;	
		
		currGoldCoinCount = 0;
	}
	
	/// <summary>
	/// Pickups counted since the last resetGoldCoins.
	/// </summary>
	public int getCurrentGoldCollected()
	{
		return currGoldCoinCount;
	}
	
	/// <summary>
	/// Each frame this stops while paused or after game over; otherwise, while coins are enabled,
	/// it pulls nearby coins toward the car and collects the close ones.
	/// </summary>
	void Update () 
	{

		// A fixed step of about 1/60 s is used on every platform except the macOS editor, which
		// uses the real frame time, so elsewhere coin speed is set per frame, not per second.
		float timeNormal = 0.0167f;
		if(Application.platform == RuntimePlatform.OSXEditor)
			timeNormal = Time.deltaTime;	

		// The pause check happens only when the HUD was found in Awake.
		if(ingameHud!=null)
		{
			if(ingameHud.GetComponent<ingameHud>().getPauseGameStatus())
	        {
				return;
			}
		}
		
		if(playerCarRef.GetComponent<playerCarScript>().getGameOverStatus())
		{
			return;
		}
		
		// With coins disabled nothing moves or is collected, not even coins that are still active.
		if(goldCoinsEnabled)
    	{	
    	    // Refreshed once per frame before the loop, so every coin is measured against the same
    	    // car position.
    	    playerCarPos = playerCarRef.GetComponent<playerCarScript>().getPlayerCarPos();

    	    Vector3 tmpPosMove = new Vector3();
    	    float distTmp = 0.0f;

        	// Visits every pool slot, active or not; a parked coin at x = 1000 is far from the
        	// car, which keeps it out of the distance tests below.
        	for(int counter=0;counter<totalGoldCoins;counter++)
        	{
        	    tmpPosMove = goldCoinObj[counter].transform.position;
        	    goldCoinObj[counter].transform.position = tmpPosMove;
        	    distTmp = Vector3.Distance(playerCarPos, tmpPosMove);

        	    // Checked for each coin; an active magnet widens the pull range from 1.5 to 25
        	    // units.
        	    bool isMagnetMode = powerUpRef.GetComponent<powerupsScript>().getMagnetPowerupStatus();
        	    float magnetMultRange = 1.5f;
        	    if(isMagnetMode)
        	   	       magnetMultRange = 25.0f;

                goldCoinObj[counter].transform.Rotate(new Vector3 (0,0,0));
        	    // Without the magnet the pull range equals the pickup distance below, so a coin
        	    // only moves once it is already close enough to be collected in the same frame.
        	    if(distTmp <= magnetMultRange)
            	{
            	    // Moves at most timeNormal * 30, about 0.5 units per frame with the fixed
            	    // step, and never past the car. With the magnet, a coin 10 units away needs
            	    // about (10 - 1.5) / 0.5 = 17 frames to reach pickup distance if the car stays
            	    // still.
            	    goldCoinObj[counter].transform.position = Vector3.MoveTowards(tmpPosMove, playerCarPos, timeNormal*30.0f);
            	    // reding the latest pos
            	    tmpPosMove = goldCoinObj[counter].transform.position;
            	    // Measured again after the move so a coin that has just come within 1.5 is
            	    // collected this frame instead of the next.
            	    distTmp = Vector3.Distance(playerCarPos, tmpPosMove);
            	    if(distTmp <= 1.5f)
            		{
	            	    // The effect is triggered where the coin was picked up.
	            	    gameFXRef.GetComponent<gameFXScript>().triggerYellowFX(tmpPosMove);
	            	    // Parking changes only x, so y and z are kept; the coin then stays out of
	            	    // every later distance check until a pattern reuses its slot.
	            	    tmpPosMove.x = 1000.0f;
	            	    goldCoinObj[counter].transform.position = tmpPosMove;
	            	    goldCoinObj[counter].transform.Rotate(new Vector3 (0,0,0));
	            	    // Hidden until a later placement writes this slot while coins are shown.
	            	    goldCoinObj[counter].SetActive(false);
	            	    // Each pickup adds one to the HUD score, alongside currGoldCoinCount on
	            	    // the next line.
	            	    ingameHud.GetComponent<ingameHud>().updateGoldCoinsScore(1);
	            	    
	            	    currGoldCoinCount++;
        	    		// The sound object is looked up by tag on every pickup; if it is missing
        	    		// the sound is skipped, and if it is already playing this pickup does not
        	    		// restart it.
        	    		GameObject goldAudioObj = GameObject.FindGameObjectWithTag("coinpickupsound");	
                    	if((goldAudioObj!=null)&&(!goldAudioObj.audio.isPlaying))
                        	goldAudioObj.audio.Play();
            		}
            	}
        	}
    	}
	}
}
