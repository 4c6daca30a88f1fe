/*
 * Draws an end image scaled to the screen height. After a short delay, a left click returns to the
 * menu scene, and Start marks the main screen as already played.
 */
using UnityEngine;

public class EndScene : MonoBehaviour {
	
	int imageToShow;
	
	
	public Texture2D[] EndImage;
	
	private float _timeOnStart;
	
	
	// Use this for initialization
	void Start () {	
		_timeOnStart = Time.time;
		MenuScript.hasPlayedMainScreen = true;
	}
	
	// Update is called once per frame
	void Update () {	
		// Clicks in the first 0.4 seconds after Start are ignored.
		if (Input.GetMouseButtonDown(0) && Time.time > _timeOnStart + 0.4f)
		{
			Application.LoadLevel("MenuScene");
		}
		
	}
	
	void OnGUI() {
		float imageRatio;
		imageRatio = (float)EndImage[imageToShow].width / (float)EndImage[imageToShow].height;
		float extraWidth;
			extraWidth = ( imageRatio * Screen.height)/2;
		// Width keeps the image's aspect at full screen height; for example, a 1600x900 image on a
		// 1080-pixel-high screen is drawn 1920 wide. imageToShow stays 0, so EndImage[0] is drawn.
		GUI.DrawTexture( new Rect(   0,0, imageRatio * Screen.height   , Screen.height  ), EndImage[imageToShow],  ScaleMode.StretchToFill );   
	}
}
