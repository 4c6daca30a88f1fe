/*
 * Grows or shrinks one plant segment by scaling its local z between 0.001 and its full size,
 * lowering it as it shrinks so that it seems to rise out of the ground. GrowingUp picks the
 * direction. FullyGrown and FullyDown stay set once reached, and the plant controller reads them
 * to decide when to spawn the next piece or remove this one.
 */
using UnityEngine;

public class PlantPieceScript : MonoBehaviour
{


	public bool GrowingUp = true;
	public bool FullyGrown = false;
	public bool FullyDown = false;

	private Vector3 fullScale;
	private Vector3 fullPosition;
	private float yScaleModifier = 0.001f;
	private float growRate = 1.2f;
	private float growDownRate = 0.5f;

	private bool once = true;

	// Use this for initialization
	void Start () {
		fullScale = gameObject.transform.localScale;
		fullPosition = gameObject.transform.position;
		transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y, 0.01f);
	}
	
	// Update is called once per frame
	void Update ()
	{

		
		// On the first frame the piece is pushed 100 units along z, and that pushed point replaces
		// the full position that Start recorded.
		if (once)
		{
			transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z + 100);
			fullPosition = transform.position;
			once = false;
		}
		if (GrowingUp)
		{
			// At 1.2 per second a piece grows fully in about 0.83 seconds; at 0.5 per second it
			// shrinks in about 2 seconds.
			yScaleModifier += growRate * Time.deltaTime;
			if (yScaleModifier >= 1)
			{
				FullyGrown = true;
			}
		}else
		{
			yScaleModifier -= growDownRate * Time.deltaTime;
			if (yScaleModifier <= 0.001f)
			{
				FullyDown = true;
			}
		}
		// The clamp keeps the scale from going negative or past full size, and the modifier rests
		// at whichever bound it reached.
		yScaleModifier = Mathf.Clamp(yScaleModifier, 0.001f, 1f);
		transform.localScale = new Vector3(fullScale.x, fullScale.y, fullScale.z * yScaleModifier);
		// With a full z scale of 1 and a modifier of 0.5, the piece sits 2.5 units below its full
		// position; at 1 it sits exactly there.
		transform.position = new Vector3(fullPosition.x, fullPosition.y - (fullScale.z * 5 * ( 1 - yScaleModifier)),fullPosition.z);
		
	}
}
