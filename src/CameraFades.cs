/*
 * Builds a white texture shaped to the aspect ratio of fadeToImage on start. On the first showing
 * of the main menu, it covers the camera with fadeToImage through iTween and fades it over five
 * seconds. Awake stores the component in the static instance, so other scripts can call the public
 * fade methods on it. CameraFadeToWhite ends by loading the intro scene through WatchIntro, which
 * iTween calls when the fade completes.
 */
using UnityEngine;

public class CameraFades : MonoBehaviour {
	
	public bool debugSdsad = false;
	public Texture2D fadeToImage;
	private Texture2D whiteTexture;
	
	public static CameraFades instance;
	
	void Awake(){
		// Each new CameraFades replaces the previous one in instance, so the last one to wake is
		// the one other scripts reach.
		instance = this;
	}
	
	void Start () {
		
		float imageRatio = (float)fadeToImage.width / fadeToImage.height;
		float extraWidth = (imageRatio * Screen.height - Screen.width)/2;
		
		whiteTexture = new Texture2D(Mathf.RoundToInt(Screen.height * imageRatio), Screen.height);
		
		for (int x = 0; x < whiteTexture.width; x++)
			for (int y = 0; y < Screen.height; y++)
				whiteTexture.SetPixel(x, y, Color.white);
		whiteTexture.Apply();
		
		
		// The opening fade runs only when MenuScript reports level 0, hasPlayedMainScreen is still
		// false, and debugSdsad is off.
		if (MenuScript.currentLoadingLevel == 0 && !MenuScript.hasPlayedMainScreen && !debugSdsad)
		{
			iTween.CameraFadeAdd(fadeToImage);
			Debug.Log("Aspect Ratio: " + ((float)Screen.width/(float)Screen.height));
			// Both ratios are rounded to whole numbers, so 4:3 (1.33) and 5:4 (1.25) both become 1
			// and match, while 16:9 (1.78) becomes 2 and does not.
			if (Mathf.Round((((float)Screen.width/(float)Screen.height))) == Mathf.Round((4.0f/3.0f))){
				Debug.Log("4:3 res detected, compensating for iTween stretch.");
				GameObject go = GameObject.Find("iTween Camera Fade");
				go.transform.localScale = new Vector3(1.3333f, go.transform.localScale.y, go.transform.localScale.z);
			}
			
			
			iTween.CameraFadeTo(1.0f, 5f);
		}
	}
	
	void Update () {
	
	}
	
	public void CameraFadeAdd(){
		float imageRatio = (float)fadeToImage.width / fadeToImage.height;
		float extraWidth = (imageRatio * Screen.height - Screen.width)/2;
		
		Texture2D whiteTexture = new Texture2D(Mathf.RoundToInt(Screen.height * imageRatio), Screen.height);
		
		for (int x = 0; x < whiteTexture.width; x++)
			for (int y = 0; y < Screen.height; y++)
				whiteTexture.SetPixel(x, y, Color.white);
		whiteTexture.Apply();

		iTween.CameraFadeAdd(whiteTexture);
	}
	
	public void CameraFadeFrom(){
		Debug.Log("Calling camera Fade From");
		iTween.CameraFadeFrom(1f, 3.0f);
	}
	
	public void CameraFadeToWhite(){
		Debug.Log("Calling Camera fade to white");
		// Fades the overlay to amount 0 over two seconds, then calls WatchIntro on this object.
		iTween.CameraFadeTo(iTween.Hash("oncomplete","WatchIntro","oncompletetarget",gameObject,"amount",0.0f,"time",2.0f));
	}
	public void WatchIntro(){
		Application.LoadLevel("IntroScene");
	}
}
