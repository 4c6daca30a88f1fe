/*
 * Runs a Unity OnGUI menu as a state machine on the byte menuCondition: Start picks the first
 * screen from static flags that outlive scene loads, OnMouseInput (called from Update) reads mouse
 * releases and moves between screens, and OnGUI draws the current screen. Button and icon
 * rectangles live in fields built by CreateLevelIcons, CreateOptionRects and CreatePearlRecs,
 * which must run before their screen is drawn or clicked and are rebuilt when the screen width
 * changes. Progress is read from PlayerPrefs keys "Level{n}", "Level{n}Highscore" and
 * "Level{n}ShellCount". Choosing a level sets currentLoadingLevel, and Update loads that scene
 * once loadingTime runs out.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class MenuScript : MonoBehaviour {

	public bool debugThing = false;
	/// <summary>
	/// Static, so it survives scene loads; once true, Start opens the level select instead of the
	/// start screen.
	/// </summary>
	public static bool hasPlayedMainScreen = false;
	public static bool comesFromIntroScene = false;
	

#region GUI STUFF

	public GUIStyle guistyle;
	public GUIStyle style_menuText;
	public Texture2D StartScreenTexture;
	public Texture2D StartScreenTapToPlay;
	public Texture2D StartScreenLoading;

	public bool isPro = true;
	public Texture2D BackgroundTexture;
	public Texture2D OptionBackGrounTexture;
	public Texture2D PearlBackGroundTexture;
	public Texture2D CreditsTexture;
	public Texture2D TitleTexture;

	public Texture2D ResetProgressTexture;
	public Texture2D optionButtonTexture;
	public Texture2D optionIcon;
	public Texture2D pearlButtonTexture;
	public Texture2D pearlIcon;
	public Texture2D[] LevelTexturesUnlocked;
	public Texture2D[] LevelTexturesLocked;
	public Texture2D[] LevelTextures;

	public Texture2D[] LoadingScreens;
	public Texture2D[] pearlBackGroundTextures;

	public Texture2D LoadingScreenTex;

	Rect levelBack;
	Rect levelNext;
	Rect optionRect;
	Rect optionIconRect;
	Rect pearlRect;
	Rect pearlIconRect;
	Rect viewIntroIcon;
	Rect viewIntro;
	Rect soundIcon;
	Rect sound;
	Rect resetIcon;
	Rect reset;
	Rect creditsIcon;
	Rect credits;
	Rect back;
	Rect backLabel;
	Rect kicstartPlacement;

	public Texture2D tex_viewIntroIcon;
	public Texture2D tex_soundIcon;
	public Texture2D tex_resetIcon;
	public Texture2D tex_creditsIcon;
	public Texture2D tex_back;
	public Texture2D tex_next;



	/// <summary>
	/// Always four rects, one per visible level slot; slot i shows level i + levelNumberStart.
	/// </summary>
	List<Rect> levelIconRects = new List<Rect>();
	string soundText = "Sound On";


	List<Vector2> pearlLocations = new List<Vector2>();
	List<Rect> pearlLocationRects = new List<Rect>();


	/// <summary>
	/// Height-based scale against 768, e.g. 0.9375 at 720 pixels high; used for the level number
	/// label offset.
	/// </summary>
	float guiScale = 1f;
	/// <summary>
	/// Width-based scale against 1920, e.g. 0.6667 at 1280 wide; most rect sizes are texture size
	/// times this.
	/// </summary>
	float correctGuiScale;
	int chosenPearl = 0;
	bool switchingScreen = false;

	public Texture2D[] pearlTextures = new Texture2D[10];

	/// <summary>
	/// Replaced in Start by GetUnlockedLevels with an array of length numberOfLevels, which bounds
	/// the paging clamp.
	/// </summary>
	bool[] unlockedLevels = new bool[10];
	/// <summary>
	/// Only set true by GetHighscores; ResetProgress clears it.
	/// </summary>
	bool[] pearlUnlocks = new bool[6];
	int[,] highscores = new int[10,2];
	int numberOfLevels = 6;

	byte menuCondition = 27;
	public float loadingTime = 5.0f;
	/// <summary>
	/// One-based number of the level in the first slot, clamped to 1 through unlockedLevels.Length
	/// - 3, so with six levels the window shows levels 1-4 up to 3-6.
	/// </summary>
	int levelNumberStart = 1;

	int menuFontSize = 30;
	/// <summary>
	/// Seconds at startup during which OnGUI draws nothing and clicks are ignored.
	/// </summary>
	float timeDownCount = 3.0f;

	public Texture2D pearlIntroduction;

	/// <summary>
	/// Scene index to load; zero means nothing is pending.
	/// </summary>
	public static int currentLoadingLevel = 0;
	public static int currentNumberSkiesRemoved = 0;
	public static int currentNumberShellsTaken = 0;
	int learnedAboutPearls = 0;
	/// <summary>
	/// Set elsewhere to make Start open the pearl gallery; cleared by the first click inside it.
	/// </summary>
	public static bool goingToPearlScreen;
	/// <summary>
	/// A nonzero scene index makes Start show the loading screen and load that scene; it is cleared
	/// so it fires once.
	/// </summary>
	public static int isLoadingFromLevelComplete = 0;
#endregion
	

//WE USE A STATE MACHINE
//0 = MAIN
//1 = LEVEL SELCT
//2 = LOADING
//3 = OPTION
//4 = PEARL GALLERY
//5 = CREDITS
//6 = PEARL

	void Awake()
	{
	}

	public GUIStyle fontSans;

	/// <summary>
	/// Resets per-run statics, reads saved progress, then chooses the screen; later checks override
	/// earlier ones, so a pending level load wins over the pearl gallery, which wins over level
	/// select.
	/// </summary>
	void Start () 
	{
		kicstartPlacement = new Rect(35, Screen.height - 125,100,100);

		currentNumberShellsTaken = 0;
		currentNumberSkiesRemoved = 0;
		lastScreenwidth = Screen.width;
		correctGuiScale = Screen.width/1920.0f;
		currentLoadingLevel = 0;
		// Restores normal time in case the previous scene left the game paused or slowed.
		Time.timeScale = 1;
		currentLevelCheckPoint = -1;


		unlockedLevels = GetUnlockedLevels();
		highscores = GetHighscores();

		guiScale = (float) Screen.height / 768.0f; 
		// Level select needs its rects built here because no click will build them.
		if(hasPlayedMainScreen == true)
		{
			CreateLevelIcons();
			menuCondition = 1;
		}
		else
		{
			menuCondition = 0;
		}



		// The gallery's back button and pearl rects come from CreatePearlRecs; the level icons are
		// built too so returning to level select has rects.
		if(goingToPearlScreen)
		{
			CreateLevelIcons();
			CreateOptionRects();
			CreatePearlRecs();
			menuCondition = 4;

		}

		if(isLoadingFromLevelComplete > 0)
		{
			menuCondition = 2;
			currentLoadingLevel = isLoadingFromLevelComplete;
			isLoadingFromLevelComplete = 0;
			loadingTime = 6f;
		}
	}

	float lastScreenwidth;
	bool mouseIsDown = false;
	/// <summary>
	/// Input is handled before the loading countdown and resize check each frame.
	/// </summary>
	void Update () 
	{
	
		OnMouseInput();

		if(Input.GetKeyDown( KeyCode.R ))
		{
			menuCondition = 2;
		}

		// Counts loadingTime down by frame time; once it reaches zero, LoadLevel is called on
		// every frame until the scene changes.
		if(currentLoadingLevel != 0)
		{
			if(loadingTime <= 0 )
			{
				Application.LoadLevel(currentLoadingLevel);
			}
			else
			{
				loadingTime -= Time.deltaTime;
			}
		}

		// Only width is watched; the scales are recomputed and only the current screen's rects
		// rebuilt, the others being rebuilt when entered.
		if(Screen.width != lastScreenwidth)
		{
			guiScale = (float) Screen.height / 768.0f; 
			lastScreenwidth = Screen.width;
			correctGuiScale = Screen.width/1920.0f;
			if(menuCondition == 1)
			{
				CreateLevelIcons();
			}
			else if(menuCondition == 3)
			{
				CreateOptionRects();
			}
			else if(menuCondition == 4)
			{
				CreatePearlRecs();
			}
		}
	}

	/// <summary>
	/// Draws only; all state changes happen in OnMouseInput on mouse release.
	/// </summary>
	void OnGUI()
	{
		// Nothing is drawn during the startup delay or on the start screen.
		if(timeDownCount > 0 || menuCondition == 0 )
			return;
		// While a fade set up by SwitchGuiStepOne is running, no screen is drawn.
		if(switchingScreen)
		{

		}
		else
		{
			switch(menuCondition)
			{
				case 0:
					float startTexAspectRatio = (float) StartScreenTexture.width / (float) StartScreenTexture.height;
					float difference = (startTexAspectRatio * Screen.height) - Screen.width;
					break;
				case 1:
					GuiLevelSelct();
					break;
				case 2:
					Debug.Log(currentLoadingLevel);
					// Picks the loading image by scene index: scene 2 uses LoadingScreens[1], 3
					// uses [2], 4 uses [3], any other uses [0].
					if(currentLoadingLevel == 2)
					{
						GUI.DrawTexture(new Rect(0, 0,Screen.width , Screen.height), LoadingScreens[1]);
					}
					else if(currentLoadingLevel == 3)
					{
						GUI.DrawTexture(new Rect(0, 0,Screen.width , Screen.height), LoadingScreens[2]);
					}
					else if(currentLoadingLevel == 4)
					{
						GUI.DrawTexture(new Rect(0, 0,Screen.width , Screen.height), LoadingScreens[3]);
					}
					else
					{
						GUI.DrawTexture(new Rect(0, 0,Screen.width , Screen.height), LoadingScreens[0]);
					}
					break;
				case 3:
					GuiOptionMenu();
					break;
				case 4:
					GuiPearlMenu();
					break;
				case 5:
					GuiCreditsMenu();
					break;
				case 6:
					// Shows the chosen pearl full screen using the same height-fit, centered crop
					// as the other backgrounds.
					float pearlTexAspectRatio = (float) pearlBackGroundTextures[chosenPearl].width / (float) pearlBackGroundTextures[chosenPearl].height;
					float pearlDifference = (pearlTexAspectRatio * Screen.height) - Screen.width;
					GUI.DrawTexture(new Rect(-pearlDifference/2, 0,pearlTexAspectRatio * Screen.height ,Screen.height), pearlBackGroundTextures[chosenPearl]);
					break;
			}
		}
	}

	/// <summary>
	/// Lays four equal slots in a row at 45% of screen height, centered horizontally, then places
	/// the paging arrows beside the row and the options and pearl buttons relative to it; sizes
	/// come from LevelTexturesUnlocked[0].
	/// </summary>
	void CreateLevelIcons()
	{
		levelIconRects = new List<Rect>();

		float space = 120 * correctGuiScale;

		float margin = 60 * correctGuiScale;
		float rectWidth = LevelTexturesUnlocked[0].width ;
		float rectHeight = LevelTexturesUnlocked[0].height ;
		float texScaleDown = 0.6f;
		int rectCounter = 0;
		float departureX = Screen.width/2 - ((rectWidth * texScaleDown) * guiScale *1.5f);
		float rectX = 50;
		float rectY = 50;
		for(int col = 0; col < 4; col++)
		{
				// At 1920 wide (scale 1) with a 300-pixel icon: half the row is (1200 + 360) / 2 =
				// 780, so slot 0 starts at 960 - 780 = 180 and each later slot is 420 further
				// right.
				rectX = (Screen.width/2 - (((rectWidth * correctGuiScale) * 4) + space * correctGuiScale *3)/2 + (rectWidth + space ) * (correctGuiScale * col)); 
				rectY = (Screen.height * 0.45f ); 

				levelIconRects.Add(new Rect(rectX, rectY, (rectWidth * correctGuiScale) , rectHeight * correctGuiScale ));
		}

		// Sits one gap left of slot 0 and is vertically centered on the icon row.
		levelBack = new Rect(levelIconRects[0].x - (space * correctGuiScale) - (tex_back.width * correctGuiScale ), rectY + (rectHeight* correctGuiScale)/2 - (tex_back.height * correctGuiScale ) /2 , tex_back.width * correctGuiScale , tex_back.height * correctGuiScale );
		// Right of slot 3 at the same height as levelBack, and uses tex_back's size.
		levelNext = new Rect(levelIconRects[3].xMax + (space * correctGuiScale ), levelBack.y , tex_back.width * correctGuiScale , tex_back.height * correctGuiScale );

		float buttonSpace = 0.5f;
		float iconSpace = 5 * correctGuiScale;
		float iconsSizeX = 100 * correctGuiScale;

		//BUTTONS
		optionRect = new Rect(Screen.width/2 - ((optionButtonTexture.width * correctGuiScale + optionIcon.width* correctGuiScale)/2), rectY + rectHeight * correctGuiScale  + (iconsSizeX * -0.2f), optionButtonTexture.width * correctGuiScale, optionButtonTexture.height* correctGuiScale);

		// Horizontal position uses the options button and icon widths, so it lines up with
		// optionRect when the textures match.
		pearlRect = new Rect(Screen.width/2 - ((optionButtonTexture.width* correctGuiScale + optionIcon.width* correctGuiScale)/2),(rectY + pearlButtonTexture.height* correctGuiScale  + (iconsSizeX * 0.2f)) , pearlButtonTexture.width* correctGuiScale, pearlButtonTexture.height* correctGuiScale);
	}

	/// <summary>
	/// Builds four stacked rows of icon plus label, each pair centered horizontally; a row starts
	/// iconSpace below the previous icon's bottom, and each label is 40 high and centered on its
	/// icon.
	/// </summary>
	void CreateOptionRects()
	{
		float space = 0.5f;
		float spaceToLabel = 15f;
		float iconSpace = 5f;
		float iconsSizeX = 80f;
		float iconsSizeX2 = 100f;
		float iconsSizeX3 = 100f;
		float iconsSizeX4 = 60f;
		float labelHeight = 40;
		//VIEW INTRODUCTION    USE THiS AS RECT FOR YOUR CLICK
		viewIntro = new Rect(Screen.width/2 - ((tex_viewIntroIcon.width * correctGuiScale + iconsSizeX + spaceToLabel)/2) + tex_viewIntroIcon.width * correctGuiScale + spaceToLabel,  Screen.height * 0.278f + (tex_viewIntroIcon.height * correctGuiScale)/2 - labelHeight/2   , iconsSizeX, labelHeight);
		viewIntroIcon = new Rect(Screen.width/2 - ((tex_viewIntroIcon.width * correctGuiScale + viewIntro.width + spaceToLabel)/2) ,Screen.height * 0.278f , (tex_viewIntroIcon.width * correctGuiScale ) ,(tex_viewIntroIcon .height* correctGuiScale  ));

		//VIEW SOUND USE THiS AS RECT FOR YOUR CLICK
		sound = new Rect(Screen.width/2 - (((tex_soundIcon.width * correctGuiScale + iconsSizeX2) + spaceToLabel)/2) + (tex_soundIcon.width * correctGuiScale + spaceToLabel),  (viewIntroIcon.yMax) + (tex_soundIcon.height * correctGuiScale)/2 - labelHeight/2 + iconSpace , iconsSizeX2, labelHeight);
		// Starts below viewIntroIcon, so viewIntroIcon must be set first; the reset and credits
		// rows chain the same way.
		soundIcon = new Rect(Screen.width/2 - (((tex_soundIcon.width * correctGuiScale + iconsSizeX2) + spaceToLabel)/2) ,(viewIntroIcon.yMax) + iconSpace , (tex_soundIcon.width * correctGuiScale  ) ,(tex_soundIcon .height* correctGuiScale  ));


		//RESET USE THiS AS RECT FOR YOUR CLICK
		reset = new Rect(Screen.width/2 - (( (tex_resetIcon.width * correctGuiScale) + iconsSizeX3 + spaceToLabel)/2) + (tex_resetIcon.width * correctGuiScale  + spaceToLabel), (soundIcon.yMax) + (tex_resetIcon.height * correctGuiScale)/2 - labelHeight/2 + iconSpace , iconsSizeX3, labelHeight);
		// Depends on soundIcon.yMax, so the row order above is required.
		resetIcon = new Rect(Screen.width/2 - ((((tex_resetIcon.width * correctGuiScale) + iconsSizeX3 + spaceToLabel))/2),  (soundIcon.yMax) +  iconSpace, (tex_resetIcon.width * correctGuiScale ) ,(tex_resetIcon .height* correctGuiScale  ));


		//CREDITS USE THiS AS RECT FOR YOUR CLICK
		credits = new Rect(Screen.width/2 - ( ((tex_creditsIcon.width * space) + iconsSizeX4 + spaceToLabel) /2) + (tex_creditsIcon.width * space   + spaceToLabel ), (resetIcon.yMax) + (tex_creditsIcon.height * space)/2 - labelHeight/2 + iconSpace , iconsSizeX4, labelHeight);
		creditsIcon = new Rect(Screen.width/2 - ( (tex_creditsIcon.width * correctGuiScale + iconsSizeX4 + spaceToLabel) /2 ),(resetIcon.yMax)  + iconSpace,(tex_creditsIcon.width * correctGuiScale ) ,(tex_creditsIcon.height * correctGuiScale ));

		//BACK TO MENU USE THiS AS RECT FOR YOUR CLICK
		back = new Rect(Screen.width/2 - ((tex_back.width * correctGuiScale*0.8f) /2)  ,Screen.height * 0.81f, (tex_back.width * correctGuiScale  *0.8f),(tex_back.height* correctGuiScale * 0.8f ));
		// Starts at the bottom edge of the back button.
		backLabel = new Rect(Screen.width/2 - ((tex_back.width * correctGuiScale*0.8f) /2) + 15 * correctGuiScale ,back.yMax  , 3f, 4f);


	}

	/// <summary>
	/// Pearl anchors are fixed points on a 1918 by 1079 layout scaled to the current screen, so
	/// they stay on the same spot of a background stretched to fill the screen.
	/// </summary>
	void CreatePearlRecs()
	{
		pearlLocationRects = new List<Rect>();
		pearlLocations = new List<Vector2>();


		float pearlTempX =1918;
		float pearlTempY =1079;
		float pearlTexScale = 0.4f;

		// At 1280 by 720, this first anchor lands near (484, 467).
		pearlLocations.Add(new Vector2(Screen.width * ( 725f/pearlTempX ),Screen.height * ((699f/pearlTempY )) ));
		pearlLocations.Add(new Vector2(Screen.width * ( 1045f/pearlTempX),Screen.height * ( 492f/pearlTempY) ));
		pearlLocations.Add(new Vector2(Screen.width * ( 891f/pearlTempX),Screen.height * ( 425f/pearlTempY) ));
		pearlLocations.Add(new Vector2(Screen.width * ( 1328f /pearlTempX),Screen.height * ( 794f/pearlTempY )));
		pearlLocations.Add(new Vector2(Screen.width * ( 1004f/pearlTempX ),Screen.height * (694f/pearlTempY) ));

		// Builds numberOfLevels - 1 rects, five with six levels, matching the five anchors; more
		// levels need more anchors and pearlTextures entries.
		for(int shell = 0; shell < numberOfLevels-1; shell++)
		{
			Rect tempRect = new Rect(pearlLocations[shell].x, pearlLocations[shell].y, pearlTextures[shell].width * correctGuiScale, pearlTextures[shell].height * correctGuiScale);
			pearlLocationRects.Add( tempRect );
		}



		// back is shared with the options screen, so each screen rebuilds it when entered.
		back = new Rect(Screen.width * 0.20833333f ,Screen.height * 0.83454806f ,tex_back.width * correctGuiScale ,tex_back.height * correctGuiScale );
	}



	/// <summary>
	/// Seeds missing level keys, forcing Level1 to 1 so the first level is always playable, then
	/// reads each key as unlocked when nonzero.
	/// </summary>
	bool[] GetUnlockedLevels()
	{
		string levelText = "Level";
		for(int level = 0; level < numberOfLevels; level++)
		{
			string tempText = levelText + (level+1).ToString();
			// GetInt returns 0 for a missing key, so missing and locked are treated alike.
			if(PlayerPrefs.GetInt(tempText) == 0 )
			{
				//the first one is always unlocked
				if(tempText == "Level1")
				{
					PlayerPrefs.SetInt(tempText,1);
				}
				else
				{
				PlayerPrefs.SetInt(tempText,0);
				}
			}
		}

		bool[] tempBool = new bool[numberOfLevels];
		for(int level = 0; level < numberOfLevels; level++)
		{
			string tempText = levelText + (level+1).ToString();
			if(PlayerPrefs.GetInt(tempText) == 0)
			{
				tempBool[level] = false;
			}
			else if(PlayerPrefs.GetInt(tempText) != 0 )
			{
				tempBool[level] = true;
			}
		}
		return tempBool;
	}

	/// <summary>
	/// Fills rows for levels 1 through numberOfLevels with saved score and shell total, and marks a
	/// pearl as earned when the score reaches a nonzero total, e.g. 12 of 12; 0 of 0 earns nothing.
	/// </summary>
	int[,] GetHighscores()
	{
		Debug.Log("hmmmmmm " + PlayerPrefs.GetInt("Level" + 1 + "Highscore"));
		//[,0] == score
		//[,1] == total shellcount
		int[,] tempHighScore = new int[numberOfLevels,2];
		for(int level = 1; level < numberOfLevels+1; level++)
		{

			tempHighScore[level-1,0] = PlayerPrefs.GetInt("Level" + level + "Highscore");
			tempHighScore[level-1,1] = PlayerPrefs.GetInt("Level" + level + "ShellCount");

			Debug.Log(level + " --> highScore: " + PlayerPrefs.GetInt("Level" + level + "Highscore",98) + " ShellsInLevel: " + PlayerPrefs.GetInt("Level" + level + "ShellCount",99));

			// Only ever sets true, which is why ResetProgress clears pearlUnlocks before calling
			// this.
			if(tempHighScore[level-1,0] >= tempHighScore[level-1,1] && tempHighScore[level-1,1] != 0 )
			{
				pearlUnlocks[level-1] = true;
			}
		}

		// Missing key reads as 0, which makes the pearl gallery show its introduction.
		learnedAboutPearls = PlayerPrefs.GetInt("learnedOfPearls",0);

		return tempHighScore;
	}


	/// <summary>
	/// Wipes all saved data, writes zero keys for ten levels, then rereads so Level1 is unlocked
	/// again and the in-memory arrays match storage.
	/// </summary>
	void ResetProgress()
	{
		PlayerPrefs.DeleteAll();

		string levelText = "Level";
		for(int level = 0; level < 10; level++)
		{
			string tempText = levelText + (level+1).ToString();
			PlayerPrefs.SetInt(tempText,0);
			PlayerPrefs.SetInt(tempText + "Highscore",0);
			PlayerPrefs.SetInt(tempText + "ShellCount",0);
		}
		// Must run after the zero keys are written so Level1 is set back to 1.
		unlockedLevels = GetUnlockedLevels();
		// Cleared before GetHighscores because that method cannot unset a pearl.
		pearlUnlocks = new bool[pearlUnlocks.Length];
		highscores = GetHighscores();
	}



	/// <summary>
	/// Waits until one second of scene time has passed since starting, checking each frame, then
	/// loads scene level + 1.
	/// </summary>
	IEnumerator LoadLevel(int level) 
	{
		var startTime = Time.timeSinceLevelLoad;

		while(Time.timeSinceLevelLoad < startTime + 1 ) 
		{
			yield return new WaitForEndOfFrame();
		}

		Application.LoadLevel(level+1);
	}

	/// <summary>
	/// Static, so the sound choice lasts across scene loads.
	/// </summary>
	public static bool soundIsOn = true;
		public static int currentLevelCheckPoint = -1;


	/// <summary>
	/// Draws the level select: background, four level slots with state-dependent art, number
	/// labels, paging arrows and the options and pearl buttons, tinting any of them while the mouse
	/// is held over it.
	/// </summary>
	void GuiLevelSelct()
	{
		// Held state gives the press tint; the action itself fires on release in OnMouseInput.
		if(Input.GetMouseButton(0))
		{
			mouseIsDown = true;
		}
		else
		{
			mouseIsDown = false;
		}

		// Scales the background to screen height keeping its aspect and centers it, e.g. a 2:1
		// texture on 1280 by 720 is 1440 wide at x = -80, cropping 80 pixels each side.
		float texAspectRatio = (float) BackgroundTexture.width / (float) BackgroundTexture.height;
		float difference = (texAspectRatio * Screen.height) - Screen.width;

		GUI.DrawTexture(new Rect(-difference/2, 0,texAspectRatio * Screen.height , Screen.height), BackgroundTexture);


		guistyle.fontSize =(int)(menuFontSize*correctGuiScale);

		// Score labels read PlayerPrefs every draw, so they follow storage directly rather than
		// the highscores array.
		for(int rect = 0; rect < (levelIconRects.Count); rect ++)
		{
			int shellCount = PlayerPrefs.GetInt("Level" + (rect + levelNumberStart) + "ShellCount");
			int highScore = PlayerPrefs.GetInt("Level" + (rect+levelNumberStart) + "Highscore");
			
			guistyle.fontSize =(int)(65 * correctGuiScale);

			// Completed level: score equals a nonzero shell total, drawn with LevelTextures[2] and
			// a "score / total" label.
			if(unlockedLevels[rect + levelNumberStart -1] && shellCount == highScore && shellCount != 0)
			{
				
				if(levelIconRects[rect].Contains(Event.current.mousePosition) && mouseIsDown)
				{
					GUI.color = GuiChangeToColor;
				}
				GUI.DrawTexture(levelIconRects[rect],LevelTextures[2]);
				string temp = PlayerPrefs.GetInt("Level" + (rect + levelNumberStart) + "Highscore") + " / " + PlayerPrefs.GetInt("Level" + (rect+levelNumberStart) + "ShellCount");
				GUI.Label(new Rect(levelIconRects[rect].x,levelIconRects[rect].y + levelIconRects[rect].height - 5 ,levelIconRects[rect].xMax,levelIconRects[rect].yMax), temp ,guistyle);

			}
			else if(unlockedLevels[rect + levelNumberStart -1] && shellCount != 0)
			{
				if(levelIconRects[rect].Contains(Event.current.mousePosition) && mouseIsDown)
				{
					GUI.color = GuiChangeToColor;
				}
				// Played level with a known shell total but not all shells collected.
				GUI.DrawTexture(levelIconRects[rect],LevelTextures[1]);
				string temp = PlayerPrefs.GetInt("Level" + (rect + levelNumberStart) + "Highscore") + " / " + PlayerPrefs.GetInt("Level" + (rect+levelNumberStart) + "ShellCount");
				GUI.Label(new Rect(levelIconRects[rect].x,levelIconRects[rect].y + levelIconRects[rect].height - 5 ,levelIconRects[rect].xMax,levelIconRects[rect].yMax), temp ,guistyle);
			}

			else if (unlockedLevels[rect + levelNumberStart -1])
			{
				if(levelIconRects[rect].Contains(Event.current.mousePosition) && mouseIsDown)
				{
					GUI.color = GuiChangeToColor;
				}

				// Unlocked but not yet played: no shell total, so no score label.
				GUI.DrawTexture(levelIconRects[rect],LevelTextures[0]);
			}
			else
			{
				// Locked levels use the unplayed art tinted grey and get no press tint.
				GUI.color = Color.grey;
				GUI.DrawTexture(levelIconRects[rect],LevelTextures[0]);
			}

			// GUI.color stays set for later draws, so it is put back to white after each tinted
			// element.
			GUI.color = Color.white;
			guistyle.fontSize =(int)(50 * correctGuiScale);
			// Level number with a trailing period, drawn above the slot.
			GUI.Label( new Rect(levelIconRects[rect].x + levelIconRects[rect].width/2 -5 , levelIconRects[rect].yMin -(33 * guiScale), 50,50),(rect + levelNumberStart).ToString()+".",guistyle);
		}

		if(levelBack.Contains(Event.current.mousePosition) && mouseIsDown)
		{
			GUI.color = GuiChangeToColor;
		}
			GUI.DrawTexture(levelBack, tex_back);

		GUI.color = Color.white;

		if(levelNext.Contains(Event.current.mousePosition)&& mouseIsDown)
		{
			GUI.color = GuiChangeToColor;
		}
		GUI.DrawTexture(levelNext, tex_next);

		GUI.color = Color.white;

		// optionIconRect and pearlIconRect are tested too, so a click on either part counts.
		if(optionRect.Contains(Event.current.mousePosition) || optionIconRect.Contains(Event.current.mousePosition))
		{
			if(mouseIsDown)
			{
				GUI.color = GuiChangeToColor;
			}
		}

		GUI.DrawTexture(optionRect,optionButtonTexture);
		GUI.DrawTexture(optionIconRect,optionIcon);



		GUI.color = Color.white;
		if(pearlRect.Contains(Event.current.mousePosition) || pearlIconRect.Contains(Event.current.mousePosition))
		{
			if(mouseIsDown)
			{
				GUI.color = GuiChangeToColor;
			}
		}


		GUI.DrawTexture(pearlRect,pearlButtonTexture);
		GUI.DrawTexture(pearlIconRect,pearlIcon);
		GUI.color = Color.white;

	}


	/// <summary>
	/// Draws the options screen from the rects of CreateOptionRects: sound toggle with its current
	/// text, reset, credits and back, each tinted while pressed.
	/// </summary>
	void GuiOptionMenu()
	{
		if(Input.GetMouseButton(0))
		{
			mouseIsDown = true;
		}
		else
		{
			mouseIsDown = false;
		}

		style_menuText.fontSize = (int)(menuFontSize * correctGuiScale * 1.7f);

		float texAspectRatio = (float) OptionBackGrounTexture.width / (float) OptionBackGrounTexture.height;
		float difference = (texAspectRatio * Screen.height) - Screen.width;

		GUI.DrawTexture(new Rect(-difference/2, 0,texAspectRatio * Screen.height , Screen.height), OptionBackGrounTexture);


		// Sound on draws normally; sound off draws dimmed to 0.8 grey and brightens to 0.9 while
		// pressed.
		if(soundIsOn)
		{
			GUI.color = Color.white;
			if(soundIcon.Contains(Event.current.mousePosition) && mouseIsDown)
			{
				GUI.color = GuiChangeToColor;
			}
			GUI.DrawTexture(soundIcon,tex_viewIntroIcon);

		}
		else
		{
			GUI.color = new Color(0.8f,0.8f,0.8f);
			if(soundIcon.Contains(Event.current.mousePosition) && mouseIsDown)
			{
				GUI.color = new Color(0.9f,0.9f,0.9f);
			}
			GUI.DrawTexture(soundIcon,tex_viewIntroIcon);
		}
		GUI.Label(sound,soundText, style_menuText);
		GUI.color = Color.white;


		if(resetIcon.Contains(Event.current.mousePosition) && mouseIsDown)
		{
			GUI.color = GuiChangeToColor;
		}
		GUI.DrawTexture(resetIcon,tex_resetIcon);
		GUI.color = Color.white;
		GUI.Label(reset,"Reset  Game", style_menuText);

		if(creditsIcon.Contains(Event.current.mousePosition) && mouseIsDown)
		{
			GUI.color = GuiChangeToColor;
		}
		GUI.DrawTexture(creditsIcon,tex_creditsIcon);
		GUI.color = Color.white;
		GUI.Label(credits,"Credits", style_menuText);

		if(back.Contains(Event.current.mousePosition) && mouseIsDown)
		{
			GUI.color = GuiChangeToColor;
		}
		GUI.DrawTexture(back,tex_back);
		GUI.color = Color.white;
		GUI.Label(backLabel,"BACK",style_menuText);
	}
	/// <summary>
	/// Shows the pearl introduction image until the player has learned about pearls, then the
	/// gallery with earned pearls and the back button.
	/// </summary>
	void GuiPearlMenu()
	{
		if(Input.GetMouseButton(0))
		{
			mouseIsDown = true;
		}
		else
		{
			mouseIsDown = false;
		}


		// Uses the value read by GetHighscores; it only changes on the next read.
		if( learnedAboutPearls == 0)
		{
			float texAspectRatio = (float) pearlIntroduction.width / (float) pearlIntroduction.height;
			float difference = (texAspectRatio * Screen.height) - Screen.width;
			GUI.DrawTexture(new Rect(-difference/2, 0,texAspectRatio * Screen.height ,Screen.height), pearlIntroduction);
		}

		else
		{
			float texAspectRatio = (float) PearlBackGroundTexture.width / (float) PearlBackGroundTexture.height;
			float difference = (texAspectRatio * Screen.height) - Screen.width;

			GUI.DrawTexture(new Rect(-difference/2, 0,texAspectRatio * Screen.height , Screen.height), PearlBackGroundTexture);


			// Unearned pearls are not drawn, so their spots show only the background.
			for(int pearl = 0; pearl < numberOfLevels-1; pearl ++)
			{
				if(pearlUnlocks[pearl])
				{

					if(pearlLocationRects[pearl].Contains(Event.current.mousePosition) && mouseIsDown)
					{
						Debug.Log("Pressed a shell");
						GUI.color = GuiChangeToColor;
					}

					GUI.DrawTexture(pearlLocationRects[pearl],pearlTextures[pearl]);
				}

				GUI.color = Color.white;
			}

			GUI.color = Color.white;
			GUI.DrawTexture(back,tex_back);
		}
		
	}
	/// <summary>
	/// Only draws the credits image; any click returns to options.
	/// </summary>
	void GuiCreditsMenu()
	{

		float texAspectRatio = (float) CreditsTexture.width / (float) CreditsTexture.height;
		float difference = (texAspectRatio * Screen.height) - Screen.width;

		GUI.DrawTexture(new Rect(-difference/2, 0,texAspectRatio * Screen.height , Screen.height), CreditsTexture);

		
	}



	/// <summary>
	/// Counts down the startup delay, then acts on left-button release; the release point is
	/// converted to GUI space and tested against the current screen's rects.
	/// </summary>
	void OnMouseInput()
	{
		
		// Returning here keeps clicks from acting until the delay ends.
		if(timeDownCount>0)
		{
			timeDownCount -= Time.deltaTime;
			return;
		}
		
		if(Input.GetKeyDown( KeyCode.Mouse0)) 
		{
			MouseButtonDown();
		}
		if(Input.GetKeyUp( KeyCode.Mouse0 ))
		{
			// Input.mousePosition counts up from the bottom while GUI rects count down from the
			// top, so y is flipped: at 720 high, y 100 becomes 620.
			Vector2 temp = new Vector2(Input.mousePosition.x,Screen.height-Input.mousePosition.y);
			if( menuCondition == 0 )//MAIN
			{
				hasPlayedMainScreen = true;
				// Needs an instantiated object with this exact name and a PersistantObjScript
				// component.
				GameObject.Find("PersistantGameObject(Clone)").GetComponent<PersistantObjScript>().HasShownStartScreen = true;
				CameraFades.instance.CameraFadeToWhite();

				CreateLevelIcons();
			}
			else if( menuCondition == 1 ) //LEVEL SELECT
			{
				// Options and pearl buttons take priority; level slots are tested only if neither
				// was hit.
				if(optionRect.Contains(temp) || optionIconRect.Contains(temp) )
				{
					CreateOptionRects();
					menuCondition = 3;
				}
				else if(pearlRect.Contains(temp) || pearlIconRect.Contains(temp) )
				{
					CreatePearlRecs();
					menuCondition = 4;
				}
				else
				{
					// Locked slots ignore clicks.
					for(int level = 0; level < (levelIconRects.Count); level ++)
					{
						if(unlockedLevels[level + levelNumberStart -1])
						{
							if(levelIconRects[level].Contains(temp))
							{
							
								menuCondition = 2; 
								// Scene index is level number plus one: with levelNumberStart 1,
								// slot 0 is level 1 and loads scene 2 after 4 seconds.
								currentLoadingLevel = level+levelNumberStart+1;
								loadingTime = 4;
							}
						}
					}
				}
				if(levelBack.Contains(temp))
				{
					levelNumberStart --;
					// With six levels the clamp is 1 to 3; at 1 a back click stays at 1.
					levelNumberStart = Mathf.Clamp(levelNumberStart,1,unlockedLevels.Length-3);
				}

				if(levelNext.Contains(temp))
				{
					levelNumberStart ++;
					levelNumberStart = Mathf.Clamp(levelNumberStart,1,unlockedLevels.Length-3);
				}
			}
			else if( menuCondition == 2 ) //LOADING
			{
				
			}
			else if( menuCondition == 3 )// OPTION MENU
			{

				//VIEW INTRO
				if(viewIntroIcon.Contains(temp) || viewIntro.Contains(temp) || soundIcon.Contains(temp) || sound.Contains(temp))
				{
					// Clicking the intro row and the sound row both toggle sound; volume goes to 0
					// or 0.8, and the flag is static, so the choice persists.
					if(soundIsOn)
					{
						soundIsOn = false;
						AudioListener.volume = 0;
						soundText = "Sound Off";
					}
					else
					{
						soundText = "Sound On";
						soundIsOn = true;
						AudioListener.volume = 0.8f;
					}
				}

				//RESETT
				if(resetIcon.Contains(temp) || reset.Contains(temp))
				{
					// Takes effect at once; the level select reads PlayerPrefs every draw.
					ResetProgress();
				}
				//CREDITS
				if(credits.Contains(temp) || creditsIcon.Contains(temp))
				{
					menuCondition = 5;
				}
				//BACK
				if(back.Contains(temp) || backLabel.Contains(temp))
				{
					menuCondition = 1;
				}

			}
			else if( menuCondition == 4 )// PEARL MENU
			{
				// Entering through the flag is done; later visits come from level select.
				goingToPearlScreen = false;
				// While the introduction shows, any click leaves for level select.
				if(learnedAboutPearls == 0)
				{
					menuCondition = 1;
				}

				else
				{
					// Stops at the first earned pearl under the click and opens its full-screen
					// view.
					for(int pearl = 0; pearl < pearlLocationRects.Count; pearl ++)
					{
						if(pearlUnlocks[pearl])
						{	
							if(pearlLocationRects[pearl].Contains(temp) )
							{
								Debug.Log("Pressed shell nr. " + pearl);
								menuCondition = 6;
								chosenPearl = pearl;
								break;
							}
						}
					}
					
					// Checked after the pearls, so a click on both returns to level select.
					if(back.Contains(temp))
					{
						menuCondition = 1;
					}
				}
				
			}
			else if( menuCondition == 5 )//CREDITS
			{
				// Any click in credits goes back to options, whose rects are still built.
				menuCondition = 3;
			}
			else if( menuCondition == 6 )//PEARL
			{
				// Any click on a pearl view returns to the gallery.
				menuCondition = 4;
			}
			else
			{
				Debug.LogError("dafuq?");
			} 
		}
	}

	/// <summary>
	/// Blanks OnGUI via switchingScreen and fades the camera to 0.8 over 0.2 seconds; iTween then
	/// calls SwitchGuiStepTwo by name through oncomplete.
	/// </summary>
	void SwitchGuiStepOne()
	{

		iTween.CameraFadeAdd();
		switchingScreen = true;
		iTween.CameraFadeTo(iTween.Hash("amount", 0.8,"time",0.2,"easetype",iTween.EaseType.linear,"oncomplete","SwitchGuiStepTwo"));
	}
	/// <summary>
	/// Fades back from full over 0.2 seconds and lets OnGUI draw again.
	/// </summary>
	void SwitchGuiStepTwo()
	{
		iTween.CameraFadeFrom(iTween.Hash("amount",1d,"time",0.2));
		switchingScreen = false;

	}

	/// <summary>
	/// Press tint; white by default, which leaves colors unchanged until set in the Inspector.
	/// </summary>
	public Color GuiChangeToColor = new Color(1f,1f,1f);

	public void changeLevel( int levelToLoad ) {
	}

	void MouseButtonDown()
	{

		
	}
}
