/*
 * Moves a single player character through a side-scrolling Unity level. Each FixedUpdate picks one
 * movement routine (ground, flying, swimming or plant) from the current form and animation, then
 * updates facing, checks whether the character has left the screen, counts down power-up rings and
 * handles the timed return from stone form. Pointer input becomes a world-space targetPos. Ground
 * movement turns a released press into a walk, run or jump, while flying and swimming steer a
 * momentum vector toward the target. Trigger contacts collect items, start climbs, knock the
 * character back on terrain hits and finish the level at a flag. Start must run first, because it
 * sets the static instance, finds the controllers by object name and places the character at the
 * saved checkpoint.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class CharMoveScript : MonoBehaviour
{

    /// <summary>
    /// Selects the movement routine in FixedUpdate: Normal and Stone use MoveGround, Plant uses
    /// MovePlant, and Swimming uses MoveSwimming.
    /// </summary>
    public enum CharacterForm { Normal, Stone, Plant, Swimming };

    /// <summary>
    /// Layers tested by the downward and upward rays that find ground and ceilings in the ground,
    /// swimming and plant routines, and by the probe in MoveCharacterUpAndOutOfCollision.
    /// </summary>
    public LayerMask playerCollidesWith;

    /// <summary>
    /// Layers hit by the camera ray from the pointer in MoveGround; only a hit tagged PowerPickup
    /// changes behaviour.
    /// </summary>
    public LayerMask mouseCollidesWith;

    public LayerMask ClimbClickMask;


    /// <summary>
    /// Effect prefabs are spawned at the collected object's position, pushed 0.5 units along z,
    /// with the object's rotation.
    /// </summary>
    public GameObject CollectShellEffectObj;

    public GameObject CollectSeedEffectObj;

    public GameObject CollectStoneEffectObj;

    /// <summary>
    /// Marker shown at the current target; it is hidden by parking it at (1000, 1000, 0).
    /// </summary>
    public GameObject TouchEffectObj;

    /// <summary>
    /// Instantiated each time the character turns into a plant, and given clickedPowerObj.
    /// </summary>
    public GameObject PowerIconObj;
    public GameObject ParticleObj;

    /// <summary>
    /// Found by object name in Start; supplies the pause rectangle, the seed, shell and stone
    /// counts, and the save calls.
    /// </summary>
    private GUIControllerScript controlObj;

    private SlowMotionAudioControllerScript slowMoAudio;

    public PlayerAnimationScript playerAnim;

    /// <summary>
    /// The y position of its back layer separates above water from below water in MoveSwimming.
    /// </summary>
    private TideScript TideObjScript;

    public AudioSource jumpAudSrc;
    public AudioSource seedCountSrc;   //The audio source for the seedcounter-script
    public AudioClip MorphSound;
    private GameObject mainCam;

    private CameraPathControllerScript camContr;


    /// <summary>
    /// Window during which a touched climb object can still start a climb. After the first expiry
    /// it is reset to 0.5, so only the first window lasts 0.7 s.
    /// </summary>
    private float climbTimer = 0.7f;

    /// <summary>
    /// While true, MoveGround returns early and facing is not updated; endClimb clears it.
    /// </summary>
    public static bool isClimbing = false;
    private GameObject climbObject = null;
    /// <summary>
    /// Position endClimb jumps to, computed when a climb begins.
    /// </summary>
    private Vector3 tempClimbendPos;

    /// <summary>
    /// Start overwrites this with 1.5, so SetTargetPos takes its middle branch.
    /// </summary>
    private float aspectMultiplier = 1.3333f;
    /// <summary>
    /// Previous tick's position, compared each tick to decide which way the sprite faces.
    /// </summary>
    private Vector3 PosLastFrame = new Vector3(-100, 0, 0);

    private bool timeSlowed;
    private float slowMotionTimer = 0;

    private GUIText DebugText;


    private float relativeScreenWidth = 6.47f;
    private bool charOnEdgeOfScreen;

    /// <summary>
    /// Time.deltaTime divided by Time.timeScale. At a 0.02 s step and timeScale 0.9 this gives
    /// about 0.0222. It is only read inside FixedUpdate's timeScale &gt; 0 block and the routines
    /// called from there, so the division by zero while paused is never used.
    /// </summary>
    private float modDeltaTime;

    /// <summary>
    /// Both rects use GUI coordinates, with y counted from the top of the screen.
    /// IsMousePosInsideRect flips them to match Input.mousePosition.
    /// </summary>
    Rect slowMotionBtnRect = new Rect(Screen.width - 100, Screen.height - 60, 100, 60);
    Rect PowerPickupRect = new Rect(Screen.width / 2 - 50, 50, 100, 100);


    /// <summary>
    /// Remaining ring pulses. Each pulse decrements it and calls PowerUpWearingOff.
    /// </summary>
    public byte rings = 0;
    private float ringTimer = 1f;

    private bool PowerPickupCollected;

    private bool powerClicked;
    /// <summary>
    /// Handed to the power icon when turning into a plant; ReleaseParticles sets it back to null.
    /// </summary>
    private GameObject clickedPowerObj;

    /// <summary>
    /// Seconds left in stone form. FixedUpdate counts it down while it is above 1, then reverts on
    /// the next tick.
    /// </summary>
    private float morphBackToNormalTime;

    public GameObject powerUpRings;

    private Vector3 swipeStart;
    private Vector3 swipeEnd;
    private Vector3 targetPos;
    private Vector3 targetPosAtCollision;
    /// <summary>
    /// Set each tick by the movement routines. While true, flying and swimming decelerate, and
    /// ground movement brakes.
    /// </summary>
    private bool targetPosReached;

    /// <summary>
    /// Ground and swim horizontal momentum is kept as a non-negative speed, and this flag supplies
    /// its sign.
    /// </summary>
    private bool targetIsRight = true;
    /// <summary>
    /// Tracks whether the press seen last tick was already handled, so ground movement acts once on
    /// press and once on release.
    /// </summary>
    private bool fingerIsDown;
    private bool ignoreInputUntilRelease;

    /// <summary>
    /// Time.time of the last two taps; a second tap within 0.25 s forces running.
    /// </summary>
    private float timeOfTap = 0;
    private float timeOfOldTap = 0;
    private bool tumbling;
    /// <summary>
    /// A tumble lasts 0.25 s of modDeltaTime. Knockback moves the character only while
    /// tumbleCounter &lt; 0.25 * 0.5 = 0.125 s.
    /// </summary>
    private float tumbleTime = 0.25f;
    float tumbleCounter = 0;
    private float tumbleKnockbackTime = 0.5f;
    /// <summary>
    /// When false, ground speed while chasing the target is capped at 60% of groundMaxRunSpeed.
    /// </summary>
    public bool runningDistance;


    private bool grounded;
    private bool wasGrounded;
    /// <summary>
    /// Gap kept between the character's pivot and the ground hit point; it is also the downward ray
    /// length when airborne.
    /// </summary>
    private float groundHeight = 0.35f;
    /// <summary>
    /// Ground momenta are displacements per FixedUpdate, not per second. For example, the run cap
    /// is 0.018 units per tick, and gravity subtracts 0.045 * modDeltaTime each tick (0.0009 at a
    /// 0.02 s step), so a 0.03 jump peaks after about 33 ticks.
    /// </summary>
    private float groundHorizontalMomentum = 0.01f;
    private float groundVerticalMomentum;
    private float groundMaxRunSpeedDefault = 0.018f;
    private float groundMaxRunSpeed = 0.018f;
    private float groundAcceleration = 0.6f;
    private float groundDecceleration = 1f;
    private float groundJumpForce = 0.03f;
    private float groundGravity = 0.045f;

    /// <summary>
    /// Flying and swimming speed in units per second (it is multiplied by modDeltaTime), kept
    /// within 0..flyingMaxSpeed by the clamp.
    /// </summary>
    private float flyingMomentum = 0;
    private float flyingDecceleration = 2f;
    private float flyingAcceleration = 2f;
    private float flyingMaxSpeed = 1f;
    /// <summary>
    /// Unit heading of flight and swimming. It is blended toward flyingTargetDir each tick and
    /// renormalized.
    /// </summary>
    private Vector3 flyingMomentumDir = Vector3.zero;
    private Vector3 flyingTargetDir;

    public static CharMoveScript instance;

    public CharacterForm charForm;

    /// <summary>
    /// 0.5 while a seed is being spent in slow motion, and 1 after slow motion ends.
    /// </summary>
    public float objectTimeScale = 1;

    private bool underWater;
    private GameObject[] sickSkies;

    /// <summary>
    /// Starts as the number of Sky_Sick-tagged objects and drops by one per stone. It picks which
    /// sky fades next.
    /// </summary>
    private int sickSkiesNumber;

    private bool levelFinished;
    /// <summary>
    /// Makes sure Winning or Dying runs only once, the first time the character leaves the view.
    /// </summary>
    private bool levelFinishedAcknowledged;

    /// <summary>
    /// Script that controlls the character
    /// Make sure there is only one instance of CharMoveScript, in "static" terms
    ///     (If there's more than one of this type of object, it will break)
    /// </summary>
    /// 
    void Start()
    {

        // Assigned first so that other scripts calling CharMoveScript.instance reach this object.
        instance = this;
        sickSkies = GameObject.FindGameObjectsWithTag("Sky_Sick");
        sickSkiesNumber = sickSkies.Length;
        MenuScript.hasPlayedMainScreen = true;

        charForm = CharacterForm.Normal;
        // The lookups use exact object names; if an object is missing, the GetComponent call on
        // null throws.
        TideObjScript = GameObject.Find("TideObj").GetComponent<TideScript>();
        controlObj = GameObject.Find("GUIController").GetComponent<GUIControllerScript>();
        slowMoAudio = GameObject.Find("SlowMotionAudioController").GetComponent<SlowMotionAudioControllerScript>();
        mainCam = GameObject.Find("Main Camera");
        // The path controller is reached through the main camera's CameraController.controller
        // reference.
        camContr = mainCam.GetComponent<CameraController>().controller.GetComponent<CameraPathControllerScript>();
        playerAnim = gameObject.GetComponent<PlayerAnimationScript>();

        // Parks the touch marker off screen until a target is chosen.
        TouchEffectObj.transform.position = new Vector3(1000, 1000, 0);
        targetPos = transform.position;

        aspectMultiplier = 1.5f;

        int CheckPointWeCame = MenuScript.currentNumberSkiesRemoved;
     
        // Places the character 0.5 units above the checkpoint whose number equals
        // MenuScript.currentLevelCheckPoint, and moves the camera path to the closest waypoint. If
        // none matches, the scene position is kept; if several match, the last one found wins.
        GameObject[] allCheckPoints = GameObject.FindGameObjectsWithTag("Checkpoint");
        int[] intArray = new int[allCheckPoints.Length];

        for (int i = 0; i < allCheckPoints.Length; i++)
        {
            intArray[i] = allCheckPoints[i].GetComponent<CheckpointScript>().CheckPointNumber;

            if (allCheckPoints[i].GetComponent<CheckpointScript>().CheckPointNumber == MenuScript.currentLevelCheckPoint)
            {
                transform.position = allCheckPoints[i].GetComponent<CheckpointScript>().transform.position + new Vector3(0, 0.5f, 0);
                GameObject.Find("CameraPathController").GetComponent<CameraPathControllerScript>().MoveToClosestWaypoint(allCheckPoints[i].GetComponent<CheckpointScript>().transform.position);
            }
        }


        // Compares every ordered pair, so one duplicated number logs the error twice.
        for (int i = 0; i < intArray.Length; i++)
        {
            for (int j = 0; j < intArray.Length; j++)
            {
                if (i != j && intArray[i] == intArray[j])
                {
                    Debug.LogError("Two checkpoints has the same value. Please check the level");
                }
            }
        }
    }
    void FixedUpdate()
    {

        // A climb object set by OnTriggerEnter is pending. The climb starts only when the
        // character is within 0.05 units of its height and on the side it is facing from.
        if (climbObject != null)
        { 
            if ((transform.position.y < climbObject.transform.position.y + 0.05f) && (transform.position.y > climbObject.transform.position.y - 0.05f))
            {
                // Offset (1,1) is what the facing code sets when moving right, so this branch
                // handles a right-facing character that is left of the object.
                if (GetComponent<Renderer>().material.mainTextureOffset == new Vector2(1, 1))
                {
                    if (transform.position.x < climbObject.transform.position.x)
                    {
                        // Snaps 0.09 units beside and 0.04 units above the object. The end point
                        // is about 0.157 units forward and 0.424 units up (0.55 / 3.5 and 1.485 /
                        // 3.5).
                        transform.position = new Vector3(climbObject.transform.position.x - 0.09f, climbObject.transform.position.y + 0.04f, transform.position.z);
                        tempClimbendPos = transform.position + new Vector3( 0.55f / 3.5f,1.485f / 3.5f, 0);
                        isClimbing = true; 
                        climbObject = null;
                        playerAnim.ChangeAnim(PlayerAnimationScript.animType.Climbing);

                    }
                }
                else
                {
                    if (transform.position.x > climbObject.transform.position.x)
                    {
                        transform.position = new Vector3(climbObject.transform.position.x + 0.09f, climbObject.transform.position.y + 0.04f, transform.position.z);
                        tempClimbendPos = transform.position + new Vector3(-0.55f / 3.5f, 1.485f / 3.5f, 0);
                        isClimbing = true; 
                        climbObject = null;
                        playerAnim.ChangeAnim(PlayerAnimationScript.animType.Climbing);

                    }
                }
            }

            // Drops the pending object if the climb does not start within the window.
            climbTimer -= Time.deltaTime;
            if (climbTimer < 0)
            {
                climbObject = null;
                climbTimer = 0.5f;
            }
        }

        modDeltaTime = Time.deltaTime * (1 / Time.timeScale);

        // Keeps z fixed at -0.01 whatever the movement routines did on z.
        transform.position = new Vector3(transform.position.x, transform.position.y, -0.01f);

        // While paused (timeScale 0), movement, facing and slow-motion updates are all skipped.
        if (Time.timeScale > 0)
        {
            UpdateSlowMotion();
            // When the tumble ends, the target is reset to the current spot and all momentum is
            // cleared, so the character stands still afterward.
            if (tumbling)
            {
                tumbleCounter += modDeltaTime;
                if (tumbleCounter > tumbleTime)
                {
                    tumbling = false;
                    targetPos = transform.position;
                    flyingMomentumDir = Vector3.zero;
                    groundHorizontalMomentum = 0;
                    flyingMomentum = 0;
                }
            }

            // The order matters: swimming form or its morph animations come first, and nothing
            // moves during MorphSwimming. Plant comes next, then the flying animations, and
            // everything else uses ground movement.
            if (charForm == CharacterForm.Swimming || playerAnim.CurrentAnim == PlayerAnimationScript.animType.MorphSwimming || playerAnim.CurrentAnim == PlayerAnimationScript.animType.MorphSwimmingReverse)
            {
                if (playerAnim.CurrentAnim == PlayerAnimationScript.animType.MorphSwimming)
                {
                }
                else
                {
                    MoveSwimming();
                }
            }
            else if (charForm == CharacterForm.Plant || playerAnim.CurrentAnim == PlayerAnimationScript.animType.PlantMorphReverse)
            {
                MovePlant();
            }
            else if (playerAnim.CurrentAnim == PlayerAnimationScript.animType.Fly || playerAnim.CurrentAnim == PlayerAnimationScript.animType.CollideFly || playerAnim.CurrentAnim == PlayerAnimationScript.animType.ReverseMorph)
            {
                MoveFlying();
            }
            else //ground
            {
                MoveGround();
            }

            UpdateAnims();

            // The sprite flips only when x changed by more than 0.1 * modDeltaTime (0.002 at a
            // 0.02 s step). Moving right uses offset (1,1) with scale (-1,-1); moving left uses
            // offset (0,1) with scale (1,-1).
            if (!tumbling && !isClimbing)
            {
                if (transform.position.x > PosLastFrame.x + 0.1f * modDeltaTime)
                {
                    GetComponent<Renderer>().material.mainTextureOffset = new Vector2(1, 1);
                    GetComponent<Renderer>().material.mainTextureScale = new Vector2(-1, -1);

                }
                else if (transform.position.x < PosLastFrame.x - 0.1f * modDeltaTime)
                {
                    GetComponent<Renderer>().material.mainTextureOffset = new Vector2(0, 1);
                    GetComponent<Renderer>().material.mainTextureScale = new Vector2(1, -1);

                }
            }
            PosLastFrame = transform.position;
        }

        // Hides the marker once the character is within 0.4 units of it, or while tumbling.
        if (Vector3.Distance(TouchEffectObj.transform.position, transform.position) < 0.4f || tumbling == true)
        {
            TouchEffectObj.transform.position = new Vector3(1000, 1000, 0);
        }
        // After the first second, leaving the viewport (x outside -0.05..1.05 or y outside
        // -0.1..1.1) ends the level once: a win if a flag was reached, otherwise a death.
        if (Time.timeSinceLevelLoad > 1)
        {
            float xPos = Camera.main.WorldToViewportPoint(transform.position).x;
            float yPos = Camera.main.WorldToViewportPoint(transform.position).y;
            if (!(xPos > -0.05f && xPos < 1.05f && yPos > -0.1f && yPos < 1.1f))
            {
                if (!levelFinishedAcknowledged)
                {
                    levelFinishedAcknowledged = true;
                    if (levelFinished)
                    {
                        Winning();
                    }
                    else
                    {
                        Dying();
                    }
                }
            }
        }

        // Stone form sets 5 rings and a 4 s delay. The first pulse fires after about 4 s, then
        // each later pulse after 0.5 s more, until rings reaches 0.
        if (rings > 0 && ringTimer > 0)
        {
            ringTimer -= Time.deltaTime;
        }
        else if (rings > 0 && ringTimer < 0)
        {
            rings--;
            ringTimer = 0.5f;
            PowerUpWearingOff();
        }
        // Starting from 7, the countdown runs until the value is at or below 1 (about 6 s). The
        // next tick reverts to Normal and deactivates the object named PowerObjStone.
        if (morphBackToNormalTime > 1)
        {
            morphBackToNormalTime = morphBackToNormalTime - Time.deltaTime;
        }
        else if (morphBackToNormalTime > 0)
        {
            ChangeForm(CharacterForm.Normal);
            GameObject.Find("PowerObjStone").GetComponent<PowerObjectStoneScript>().Deactivate();
            morphBackToNormalTime = 0;
        }
    }


    /// <summary>
    /// The collision animations fall back to Fly or Idle as soon as the tumble is over.
    /// </summary>
    private void UpdateAnims()
    {
        if (playerAnim.CurrentAnim == PlayerAnimationScript.animType.CollideFly)
        {
            if (!tumbling)
            {
                playerAnim.ChangeAnim(PlayerAnimationScript.animType.Fly);
            }
        }
        else if (playerAnim.CurrentAnim == PlayerAnimationScript.animType.CollideWalk)
        {
            if (!tumbling)
            {
                playerAnim.ChangeAnim(PlayerAnimationScript.animType.Idle);
            }
        }
    }

    private void MoveFlying()
    {
        // Cleared so that a later switch to ground movement starts with the short, airborne ground
        // ray.
        grounded = false;

        if (!tumbling)
        {
            // The first tick of a press only marks the press and checks the pause rectangle. Each
            // held tick after that re-aims the target at the pointer.
            if (Input.GetKey(KeyCode.Mouse0) && !levelFinished)
            {
                if (!fingerIsDown)
                {
                    fingerIsDown = true;
                    if (IsMousePosInsideRect(controlObj.pauseRect))
                    {
                        controlObj.paused = true;
                        Time.timeScale = 0;
                    }
                    else
                    {

                    }
                }
                else if (!ignoreInputUntilRelease)
                {
                    if (playerAnim.CurrentAnim != PlayerAnimationScript.animType.ReverseMorph)
                    {

                        SetTargetPos();


                        flyingTargetDir = targetPos - transform.position;
                        flyingTargetDir.Normalize();
                    }
                }
            }
            else
            {
                fingerIsDown = false;
                ignoreInputUntilRelease = false;
            }
        }


        // Within 0.2 units counts as arrived, and the heading is cleared so momentum decays.
        if (!tumbling && !charOnEdgeOfScreen)
        {
            if (Vector3.Distance(targetPos, transform.position) > 0.2f)
            {
                targetPosReached = false;
            }
            else if (!charOnEdgeOfScreen)
            {
                targetPosReached = true;
                flyingMomentumDir = Vector3.zero;
            }
        }


        if (!charOnEdgeOfScreen)
        {
            // Speed grows by 2 per second only while heading within 45 degrees of the target;
            // otherwise it shrinks by 2 per second, and the clamp keeps it within 0..1.
            if (!targetPosReached && Vector3.Angle(flyingTargetDir, flyingMomentumDir) < 45)
            {
                flyingMomentum += flyingAcceleration * modDeltaTime;
            }
            else
            {
                flyingMomentum -= flyingDecceleration * modDeltaTime;
            }

            flyingMomentum = Mathf.Clamp(flyingMomentum, 0f, flyingMaxSpeed);
        }

        if (tumbling == true)
        {
            // Applied after the clamp, so a tumbling step can reach 1.2; the next tick's clamp
            // brings it back into range.
            flyingMomentum *= 1.2f;
        }

        if (!tumbling)
        {
            // Turns gradually: at a 0.02 s step, 0.2 of the target direction is added before
            // renormalizing.
            flyingMomentumDir += flyingTargetDir * 10 * modDeltaTime;
        }

        flyingMomentumDir.Normalize();



        Vector3 deltaPos = flyingMomentumDir * flyingMomentum * modDeltaTime;


        RaycastHit hit;

        // Near the target with the button held, movement on each axis is limited to the camera's
        // movement this tick whenever both go the same way, so the character keeps pace with the
        // scrolling view instead of overshooting.
        if (Vector3.Distance(targetPos, transform.position) < 0.2 && Input.GetKey(KeyCode.Mouse0) && !levelFinished)
        {
            if (deltaPos.x < 0)
            {
                if (camContr.DeltaMovement.x < 0)
                {
                    deltaPos = new Vector3(Mathf.Clamp(deltaPos.x, camContr.DeltaMovement.x, 0), deltaPos.y, 0);

                }
            }
            else
            {
                if (camContr.DeltaMovement.x > 0)
                {
                    deltaPos = new Vector3(Mathf.Clamp(deltaPos.x, 0, camContr.DeltaMovement.x), deltaPos.y, 0);
                }
            }

            if (deltaPos.y < 0)
            {
                if (camContr.DeltaMovement.y < 0)
                {
                    deltaPos = new Vector3(deltaPos.x, Mathf.Clamp(deltaPos.y, camContr.DeltaMovement.y, 0), 0);

                }
            }
            else
            {
                if (camContr.DeltaMovement.y > 0)
                {
                    deltaPos = new Vector3(deltaPos.x, Mathf.Clamp(deltaPos.y, 0, camContr.DeltaMovement.y), 0);
                }
            }

        }

        // During a tumble only the first 0.125 s moves the character.
        if (!tumbling || (tumbling && tumbleCounter < tumbleTime * tumbleKnockbackTime))
        {
            transform.position += deltaPos;
        }

        // Passes the x step to ground movement so a switch to ground keeps going; the sign sets
        // facing.
        groundHorizontalMomentum = deltaPos.x;
        groundVerticalMomentum = 0;
        if (deltaPos.x > 0)
        {
            targetIsRight = true;
        }
        else
        {
            targetIsRight = false;
        }
    }

    private void MoveGround()
    {
        // Ground movement pauses during the normal morph animation and while climbing.
        if (playerAnim.CurrentAnim == PlayerAnimationScript.animType.Morph)
        {
            return;
        }

        if (isClimbing)
        {
            return;
        }


        RaycastHit hit;

        // 256 is 1 << 8, so the side and ceiling rays hit only layer 8.
        int ignorePlayerCollisionMask = 256;
        //притяжение 
        float raylength;

        // When already grounded, the ray is twice as long (0.7 instead of 0.35), so the character
        // stays snapped to ground that drops away slightly.
        if (grounded)
        {
            wasGrounded = true;
            raylength = groundHeight * 2;
        }
        else
        {
            wasGrounded = false;
            raylength = groundHeight;
        }

        if (Physics.Raycast(transform.position, Vector3.down, out hit, raylength, playerCollidesWith.value))
        {
            grounded = true;

            groundVerticalMomentum = 0;
            // Resting height is exactly groundHeight above the hit point.
            transform.position = hit.point + new Vector3(0, groundHeight, 0);
            // The landing animation plays only on the tick ground is found after being airborne.
            if (!wasGrounded && playerAnim.CurrentAnim != PlayerAnimationScript.animType.Morph && !tumbling && charForm == CharacterForm.Normal)
            {
                playerAnim.ChangeAnim(PlayerAnimationScript.animType.LandJump);
            }
        }
        else
        {
            // Gravity applies only in Normal or Stone form outside the morph animations; otherwise
            // vertical momentum is held at zero.
            if ((playerAnim.CurrentAnim != PlayerAnimationScript.animType.MorphSwimming)
                && (playerAnim.CurrentAnim != PlayerAnimationScript.animType.MorphSwimmingReverse)
                && (playerAnim.CurrentAnim != PlayerAnimationScript.animType.Morph)
                && (charForm == CharacterForm.Normal || charForm == CharacterForm.Stone))
            {
                grounded = false;
                groundVerticalMomentum -= groundGravity * modDeltaTime;
            }
            else
            {
                grounded = false;
                groundVerticalMomentum = 0;
            }
        }

        // While the button is held, the pause rectangle pauses the game. The first tick of a press
        // records swipeStart unless the pointer is over a PowerPickup, and a pickup under the
        // pointer gets OnClicked on every held tick.
        if (Input.GetKey(KeyCode.Mouse0) && !levelFinished)
        {
            string hitTag = string.Empty;

            if (IsMousePosInsideRect(controlObj.pauseRect))
            {
                Time.timeScale = 0;
                controlObj.paused = true;
            }


            if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, Mathf.Infinity, (int)mouseCollidesWith))
            {
                hitTag = hit.collider.tag;
            }
            else
            {
                hitTag = string.Empty;
            }
            if (!fingerIsDown && hitTag != "PowerPickup")
            {
                fingerIsDown = true;
                swipeStart = MousePosition();
            }
            else if (!ignoreInputUntilRelease)
            {
                if (hitTag != "PowerPickup")
                {
                }
            }
            if (hitTag == "PowerPickup")
            {
                hit.collider.GetComponent<PowerPickup>().OnClicked();
            }
        }
        else
        {
            // The release tick classifies the swipe and acts on it.
            if (fingerIsDown)
            {
				swipeEnd = MousePosition();

				byte gestureType = GestureAnalyzer();
                fingerIsDown = false;

                switch (gestureType)
                {
                    // Tap: aim at the pointer and face toward it. The character runs if the target
                    // is at least 0.25 * 6.47 ≈ 1.62 units away, or if this tap came within 0.25 s
                    // of the previous one.
                    case 1:
                        timeOfOldTap = timeOfTap;
                        timeOfTap = Time.time;

                        Vector3 oldTargetPos = targetPos;
                        bool oldTargetWasRight = targetIsRight;

                        SetTargetPos();

                        if (targetPos.x - transform.position.x < 0)
                        {
                            targetIsRight = false;
                        }
                        else
                        {
                            targetIsRight = true;
                        }

                        if (Vector3.Distance(transform.position, targetPos) >= 0.25f * relativeScreenWidth)
                        {
                            runningDistance = true;
                        }
                        else
                        {
                            runningDistance = false;
                        }

                        if (timeOfTap - timeOfOldTap <= 0.25f)
                        {
                            runningDistance = true;
                        }

                        break;
                    // Upward swipe: jump in place, ending any tumble. Existing horizontal momentum
                    // is forced into 0.012..0.016 so the jump carries some drift.
                    case 2:
                        targetPos = transform.position;

                        tumbling = false;
                        flyingMomentumDir = Vector3.zero;
                        flyingMomentum = 0;

                        if (groundHorizontalMomentum != 0)
                        {
                            groundHorizontalMomentum = Mathf.Clamp(groundHorizontalMomentum, 0.012f, 0.016f);
                        }

                        Jump();
                        break;
                    // Leftward swipe: jump left if grounded, with horizontal speed forced into
                    // 0.012..0.016 even from a standstill.
                    case 3:
                        if (grounded)
                        {
                            targetIsRight = false;
                            groundHorizontalMomentum = Mathf.Clamp(groundHorizontalMomentum, 0.012f, 0.016f);
                            Jump();
                        }

                        break;
                    case 4:

                        if (grounded)
                        {
                            targetIsRight = true;
                            groundHorizontalMomentum = Mathf.Clamp(groundHorizontalMomentum, 0.012f, 0.016f);
                            Jump();
                        }

                        break;
                    default:

                        break;
                }
            }
            ignoreInputUntilRelease = false;
        }

        // Arrived when the character has passed the target in the facing direction, or is within
        // 0.05 units of it.
        if (targetIsRight && transform.position.x > targetPos.x || !targetIsRight && transform.position.x < targetPos.x || FloatDiff(transform.position.x, targetPos.x) < 0.05f)
        {
            targetPosReached = true;
            TouchEffectObj.transform.position = new Vector3(1000, 1000, 0);
        }
        else
        {
            targetPosReached = false;
        }

        // Grounded acceleration is 0.6 per second. Airborne, it is only a tenth of that and stops
        // at half the run cap.
        if (playerAnim.CurrentAnim != PlayerAnimationScript.animType.Morph)
        {
            if (!targetPosReached)
            {
                if (FloatDiff(transform.position.x, targetPos.x) > 0.05f)
                {
                    if (grounded)
                    {
                        groundHorizontalMomentum += groundAcceleration * modDeltaTime;
                    }
                    else if (groundHorizontalMomentum < groundMaxRunSpeed * 0.5f && !targetPosReached)
                    {
                        groundHorizontalMomentum += groundAcceleration * modDeltaTime * 0.1f;
                    }

                }

                if (!runningDistance)
                {
                    // Walking cap: 0.6 * 0.018 = 0.0108 per tick.
                    groundHorizontalMomentum = Mathf.Clamp(groundHorizontalMomentum, 0, groundMaxRunSpeed * 0.6f);
                }
            }
            else
            {
                // Braking of 1 per second applies only on the ground; a negative result is clamped
                // to zero below.
                if (grounded)
                {
                    groundHorizontalMomentum -= groundDecceleration * modDeltaTime;
                }
                else if (groundHorizontalMomentum < groundMaxRunSpeed * 0.5f && !targetPosReached)
                {
                    groundHorizontalMomentum += groundAcceleration * modDeltaTime * 0.1f;
                }
            }
        }


        float currentMaxSpeed = groundMaxRunSpeed;

        // Close to the target (within 0.3) while holding the button on the ground, speed is
        // limited to the camera's x movement this tick. If the camera moves less than 0.1 *
        // Time.deltaTime, the limit is half the run cap (0.009).
        if (FloatDiff(transform.position.x, targetPos.x) < 0.3f && Input.GetKey(KeyCode.Mouse0) && grounded)
        {
            if (groundHorizontalMomentum > camContr.DeltaMovement.x)
            {
                if (camContr.DeltaMovement.x < 0.1f * Time.deltaTime)
                {
                    currentMaxSpeed = groundMaxRunSpeed / 2;
                }
                else
                {
                    currentMaxSpeed = camContr.DeltaMovement.x;
                }
            }
        }

        // Clamping to a minimum of zero turns over-braking into a stop.
        groundHorizontalMomentum = Mathf.Clamp(groundHorizontalMomentum, 0f, currentMaxSpeed);

        // Doubled after the clamp, so a tumbling step can be up to twice the cap.
        if (tumbling)
        {
            groundHorizontalMomentum *= 2f;
        }

        // Standing still during all morph animations on the ground.
        if (grounded)
        {
            if (playerAnim.CurrentAnim == PlayerAnimationScript.animType.Morph || playerAnim.CurrentAnim == PlayerAnimationScript.animType.MorphStone || playerAnim.CurrentAnim == PlayerAnimationScript.animType.MorphStoneReverse || playerAnim.CurrentAnim == PlayerAnimationScript.animType.MorphSwimming || playerAnim.CurrentAnim == PlayerAnimationScript.animType.MorphSwimmingReverse)
            {
                groundHorizontalMomentum = 0;
            }
        }

        // A 0.1-unit probe in the facing direction stops the character at a wall and drops the
        // target, so it does not keep pushing.
        float raylengthside = 0.1f;


        if (targetIsRight)
        {
            if (Physics.Raycast(transform.position, new Vector3(1, 0, 0), out hit, raylengthside, ignorePlayerCollisionMask))
            {
                groundHorizontalMomentum = 0;
                targetPos = transform.position;
            }
        }
        else
        {
            if (Physics.Raycast(transform.position, new Vector3(-1, 0, 0), out hit, raylengthside, ignorePlayerCollisionMask))
            {
                groundHorizontalMomentum = 0;
                targetPos = transform.position;
            }
        }

        float raylengthup = 0.2f;

        // When rising, a 0.2-unit upward probe cancels the rest of the jump at a ceiling.
        if (!grounded && groundVerticalMomentum > 0)
        {
            if (Physics.Raycast(transform.position, new Vector3(0, 1, 0), out hit, raylengthup, ignorePlayerCollisionMask))
            {
                groundVerticalMomentum = 0;

            }
        }


        // After the knockback half of a tumble, only vertical movement continues.
        if (!tumbling || (tumbling && tumbleCounter < tumbleTime * tumbleKnockbackTime))
        {
            if (targetIsRight)
            {
                transform.position += new Vector3(groundHorizontalMomentum, groundVerticalMomentum, 0);
            }
            else
            {
                transform.position += new Vector3(-groundHorizontalMomentum, groundVerticalMomentum, 0);
            }
        }
        else
        {
            transform.position += new Vector3(0, groundVerticalMomentum, 0);
        }

        // Walk plays below 80% of the run cap (0.0144) and Run above it; a speed of exactly 0.0144
        // leaves the animation unchanged.
        if (grounded && !tumbling && playerAnim.CurrentAnim != PlayerAnimationScript.animType.Morph && playerAnim.CurrentAnim != PlayerAnimationScript.animType.LandJump && playerAnim.CurrentAnim != PlayerAnimationScript.animType.MorphStone)
        {
            if (charForm == CharacterForm.Normal)
            {
                if (groundHorizontalMomentum == 0 && playerAnim.CurrentAnim != PlayerAnimationScript.animType.Idle && playerAnim.CurrentAnim != PlayerAnimationScript.animType.MorphStoneReverse && playerAnim.CurrentAnim != PlayerAnimationScript.animType.MorphSwimmingReverse && playerAnim.CurrentAnim != PlayerAnimationScript.animType.PlantMorphReverse)
                {
                    playerAnim.ChangeAnim(PlayerAnimationScript.animType.Idle);
                }
                else if (playerAnim.CurrentAnim != PlayerAnimationScript.animType.Jump)
                {
                    if (groundHorizontalMomentum > 0 && groundHorizontalMomentum < groundMaxRunSpeed * 0.8f && playerAnim.CurrentAnim != PlayerAnimationScript.animType.Walk)
                    {
                        playerAnim.ChangeAnim(PlayerAnimationScript.animType.Walk);
                    }
                    else if (groundHorizontalMomentum > groundMaxRunSpeed * 0.8f && playerAnim.CurrentAnim != PlayerAnimationScript.animType.Run)
                    {
                        playerAnim.ChangeAnim(PlayerAnimationScript.animType.Run);
                    }
                }
            }
            else if (charForm == CharacterForm.Stone)
            {
                if (groundHorizontalMomentum == 0 && playerAnim.CurrentAnim != PlayerAnimationScript.animType.StoneIdle)
                {
                    playerAnim.ChangeAnim(PlayerAnimationScript.animType.StoneIdle);
                }
                else if (groundHorizontalMomentum > 0 && playerAnim.CurrentAnim != PlayerAnimationScript.animType.StoneFormWalk)
                {
                    playerAnim.ChangeAnim(PlayerAnimationScript.animType.StoneFormWalk);
                }
            }
        }
        else if (!grounded && !tumbling && groundVerticalMomentum < 0 && playerAnim.CurrentAnim != PlayerAnimationScript.animType.Fall && playerAnim.CurrentAnim != PlayerAnimationScript.animType.Morph && playerAnim.CurrentAnim != PlayerAnimationScript.animType.LandJump && playerAnim.CurrentAnim != PlayerAnimationScript.animType.MorphStoneReverse && charForm == CharacterForm.Normal)
        {
            playerAnim.ChangeAnim(PlayerAnimationScript.animType.Fall);
        }

    }

    private void MoveSwimming()
    {

        // Above the tide's back layer: on the tick the character leaves the water it gets a
        // jump-force kick, unless something lies within 0.5 units above. After that it falls under
        // gravity, with the target pinned to itself.
        if (transform.position.y > TideObjScript.GetBackLayer().transform.position.y)
        {
            if (underWater == true)
            {
                RaycastHit hit;

                if (Physics.Raycast(transform.position, Vector3.up, out hit, 0.5f, playerCollidesWith.value))
                {

                }
                else
                {
                    groundVerticalMomentum = groundJumpForce;
                }
            }

            underWater = false;
            targetPos = transform.position;
            TouchEffectObj.transform.position = transform.position;

            if (playerAnim.CurrentAnim != PlayerAnimationScript.animType.ReverseMorph)
            {
                groundVerticalMomentum -= groundGravity * modDeltaTime;
            }
            else
            {
                groundVerticalMomentum = 0;
            }
        }
        else
        {
            // Below the surface, vertical momentum is zeroed because steering alone moves the
            // character.
            if (underWater == false)
            {
            }
            underWater = true;
            groundVerticalMomentum = 0;
        }

        // Like flying, but without the pause check: held ticks after the first re-aim the target
        // at the pointer.
        if (Input.GetKey(KeyCode.Mouse0) && !levelFinished)
        {
            if (!fingerIsDown)
            {
                fingerIsDown = true;
            }
            else if (!ignoreInputUntilRelease)
            {
                if (playerAnim.CurrentAnim != PlayerAnimationScript.animType.ReverseMorph)
                {

                    SetTargetPos();

                    flyingTargetDir = targetPos - transform.position;
                    flyingTargetDir.Normalize();

                }
            }
        }
        else
        {
            fingerIsDown = false;
            ignoreInputUntilRelease = false;
        }

        // Arrival tolerance here is 0.05 units, tighter than flying's 0.2.
        if (Vector3.Distance(targetPos, transform.position) > 0.05f)
        {
            targetPosReached = false;
        }
        else
        {
            targetPosReached = true;
            flyingMomentumDir = Vector3.zero;
        }


        if (!targetPosReached && Vector3.Angle(flyingTargetDir, flyingMomentumDir) < 45)
        {
            flyingMomentum += flyingAcceleration * modDeltaTime;
        }
        else
        {
            flyingMomentum -= flyingDecceleration * modDeltaTime;
        }

        flyingMomentum = Mathf.Clamp(flyingMomentum, 0f, flyingMaxSpeed);

        if (tumbling == true)
        {
            flyingMomentum *= 1f;
        }

        if (!tumbling)
        {
            flyingMomentumDir += flyingTargetDir * 10 * modDeltaTime;
        }

        flyingMomentumDir.Normalize();

        Vector3 deltaPos = flyingMomentumDir * flyingMomentum * modDeltaTime;

        if (Vector3.Distance(targetPos, transform.position) < 0.2 && Input.GetKey(KeyCode.Mouse0))
        {

            if (deltaPos.x < 0)
            {
                if (camContr.DeltaMovement.x < 0)
                {
                    deltaPos = new Vector3(Mathf.Clamp(deltaPos.x, camContr.DeltaMovement.x, 0), deltaPos.y, 0);
                }
            }
            else
            {
                if (camContr.DeltaMovement.x > 0)
                {
                    deltaPos = new Vector3(Mathf.Clamp(deltaPos.x, 0, camContr.DeltaMovement.x), deltaPos.y, 0);
                }
            }
            if (deltaPos.y < 0)
            {
                if (camContr.DeltaMovement.y < 0)
                {
                    deltaPos = new Vector3(deltaPos.x, Mathf.Clamp(deltaPos.y, camContr.DeltaMovement.y, 0), 0);
                }
            }
            else
            {
                if (camContr.DeltaMovement.y > 0)
                {
                    deltaPos = new Vector3(deltaPos.x, Mathf.Clamp(deltaPos.y, 0, camContr.DeltaMovement.y), 0);
                }
            }
        }

        // Under water the steered step is applied. Above water the character either lands within
        // 0.35 units (snapping and losing all momentum) or keeps its last stored momentum in free
        // flight.
        if (underWater)
        {
            if (!tumbling || (tumbling && tumbleCounter < tumbleTime * tumbleKnockbackTime))
            {
                transform.position += deltaPos;
            }
        }
        else
        {
            RaycastHit hit;

            if (Physics.Raycast(transform.position, -Vector3.up, out hit, groundHeight, playerCollidesWith.value))
            {
                groundVerticalMomentum = 0;
                groundHorizontalMomentum = 0;
                if (targetIsRight)
                {
                    transform.position = hit.point + new Vector3(groundHorizontalMomentum, groundHeight, 0);
                }
                else
                {
                    transform.position = hit.point + new Vector3(-groundHorizontalMomentum, groundHeight, 0);
                }
            }
            else
            {
                if (targetIsRight)
                {
                    transform.position += new Vector3(groundHorizontalMomentum, groundVerticalMomentum, 0);
                }
                else
                {
                    transform.position += new Vector3(-groundHorizontalMomentum, groundVerticalMomentum, 0);
                }
            }
        }

        // Stores this tick's step so leaving the water continues with the same motion. Horizontal
        // speed is kept as a magnitude, with its sign in targetIsRight.
        if (underWater)
        {
            groundVerticalMomentum = deltaPos.y;
        }
        if (underWater)
        {
            groundHorizontalMomentum = Mathf.Abs(deltaPos.x);

            if (deltaPos.x > 0)
            {
                targetIsRight = true;
            }
            else
            {
                targetIsRight = false;
            }
        }
    }

    private void MovePlant()
    {

        RaycastHit hit;


        // Stays snapped only while grounded with ground within 0.7 units. On a PowerObjPlant or a
        // PlantPieceObj(Clone), x eases toward that object's x by 2 * modDeltaTime of the gap each
        // tick (4% at a 0.02 s step).
        if (Physics.Raycast(transform.position, -Vector3.up, out hit, groundHeight * 2, playerCollidesWith.value) && grounded == true)
        {
            transform.position = hit.point + new Vector3(0, groundHeight, 0);

            if (hit.collider.gameObject.name == "PowerObjPlant" || hit.collider.transform.name == "PlantPieceObj(Clone)")
            {
                if (transform.position.x != hit.collider.transform.position.x)
                {
                    transform.position = Vector3.Lerp(transform.position, new Vector3(hit.collider.transform.position.x, transform.position.y, transform.position.z), 2f * modDeltaTime);
                }

            }
        }
        else
        {
            if (playerAnim.CurrentAnim != PlayerAnimationScript.animType.ReverseMorph)
            {
                groundVerticalMomentum -= groundGravity * modDeltaTime;
            }
            else
            {
                groundVerticalMomentum = 0;
            }
            transform.position += new Vector3(0, groundVerticalMomentum, 0);
        }

        // Becomes grounded again only within 0.35 units, so a plant that starts in the air falls
        // until close to the ground.
        if (Physics.Raycast(transform.position, -Vector3.up, out hit, groundHeight, playerCollidesWith.value))
        {
            grounded = true;
        }
    }


    /// <summary>
    /// Maps the pointer to a world point around the camera. The pointer offset from the screen
    /// centre is divided by the screen size, giving -0.5..0.5 on each axis, then scaled by a fixed
    /// 2.09 and aspectMultiplier. With aspectMultiplier at 1.5 (middle branch), a pointer at the
    /// right edge and middle height lands 2.09 * 1.5 * 0.5 * 2 = 3.135 units right of the camera.
    /// </summary>
    private void SetTargetPos()
    {

        Vector3 tempMousePos = Input.mousePosition - new Vector3(Screen.width / 2, Screen.height / 2, 0);
        Vector3 tempQuotient = new Vector3(tempMousePos.x / Screen.width, tempMousePos.y / Screen.height, 0);

        float Y = mainCam.GetComponent<Camera>().orthographicSize * aspectMultiplier;
        Y = 2.09f;

        Vector3 temp2;

        if (aspectMultiplier < 1.4f)
        {
            temp2 = new Vector3(Y * aspectMultiplier * tempQuotient.x * 1.4f, Y * tempQuotient.y, 0) * 2;
        }
        else if (aspectMultiplier < 1.6f)
        {
            temp2 = new Vector3(Y * aspectMultiplier * tempQuotient.x, Y * tempQuotient.y, 0) * 2;
        }
        else
        {
            temp2 = new Vector3(Y * aspectMultiplier * tempQuotient.x * 0.85f, Y * tempQuotient.y * .9f, 0) * 2;
        }

        targetPos = new Vector3(mainCam.transform.position.x + temp2.x, mainCam.transform.position.y + temp2.y, 0);

        // The marker follows the new target, at the character's depth.
        TouchEffectObj.transform.position = new Vector3(targetPos.x, targetPos.y, transform.position.z);
    }

    /// <summary>
    /// Pixel offset of the pointer from the screen centre; swipes are measured in these units.
    /// </summary>
    private Vector3 MousePosition()
    {
        Vector3 tempMousePos = Input.mousePosition - new Vector3(Screen.width / 2, Screen.height / 2, 0);

        return tempMousePos;
    }

    /// <summary>
    /// Moves of 20 pixels or less are taps (1). Longer swipes are sorted by their angle to
    /// transform.forward: over 60 degrees is a tap (1); 25 to 60 degrees is a jump left (3) or a
    /// jump right (4), depending on the horizontal direction; under 25 degrees is a jump in place
    /// (2). An angle of exactly 25 stays a tap.
    /// </summary>
    private byte GestureAnalyzer()
    {
        byte gestureType = 1;

        Vector3 deltaPos = swipeEnd - swipeStart;


        if (Vector3.Distance(swipeStart, swipeEnd) > 20)
        {
            if (Vector3.Angle(deltaPos, transform.forward) > 60)
            {
                gestureType = 1;
            }
            else if (Vector3.Angle(deltaPos, transform.forward) > 25 && swipeStart.x - swipeEnd.x > 0)
            {
                gestureType = 3;
            }
            else if (Vector3.Angle(deltaPos, transform.forward) < 25 && Vector3.Angle(deltaPos, transform.forward) > -25)
            {
                gestureType = 2;
            }
            else if (Vector3.Angle(deltaPos, transform.forward) > 25 && swipeStart.x - swipeEnd.x < 0)
            {
                gestureType = 4;
            }
        }
        else
        {
            gestureType = 1;
        }
        return gestureType;
    }

    /// <summary>
    /// Only Normal form on the ground can jump; grounded is cleared at once, so a second call on
    /// the same tick does nothing.
    /// </summary>
    private void Jump()
    {
        if (charForm == CharacterForm.Normal && grounded)
        {
            groundVerticalMomentum = groundJumpForce;
            grounded = false;
            jumpAudSrc.Play();
            playerAnim.ChangeAnim(PlayerAnimationScript.animType.Jump);
        }
    }

    private bool IsMousePosInsideDeadzone()
    {
        if (IsMousePosInsideRect(slowMotionBtnRect))
        {
            return true;
        }
        else if (PowerPickupCollected && IsMousePosInsideRect(PowerPickupRect))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Input.mousePosition counts y from the bottom and the rect counts y from the top, so the
    /// vertical bounds are mirrored through Screen.height. All bounds are strict, so edge pixels
    /// count as outside.
    /// </summary>
    private bool IsMousePosInsideRect(Rect rect)
    {
        if (Input.mousePosition.x > rect.x)
        {
            if (Input.mousePosition.x < rect.x + rect.width)
            {
                if (Input.mousePosition.y < Screen.height - rect.y)
                {
                    if (Input.mousePosition.y > Screen.height - rect.y - rect.height)
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    private void OnTriggerEnter(Collider other)
    {
        // Climb objects are ignored unless in Normal form and not flying. If the object's renderer
        // does not cast shadows, it is registered only when the character is no more than 0.05
        // units below it.
        if (other.gameObject.tag == "ClimbObject")
        {
            if (charForm != CharacterForm.Normal || playerAnim.CurrentAnim == PlayerAnimationScript.animType.CollideFly
                || playerAnim.CurrentAnim == PlayerAnimationScript.animType.Fly || playerAnim.CurrentAnim == PlayerAnimationScript.animType.CollideFly)
            {
                return;
            }

            {
                {
                    if (!other.gameObject.GetComponent<Renderer>().castShadows)
                    {
                        if (transform.position.y > other.transform.position.y - 0.05f)
                        {
                            climbObject = other.gameObject;
                        }
                    }
                    else
                    {
                        climbObject = other.gameObject;
                    }

                }
            }
        }
        if (other.gameObject.tag == "Shell")
        {
            // The shell number is parsed from the name after its first five characters; if parsing
            // fails, number becomes 0.
            int number;
            int.TryParse(other.name.Substring(5), out number);

            string body = other.name.Substring(5);
            controlObj.TakingShell(number);
            controlObj.ShellCount++;
            MenuScript.currentNumberShellsTaken++;


            Instantiate(CollectShellEffectObj, other.transform.position + new Vector3(0, 0, 0.5f), other.transform.rotation); // <-- Effect
            Destroy(other.gameObject);
        }
        else if (other.gameObject.tag == "Seed")
        {
            // Each seed adds 5 seconds of slow-motion budget and starts slow motion.
            controlObj.SeedCount += 5;

            Instantiate(CollectSeedEffectObj, other.transform.position + new Vector3(0, 0, 0.5f), other.transform.rotation); // <-- Effect
            SetSlowMotion(true);
            Destroy(other.gameObject);
        }
        else if (other.gameObject.tag == "Terrain" || other.gameObject.name == "PowerObjStone")
        {

            // While flying, the first terrain hit starts a tumble, and a hit during a tumble stops
            // all flight momentum. Swimming form reacts the same way to objects tagged Terrain.
            if (playerAnim.CurrentAnim == PlayerAnimationScript.animType.Fly || playerAnim.CurrentAnim == PlayerAnimationScript.animType.CollideFly)
            {
                if (!tumbling)
                {
                    StartTumbling();
                }
                else
                {
                    flyingMomentumDir = Vector3.zero;
                    flyingMomentum = 0;
                }
            }
            else
            {
                if (playerAnim.CurrentAnim == PlayerAnimationScript.animType.ReverseMorph)
                {
                    flyingMomentum = 0;
                }


                if (charForm == CharacterForm.Swimming && other.gameObject.tag == "Terrain")
                {
                    if (!tumbling)
                    {
                        StartTumbling();
                        groundHorizontalMomentum = 0;
                    }
                    else
                    {
                        flyingMomentumDir = Vector3.zero;
                        flyingMomentum = 0;
                    }
                }
            }
        }
        else if (other.gameObject.tag == "Stone")
        {

            // The remaining count picks the sky: with four sick skies, stones fade Sky_Sick4, then
            // Sky_Sick3, then Sky_Sick2, and finally Sky_Sick, which also turns every plant
            // healthy.
            switch (sickSkiesNumber)
            {
                case 1:
                    if (GameObject.Find("Sky_Sick"))
                    {
                        iTween.FadeTo(GameObject.Find("Sky_Sick"), 0, 2.5f);
                        GameObject[] temp = GameObject.FindGameObjectsWithTag("plant");

                        for (int i = 0; i < temp.Length; i++)
                        {
                            temp[i].GetComponent<PlantControl>().goingHealthy = true;
                        }
                    }
                    break;
                case 2:
                    if (GameObject.Find("Sky_Sick2"))
                    {
                        iTween.FadeTo(GameObject.Find("Sky_Sick2"), 0, 2.5f);
                    }
                    break;
                case 3:
                    if (GameObject.Find("Sky_Sick3"))
                    {
                        iTween.FadeTo(GameObject.Find("Sky_Sick3"), 0, 2.5f);
                    }
                    break;
                case 4:
                    if (GameObject.Find("Sky_Sick4"))
                    {
                        iTween.FadeTo(GameObject.Find("Sky_Sick4"), 0, 2.5f);
                    }
                    break;
                default:
                    Debug.LogError("More stones than skies!");
                    break;
            }

            sickSkiesNumber--;

            Skycontroller.instance.PlaySkyChangeSound();
            controlObj.TakingAStone(other.GetComponent<StoneScript>().StoneNumber);
            Instantiate(CollectStoneEffectObj, other.transform.position + new Vector3(0, 0, 0.5f), other.transform.rotation); // <-- Effect

            other.gameObject.active = false;
        }
        else if (other.gameObject.tag == "Flag")
        {
            // A flag does nothing while flying.
            if (playerAnim.CurrentAnim == PlayerAnimationScript.animType.Fly || playerAnim.CurrentAnim == PlayerAnimationScript.animType.CollideFly || playerAnim.CurrentAnim == PlayerAnimationScript.animType.ReverseMorph)
            {
                return;
            }

            // Once the level is marked finished, input is ignored. The character walks to the
            // final target, or runs 100 units onward at walking speed away from the flag's side,
            // and the level ends when it leaves the view.
            levelFinished = true;
            GUIControllerScript.instance.SaveInfoLevelComplete();
            if (FlagScript.instance.finalFlag == true)
            {
                targetPos = FlagScript.instance.gotoTarget.transform.position;
                FlagScript.startCountDown = true;
            }
            else if (other.gameObject.transform.position.x >= transform.position.x)
            {
                targetPos = new Vector3(transform.position.x + 100, transform.position.y, transform.position.z);
                groundHorizontalMomentum = Mathf.Clamp(groundHorizontalMomentum, 0f, groundMaxRunSpeed * 0.6f);
            }
            else
            {
                groundHorizontalMomentum = Mathf.Clamp(groundHorizontalMomentum, 0f, groundMaxRunSpeed * 0.6f);
                targetPos = new Vector3(transform.position.x - 100, transform.position.y, transform.position.z);
            }


            string nextLevelKeyName = other.gameObject.GetComponent<FlagScript>().NextLevel;
            // The next-level key is saved only when every stone was collected; learnedOfPearls is
            // saved only if all shells were collected too.
            if (nextLevelKeyName != string.Empty)
            {
                if (controlObj.CollectedAllStones())
                {
                    PlayerPrefs.SetInt(nextLevelKeyName, 1);
                    if (controlObj.shellTotal == controlObj.ShellCount)
                    {
                        PlayerPrefs.SetInt("learnedOfPearls", 1);
                    }
                }
            }


            other.gameObject.GetComponent<FlagScript>().ChangeTexture();


        }
        else if (other.gameObject.tag == "PowerPickup")
        {

        }
        else if (other.gameObject.tag == "PowerObject")
        {

        }
        else if (other.gameObject.tag == "Checkpoint")
        {
            // Entering a checkpoint stores its number, which Start uses to respawn here after
            // Reload.
            MenuScript.currentLevelCheckPoint = other.gameObject.GetComponent<CheckpointScript>().CheckPointNumber;
            other.gameObject.GetComponent<CheckpointScript>().ChangeTexture();
            GUIControllerScript.instance.SaveInfoCheckPoint();


        }
        else if (other.gameObject.tag == "PushableTerrainLayer")
        {
            // In swimming form a pushable platform also knocks the character back; in every form
            // the platform stops floating and is pushed.
            if (charForm == CharacterForm.Swimming)
            {
                if (!tumbling)
                {
                    StartTumbling();
                    groundHorizontalMomentum = 0;
                }
                else
                {
                    flyingMomentumDir = Vector3.zero;
                    flyingMomentum = 0;
                }
            }

            other.gameObject.GetComponent<FloatingPlatform>().stop = true;
            other.gameObject.GetComponent<PushableTerrain>().Move();
        }
        else if (other.gameObject.tag == "plant")
        {

            // Tells the plant which side the character came from, with x equal to the plant's
            // counting as from the right.
            if (transform.position.x >= other.transform.position.x)
            {
                other.GetComponent<PlantControl>().activatedFromRight();
            }
            else
            {
                other.GetComponent<PlantControl>().activatedFromLeft();
            }
        }
    }

    /// <summary>
    /// The timer starts at 0, so the first tick after enabling spends a seed at once. After that,
    /// one seed is spent per second of modDeltaTime at timeScale 0.9, and the seed sound plays on
    /// each expiry. For example, 5 seeds give about 5 s before slow motion ends.
    /// </summary>
    private void UpdateSlowMotion()
    {
        if (timeSlowed)
        {
            slowMotionTimer -= modDeltaTime;
            if (slowMotionTimer < 0)
            {
                if (controlObj.SeedCount > 0)
                {
                    controlObj.SeedCount--;
                    slowMotionTimer = 1;
                    Time.timeScale = 0.9f;
                    objectTimeScale = 0.5f;
                }
                else
                {
                    SetSlowMotion(false);
                }
                seedCountSrc.Play();   //If a seed is "taken" the audio will trigger       
            }
        }
    }

    /// <summary>
    /// Enabling does nothing with zero seeds and leaves timeScale to UpdateSlowMotion. Disabling
    /// restores normal time and camera speed 2.
    /// </summary>
    private void SetSlowMotion(bool enable)
    {
        if (enable && controlObj.SeedCount > 0)
        {
            timeSlowed = true;
            slowMoAudio.StartSlowMo();  //Start audio
            camContr.speed = 1;
        }
        else if (!enable)
        {
            slowMoAudio.EndSlowMo();    //Stop audio
            timeSlowed = false;
            slowMotionTimer = 0;
            Time.timeScale = 1f;
            objectTimeScale = 1f;
            camContr.speed = 2;
        }
    }

    /// <summary>
    /// Every form change first drops the current target, so the character stops where it is.
    /// </summary>
    public void ChangeForm(CharacterForm form)
    {
        targetPos = transform.position;

        if (form == CharacterForm.Normal)
        {
            if (charForm == CharacterForm.Stone)
            {
                playerAnim.ChangeAnim(PlayerAnimationScript.animType.MorphStoneReverse);
            }
            else if (charForm == CharacterForm.Plant)
            {
                playerAnim.ChangeAnim(PlayerAnimationScript.animType.PlantMorphReverse);
            }
            else if (charForm == CharacterForm.Swimming)
            {
                // Leaving swimming form swaps the sphere collider back to a capsule along the z
                // axis.
                playerAnim.ChangeAnim(PlayerAnimationScript.animType.MorphSwimmingReverse);

                Destroy(GetComponent<Collider>());
				CapsuleCollider capsule = gameObject.AddComponent<CapsuleCollider>();
				capsule.center = new Vector3(0, 0, 0.65f);
				capsule.radius = 1.27f;
				capsule.height = 0.65f;
                capsule.direction = 2;
            }
            charForm = CharacterForm.Normal;
            groundMaxRunSpeed = groundMaxRunSpeedDefault;
            // Runs for about 0.5 s.
            StartCoroutine("ReleaseParticles");
        }
        else if (form == CharacterForm.Stone)
        {
            charForm = CharacterForm.Stone;
            // Stone form lasts about 6 s (see FixedUpdate) with five ring pulses and 70% run speed
            // (0.0126).
            morphBackToNormalTime = 7;

            rings = 5;
            ringTimer = 4f;
            groundMaxRunSpeed = groundMaxRunSpeedDefault * 0.7f;
        }
        else if (form == CharacterForm.Plant)
        {
            if (charForm != CharacterForm.Plant)
            {
                playerAnim.ChangeAnim(PlayerAnimationScript.animType.PlantMorph);
            }


            charForm = CharacterForm.Plant;
            // A plant cannot run, and the touch marker is hidden.
            groundMaxRunSpeed = 0;
            TouchEffectObj.transform.position = new Vector3(100, 100, 0);
            groundVerticalMomentum = 0;

            GameObject temp = (GameObject)Instantiate(PowerIconObj);
            temp.GetComponent<PowerIconScript>().Activate(clickedPowerObj);

        }
        else if (form == CharacterForm.Swimming)
        {
            // Entering swimming form swaps the collider to a sphere of radius 0.2.
            if (charForm != CharacterForm.Swimming)
            {
                playerAnim.ChangeAnim(PlayerAnimationScript.animType.MorphSwimming);

                Destroy(GetComponent<Collider>());
				SphereCollider sphere = gameObject.AddComponent<SphereCollider>();
                sphere.center = new Vector3(0, 0, 0.4f);
                sphere.radius = 0.2f;
            }

            charForm = CharacterForm.Swimming;
        }
    }

    IEnumerator ReleaseParticles()
    {
        // clickedPowerObj is cleared before the first wait, so a later plant change gets null
        // unless it is set again.
        GameObject tmp = clickedPowerObj;

        clickedPowerObj = null;


        for (int i = 0; i < 10; i++)
        {
            yield return new WaitForSeconds(0.05f);
            if (i != 0)
            {
                Vector3 moveDir = new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), 0.001f);

                moveDir.Normalize();
            }


        }
    }

    /// <summary>
    /// Absolute difference of the two values.
    /// </summary>
    float FloatDiff(float par1, float par2)
    {
        if (par1 > par2)
        {
            return par1 - par2;
        }
        else
        {
            return par2 - par1;
        }
    }

    /// <summary>
    /// The probe length comes from the current collider: a sphere's radius, a box's z size or a
    /// capsule's height, with 0.1 if none of these applies. If ground lies within that distance
    /// below, the character is lifted to the hit point plus the length plus 0.1.
    /// </summary>
    public void MoveCharacterUpAndOutOfCollision()
    {
        RaycastHit hit;
        Ray ray = new Ray(transform.position, new Vector3(0, -1, 0));
        float radius = 0;

        if (transform.collider.GetType() == new SphereCollider().GetType())
        {
            radius = transform.GetComponent<SphereCollider>().radius;
        }
        else if (transform.collider.GetType() == new BoxCollider().GetType())
        {
            radius = transform.GetComponent<BoxCollider>().size.z;
        }
        else if (transform.collider.GetType() == new CapsuleCollider().GetType())
        {
            radius = transform.GetComponent<CapsuleCollider>().height;
        }
        int ignorePlayerCollisionMask = 256;


        if (radius == 0)
        {
            radius += 0.1f;
        }

        if (Physics.Raycast(ray, out hit, radius, playerCollidesWith.value))
        {
            transform.position = hit.point + new Vector3(0, radius + 0.1f, 0);
        }
    }

    /// <summary>
    /// Reverses the heading at 40% of top speed and aims one unit back along it. The press is
    /// marked released, so the next press starts fresh. The collision animation is skipped in
    /// swimming form and during reverse morphs.
    /// </summary>
    void StartTumbling()
    {
        if (playerAnim.CurrentAnim != PlayerAnimationScript.animType.ReverseMorph && charForm != CharacterForm.Swimming && playerAnim.CurrentAnim != PlayerAnimationScript.animType.MorphSwimmingReverse)
        {
            playerAnim.ChangeAnim(PlayerAnimationScript.animType.CollideFly);
        }

        tumbling = true;
        tumbleCounter = 0;
        fingerIsDown = false;
        flyingMomentumDir = -flyingMomentumDir;
        flyingMomentum = (flyingMaxSpeed * 0.4f);
        targetPos = transform.position + flyingMomentumDir;
    }

    public void PlayMorphSound()
    {
        GetComponent<AudioSource>().PlayOneShot(MorphSound);
    }

    /// <summary>
    /// Fades the camera to 0.8 opacity, then iTween calls Reload on this object, which restarts the
    /// scene at the saved checkpoint.
    /// </summary>
    public void Dying()
    {
        iTween.CameraFadeAdd();
        iTween.CameraFadeTo(iTween.Hash("amount", .8, "delay", 0, "onComplete", "Reload", "onCompleteTarget", gameObject));
    }
    /// <summary>
    /// Fades to white over 0.5 s, then iTween calls FinnishLevel on this object.
    /// </summary>
    public void Winning()
    {
        Texture2D tex = iTween.CameraTexture(new Color(1, 1, 1, 1));
        iTween.CameraFadeAdd(tex);
        iTween.CameraFadeTo(iTween.Hash("amount", .8, "delay", 0, "time", .5f, "onComplete", "FinnishLevel", "onCompleteTarget", gameObject));

    }

    /// <summary>
    /// Each pulse spawns a ring rotated 270 degrees around x and parented to the character. With
    /// the Swimming animation, the last pulse reverts to Normal form.
    /// </summary>
    public void PowerUpWearingOff()
    {
        if (powerUpRings != null)
        {
            GameObject temp = (GameObject)Instantiate(powerUpRings, transform.position + new Vector3(0, 0, -1), new Quaternion(0, 0, 0, 0));
            temp.transform.eulerAngles = new Vector3(270, 0, 0);
            temp.transform.parent = transform;
        }
        else
        {
            Debug.LogError("powerUpRings hasn't been assigned");
        }

        if (playerAnim.CurrentAnim == PlayerAnimationScript.animType.Swimming)
        {
            if (rings == 0)
            {
                ChangeForm(CharacterForm.Normal);
            }
        }
        else if (playerAnim.CurrentAnim == PlayerAnimationScript.animType.StoneIdle)
        {
        }
    }

    void Reload()
    {
        UnityEngine.Application.LoadLevel(UnityEngine.Application.loadedLevel);
    }

    /// <summary>
    /// The final flag leads to the LastLevelFinished scene; any other flag leads to
    /// LevelFinishedScreen.
    /// </summary>
    void FinnishLevel()
    {
		if(FlagScript.instance.finalFlag)
		{
			UnityEngine.Application.LoadLevel("LastLevelFinished");
		}
		else
		{
        	UnityEngine.Application.LoadLevel("LevelFinishedScreen");		
		}
    }

    /// <summary>
    /// Leaving the water gives the same upward kick as a jump.
    /// </summary>
    public void ChangerUnderWaterCondition(bool isUnderWater)
    {
        if (isUnderWater)
        {
            underWater = true;
        }
        else
        {
            groundVerticalMomentum = groundJumpForce;
            underWater = false;
        }


    }

	/// <summary>
	/// Called when the climb ends. It jumps to the end point with momentum cleared and grounded
	/// set, so the next MoveGround uses the long ground ray. tumbleCounter is not reset, so if it
	/// is already past 0.25 s the next tick ends the tumble at once, resetting targetPos and all
	/// momentum.
	/// </summary>
	public void endClimb()
	{
		transform.position = tempClimbendPos;
		groundHorizontalMomentum = 0;
		groundVerticalMomentum = 0;
		grounded = true;
		wasGrounded = true;
		tumbling = true;
		isClimbing = false;
	}
}
