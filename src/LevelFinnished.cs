/*
 * Shows the results screen after a level and sends the player onward. Stone and shell counts from
 * static fields are drawn with menu, restart and next buttons, and a completed shell puzzle lets
 * the player open a pearl view with back and collection buttons. Start fills in default counts,
 * resets the menu's per-level counters and builds the layout, while Update polls the mouse and
 * rebuilds the rectangles when the width changes. OnGUI and OnMouseInput share the selectPearl
 * flag, so both switch views together, and clicks are tested against the same rectangles that are
 * drawn.
 */
using UnityEngine;

public class LevelFinnished : MonoBehaviour {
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
	private Rect menuRect, restartRect, nextRect;
	
	private Rect menuTextRect;
	private Rect restartTextRect; 
	private Rect nextTextRect;
	
	private Rect backRect;
	//These are for going to the pearl screen
	private Rect gotoPealrMenuRect, gotoPearlMenuText, gotoPearlMenuTextBack;
	private Vector2 referencePointStones;
	private float stoneSpace = 20;
	private float iconScale; 
	
	public static int stonesCollected, stonesTotal; //remember the stones somehow
	
	public static int shellsCollected, shellsTotal; //remember the shells  somehow
	
	public GUIStyle fontStyle;
	public float fontSize = 50;
	private float lastScreenWidth;
	
	/// <summary>
	/// False shows the results and buttons; true shows only the pearl view, whose back and
	/// collection buttons are then the only ones tested.
	/// </summary>
	private bool selectPearl;
	// Use this for initialization
	void Start () {
		// A zero total means no counts were recorded, so all four become 1 and the screen shows a
		// complete result.
		if (stonesTotal ==0)
		{
			stonesTotal = 1;
			stonesCollected = 1;
			shellsTotal = 1;
			shellsCollected = 1;
		}
		
		lastScreenWidth = Screen.width;
		
		AdjustScreenPositions();
		MenuScript.currentLevelCheckPoint = 0;
		
		MenuScript.currentNumberSkiesRemoved = 0;
		MenuScript.currentNumberShellsTaken = 0;
		
		iTween.CameraFadeAdd(background);
		iTween.CameraFadeFrom(0.5f, 10);
	}
	
	
	void  AdjustScreenPositions (){
		iconScale = Screen.width / 1920.0f;
		fontSize = 75 * iconScale;
		referencePointStones = new Vector2(Screen.width / 2, Screen.height * 0.40670553f);
		CreateRects();
	}
	
	void CreateRects(){
		
		// The back button sits at the bottom-left, four scaled icon widths in and two scaled
		// heights up, drawn at 1.5 times its scaled size.
		backRect = new Rect(0 + back.width *iconScale* 4, Screen.height - back.height * iconScale * 2, back.width * iconScale * 1.5f, back.height * iconScale * 1.5f);
		
		// The collection button mirrors it at the bottom-right, five scaled icon widths in from
		// the right edge.
		gotoPealrMenuRect = new Rect(Screen.width - gotoPearlMenuScreen.width * iconScale * 5, Screen.height - gotoPearlMenuScreen.height * iconScale * 2, gotoPearlMenuScreen.width * iconScale * 1.5f, gotoPearlMenuScreen.height * iconScale * 1.5f);
		
		// Both pearl-view labels are placed from the collection button: its caption just left of
		// it, and the "back" caption 17 scaled back-widths further left, both near its bottom
		// edge.
		gotoPearlMenuText = new Rect(gotoPealrMenuRect.x - backRect.width * iconScale * 0.5f, gotoPealrMenuRect.yMax - gotoPearlMenuScreen.height * iconScale  *0.2f, 200, 50);
		gotoPearlMenuTextBack = new Rect(gotoPealrMenuRect.x - backRect.width * iconScale * 17, gotoPealrMenuRect.yMax - gotoPearlMenuScreen.height * iconScale  *0.2f, 100, 50);
		
		
		
		stoneRects = new Rect[3];
		stoneRects[0] = new Rect(referencePointStones.x - stoneIcon.width * iconScale / 2, referencePointStones.y - stoneIcon.height * iconScale / 2, stoneIcon.width * iconScale, stoneIcon.height * iconScale);
		stoneRects[1] = new Rect(stoneRects[0].x - stoneIcon.width * iconScale - stoneSpace * iconScale, stoneRects[0].y - 15 * iconScale, stoneIcon.width * iconScale, stoneIcon.height * iconScale);
		stoneRects[2] = new Rect(stoneRects[0].x + stoneIcon.width * iconScale + stoneSpace * iconScale, stoneRects[0].y - 15 * iconScale, stoneIcon.width * iconScale, stoneIcon.height * iconScale);
		
		if(stonesCollected == stonesTotal)
		{
			headerTextRect = new Rect(stoneRects[1].x - stoneIcon.width * iconScale * 0.05f, stoneRects[1].y - stoneIcon.height * iconScale * 0.9f, headerTextWin.width * iconScale, headerTextWin.height * iconScale);
		}
		else 
		{
			headerTextRect = new Rect(stoneRects[1].x - stoneIcon.width * iconScale * 0.3f, stoneRects[1].y - stoneIcon.height * iconScale * 0.9f, headerTextLose.width * iconScale, headerTextLose.height * iconScale);
		}
		
		stoneTextRect = new Rect(Screen.width / 2 - stoneIcon.width * iconScale * 0.2f, stoneRects[0].y + (stoneIcon.height * iconScale), 50, 50);
		
		pearlRect = new Rect(Screen.width / 2 - pearlIcon.width * iconScale / 2, stoneRects[0].y + (stoneIcon.height * iconScale) * 1.4f, pearlIcon.width * iconScale, pearlIcon.height * iconScale);
		
		newPearlTextRect = new Rect(pearlRect.x + pearlIcon.width * iconScale, pearlRect.y + pearlIcon.height * iconScale * 0.1f, newPearlText.width * iconScale, newPearlText.height * iconScale);
		
		float textWidth = 50;
		
		pearlTextRect = new Rect(Screen.width / 2 - pearlIcon.width * iconScale * 0.065f, pearlRect.y + pearlIcon.height * iconScale * 0.75f, textWidth, textWidth/2);
		
		// Restart is centred just below the pearl, and menu and next sit on either side of it,
		// separated by an unscaled 40 pixels (stoneSpace * 2).
		restartRect = new Rect(referencePointStones.x - restartIcon.width * iconScale / 2, pearlRect.y + pearlIcon.height * iconScale, restartIcon.width * iconScale, restartIcon.height * iconScale);
		
		menuRect = new Rect(restartRect.x - restartIcon.width * iconScale - stoneSpace * 2, restartRect.y, menuIcon.width * iconScale, menuIcon.height * iconScale);
		
		nextRect = new Rect(restartRect.x + restartIcon.width * iconScale + stoneSpace * 2, restartRect.y, nextIcon.width * iconScale, nextIcon.height * iconScale);
		
		// All three captions share menuTextRect.y, the bottom of the menu icon, so they line up
		// even if the icons differ in height.
		menuTextRect = new Rect(menuRect.x, menuRect.y + menuIcon.height * iconScale, 50, 50);
		
		restartTextRect = new Rect(restartRect.x, menuTextRect.y, 50, 50);
		
		nextTextRect = new Rect(nextRect.x, menuTextRect.y, 50, 50);
	}
	
	// Update is called once per frame
	void Update () {
		
		OnMouseInput();
		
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
			GUI.DrawTexture(stoneRects[0], stoneMissedIcon);
			GUI.DrawTexture(stoneRects[1], stoneMissedIcon);
			GUI.DrawTexture(stoneRects[2], stoneMissedIcon);
		}		
		// No size is set before this label, so it uses the size left by the previous OnGUI call,
		// which is the full fontSize after the results view.
		GUI.Label(stoneTextRect,  stonesCollected.ToString() +"/" + stonesTotal.ToString(), fontStyle);
		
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
		
		GUI.DrawTexture(menuRect, menuIcon);
		
		// Next is greyed until every stone is collected, matching the click rule in OnMouseInput.
		// The colour goes back to white so the textures drawn after it are not tinted.
		if(stonesTotal != stonesCollected)
		{
			GUI.color = Color.grey;
		}
		GUI.DrawTexture(nextRect,nextIcon);
		GUI.color = Color.white;
		
		GUI.DrawTexture(restartRect, restartIcon);
		
		// The captions use the full size, which also carries over to the stone label on the next
		// call.
		fontStyle.fontSize = (int)fontSize;

		GUI.Label(menuTextRect, "MENU", fontStyle);
		GUI.Label(nextTextRect, "NEXT", fontStyle);
		GUI.Label(restartTextRect, "RESTART", fontStyle);
		}
		else
		{
			// The background keeps its aspect ratio at full screen height and is centred by a
			// negative x offset. A 2048x1024 texture on a 1280x720 screen is drawn 1440 wide from
			// x = -80, so 80 pixels are cut off each side.
			float aspect = (float)collectedAPearlBackground.width  / collectedAPearlBackground.height;
			float offset = (aspect * Screen.height - Screen.width) / 2.0f;
			
			GUI.DrawTexture(new Rect( - offset, 0, aspect * Screen.height, Screen.height), collectedAPearlBackground);
			GUI.color = Color.white;
			
			GUI.DrawTexture(backRect, back);
			
			fontStyle.fontSize = (int)(fontSize * 0.8f);
			GUI.Label(gotoPearlMenuTextBack, "back", fontStyle);
			
			GUI.DrawTexture(gotoPealrMenuRect, gotoPearlMenuScreen);
			
			fontStyle.fontSize = (int)(fontSize * 0.8f);
			GUI.Label(gotoPearlMenuText, "go to collection", fontStyle);
			fontStyle.fontSize = (int)(fontSize * 0.5f);
		}
	}
	
	private void OnMouseInput(){
		
		if(Input.GetKeyDown(KeyCode.Mouse0) && !selectPearl)
		{	
			// Input.mousePosition counts y up from the bottom, while GUI rectangles count down
			// from the top, so y is flipped: on a 1080-high screen, mouse y 100 becomes 980.
			Vector2 touchPosition = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
			
			// The checks below are separate ifs, so every rectangle is tested on the same click.
			if(menuRect.Contains(touchPosition))
			{
				MenuScript.currentLoadingLevel = 0;
				Application.LoadLevel("MenuScene");
			}
			
			if(nextRect.Contains(touchPosition))
			{
				// Next works only when all stones are taken and the current level is not 6. It
				// stores the following level index and loads MenuScene rather than the level
				// itself.
				if(stonesTotal == stonesCollected && MenuScript.currentLoadingLevel != 6)//max number of levels we have
				{
					MenuScript.isLoadingFromLevelComplete = MenuScript.currentLoadingLevel + 1;
					Application.LoadLevel("MenuScene");
				}
			}
			
			if(restartRect.Contains(touchPosition))
			{
				// Restart reloads by build index. Index 0, which the menu button stores, is only
				// logged.
				if(MenuScript.currentLoadingLevel != 0)
				{
					Application.LoadLevel(MenuScript.currentLoadingLevel);
				}
				else
				{
					Debug.LogError("not assigned a level");
				}
			}
			
			//if the puzzel was complete 
			if(shellsTotal == shellsCollected && shellsTotal != 0)
			{
				// The pearl and its caption act as one button, live only while OnGUI draws the
				// open pearl.
				if(newPearlTextRect.Contains(touchPosition)|| pearlRect.Contains(touchPosition))
				{
					selectPearl = true;
				}
			}
		}
		else if (Input.GetKeyDown(KeyCode.Mouse0) && selectPearl)
		{	
			Vector2 touchPosition = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
			// Back returns to the results view without loading a scene.
			if(backRect.Contains(touchPosition))
			{
				selectPearl = false;
			}
			if(gotoPealrMenuRect.Contains(touchPosition))
			{
				// The static flag is set before loading so MenuScene can read it after the load.
				MenuScript.goingToPearlScreen = true;
				Application.LoadLevel("MenuScene");
			}
		}
		
	}
}
