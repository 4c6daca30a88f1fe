/*
 * Base for objects that the player's powers act on. On Awake it spawns a halo at the object,
 * offset by yReposition and haloPointReposition, and records that point as the centre of the
 * effect area. Activate and Deactivate only toggle the activated flag, and subclasses extend them.
 * isInsideHalo compares the player's distance from that centre with haloDistance, and fades the
 * halo out when the player is within range.
 */
using UnityEngine;
using System.Collections;

public class PowerObjectScript : MonoBehaviour
{
	public GameObject ParticleObj;
	public GameObject HaloAnimation;

	public bool activated = false;
	protected CharMoveScript.CharacterForm form;
	
	public float yReposition = 0f;
	
	private GameObject HaloInstantiation;
	public Vector3 haloPointReposition;
	
	public Vector3 AreaOfHaloAndEffect;
	public float haloDistance = 1f;
	public float haloScale = 1f;

	void Awake()
	{
		// The all-zero rotation given here is replaced at once by the Euler rotation set just
		// after it.
		HaloInstantiation = (GameObject) Instantiate(HaloAnimation,transform.position + new Vector3(0, yReposition, 0) + haloPointReposition,new 
		                                          Quaternion(0,0,0,0));
		
		AreaOfHaloAndEffect = HaloInstantiation.transform.position;
		HaloInstantiation.transform.eulerAngles = new Vector3(270,0,0);
		// haloScale multiplies the prefab's own scale, so the default of 1 leaves it unchanged.
		HaloInstantiation.transform.localScale = HaloInstantiation.transform.localScale * haloScale;
	}
	
	
	// Update is called once per frame
	void Update () {}
	
	public virtual void Activate()
	{
		activated = true;
	}
	
	public virtual void Deactivate()
	{
		activated = false;
	}
	
	/// <summary>
	/// Runs ten steps 0.05 seconds apart, about half a second in all.
	/// </summary>
	public IEnumerator Particles()
	{
		for (int i = 0; i < 10; i++) {
			
			//Wait for 0.05 seconds
			yield return new WaitForSeconds (.05f);
			
			
			if (i != 0) {
				//Add the noise
				Vector3 moveDir = new Vector3 (Random.Range (-1.0f, 1.0f), Random.Range (-1.0f, 1.0f), 0.001f);
				
				//Normalize it.
				moveDir.Normalize ();
			}
		}
	}
	
	/// <summary>
	/// Needs an object named Player. The halo starts a 1.5 second fade on every call that returns
	/// true.
	/// </summary>
	public bool isInsideHalo()
	{
		
		Transform Player = GameObject.Find("Player").GetComponent<Transform>();
		float dist = Vector3.Distance (Player.transform.position, AreaOfHaloAndEffect);
		
		if(dist > haloDistance)
		{			
			return false;
		}
		
		iTween.FadeTo(HaloInstantiation, 0.0f, 1.5f);
		return true;
	}
	
	/// <summary>
	/// In the editor the centre is recomputed as the position plus yReposition and haloPointReposition and drawn as
	/// a green wire sphere with radius haloDistance.
	/// </summary>
	void OnDrawGizmos()
	{
		if (AreaOfHaloAndEffect != haloPointReposition + transform.position + new Vector3(0, yReposition, 0))
		{
			AreaOfHaloAndEffect = haloPointReposition + transform.position + new Vector3(0, yReposition, 0);
		}
		Gizmos.color = Color.green;
		
		Gizmos.DrawWireSphere (AreaOfHaloAndEffect, haloDistance);
	}
	
	public virtual void ReleaseParticles()
	{	
		// The coroutine is started by its name, so renaming Particles would break this call.
		StartCoroutine("Particles");
	}
	
}
