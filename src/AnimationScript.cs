/*
 * Loops through textures loaded from PathName, swapping this renderer's main texture every
 * secondsPerFrame.
 */
using UnityEngine;

public class AnimationScript : MonoBehaviour
{	
	
	public string PathName = string.Empty;
	public float secondsPerFrame = 0.08f;
	
	
	private float fpsTimer;
	private int numFrames;
	private int currentFrame = 1;			
	private Object[] sequence;
	

	

	// Use this for initialization
	protected void Start ()
	{		
		// This replaces the inspector value, so every instance plays at 0.12 seconds per frame.
		secondsPerFrame = 0.12f;
		
		
		sequence = TextureLoadController.LoadTexturesFromString(PathName);
		numFrames = sequence.Length;
		// The negative scale flips the texture on both axes.
		renderer.material.mainTextureScale = new Vector2(-1, -1);
		if(sequence.Length==0)
		{
			Debug.Log("Didn't find textures at: " + PathName);	
		}			
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Play the animation
		if(sequence.Length != 0)
		{	
			fpsTimer += Time.deltaTime;
		
			if(fpsTimer >= secondsPerFrame)
			{	
				fpsTimer = 0;
				
				// currentFrame counts from 1, hence the minus one. The timer resets to zero, so
				// any leftover time is dropped.
				renderer.material.mainTexture = (Texture2D)sequence[currentFrame - 1];
		
				currentFrame++;
				// Reset to the first frame when the animation is complete
				if(currentFrame > numFrames)
				{
					currentFrame = 1;	
				}
			}
		}
	}
}
