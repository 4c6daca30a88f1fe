/*
 * Turns an object to stone and back. Start loads a frame sequence from PathName and builds a
 * reversed copy. Activation plays the forward frames, makes the collider a trigger and moves the
 * object to the default layer. Deactivation plays the reversed frames and puts the object on layer
 * 8. Frames advance only while animating is set, and Animate clears it after the last frame.
 */
using UnityEngine;

public class PowerObjectStoneScript : PowerObjectScript
{
	public string PathName = string.Empty;
	public float secondsPerFrame = .08f;
	private int currentFrame = 1;
	private int numFrames;
	private float fpsTimer;	
	private Object[] sequence;
	private Object[] animSeq;
	private Object[] animReverseSeq;
	private bool animating = false;

	// Use this for initialization
	void Start () 
	{
		form = CharMoveScript.CharacterForm.Stone;
		animSeq = TextureLoadController.LoadTexturesFromString(PathName);
		animReverseSeq = GetReverseAnim(animSeq);
		sequence = animSeq;
		numFrames = sequence.Length;
		if (sequence.Length != 0)
		{
			renderer.material.mainTexture = (Texture2D)sequence[0];
		}
		// A scale of -1 on both axes shows the texture flipped horizontally and vertically.
		renderer.material.mainTextureScale = new Vector2(-1.0f, -1.0f);
		
		
		if(sequence.Length == 0)
		{
			Debug.Log ("Didn't find textures at: " + PathName);
		}
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(animating)
		{
			Animate();
		}
	}
	
	/// <summary>
	/// Acts only while not yet activated: switches the player's animation to the stone morph and
	/// turns the player to the Stone form, on top of the same object changes as Activate.
	/// </summary>
	public void PowerPickupEnabled()
	{
		if(activated == false)
		{
			activated = true;
			PlayerAnimationScript animScript = GameObject.Find("Player").GetComponent<CharMoveScript>().playerAnim;
			animScript.ChangeAnim(PlayerAnimationScript.animType.MorphStone);
		
			GUIControllerScript tempGuiScript = GameObject.Find("GUIController").GetComponent<GUIControllerScript>();
		
			// This setting applies to every object on layers 11 and 14, not just this one, and
			// nothing in this class turns it back on.
			Physics.IgnoreLayerCollision(11,14,true);	
			
			gameObject.collider.isTrigger = true;
			sequence = animSeq;
			animating = true;
			gameObject.layer = 0;
			activated = true;
			GameObject.Find("Player").GetComponent<CharMoveScript>().ChangeForm(CharMoveScript.CharacterForm.Stone);
		}

	}
	
	public override void Activate ()
	{
		sequence = animSeq;
		animating = true;
		gameObject.layer = 0;
		activated = true;
		gameObject.collider.isTrigger = true;
	}

	/// <summary>
	/// Leaves isTrigger as Activate set it; only the frames, the layer and the flag change.
	/// </summary>
	public override void Deactivate ()
	{
		sequence = animReverseSeq;
		animating = true;
		gameObject.layer = 8;
		activated = false;

	}
	
	/// <summary>
	/// Unlike the plant's loop, this stops after one pass: after the last frame, currentFrame
	/// returns to 1 and animating turns off.
	/// </summary>
	void Animate()
	{
		if(sequence.Length != 0)
		{
			fpsTimer = fpsTimer + Time.deltaTime;
			if (fpsTimer >= secondsPerFrame)
			{
				fpsTimer = 0.0f;
				renderer.material.mainTexture = (Texture2D)sequence[currentFrame - 1];
				currentFrame = currentFrame + 1;
				if (currentFrame > numFrames)
				{
					currentFrame = 1;
					animating = false; 					
				}
			}   
		}
	}

	/// <summary>
	/// Sorts a copy by name in descending order. It is the true reverse only when the loaded frames
	/// come in ascending name order, so names a, b, c give c, b, a.
	/// </summary>
	Object[] GetReverseAnim(Object[] ary)
	{

		Object[] reversedArray = new Object[ary.Length];
		System.Array.Copy(ary, reversedArray, ary.Length);
		System.Array.Sort(reversedArray, 
		                  delegate(Object one, Object two) {
			return -one.name.CompareTo(two.name);
		});
		return reversedArray;
	}
	
	int SorterComparer(Object one, Object two)
	{
		return -one.name.CompareTo(two.name);
	}
	
	
}
