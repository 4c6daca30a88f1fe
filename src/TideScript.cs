/*
 * Drives a two-layer tide that follows the camera. ChangeTide flips the target between the up and
 * down heights and starts a countdown. After the countdown, TideUpdate moves the front layer and
 * then the back layer while the up or down wave frames play. AnimateFrontLayer ends the change
 * when the wave's last frame has shown: it snaps the back layer and returns to the flat loop.
 * ChangeTideLevel makes smaller moves to one of four preset heights through MinorTideUpdate. With
 * fixedHeightTide set, all layers are pinned to one height and both change paths are skipped.
 */
using UnityEngine;

public class TideScript : MonoBehaviour {

	public string FrontLayerTexturePath = string.Empty;
	
	//Animate Front Layer
	Object[] sequence; 
	Object[] tideUpSeq;
	Object[] tideDownSeq;
	Object[] tideFlatSeq;
	/// <summary>
	/// Frames count from 1, since AnimateFrontLayer shows sequence[curFrame-1]; the starting value
	/// of 5 begins the flat loop on its fifth frame.
	/// </summary>
	int curFrame = 5;
	float numFrames;
	/// <summary>
	/// Also sets tide speeds, because each move is timed against the wave sequence's frame
	/// duration.
	/// </summary>
	public float secondsPerFrame; 
	float fpsTimer;

	//Reference to background layer
	GameObject backLayer;
	//Reference to Front layer
	GameObject frontLayer;
	//Reference to submerse layer
	GameObject submerseLayer;
	//Reference to the player char move
	PlayerAnimationScript playerAnim;

	//Is the tide up?
	public bool TideIsUp;
	public bool TideFullyUp;

	//The height of the tide, for when it is up
	float tmpHeight;
	public float UpHeight;
	//When the tide is down
	public float DownHeight;

	//How far back the background layer should be
	public float backLayerOffset;

	/// <summary>
	/// Ensures the player's morph animation fires at most once per tide change; Update clears it
	/// once tideChanging is false.
	/// </summary>
	bool changedAnimThisTideChange;

	//Is the tide changing?
	bool tideChanging;
	/// <summary>
	/// True while MinorTideUpdate is moving toward tmpHeight; it clears itself once the front layer
	/// is no longer short of that height.
	/// </summary>
	bool tideChangingMinor;

	//Delay count down
	float tideCountdown;

	//CountDown Objects
	public GameObject CountDownTextObj;
	GUIText CountDownText;

	//Amount of time tide is changing
	public float tideCountdownAmount;

	//Delay until backlayer starts moving
	public float tideBackLayerDelay;

	//Speed of tides
	float tideSpeed;
	/// <summary>
	/// Zero means the speed is not yet computed for the current change, and AnimateFrontLayer
	/// resets it to zero after each change.
	/// </summary>
	float tideBackSpeed;
	bool tideDirection;


	//Tide sounds
	public AudioClip TideUpSound;
	public AudioClip TideDownSound;
		
	//Bool for audio playback
	bool hasPlayedSound;
		
	//Float for how much to adjust the height of the tide
	public float tideObjYModifier;

	//A toggle for keeping the tide at a fixed height
	public bool fixedHeightTide;
	public float fixedHeight;
	
	//Cam Reference
	public GameObject cam;

	public string deb = "Added by Talveto:";
	/// <summary>
	/// Z used for every layer while fixedHeightTide is set.
	/// </summary>
	public float fixedDepth = -9f;

	// Use this for initialization
	void Start () {

		//Find references
		playerAnim = GameObject.Find("Player").GetComponent<PlayerAnimationScript>();
		CountDownText = CountDownTextObj.GetComponent<GUIText>();

		// Each path is cached by TextureLoadController, so tides that share a folder load it only
		// once.
		tideUpSeq = TextureLoadController.LoadTexturesFromString(FrontLayerTexturePath + "/WaveUp");
		tideDownSeq = TextureLoadController.LoadTexturesFromString(FrontLayerTexturePath + "/WaveDown");
		tideFlatSeq = TextureLoadController.LoadTexturesFromString(FrontLayerTexturePath + "/WaveFlat");

		sequence = tideFlatSeq ;	
		numFrames = sequence.Length;
		//OBJECT FINDS

		backLayer = transform.FindChild("BackLayer").gameObject;
		frontLayer = transform.FindChild("FrontLayer").gameObject;
		// The submerse layer is optional, and every use below checks it for null.
		if(transform.FindChild("IsSubmersed") != null)
		{
			submerseLayer = transform.FindChild("IsSubmersed").gameObject;
		}

		//FIX THE SIZE
		frontLayer.renderer.material.mainTextureScale = new Vector2(-1,-1);

		// A level that starts with the player flying begins with the tide already up.
		if(playerAnim.StartFlying == true)
		{
			TideIsUp = true;
		}

		// The back layer sits backLayerOffset above the front layer and a little further along z
		// (1.1 against 1).
		if(TideIsUp == true)
		{

			//MOVE THE THING UP.. '
			frontLayer.transform.position = transform.position + 
				new Vector3(0,UpHeight + tideObjYModifier,1);
			//MOVE THE THING UP... UP
			backLayer.transform.position = transform.position + 
				new Vector3(0,UpHeight + backLayerOffset + tideObjYModifier,1.1f);

			TideFullyUp = true;
		}
		else
		{
			//MOVE THE THING..... DOWN.. DOWN
			TideFullyUp = false;
			frontLayer.transform.position = transform.position + 
				new Vector3(0,DownHeight + tideObjYModifier,1);
			//MOVE The thing...DOWN      DO DOW DOWN DOWN DOWN
			backLayer.transform.position = transform.position + 
				new Vector3(0,DownHeight + backLayerOffset + tideObjYModifier,1.1f);
		}


		if(fixedHeightTide == true)
		{
			frontLayer.transform.position = new Vector3(transform.position.x,fixedHeight,fixedDepth);
			if(submerseLayer != null)
				submerseLayer.transform.position = new Vector3(transform.position.x,fixedHeight,fixedDepth);
			backLayer.transform.position = new Vector3(transform.position.x,fixedHeight + backLayerOffset,fixedDepth);
		}
		

	}
	
	// Update is called once per frame


	int oldCeil = 10000;
	/// <summary>
	/// Follows the camera and advances the wave animation. Then it either pins the layers, or runs
	/// the major and minor tide updates and the countdown warning.
	/// </summary>
	void Update () {
		//Change position to a factor of the cam position
		if(cam !=null)
		{
			transform.position = cam.transform.position + new Vector3(0,0 + tideObjYModifier,5);
		}

		AnimateFrontLayer();
		




		if(fixedHeightTide == true)
		{
			frontLayer.transform.position = new Vector3(transform.position.x,fixedHeight,fixedDepth);
			backLayer.transform.position = new Vector3(transform.position.x,fixedHeight + backLayerOffset,fixedDepth);
			if(submerseLayer != null)
				submerseLayer.transform.position = new Vector3(transform.position.x,fixedHeight,fixedDepth);
		}
		else
		{

			// Cleared only after the change ends, so the next ChangeTide can trigger the player
			// animation again.
			if(tideChanging == false && changedAnimThisTideChange == true)
			{
				changedAnimThisTideChange = false;
			}




			if(tideChanging)
			{
				TideUpdate ();
			}
			else
			{
				hasPlayedSound = false;
			}
			
			if(tideChangingMinor == true)
			{
				MinorTideUpdate();
			}
			
			
			
			if (tideCountdown > 0) 
			{
				// Each whole-second step of the countdown plays the attached clip and warns the
				// player once. With 2.4 s left, ceil is 3; the next cue comes when it drops to 2.
				// Resetting oldCeil below re-arms this for the next countdown.
				int ceil = Mathf.CeilToInt(tideCountdown);
				
				if(ceil < oldCeil)
				{
					GetComponent<AudioSource>().Play();
					GameObject.FindGameObjectWithTag("Player").GetComponent<CharMoveScript>().PowerUpWearingOff();
					oldCeil = ceil;
				}
			
			}
			else
			{
				CountDownText.text = string.Empty;
				oldCeil = 10000;
				
			}
			
			
			
		}
	}
	/// <summary>
	/// Runs every frame while tideChanging is set. Nothing moves until the countdown from
	/// ChangeTide passes zero, and that is also when the matching wave sequence is swapped in.
	/// </summary>
	private void TideUpdate()
	{
		tideCountdown -= Time.deltaTime;
		
		if(TideIsUp == true && sequence != tideUpSeq && tideCountdown < 0)
		{
			
		
			sequence = tideUpSeq;
			numFrames = sequence.Length;
			curFrame = 1;
			// Speed is the up-down distance over the wave's duration. With UpHeight 2, DownHeight
			// -1 and 0.1 s per frame, the rise runs at 3/(10*0.1) = 3 units per second.
			tideSpeed = Distance(UpHeight + tideObjYModifier ,DownHeight + tideObjYModifier) / (10*secondsPerFrame);
		}
		else if(TideIsUp == false && sequence != tideDownSeq && tideCountdown < 0)
		{
			
			sequence = tideDownSeq;
			numFrames = sequence.Length;
			curFrame = 1;
			// The fall is spread over the whole down sequence rather than over ten frames.
			tideSpeed = Distance(UpHeight + tideObjYModifier,DownHeight + tideObjYModifier) / (numFrames*secondsPerFrame);
		}
		
		
		if (tideCountdown < 0) 
		{
			
			//WHEN TIDE GOING UP -- AND TIDE HAS PASSED PLAYER
			if(hasPlayedSound == false)
			{
				
				if(TideIsUp)
				{
					GetComponent<AudioSource>().PlayOneShot(TideUpSound);
				}else
				{
					GetComponent<AudioSource>().PlayOneShot(TideDownSound);
				}
				
				hasPlayedSound = true;
			}
			
			if(TideIsUp == true)
			{

				//WHEN TIDE IS GOING UP
				if(frontLayer.transform.position.y < (cam != null ? cam.transform : transform).position.y + 
				   UpHeight + tideObjYModifier)
				{
					if(changedAnimThisTideChange == false){
						TideFullyUp = true;
					}

					// The front layer rises only during frames 4 to 14, and the player morphs only
					// if currently in Normal form.
					if(curFrame > 3 && curFrame < 15)
					{
						frontLayer.transform.position += new Vector3(0,tideSpeed*Time.deltaTime,0);
						if(changedAnimThisTideChange == false && GameObject.FindGameObjectWithTag("Player").GetComponent<CharMoveScript>().charForm == CharMoveScript.CharacterForm.Normal)
						{
							playerAnim.ChangeAnim(PlayerAnimationScript.animType.Morph);
							changedAnimThisTideChange = true;
						}
					}
					
					// Clamps any overshoot back to the exact up height, one unit behind this
					// object in z.
					if(frontLayer.transform.position.y >= transform.position.y + 
					   UpHeight + tideObjYModifier)
					{	
						
						frontLayer.transform.position = transform.position + 
							new Vector3(0,UpHeight + tideObjYModifier,1);
					}
				}
			}
			//WHEN TIDE IS COMING DOWN
			if(TideIsUp == false)
			{
				if(frontLayer.transform.position.y > (cam != null ? cam.transform : transform).position.y + DownHeight
				   + tideObjYModifier)
				{
					if(changedAnimThisTideChange == false){
						TideFullyUp = false;
					}

					if(changedAnimThisTideChange == false)
					{
						playerAnim.ChangeAnim(PlayerAnimationScript.animType.ReverseMorph);
						changedAnimThisTideChange = true;
					}
					
					frontLayer.transform.position -= new Vector3(0,tideSpeed*Time.deltaTime,0);
					
					if(frontLayer.transform.position.y <= transform.position.y + DownHeight
					   + tideObjYModifier)
					{
						frontLayer.transform.position = transform.position + 
							new Vector3(0,DownHeight + tideObjYModifier,1);
					}
				}
			}
			
			//Bottom layer! Move!
			if(tideCountdown < -tideBackLayerDelay || TideIsUp == false)
			{
				
				//Calculate back layer speed once when the point beyond the player
				if(tideBackSpeed == 0)
				{
					// Computed once per change from the frames still left. With 20 frames,
					// curFrame 8 and 0.1 s per frame, a distance of 3 gives 3/(12*0.1) = 2.5 units
					// per second.
					tideBackSpeed = Distance(UpHeight + tideObjYModifier,DownHeight + tideObjYModifier)/((numFrames - curFrame)*secondsPerFrame);
				}
				
				// On a rise the back layer waits until the countdown passes -tideBackLayerDelay;
				// on a fall it moves at once.
				if(TideIsUp)
				{
					backLayer.transform.position += new Vector3(0,tideBackSpeed*Time.deltaTime,0);
				}else
				{
					backLayer.transform.position += new Vector3(0,-tideBackSpeed*Time.deltaTime,0);
				}
			}
		}
	}
	
	/// <summary>
	/// Moves both layers toward tmpHeight in the direction ChangeTideLevel chose. The minor change
	/// stops once the front layer is no longer short of the target.
	/// </summary>
	private void MinorTideUpdate()
	{
		if(tideDirection == true )
		{

			//WHEN TIDE IS GOING UP
			if(frontLayer.transform.position.y < (cam != null ? cam.transform : transform).position.y + 
			   tmpHeight + tideObjYModifier)
			{
				if(curFrame > 3 && curFrame < 15)
				{
					frontLayer.transform.position += new Vector3(0,tideSpeed*Time.deltaTime,0);
					backLayer.transform.position += new Vector3(0,tideSpeed*Time.deltaTime,0);
					Debug.Log(tideSpeed);
				}
				
				if(frontLayer.transform.position.y >= transform.position.y + 
				   tmpHeight + tideObjYModifier)
				{	
					
					frontLayer.transform.position = transform.position + 
						new Vector3(0,tmpHeight + tideObjYModifier,1);
				}
			}else
			{
				tideChangingMinor = false;
			}
		}
		//WHEN TIDE IS GOING DOWN
		else if(tideDirection == false)
		{
			if(frontLayer.transform.position.y > (cam != null ? cam.transform : transform).position.y + tmpHeight
			   + tideObjYModifier)
			{
				frontLayer.transform.position -= new Vector3(0,tideSpeed*Time.deltaTime,0);
				backLayer.transform.position += new Vector3(0,tideSpeed*-Time.deltaTime,0);
				if(frontLayer.transform.position.y <= transform.position.y + tmpHeight
				   + tideObjYModifier)
				{
					frontLayer.transform.position = transform.position + 
						new Vector3(0,tmpHeight + tideObjYModifier,1);
					
				}
			}else
			{
				tideChangingMinor = false;
			}
		}
		
		
		
		
		
	}
	/// <summary>
	/// Flips the tide's direction and restarts the countdown, and the visible move begins only
	/// after that countdown passes zero. Calling this again mid-change flips the direction back and
	/// restarts the countdown.
	/// </summary>
	public void ChangeTide()
	{
		tideCountdown = tideCountdownAmount;
		if(TideIsUp == true)
		{
			
			TideIsUp = false;
		}
		else
		{
			TideIsUp = true;
		}
		tideChanging = true;
	}
	
	//0 is lowest tide, 3 is Higher
	public void ChangeTideLevel(byte level)
	{
		// A level above 3 keeps the previous tmpHeight but still starts a minor change.
		switch(level)
		{
		case 0: tmpHeight = -1.5f; Debug.Log ("dsdas");break;
		case 1: tmpHeight = -1.3f;break;
		case 2:	tmpHeight = -.8f;break;
		case 3: tmpHeight = -0.65f;break;
		default: break;
		}
		tideChangingMinor = true;
		
		// Direction is decided once, here. A front layer at relative height -1.5 rises when level
		// 2 asks for -0.8.
		if(frontLayer.transform.position.y <= transform.position.y + tmpHeight + tideObjYModifier)
		{
			tideDirection = true;
		}
		else
		{
			tideDirection = false;
		}
	}
	
	//New func to replace trashy Ifs
	private void AnimateFrontLayer()
	{
		//Pause? Return.
		if(Time.timeScale > 0 && sequence.Length >0)
		{
			//Animation Timer code
			fpsTimer += Time.deltaTime;
			
			if(fpsTimer >= secondsPerFrame)
			{
				fpsTimer = 0;
				//Texture
				frontLayer.renderer.material.mainTexture = (Texture2D)(sequence[curFrame-1]);
				curFrame ++;
				if(curFrame > numFrames)
				{
					curFrame =1;
					// Finishing an up or down wave ends a major change: the flat loop resumes, the
					// back layer snaps to its final height, and its speed resets for the next
					// change.
					if(sequence == tideDownSeq || sequence == tideUpSeq)
					{
						tideChanging = false;
						tideCountdown = 0;
						sequence = tideFlatSeq;
						numFrames = sequence.Length;
						curFrame = 1;
						
						
						
						if(TideIsUp)
						{
							backLayer.transform.position = transform.position + 
								new Vector3(0,UpHeight + backLayerOffset,1.1f);
							
						}
						else if(TideIsUp == false)
						{
							backLayer.transform.position = transform.position + 
								new Vector3(0,DownHeight + backLayerOffset,1.1f);
						}
						
						
						tideBackSpeed = 0;
					}
					
				}
			}
		}
		
		
	}
	/// <summary>
	/// Absolute difference of the two values, so 2 and -1 give 3.
	/// </summary>
	private float Distance(float one, float two) {
		if(one < two)
		{
			return two-one;
		}
		else
		{
			return one-two;
		}
	}

	public GameObject GetBackLayer(){
		return backLayer;
	}

	/// <summary>
	/// Fades both layers over 0.75 s with iTween, to 30% alpha when submersed and back to fully
	/// opaque otherwise.
	/// </summary>
	public void ChangeTideGraphic(bool isSubmersed)
	{
		if(isSubmersed)
		{
			iTween.FadeTo (backLayer,iTween.Hash("alpha",0.3f,"time",0.75f,"easetype",iTween.EaseType.linear));
			iTween.FadeTo (frontLayer,iTween.Hash("alpha",0.3f,"time",0.75f,"easetype",iTween.EaseType.linear));
		}else{
			iTween.FadeTo (backLayer,iTween.Hash("alpha",1,"time",0.75f,"easetype",iTween.EaseType.linear));
			iTween.FadeTo (frontLayer,iTween.Hash("alpha",1,"time",0.75f,"easetype",iTween.EaseType.linear));
		}
	}

}
