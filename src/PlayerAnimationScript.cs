/*
 * Plays the character's sprite animations by swapping the material's main texture frame by frame.
 * Awake loads each frame set from folders under PathName, builds reversed copies of the morph
 * sets, and starts with Fly or Run depending on the current checkpoint. Update advances frames in
 * real time. When a set ends, Update holds its last frame, loops it or chains to a follow-up,
 * sometimes also switching CharMoveScript's form. ChangeAnim picks the set and frame rate, may
 * queue a follow-up in nextAnim, and triggers sounds or collision nudges on the player. The queued
 * animation starts when the current set ends.
 */
using UnityEngine;

public class PlayerAnimationScript : MonoBehaviour {
	
	public enum animType
	{
		Default,
		Run,
		Walk,
		Jump,
		Fly,
		Morph,
		ReverseMorph,
		Fall,
		LandJump,
		CollideFly,
		CollideWalk,
		Idle,
		MorphStone,
		MorphStoneReverse,
		StoneFormWalk,
		StoneIdle,
		Swimming,
		MorphSwimming,
		MorphSwimmingReverse,
		PlantIdle,
		PlantMorph,
		PlantMorphReverse,
		Climbing,
		
	};
	
	
	animType _currentAnim = animType.Walk;
	public string PathName = string.Empty;
	public bool StartFlying;
	
	/// <summary>
	/// Read-only view of the animation most recently chosen by ChangeAnim.
	/// </summary>
	public animType CurrentAnim { get { return _currentAnim; } }
	
    /// <summary>
    /// Frames count from 1, and the texture shown is sequence[currentFrame - 1].
    /// </summary>
    private int currentFrame = 1;
    /// <summary>
    /// Starting value only; every ChangeAnim replaces it.
    /// </summary>
    public float secondsPerFrame = 0.08f;
    private int numFrames = 0;
    private float fpsTimer = 0f;
	
    /// <summary>
    /// Assigned only in ChangeAnim, so Awake must call ChangeAnim before the first Update reads it.
    /// </summary>
    private Object[] sequence;
	
	private Object[] runSeq;
	private Object[] walkSeq;
	private Object[] jumpSeq;
	private Object[] flySeq;
	private Object[] morphSeq;
	private Object[] reverseMorphSeq;
	private Object[] fallSeq;
	private Object[] landJumpSeq;
	private Object[] collideFlySeq;
	private Object[] collideWalkSeq;
	private Object[] idleSeq;
	private Object[] stoneMorphSeq;
	private Object[] stoneMorphSeqReverse;
	private Object[] stoneFormWalkSeq;
	private Object[] stoneIdleSeq;
	private Object[] swimmingSeq;
	private Object[] morphSwimmingSeq;
	private Object[] morphSwimmingReverseSeq;
	private Object[] plantIdleSeq;
	private Object[] plantMorphSeq;
	private Object[] plantMorphReverseSeq;
	private Object[] climbingSeq;
	
	private GameObject player;

    void Awake()
    {
		player = GameObject.Find("Player");
		
		runSeq = TextureLoadController.LoadTexturesFromString(PathName + "/Run");
		walkSeq = TextureLoadController.LoadTexturesFromString(PathName + "/Walk");
		jumpSeq = TextureLoadController.LoadTexturesFromString(PathName + "/Jump");
		flySeq = TextureLoadController.LoadTexturesFromString(PathName + "/Fly");
		morphSeq = TextureLoadController.LoadTexturesFromString(PathName + "/Morph");
		// Reversed sets come from the forward sets loaded just above, so this order in Awake
		// matters.
		reverseMorphSeq = ReverseAnimSeq(morphSeq);
		fallSeq = TextureLoadController.LoadTexturesFromString(PathName + "/Fall");
		landJumpSeq = TextureLoadController.LoadTexturesFromString(PathName + "/LandJump");
		collideFlySeq = TextureLoadController.LoadTexturesFromString(PathName + "/CollideFly");
		collideWalkSeq = TextureLoadController.LoadTexturesFromString(PathName + "/CollideWalk");
		idleSeq = TextureLoadController.LoadTexturesFromString(PathName + "/Idle");
		stoneMorphSeq = TextureLoadController.LoadTexturesFromString(PathName + "/MorphStone");
		stoneMorphSeqReverse = ReverseAnimSeq(stoneMorphSeq);
		stoneFormWalkSeq = TextureLoadController.LoadTexturesFromString(PathName + "/StoneFormWalk");
		stoneIdleSeq = TextureLoadController.LoadTexturesFromString(PathName + "/StoneIdle");
		swimmingSeq = TextureLoadController.LoadTexturesFromString(PathName + "/Swimming");
		morphSwimmingSeq = TextureLoadController.LoadTexturesFromString(PathName + "/MorphSwimming");
		morphSwimmingReverseSeq = ReverseAnimSeq(morphSwimmingSeq);
		plantIdleSeq = TextureLoadController.LoadTexturesFromString(PathName + "/PlantIdle");
		plantMorphSeq = TextureLoadController.LoadTexturesFromString(PathName + "/PlantMorph");
		plantMorphReverseSeq = ReverseAnimSeq(plantMorphSeq);
		climbingSeq = TextureLoadController.LoadTexturesFromString(PathName + "/Climb");
		
		
		
		//Slightly crude solution but needs must, goes through all active checkpoints,
		//if the round number is = to the currentLevelCheckpoint (from menu script) and its checkpoint script has the bool set
		//as the level start flying here... then set StartFlying to true.
		GameObject[] objects = GameObject.FindGameObjectsWithTag("Checkpoint");
		int[] numbers = new int[objects.Length];
		
		for(int i = 0; i < objects.Length; i++)
		{
			numbers[i] = objects[i].GetComponent<CheckpointScript>().CheckPointNumber;
			
			// Any checkpoint numbered MenuScript.currentLevelCheckPoint and marked startFlyingHere
			// sets StartFlying. The flag is never cleared here, so a true value from the Inspector
			// also holds.
			if(objects[i].GetComponent<CheckpointScript>().CheckPointNumber == MenuScript.currentLevelCheckPoint && objects[i].GetComponent<CheckpointScript>().startFlyingHere == true)
			{
				StartFlying = true;
			}
		}
		
		if(StartFlying)
		{
        	ChangeAnim(animType.Fly);
		}
		else
		{
			ChangeAnim(animType.Run);
		}
		
        //mirror image
        renderer.material.mainTextureScale= new Vector2(-1f, -1f);
    }

    void FixedUpdate()
    {
    }
	
    // Update is called once per frame
    void Update()
    {
		// Animation freezes while the game is paused.
		if(Time.timeScale > 0)
		{
	        if (sequence.Length != 0)
	        {
	            // Dividing by timeScale undoes its scaling of deltaTime, so frames advance in real
	            // time: at timeScale 0.5, a 0.01 delta adds 0.02.
	            fpsTimer += Time.deltaTime * (1 / Time.timeScale);
	            if (fpsTimer >= secondsPerFrame)
	            {
	                // Overshoot past secondsPerFrame is dropped, so no frame lasts less than that
	                // interval.
	                fpsTimer = 0;
	                renderer.material.mainTexture = (Texture2D)sequence[currentFrame - 1];
	                currentFrame++;
	
	                // currentFrame passes numFrames just after the last frame is drawn. Each
	                // branch then picks the next set or frame, resetting to 1 unless the last
	                // frame is held.
	                if (currentFrame > numFrames)
	                {
						TideScript tideObj = GameObject.Find("TideObj").GetComponent<TideScript>();
						
	                    if(_currentAnim == animType.Jump)
	                    {
							// Jump holds its last frame, which is redrawn each tick until another
							// animation is set.
							currentFrame = numFrames;
	                    }
	                    else if(_currentAnim == animType.Morph)
	                    {
							//make play fly at the end of the morph anim regardless of tide status
							ChangeAnim(animType.Fly);	
							currentFrame = 1;
	                    }
						else if(_currentAnim == animType.ReverseMorph)
						{
							//if at mid tide the player is swimming, so it should morph into swimming and float down
							if(gameObject.GetComponent<CharMoveScript>().charForm == CharMoveScript.CharacterForm.Swimming)
							{
								ChangeAnim(animType.MorphSwimming);
							}
							else if(gameObject.GetComponent<CharMoveScript>().charForm == CharMoveScript.CharacterForm.Plant)
							{
								ChangeAnim(animType.PlantMorph);
							}
							else if(gameObject.GetComponent<CharMoveScript>().charForm == CharMoveScript.CharacterForm.Stone)
							{
								ChangeAnim(animType.MorphStone);
							}
							else if(gameObject.GetComponent<CharMoveScript>().charForm == CharMoveScript.CharacterForm.Normal)
							{
								ChangeAnim(animType.Fall);
							}
							// If charForm matches none of the forms above, the reverse morph
							// simply restarts from its first frame.
							currentFrame = 1;
						}
	                    else if(_currentAnim == animType.Fall)
	                    {
							currentFrame = numFrames;
	                    }
	                    else if(_currentAnim == animType.LandJump)
	                    {
							ChangeAnim(animType.Idle);
							currentFrame = 1;
	                    }
	                    else if(_currentAnim == animType.MorphStone)
	                    {
							ChangeAnim(animType.StoneFormWalk);
							currentFrame = 1;
							
							// The form switches only once the stone morph has finished playing.
							gameObject.GetComponent<CharMoveScript>().ChangeForm(CharMoveScript.CharacterForm.Stone);
	                    }
						else if (_currentAnim == animType.MorphStoneReverse)
						{
							ChangeAnim(animType.Idle);
							currentFrame = 1;
						}
						else if (_currentAnim == animType.MorphSwimming)
						{
							ChangeAnim(animType.Swimming);
							currentFrame = 1;
							
							gameObject.GetComponent<CharMoveScript>().ChangeForm(CharMoveScript.CharacterForm.Swimming);
						}
						else if (_currentAnim == animType.PlantMorph)
						{
							ChangeAnim(animType.PlantIdle);
							currentFrame = 1;
							
							gameObject.GetComponent<CharMoveScript>().ChangeForm(CharMoveScript.CharacterForm.Plant);
						}
						else if (_currentAnim == animType.PlantMorphReverse)
						{
							ChangeAnim(animType.Idle);
							currentFrame = 1;
						}
						else if (_currentAnim == animType.MorphSwimmingReverse)
						{
							ChangeAnim(animType.Idle);
							currentFrame = 1;
						}
						else if(_currentAnim == animType.Climbing)
						{
							// Routes the Idle change through ChangeImmediately, which shows the
							// first idle frame at once and ends the climb.
							changingFromClimb = true;
							ChangeAnim(animType.Idle);
							currentFrame = 1;
						}
	                    else
	                    {
	                        currentFrame = 1;
	                    }
						
						// A queued animation overrides the transition above. If it equals the
						// animation now set, it waits, staying queued for a later end of set.
						if(nextAnim != animType.Default)
						{
							if(nextAnim != _currentAnim)
							{
								ChangeAnim(nextAnim);
								nextAnim = animType.Default;
								currentFrame = 1;
							}
						}
	                }
	            }
	        }
	        else
	        {
	            // Logged on every unpaused frame while the set is empty.
	            Debug.Log("Missing textures for anim: " + _currentAnim);
	        }
		}
    }
	
	/// <summary>
	/// Set only when a climb ends; the Idle case of ChangeAnim reads it and ChangeImmediately
	/// clears it.
	/// </summary>
	bool changingFromClimb = false;
	bool frameIsChangingFromClimb = false;
	
	/// <summary>
	/// Follow-up that plays once the current set ends; Default means none.
	/// </summary>
	public animType nextAnim = animType.Default;

    public void ChangeAnim(animType anim)
    {
		TideScript tideObj = GameObject.Find("TideObj").GetComponent<TideScript>();
		
		int frameNum = 1;
		// Every change restarts at 0.12 seconds per frame, and only Climbing uses 0.08.
		secondsPerFrame = 0.12f;
		
        switch (anim)
        {
            // Keeps the current set but still restarts it at frame 1 below.
            case animType.Default:
                break;
            case animType.Run:
                _currentAnim = animType.Run;
                sequence = runSeq;
                break;
            case animType.Walk:
                _currentAnim = animType.Walk;
                sequence = walkSeq;
                break;
            case animType.Jump:
                _currentAnim = animType.Jump;
                sequence = jumpSeq;
                break;
            case animType.Fly:
                _currentAnim = animType.Fly;
                sequence = flySeq;
				// Entering Fly, like entering Swimming, asks CharMoveScript to lift the character
				// up and out of collision.
				player.GetComponent<CharMoveScript>().MoveCharacterUpAndOutOfCollision();
                break;
            case animType.Morph:
                _currentAnim = animType.Morph;
                sequence = morphSeq;
				player.GetComponent<CharMoveScript>().PlayMorphSound();
                break;
            case animType.ReverseMorph:
                _currentAnim = animType.ReverseMorph;
                sequence = reverseMorphSeq;
				
				// A reverse morph out of flight queues the swimming morph when the character is in
				// swimming form.
				if(player.GetComponent<CharMoveScript>().charForm == CharMoveScript.CharacterForm.Swimming)
				{
					nextAnim = animType.MorphSwimming;
				}
				
				player.GetComponent<CharMoveScript>().PlayMorphSound();
                break;
            case animType.Fall:
                _currentAnim = animType.Fall;
                sequence = fallSeq;
                break;
            case animType.LandJump:
                _currentAnim = animType.LandJump;
                sequence = landJumpSeq;
                break;
            case animType.CollideFly:
                _currentAnim = animType.CollideFly;
                sequence = collideFlySeq;
                break;
            case animType.CollideWalk:
                _currentAnim = animType.CollideWalk;
                sequence = collideWalkSeq;
                break;
            case animType.Idle:
				if(!changingFromClimb)
				{
	                _currentAnim = animType.Idle;
	                sequence = idleSeq;
					secondsPerFrame = 0.12f;
				}
				else
				{
					_currentAnim = animType.Idle;
	                sequence = idleSeq;
					secondsPerFrame = 0.12f;
					
					ChangeImmediately();
				}
                break;
            case animType.MorphStone:
                _currentAnim = animType.MorphStone;
                sequence = stoneMorphSeq;
				player.GetComponent<CharMoveScript>().PlayMorphSound();
                break;
			case animType.MorphStoneReverse:
                _currentAnim = animType.MorphStoneReverse;
                sequence = stoneMorphSeqReverse;
				
				// Reversing out of stone while the tide is fully up queues the flight morph, and
				// the swimming and plant reverses do the same.
				if(GameObject.Find("TideObj").GetComponent<TideScript>().TideFullyUp)
				{
					nextAnim = animType.Morph;
				}
				
				player.GetComponent<CharMoveScript>().PlayMorphSound();
                break;
            case animType.StoneFormWalk:
                _currentAnim = animType.StoneFormWalk;
                sequence = stoneFormWalkSeq;
                break;
            case animType.StoneIdle:
                _currentAnim = animType.StoneIdle;
                sequence = stoneIdleSeq;
                break;
			case animType.Swimming:
                _currentAnim = animType.Swimming;
                sequence = swimmingSeq;
				player.GetComponent<CharMoveScript>().MoveCharacterUpAndOutOfCollision();
				
                break;
			case animType.MorphSwimming:
				
				// From flight, the swimming morph first plays the reverse morph, and the recursive
				// call sets the set and queue. Execution then continues to the sound and to the
				// frame reset below, which writes the same values again.
				if(CurrentAnim == animType.Fly || CurrentAnim == animType.CollideFly)
				{
					ChangeAnim(animType.ReverseMorph);
				}
				else
				{
	                _currentAnim = animType.MorphSwimming;
	                sequence = morphSwimmingSeq;
				}
				
				player.GetComponent<CharMoveScript>().PlayMorphSound();
                break;
			case animType.MorphSwimmingReverse:
				
                _currentAnim = animType.MorphSwimmingReverse;
                sequence = morphSwimmingReverseSeq;
				
				if(tideObj.TideFullyUp)
				{
					nextAnim = animType.Morph;
				}
				
				player.GetComponent<CharMoveScript>().PlayMorphSound();
                break;
			case animType.PlantIdle:
				_currentAnim = animType.PlantIdle;
                sequence = plantIdleSeq;
                break;
			case animType.PlantMorph:
                _currentAnim = animType.PlantMorph;
                sequence = plantMorphSeq;
                break;
			case animType.PlantMorphReverse:
                _currentAnim = animType.PlantMorphReverse;
                sequence = plantMorphReverseSeq;
				
				if(tideObj.TideFullyUp)
				{
					nextAnim = animType.Morph;
				}
				
                break;
			case animType.Climbing:
                _currentAnim = animType.Climbing;
                sequence = climbingSeq;
				secondsPerFrame = 0.08f;
                break;
        }

        // Both counters follow the chosen set, so numFrames matches the length of sequence after
        // every change.
        currentFrame = frameNum;
        numFrames = sequence.Length;
    }
	
	/// <summary>
	/// Shows the first idle frame at once with a fresh timer and has CharMoveScript.instance end
	/// the climb. The increment is overwritten, because ChangeAnim sets currentFrame back to 1
	/// after this returns, so the next tick draws idle frame 1 again.
	/// </summary>
	void ChangeImmediately()
	{
		fpsTimer = 0f;
		
		changingFromClimb = false;
		
		renderer.material.mainTexture = (Texture2D)idleSeq[0];
		
		frameIsChangingFromClimb = true;
		
		currentFrame++;
		
		if(frameIsChangingFromClimb)
		{
			CharMoveScript.instance.endClimb();
			frameIsChangingFromClimb = false;
		}
	}

    /// <summary>
    /// Copies the set and sorts the copy by name in descending order, which reverses playback when
    /// the loaded frames were in ascending name order. Names compare as text, so unpadded numbers
    /// in them sort as strings.
    /// </summary>
    Object[] ReverseAnimSeq(Object[] seq)
    {
        Object[] anim = new Object[seq.Length];
        System.Array.Copy(seq, anim, seq.Length);
        System.Array.Sort(anim, SorterComparer);
        return anim;
    }

    int SorterComparer(Object one, Object two)
    {
        // Negating CompareTo turns ascending name order into descending.
        return -one.name.CompareTo(two.name);
    }
}
