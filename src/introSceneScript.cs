/*
 * Runs the intro scene. It fades in from a white full-screen texture, then steps the camera object
 * through points sorted by name, one iTween move per step. Each step starts on a tap outside the
 * blinking prompt or after a long idle countdown. Tapping the prompt loads MenuScene at once, and
 * after the last point the screen fades to white and MenuScene loads. i is the index of the next
 * move, and transitionTimes and easetypes are indexed in step with the points.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class introSceneScript : MonoBehaviour
{
	public float[] transitionTimes;
	public iTween.EaseType[] easetypes;
	public Transform[] cameraMoveToLocations; //sort by name
	
	public int i;
	
	private Rect tapArea;
	public GUIText textTap;
	
	public bool gamestickBuild;
	public static bool gamestickBuildGlobal;
	
	private float tapTimerCountDownStart = 2f;
	private float tapTimerCountDowner;
	private float continueTimerStart = 100f;
	private float continueCountDowner;
	
	public Texture2D fadeToTexture;
	
	public List<Transform> temp = new List<Transform>();
	
	void Start ()
	{
		MenuScript.comesFromIntroScene = true;
		// The flag is read before it is set, so only the very first launch keeps the prompt in
		// place; later launches move it to 20 viewport units, far off screen.
		if( PlayerPrefsX.GetBool("firstTimePlayed",false) == true )
		{
			textTap.transform.position = new Vector3(20,20,20);
		}
		PlayerPrefsX.SetBool("firstTimePlayed", true);
		
		// The white texture is built at the resolution in effect at Start, one pixel at a time.
		fadeToTexture = new Texture2D(Screen.width, Screen.height);
		
		for(int imgWidth = 0; imgWidth < Screen.width; imgWidth++)
		{
			for(int imgHeight = 0; imgHeight < Screen.height; imgHeight++)
			{
				fadeToTexture.SetPixel(imgWidth, imgHeight, Color.white);	
			}
		}
		fadeToTexture.Apply();
		
		iTween.CameraFadeAdd(fadeToTexture);
		
		
		
		// The tap area is taken after any move above, so when the prompt is off screen no tap can
		// hit it and every tap advances the camera instead.
		tapArea = textTap.GetScreenRect();
		
		
		tapTimerCountDowner = tapTimerCountDownStart;
		continueCountDowner = continueTimerStart;
		
		gamestickBuildGlobal = gamestickBuild;
		
		if(gamestickBuildGlobal)
			textTap.text = "Press B to skip";
		
		// The sorted list replaces whatever cameraMoveToLocations held, so the points must be
		// listed in temp; sorting is by string, so Point10 comes before Point2.
		temp.Sort(sortArray);
		
		cameraMoveToLocations = temp.ToArray();
		
		// Starts fully white and clears over three seconds.
		iTween.CameraFadeFrom(1, 3);
		
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		// The 100 second idle countdown runs only while no tween is active, so without taps each
		// move begins 100 seconds after the previous one ends.
		tapTimerCountDowner -= Time.deltaTime;
		if(iTween.tweens.Count < 1)
			continueCountDowner -= Time.deltaTime;
		
		// The prompt toggles every two seconds, so it blinks with a four-second period.
		if(tapTimerCountDowner < 0)
		{
			if(textTap.enabled)
			{
				textTap.enabled = false;
			}else
			{
				textTap.enabled = true;
			}
			tapTimerCountDowner = tapTimerCountDownStart;
		}
		
		if(continueCountDowner < 0 && iTween.tweens.Count < 1)
		{
			MoveCamera();
			
			return;
		}
		
		if(Input.GetMouseButtonDown(0) )
		{
			if(tapArea.Contains(Input.mousePosition))
			{
				Debug.Log ("tapped area");
				Application.LoadLevel("MenuScene");
				return;
				
			}else if(iTween.tweens.Count < 1)
			{
				MoveCamera();
				
				return;
			}
		}else if(Input.GetKeyDown(KeyCode.Joystick1Button0))
		{
			Debug.Log("hmm");
		}   else if(Input.GetKeyDown(KeyCode.Joystick1Button1))
		{
			Debug.Log("hmm2");
		}
	}
	
	/// <summary>
	/// The sign matches one.CompareTo(two), giving ascending names such as Cam1, Cam2, Cam3.
	/// </summary>
	int sortArray(Object one, Object two)
	{
		return -two.name.CompareTo(one.name);
	}
	
	/// <summary>
	/// Changes only y, keeping the camera object's own x and z, so each point supplies just a
	/// height. transitionTimes and easetypes need an entry for every point. Past the last point,
	/// the screen fades to white over two seconds and the completion callback loads MenuScene.
	/// </summary>
	void MoveCamera()
	{
		if(i < cameraMoveToLocations.Length)
		{
			Hashtable cameraMoving = iTween.Hash("position", new Vector3( transform.position.x, cameraMoveToLocations[i].transform.position.y, transform.position.z),
			                                     "time", transitionTimes[i],
			                                     "easetype", easetypes[i],
			                                     "oncomplete", "CameraMoveEnd");
			
			iTween.MoveTo(gameObject, cameraMoving);
		}else
		{
			iTween.CameraFadeTo(iTween.Hash("amount",1f,"time",2f, "oncomplete", "ChangeToLevelSelect", "oncompletetarget", gameObject));
		}
		
		i++;
	}
	
	/// <summary>
	/// Resets the idle countdown so the next automatic move waits the full 100 seconds.
	/// </summary>
	public void CameraMoveEnd()
	{
		Debug.Log ("cameraMoveEnded");
		continueCountDowner = continueTimerStart;
	}
	
	public void ChangeToLevelSelect()
	{
		Debug.Log ("sequence ended");
		Application.LoadLevel("MenuScene");
	}
}
