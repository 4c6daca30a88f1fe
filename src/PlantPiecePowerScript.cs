/*
 * A plant piece passes activate, deactivate and particle calls on to the plant that spawned it, so
 * acting on any piece acts on the whole plant.
 */
using UnityEngine;

public class PlantPiecePowerScript : PowerObjectScript
{
	
	public GameObject parentPlant;

	// Use this for initialization
	void Start () {}
	
	// Update is called once per frame
	void Update () {}

	/// <summary>
	/// parentPlant must already be set, which the plant does when it spawns the piece; the plant is
	/// activated before this piece's own flag is set.
	/// </summary>
	public override void Activate ()
	{
		parentPlant.GetComponent<PowerObjectScript>().Activate();
		base.Activate ();
	}

	public override void Deactivate ()
	{
		parentPlant.GetComponent<PowerObjectScript>().Deactivate();
		base.Deactivate ();
	}

	
	public override void ReleaseParticles ()
	{
		parentPlant.GetComponent<PowerObjectScript>().ReleaseParticles();
	}
}
