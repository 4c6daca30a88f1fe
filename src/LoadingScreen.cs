using UnityEngine;

public class LoadingScreen : MonoBehaviour {

	
	public Texture2D[] LoadingScreens;
	
	void Start () {
		
		Application.LoadLevelAdditive(MenuScript.currentLoadingLevel);
	
		Destroy(gameObject, 5.0f);
	
	}
	
	// Update is called once per frame
	void Update () 
	{	
	}
}
