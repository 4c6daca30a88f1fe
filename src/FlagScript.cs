/*
 * Manages the level-end flag. It registers itself as the shared instance, records the next level
 * for the menu, and runs a three-second countdown before calling the player's win. Once
 * ChangeTexture is called, it fades its material's _Blend value from 0 up past 1.
 */
using UnityEngine;

public class FlagScript : MonoBehaviour {
	public int thisLevel;
	public string NextLevel = string.Empty;
	private bool changing;
	private float blendValue;
	public bool finalFlag;
	public static bool startCountDown;
	public Transform gotoTarget;
	

	
	//Countdown (timer before level complete anim)
	private float countdownTimer = 3;
	
	//Singleton instance
	public static FlagScript instance = null;
	
	void Awake()
	{
		instance = this;
		startCountDown = false;
	}
	
	// Use this for initialization
	void Start () {
		instance = this;
		renderer.material.SetFloat("_Blend", 0);
		if(thisLevel != 0)
		{
			// Level 0 leaves the menu's loading index alone, while level 3 sets it to 4.
			MenuScript.currentLoadingLevel = thisLevel+1;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(startCountDown == true)
		{
			countdownTimer -= Time.deltaTime;
			if(countdownTimer<0)
			{
				startCountDown = false;
				CharMoveScript.instance.Winning();
			}
		}
		if(changing)
		{
			// Dividing by 2 makes the blend take about two seconds to pass 1.
			blendValue += Time.deltaTime/2;
			if(blendValue>1)
			{
				changing = false;
			}
			renderer.material.SetFloat("_Blend", blendValue);
		}	
	}

	public void ChangeTexture ()
	{
		changing = true;
	}
}
