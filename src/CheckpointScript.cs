using UnityEngine;

public class CheckpointScript : MonoBehaviour 
{
	public int CheckPointNumber;
	
	//not using now as they are blending between the two textures.
	public Texture2D checkPointActivated;
	
	//has it changed form not activated to activated.
	bool Changed;
	
	//used to do the blend.
	bool changing;
	float blendValue;
	
	public bool startFlyingHere;
	
	public bool isFlag;

	// Use this for initialization
	void Start () 
	{
		renderer.material.SetFloat("_Blend", 0);
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(changing)
		{
			blendValue += Time.deltaTime;
			renderer.material.SetFloat("_Blend", blendValue);
		
			if(blendValue > 1)
			{
				changing = false;
			}
		}
	}
	
	public void ChangeTexture()
	{
		if(!Changed)
		{
			changing = true;
			Changed = true;
		}
	}
	
	void NewTexture()
	{}
}
