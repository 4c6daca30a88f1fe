/*
 * Drives a climbable plant. While activated, it stacks plant pieces one above another and spawns
 * the next only once the current top piece is fully grown; when the target count is reached, it
 * returns the player to normal form. After Deactivate, it shrinks pieces from the top down and
 * destroys each one once it is fully down. A looping texture sequence shows either the idle frames
 * or the grow frames. curPieceSc is the piece currently growing or shrinking, and null means the
 * next step is due.
 */
using UnityEngine;
using System.Collections.Generic;

public class PowerObjectPlantScript : PowerObjectScript
{

	public GameObject PlantPiece;
	public int numberOfPlantPieces;
	public string PathName = string.Empty;
	public float secondsPerFrame = .08f;
	public bool Invisible = false;
	private PlantPieceScript curPieceSc;
	private int currentFrame  = 1;
	private float fpsTimer;
	private List<GameObject> plantPieces = new List<GameObject>();
	private Object[] sequence;
	private Object[] idleSeq;
	private Object[] growSeq;
	
	// Use this for initialization
	void Start ()
	{
		form = CharMoveScript.CharacterForm.Plant;
		idleSeq = TextureLoadController.LoadTexturesFromString(PathName + "/PlantIdle");
		growSeq = TextureLoadController.LoadTexturesFromString(PathName + "/PlantGrow");
		sequence = idleSeq;
		// When Invisible is set, the frames come straight from PathName and replace the idle set,
		// but Activate still switches to the grow frames.
		if (Invisible) 
		{
			idleSeq = TextureLoadController.LoadTexturesFromString(PathName);
			sequence = idleSeq;
		}
		if (sequence.Length != 0)
		{
			renderer.material.mainTexture = (Texture2D)sequence[0];
		}
		renderer.material.mainTextureScale = new Vector2(1.0f, 1.0f);
		renderer.material.mainTextureOffset = new Vector2(0.0f,0.0f);
		
		
		if(sequence.Length == 0)
		{
			Debug.Log ("Didn't find textures at: " + PathName);
		}
	}
	
	
	// Update is called once per frame
	void Update () 
	{
		Animate ();
		if(activated)
		{
			// A new piece is due when none is in progress, or when the top piece has finished
			// growing and the stack is still short.
			if ((curPieceSc == null) || (curPieceSc.FullyGrown == true && plantPieces.Count < numberOfPlantPieces))
			{
				// With 10 pieces wanted, the player gets the wearing-off warning before adding
				// pieces 7 to 10, once for each spawn.
				if (numberOfPlantPieces - plantPieces.Count < 5)
				{
					GameObject.Find("Player").GetComponent<CharMoveScript>().PowerUpWearingOff();
				}
				Debug.Log (plantPieces.Count);
				// Each piece sits 0.3 units above the last, starting 0.1 units below the plant, so
				// the third piece (count 2) goes 0.5 units up; a 0.0001 z step per piece separates
				// them in depth.
				plantPieces.Add((GameObject)Instantiate(PlantPiece, transform.position + new Vector3(0,(0.3f)*(plantPieces.Count) - 0.1f, PlantPiece.transform.position.z -0.01f + 0.0001f* plantPieces.Count), PlantPiece.transform.localRotation));
				curPieceSc = plantPieces[plantPieces.Count - 1].GetComponent<PlantPieceScript>();
				// Linking each piece back to this plant lets a power applied to any piece reach
				// the plant through PlantPiecePowerScript.
				plantPieces[plantPieces.Count - 1].GetComponent<PlantPiecePowerScript>().parentPlant = gameObject;
			}
			// After the last piece, the pieces stay standing, because curPieceSc still points at a
			// grown piece, until Deactivate clears it.
			if(plantPieces.Count >= numberOfPlantPieces)
			{
				activated = false;
				GameObject.Find("Player").GetComponent<CharMoveScript>().ChangeForm(CharMoveScript.CharacterForm.Normal);
			}
		}
		else if (plantPieces.Count !=0)
		{
			// A null curPieceSc here means the top piece should start shrinking. Once that piece
			// reports FullyDown, it is destroyed and the piece below takes its turn on the next
			// frame.
			if (curPieceSc == null)
			{
				curPieceSc = plantPieces[plantPieces.Count - 1].GetComponent<PlantPieceScript>();
				curPieceSc.GrowingUp = false;
			}else if (curPieceSc.FullyDown)
			{
				GameObject temp = plantPieces[plantPieces.Count - 1];
				plantPieces.Remove(temp);
				Destroy(temp);
				curPieceSc = null;
			}
			
		}
	}
	
	/// <summary>
	/// Reactivating resumes from the existing top piece by turning it back to growing, rather than
	/// starting a fresh stack.
	/// </summary>
	public override void Activate()
	{
		sequence = growSeq;
		if (plantPieces.Count != 0)
		{
			curPieceSc = plantPieces[plantPieces.Count - 1].GetComponent<PlantPieceScript>();
			curPieceSc.GrowingUp = true;
		}
		base.Activate ();
	}

	public override void Deactivate ()
	{
		sequence = idleSeq;
		curPieceSc = null;
		base.Deactivate ();
	}
	
	
	/// <summary>
	/// Shows a new frame every secondsPerFrame seconds. currentFrame is 1-based, so frame n shows
	/// sequence[n-1] (wrapped into a shorter sequence just swapped in), and it wraps back to 1 after
	/// the sequence's last frame.
	/// </summary>
	void Animate()
	{
		if(sequence.Length != 0)
		{
			fpsTimer = fpsTimer + Time.deltaTime;
			if (fpsTimer >= secondsPerFrame)
			{
				fpsTimer = 0.0f;
				renderer.material.mainTexture = (Texture2D)sequence[(currentFrame - 1) % sequence.Length];
				currentFrame = currentFrame + 1;
				if (currentFrame > sequence.Length){currentFrame = 1;}
			}   
		}
	}
}
