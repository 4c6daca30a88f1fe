/*
 * Shows the final results screen: stone and shell counts held in static fields are drawn as icons
 * and "n/total" labels over a fading background, and a left-click moves on to the end scene. Start
 * fills in default counts, resets the menu's per-level counters and builds the layout.
 * AdjustScreenPositions must set the scale and anchor before CreateRects turns them into
 * rectangles. Update repeats that pair whenever the screen width changes, and OnGUI only reads the
 * cached rectangles.
 */
using UnityEngine;

public class LastLevelFinished : MonoBehaviour {
	public Texture2D collectedAPearlBackground;
	public Texture2D background;
	public Texture2D stoneIcon;
	public Texture2D stoneMissedIcon;
	public Texture2D pearlIcon;
	public Texture2D pearlNotOpenIcon;
	public Texture2D menuIcon;
	public Texture2D restartIcon;
	public Texture2D nextIcon;
	public Texture2D headerTextWin;
	public Texture2D headerTextLose;
	public Texture2D newPearlText;
	
	public Texture2D back;
	public Texture2D gotoPearlMenuScreen;
	private Rect headerTextRect; 
	
	private Rect[] stoneRects;
	private Rect stoneTextRect;
	private Rect pearlRect;
	private Rect newPearlTextRect, pearlTextRect;
	
	//These are for going to the pearl screen
	private Rect gotoPealrMenuRect, gotoPearlMenuText, gotoPearlMenuTextBack;
	
	private Vector2 referencePointStones;
	/// <summary>
	/// Gap between stone icons in pixels on a 1920-wide screen; CreateRects multiplies it by
	/// iconScale.
	/// </summary>
	private float stoneSpace = 20;
	private float iconScale; 
	
	public static int stonesCollected, stonesTotal; //remember the stones somehow
	
	public static int shellsCollected, shellsTotal; //remember the shells  somehow
	
	public GUIStyle fontStyle;
	public float fontSize = 50;
	private float lastScreenWidth;
	
	private bool selectPearl;
	// Use this for initialization
	void Start () {
		// A zero total means no counts were recorded, so all four become 1 and the screen shows a
		// complete result instead of 0/0.
		if (stonesTotal ==0)
		{
			stonesTotal = 1;
			stonesCollected = 1;
			shellsTotal = 1;
			shellsCollected = 1;
		}
		
		// Cached so Update can detect a width change and rebuild the layout.
		lastScreenWidth = Screen.width;
		
		AdjustScreenPositions();
		MenuScript.currentLevelCheckPoint = 0;
		
		MenuScript.currentNumberSkiesRemoved = 0;
		MenuScript.currentNumberShellsTaken = 0;
		
		// iTween overlays the background texture and fades it from half strength over 10 seconds.
		iTween.CameraFadeAdd(background);
		iTween.CameraFadeFrom(0.5f, 10);
	}
	
	void  AdjustScreenPositions (){
		// The layout is tuned for a 1920-pixel-wide screen: at 960 wide, iconScale is 0.5 and
		// fontSize is 37.5.
		iconScale = Screen.width / 1920.0f;
		fontSize = 75 * iconScale;
		referencePointStones = new Vector2(Screen.width / 2, Screen.height * 0.40670553f);
		CreateRects();
	}
	
	void CreateRects(){
		stoneRects = new Rect[3];
		// The first stone is centred on the reference point, and the other two sit one icon width
		// plus the scaled gap to its left and right, 15 scaled pixels higher. With a 100-pixel
		// icon at scale 0.5 and centre x 480, stoneRects[0].x is 455 and stoneRects[1].x is 455 -
		// 50 - 10 = 395.
		stoneRects[0] = new Rect(referencePointStones.x - stoneIcon.width * iconScale / 2, referencePointStones.y - stoneIcon.height * iconScale / 2, stoneIcon.width * iconScale, stoneIcon.height * iconScale);
		stoneRects[1] = new Rect(stoneRects[0].x - stoneIcon.width * iconScale - stoneSpace * iconScale, stoneRects[0].y - 15 * iconScale, stoneIcon.width * iconScale, stoneIcon.height * iconScale);
		stoneRects[2] = new Rect(stoneRects[0].x + stoneIcon.width * iconScale + stoneSpace * iconScale, stoneRects[0].y - 15 * iconScale, stoneIcon.width * iconScale, stoneIcon.height * iconScale);

		if(stonesCollected == stonesTotal)
		{
			// The header sits above and left of the left stone, with separate offsets for the win
			// and lose textures, chosen from the counts when the layout is built.
			headerTextRect = new Rect(stoneRects[1].x - stoneIcon.width * iconScale * 0.15f, stoneRects[1].y - stoneIcon.height * iconScale * 0.85f, headerTextWin.width * iconScale, headerTextWin.height * iconScale);
		}
		else 
		{
			headerTextRect = new Rect(stoneRects[1].x - stoneIcon.width * iconScale * 0.3f, stoneRects[1].y - stoneIcon.height * iconScale * 0.9f, headerTextLose.width * iconScale, headerTextLose.height * iconScale);
		}
		// The label boxes use fixed 50-pixel sizes, so only their positions follow the screen
		// size.
		stoneTextRect = new Rect(Screen.width / 2 - stoneIcon.width * iconScale * 0.2f, stoneRects[0].y + (stoneIcon.height * iconScale), 50, 50);
		
		pearlRect = new Rect(Screen.width / 2 - pearlIcon.width * iconScale / 2, stoneRects[0].y + (stoneIcon.height * iconScale) * 1.4f, pearlIcon.width * iconScale, pearlIcon.height * iconScale);
		
		newPearlTextRect = new Rect(pearlRect.x + pearlIcon.width * iconScale, pearlRect.y + pearlIcon.height * iconScale * 0.1f, newPearlText.width * iconScale, newPearlText.height * iconScale);
		
		float textWidth = 50;
		
		pearlTextRect = new Rect(Screen.width / 2 - pearlIcon.width * iconScale * 0.065f, pearlRect.y + pearlIcon.height * iconScale * 0.75f, textWidth, textWidth/2.0f);
	}
	
	// Update is called once per frame
	void Update () {
		
		OnMouseInput();
		
		// Only the width is compared, so a resize that changes only the height keeps the old
		// layout.
		if(lastScreenWidth != Screen.width)
		{
			lastScreenWidth = Screen.width;
			AdjustScreenPositions();
		}
	}
	
	void OnGUI(){
		
		if(stonesCollected == stonesTotal)
		{
			GUI.DrawTexture(headerTextRect, headerTextWin);
		}
		else
		{
			GUI.DrawTexture(headerTextRect, headerTextLose);
		}
		
		if(!selectPearl)
		{
	
		//There must be at least one stone
		if(stonesTotal == 3)
		{
			if(stonesCollected == 0)
			{
				GUI.DrawTexture(stoneRects[0], stoneMissedIcon);
				GUI.DrawTexture(stoneRects[1], stoneMissedIcon);
				GUI.DrawTexture(stoneRects[2], stoneMissedIcon);
	    	}
			else if(stonesCollected == 1)
			{
				GUI.DrawTexture(stoneRects[0], stoneMissedIcon);
				GUI.DrawTexture(stoneRects[1], stoneIcon);
				GUI.DrawTexture(stoneRects[2], stoneMissedIcon);
			}
			else if(stonesCollected == 2)
			{
				GUI.DrawTexture(stoneRects[0], stoneIcon);
				GUI.DrawTexture(stoneRects[1], stoneIcon);
				GUI.DrawTexture(stoneRects[2], stoneMissedIcon);
			}
			else if(stonesCollected == 3)
			{
				GUI.DrawTexture(stoneRects[0], stoneIcon);
				GUI.DrawTexture(stoneRects[1], stoneIcon);
				GUI.DrawTexture(stoneRects[2], stoneIcon);
			}
		}
		else if (stonesTotal == 2)
		{
			if(stonesCollected == 0)
			{
				GUI.DrawTexture(stoneRects[0], stoneMissedIcon);
				GUI.DrawTexture(stoneRects[1], stoneMissedIcon);
	    	}
			else if(stonesCollected == 1)
			{
				GUI.DrawTexture(stoneRects[0], stoneMissedIcon);
				GUI.DrawTexture(stoneRects[1], stoneIcon);
	
			}
			else if(stonesCollected == 2)
			{
				GUI.DrawTexture(stoneRects[0], stoneIcon);
				GUI.DrawTexture(stoneRects[1], stoneIcon);
			}
		}
		else if (stonesTotal == 1)
		{
			if(stonesCollected == 0)
			{
				GUI.DrawTexture(stoneRects[0], stoneMissedIcon);
	    	}
			else if(stonesCollected == 1)
			{
				GUI.DrawTexture(stoneRects[0], stoneIcon);
			}
		}
		else //stonestotal == 0
		{
			// Reached for any total outside 1 to 3, such as 0 or 5, and shows three missed stones.
			GUI.DrawTexture(stoneRects[0], stoneMissedIcon);
			GUI.DrawTexture(stoneRects[1], stoneMissedIcon);
			GUI.DrawTexture(stoneRects[2], stoneMissedIcon);
		}		
		
		// Both labels share one style, so its size is set before each: full fontSize for stones
		// and half for shells.
		fontStyle.fontSize = (int)fontSize;
		GUI.Label(stoneTextRect,  stonesCollected.ToString() +"/" + stonesTotal.ToString(), fontStyle);
		
		// The open pearl appears only when every shell was taken and there was at least one, so
		// 0/0 shows the closed pearl.
		if (shellsTotal == shellsCollected && shellsTotal != 0)
		{
			GUI.DrawTexture(newPearlTextRect, newPearlText);
			GUI.DrawTexture(pearlRect, pearlIcon);
		}
		else
		{
			GUI.DrawTexture(pearlRect, pearlNotOpenIcon);
		}
		
		fontStyle.fontSize = (int)(fontSize * 0.5f);
		GUI.Label(pearlTextRect,  shellsCollected.ToString() +"/" + shellsTotal.ToString(), fontStyle);
		}
	}
	
	private void OnMouseInput(){
		
		if(Input.GetKeyDown(KeyCode.Mouse0))
		{	
			
			// Any left-button press anywhere leaves for the end scene, because no rectangle is
			// tested.
			Application.LoadLevel("EndScene");
			
		}
		
	} 
}
