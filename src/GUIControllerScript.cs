/*
 * Tracks the level's shell and stone collectibles and draws the pause icon and pause menu. Static
 * arrays hold which shells and stones were taken and survive scene reloads, while the temp copies
 * record pickups since the last save. SaveInfoCheckPoint and SaveInfoLevelComplete copy temp state
 * into the statics, and the level-complete path also writes PlayerPrefs. On Start, saved shell
 * positions and taken flags are read from PlayerPrefs under keys ending in levelNumber, and the
 * scene's shells are replaced by new ones at those positions, tinted by whether they were taken.
 * Start needs FlagScript.instance and a Flag-tagged object to exist.
 */
using System.Collections.Generic;
using UnityEngine;

public class GUIControllerScript : MonoBehaviour {

	public Rect pauseRect;
	private Rect pushableRect;

	public GUIStyle fontStyle;
	
    public bool paused;

    public Color guiChangeColor = Color.white;

    public Texture2D pauseIcon;

    public Texture2D pauseScreen;
    public Texture2D retry;
    public Texture2D play;
    public Texture2D menu;
    private Rect pauseScreenRect;
    private Rect retryRect;
    private Rect playRect;
    private Rect menuRect;
    private Rect retryLabel;
    private Rect playLabel;
    private Rect menuLabel;
    /// <summary>
    /// Refreshed on each OnGUI pass while paused from mouse button 0, and used only to tint the
    /// button held under the cursor.
    /// </summary>
    private bool isMouseDown = false;

    /// <summary>
    /// shellCount and stoneCount hold the level totals set in Start; _stonesCollected rises by one
    /// on each TakingAStone call.
    /// </summary>
    private int shellCount = 0;
    private int _shellsCollected = 0;
	private int _seedsCollected;
    private int stoneCount = 0;
    private int _stonesCollected = 0;

    public GameObject ShellTaken;
    public GameObject ShellNotTaken;
    public float fontSize = 50;

    private GameObject[] Shells;
    /// <summary>
    /// Static, so it outlives Application.LoadLevel; index j matches position j in the saved shell
    /// positions and the "Shell"+j object name.
    /// </summary>
    public static bool[] whichShellsAreTaken;
    /// <summary>
    /// Pickups made since the last save; these become lasting only when a SaveInfo method copies
    /// them into whichShellsAreTaken.
    /// </summary>
    public static bool[] tempWhichShellsAreTaken;
    private List<Vector3> ShellPositions = new List<Vector3>();
    /// <summary>
    /// Holds StoneNumber values of taken stones rather than flags, so its length is the number
    /// collected.
    /// </summary>
    public static int[] whichStonesAreTaken;
    private List<int> tempWhichStonesAreTaken = new List<int>();

    public GameObject shellParent;
    /// <summary>
    /// Suffix for the PlayerPrefs keys of this level's shell flags and positions.
    /// </summary>
    private string levelNumber;

    /// <summary>
    /// Set in Awake; when several instances exist, the last one to wake is kept.
    /// </summary>
    public static GUIControllerScript instance;

    public int ShellCount
    {
        get { return this._shellsCollected; }
        set { _shellsCollected = value; }
    }

    public int shellTotal
    {
        get { return this.shellCount; }
        set { shellCount = value; }
    }

    public int SeedCount
    {
        get { return _seedsCollected; }
        set { _seedsCollected = value; }
    }


    public int StonesCollected
    {
        get { return _stonesCollected; }
        set { _stonesCollected = value; }
    }

    public int stoneTotal
    {
        get { return this.stoneCount; }
        set { stoneCount = value; }
    }
    

	// Use this for initialization
	void Awake ()
    {
        instance = this;
        // Empty until ShellMemory sizes it to the shell count in Start.
        tempWhichShellsAreTaken = new bool[0];
	}
	
	void Start ()
    {
        // A checkpoint value below 1 means a fresh start, so all stone and shell state is cleared.
        // Otherwise the saved stones are restored; this path relies on an earlier Start having set
        // the static arrays.
        if (MenuScript.currentLevelCheckPoint < 1) {
            whichShellsAreTaken = new bool[0];
            whichStonesAreTaken = new int[0];
            tempWhichShellsAreTaken = new bool[0];
            tempWhichStonesAreTaken = new List<int>();
        } else {
            this._stonesCollected = whichStonesAreTaken.Length;
            for (int i = 0; i < whichStonesAreTaken.Length; i++) {
                // Seeding the temp list keeps stones from before the checkpoint in the next save.
                tempWhichStonesAreTaken.Add(whichStonesAreTaken[i]);
            }
            StoneMemory();
        }
        Time.timeScale = 1; //För att tid typ nollställdes vid nivå 2 efter pausfönstret (som sätter tid(scaler) till noll) ska fungera.

        // FindGameObjectsWithTag returns only active objects, and StoneMemory has just deactivated
        // the taken stones, so they are added back: 3 stones still active plus 2 taken gives a
        // total of 5.
        stoneCount = GameObject.FindGameObjectsWithTag("Stone").Length + _stonesCollected;
        if (shellParent != null) {
            // GetComponentsInChildren includes the parent's own Transform and all deeper
            // descendants, hence the minus one: 7 shell children give 8 transforms and a count of
            // 7.
            shellCount = shellParent.GetComponentsInChildren<Transform>().Length - 1;
        } else
            shellCount = GameObject.FindGameObjectsWithTag("Shell").Length;
        // Adding the int 1 to a string appends the character "1", so level 3 yields "31".
        levelNumber = GameObject.FindGameObjectWithTag("Flag").GetComponent<FlagScript>().thisLevel.ToString()+1;

        // Must follow the lines that set shellCount and levelNumber, since ShellMemory checks the
        // saved data against the first and builds its keys from the second.
        ShellMemory();
        
// Scale relative to a 1920-pixel-wide screen: at 960 pixels scale is 0.5 and the font size becomes
// 37.
float scale = Screen.width/1920.0f;

        fontSize = 75 * scale;
        fontStyle.fontSize = (int)fontSize;

        // The pause icon sits at the top-left at 1.25 times its scaled size. The pause screen and
        // menu button are centred; play is shifted right and retry left by 1.5 button widths, on
        // play's row.
        pauseRect = new Rect(5,5,(pauseIcon.width * scale)*1.25f,(pauseIcon.height * scale)*1.25f);
        pushableRect = new Rect(pauseRect.x + ((pauseIcon.width * scale)*0.2760736f), pauseRect.y + ((pauseIcon.height * scale)*0.2760736f), pauseIcon.width * scale * 0.5f, pauseIcon.height * scale* 0.5f);
        pauseScreenRect = new Rect((Screen.width/2)-((pauseScreen.width * scale)/2),(Screen.height/2)-((pauseScreen.height*scale)/2), pauseScreen.width * scale, pauseScreen.height * scale);
        playRect = new Rect((Screen.width/2)-(play.width * scale)/2 + ((play.width * scale) * 1.5f), (Screen.height/2)-(play.height * scale)/2, play.width * scale, play.height * scale);
        menuRect = new Rect((Screen.width/2)-(menu.width * scale)/2, playRect.y, menu.width * scale, menu.height * scale);
        retryRect = new Rect((Screen.width/2)-(retry.width * scale)/2 - (retry.width * scale * 1.5f), playRect.y, retry.width * scale, retry.height * scale);
        // Each label starts 10% across and 85% down its button, in a fixed 200 by 50 box.
        playLabel = new Rect(playRect.x + playRect.width * 0.1f, playRect.y + playRect.height * 0.85f, 200, 50);
        menuLabel = new Rect(menuRect.x + menuRect.width * 0.1f, menuRect.y + menuRect.height * 0.85f, 200, 50);
        retryLabel = new Rect(retryRect.x + retryRect.width * 0.1f, retryRect.y + retryRect.height * 0.85f, 200, 50);

        string levelString = "Level" + FlagScript.instance.thisLevel.ToString() + "ShellCount";
        // GetInt returns 0 for a missing key, so the shell total is stored only while no nonzero
        // value is saved.
        if (PlayerPrefs.GetInt(levelString) == 0)
            PlayerPrefs.SetInt(levelString, shellCount);

        
        
	}

    /// <summary>
    /// Fades one sky object fully transparent, instantly, for each taken stone, counting down. With
    /// 3 stones taken it fades Sky_Sick3, Sky_Sick2 and then Sky_Sick, since index 1 maps to no
    /// suffix.
    /// </summary>
    public void StoneMemory() {
        for (int i = whichStonesAreTaken.Length; i > 0; i--) {
            if (whichStonesAreTaken.Length > 0) {
                
                string NumberToTurnOff;
                if (i == 1) {
                    NumberToTurnOff = "";
                } else {
                    NumberToTurnOff = i.ToString();
                }
                iTween.FadeTo(GameObject.Find("Sky_Sick"+NumberToTurnOff), 0,0);
            }
        }

        GameObject[] allStones = GameObject.FindGameObjectsWithTag("Stone");
        
        // Hides every scene stone whose StoneNumber appears among the taken numbers, comparing
        // each stone with each entry.
        if (whichStonesAreTaken.Length == 0) {
            return;
        }
        for (int i = 0; i < allStones.Length; i++) {
            for (int j = 0; j < whichStonesAreTaken.Length; j++) {
                if (allStones[i].GetComponent<StoneScript>().StoneNumber == whichStonesAreTaken[j]) {
                    allStones[i].active = false;
                }
            }
        }

    }

    /// <summary>
    /// On a fresh start the taken flags are loaded from PlayerPrefs; after a checkpoint the static
    /// array is kept as it is.
    /// </summary>
    private void ShellMemory() {
        if (MenuScript.currentLevelCheckPoint < 1) {
            whichShellsAreTaken = PlayerPrefsX.GetBoolArray("ShellsTaken" + levelNumber);
            tempWhichShellsAreTaken = new bool[whichShellsAreTaken.Length];
            System.Array.Copy(whichShellsAreTaken, tempWhichShellsAreTaken, whichShellsAreTaken.Length);
        }

        Vector3[] _positionOfAllShells = PlayerPrefsX.GetVector3Array("ShellPositions" + levelNumber);


        // Saved positions whose count differs from the level's shell total are thrown away and
        // treated as no save. For example, 7 saved positions for 8 shells count as none.
        if (_positionOfAllShells.Length != shellCount) {
            Debug.Log(shellCount + " shellcount " + _positionOfAllShells.Length);
            _positionOfAllShells = new Vector3[0];
        }

        Shells = GameObject.FindGameObjectsWithTag("Shell");

        // With no usable save, the current shell positions are recorded, every flag is reset to
        // untaken, and both are written to PlayerPrefs.
        if (_positionOfAllShells.Length < 1) {
            for (int i = 0; i < Shells.Length; i++) {
                ShellPositions.Add(Shells[i].transform.position);
            }
            whichShellsAreTaken = new bool[Shells.Length];
            tempWhichShellsAreTaken = new bool[Shells.Length];

            _positionOfAllShells = ShellPositions.ToArray();
            
            PlayerPrefsX.SetBoolArray("ShellsTaken" + levelNumber, whichShellsAreTaken);
            PlayerPrefsX.SetVector3Array("ShellPositions" + levelNumber, _positionOfAllShells);
        }

        // The scene's own shells are replaced below by new ones at the saved positions. The loop
        // indexes whichShellsAreTaken by position, so it needs at least one flag per position.
        for (int i = 0; i < Shells.Length; i++) {
            Destroy(Shells[i]);
        }
        for (int j = 0; j < _positionOfAllShells.Length; j++) {
            if (whichShellsAreTaken[j] == false) {
                GameObject newshell;
                // Instantiated with an all-zero quaternion; the rotation is then set outright to
                // 270 degrees about X.
                newshell = (GameObject)Instantiate(ShellNotTaken, _positionOfAllShells[j], new Quaternion(0, 0, 0, 0));
                newshell.transform.eulerAngles = new Vector3(270, 0, 0);
                newshell.name = "Shell" + j;
                newshell.renderer.material.color = new Color(1, 1, 1, 1);
            } else {
                GameObject newshellBackInBusiness;
                newshellBackInBusiness = (GameObject)Instantiate(ShellNotTaken, _positionOfAllShells[j], new Quaternion(0, 0, 0, 0));
                newshellBackInBusiness.transform.eulerAngles = new Vector3(270, 0, 0);
                newshellBackInBusiness.name = "Shell" + j;
                // Taken shells are still placed, but grey and half transparent, while untaken ones
                // are opaque white.
                newshellBackInBusiness.renderer.material.color = new Color(0.7f, 0.7f, 0.7f, 0.5f);
            }
        }
        
        // Pickups in this session start from the loaded state.
        tempWhichShellsAreTaken = new bool[whichShellsAreTaken.Length];
        System.Array.Copy(whichShellsAreTaken, tempWhichShellsAreTaken, whichShellsAreTaken.Length);
	}



    /// <summary>
    /// Marks the shell only in the temp array; it lasts only after a SaveInfo call. An index
    /// outside the array throws.
    /// </summary>
    public void TakingShell(int shellNumber) {
        tempWhichShellsAreTaken[shellNumber] = true;
    }

    /// <summary>
    /// Duplicates are not filtered, so the same stone number reported twice counts twice.
    /// </summary>
    public void TakingAStone(int stoneNumber) {
        tempWhichStonesAreTaken.Add(stoneNumber);
        _stonesCollected++;
    }
	
    // Update is called once per frame
    void Update()
    {
        // Clicks on the menu buttons are handled only while the pause screen is up.
        if (paused)
        {
            OnMouseInput();
        }
    }


    void OnMouseInput()
    {
        if (Input.GetKeyUp(KeyCode.Mouse0))
        {
            // Input.mousePosition has its origin at the bottom-left and GUI rects at the top-left,
            // so y is flipped.
            Vector2 pos = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
            if(retryRect.Contains(pos)){
                // Resetting the checkpoint makes the reloaded scene's Start clear all collectible
                // state.
                MenuScript.currentLevelCheckPoint = 0;
                Application.LoadLevel(Application.loadedLevel);
            }
            if (menuRect.Contains(pos))
            {
                Application.LoadLevel("MenuScene");
            }
            if (playRect.Contains(pos)){
                    // Restores the time scale so the game runs again after unpausing.
                    Time.timeScale = 1;
                    paused = false;            
            }
        }
        
            
        
    }

    /// <summary>
    /// When not paused, only the pause icon is drawn. When paused, the screen and three buttons are
    /// drawn, and a button held under the mouse is tinted with guiChangeColor. GUI.color is reset
    /// to white after each button so the tint never carries over.
    /// </summary>
    void OnGUI()
    {
        if (!paused)
        {
            GUI.DrawTexture(pauseRect, pauseIcon);
            
        }
        else if (paused)
        {
            if(Input.GetMouseButton(0)){
                isMouseDown = true;
            } else {
                isMouseDown = false;
            }
            
            if (pauseScreenRect.Contains(Event.current.mousePosition) && isMouseDown){
            }
            GUI.DrawTexture(pauseScreenRect, pauseScreen);
            GUI.color = Color.white;

            if (playRect.Contains(Event.current.mousePosition) && isMouseDown)
            {   
                GUI.color = guiChangeColor;
            }
            GUI.DrawTexture(playRect,play);
            GUI.color = Color.white;

            if (menuRect.Contains(Event.current.mousePosition) && isMouseDown)
            {
                GUI.color = guiChangeColor;
            }
            GUI.DrawTexture(menuRect,menu);
            GUI.color = Color.white;

            if (retryRect.Contains(Event.current.mousePosition) && isMouseDown)
            {
                GUI.color = guiChangeColor;
            }
            GUI.DrawTexture(retryRect, retry);
            GUI.color = Color.white;

            GUI.Label(retryLabel, "retry", fontStyle);
            GUI.Label(playLabel, "play", fontStyle);
            GUI.Label(menuLabel, "menu", fontStyle);
        }
    }

    /// <summary>
    /// True only when the collected count equals the total exactly.
    /// </summary>
    public bool CollectedAllStones()
    {
        if (_stonesCollected == stoneCount)
            return true;
        else
            return false;
    }


    public void SwitchPowerColor() {
    }


    /// <summary>
    /// Copies the temp shell flags and a snapshot of the stone list into the statics, so a reload
    /// from the checkpoint restores them. The Array.Copy needs whichShellsAreTaken to be at least
    /// as long as the temp array; ShellMemory sizes both the same.
    /// </summary>
    public void SaveInfoCheckPoint() {
        Debug.Log("hmm");
        System.Array.Copy(tempWhichShellsAreTaken, whichShellsAreTaken, tempWhichShellsAreTaken.Length);
        whichStonesAreTaken = tempWhichStonesAreTaken.ToArray();

        
    }


    /// <summary>
    /// Counts taken shells, including those taken in earlier plays, since the flags start from
    /// PlayerPrefs. The counts go to both summary classes, the highscore key is raised only if
    /// beaten, and the flags are saved. For example, flags [true, false, true] give 2, which
    /// replaces a stored highscore of 1.
    /// </summary>
    public void SaveInfoLevelComplete() {
        System.Array.Copy(tempWhichShellsAreTaken, whichShellsAreTaken, tempWhichShellsAreTaken.Length);
        int _number = 0;
        for (int i = 0; i < whichShellsAreTaken.Length; i++) {
            if (whichShellsAreTaken[i] == true)
                _number++;
        }
        LevelFinnished.stonesTotal = stoneTotal;
        LevelFinnished.stonesCollected = _stonesCollected;
        LevelFinnished.shellsTotal = shellTotal;
        LevelFinnished.shellsCollected = _number;
        LastLevelFinished.stonesTotal = stoneTotal;
        LastLevelFinished.stonesCollected = _stonesCollected;
        LastLevelFinished.shellsTotal = shellTotal;
        LastLevelFinished.shellsCollected = _number;
        string levelString = "Level" + FlagScript.instance.thisLevel.ToString()+"Highscore";
        if (PlayerPrefs.GetInt(levelString) < _number) {


            PlayerPrefs.SetInt(levelString, _number);
        }
        PlayerPrefsX.SetBoolArray("ShellsTaken" + levelNumber, whichShellsAreTaken);
    }
}
