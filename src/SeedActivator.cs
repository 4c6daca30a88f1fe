/*
 * When the object named CameraPathController enters this trigger, spawns a seed at relativeSeedPos
 * from here and then destroys itself, so it fires only once. In the editor it draws a yellow cross
 * at the spawn point, with arms of half-length gizmoLineLength.
 */
using UnityEngine;

public class SeedActivator : MonoBehaviour {
	

	public GameObject Seed;
	
	public Vector3 relativeSeedPos;
	private Vector3 seedTransform;
	
	public float gizmoLineLength;
	bool gizmoAwake = false;
	
	void Awake () { 
		seedTransform = transform.position + relativeSeedPos;
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	void OnTriggerEnter(Collider other)
	{
		// The match is by object name alone, so renaming that object stops seeds from spawning.
		if(other.name == "CameraPathController") 
		{
			
			Instantiate(Seed,transform.position + relativeSeedPos,
			            Quaternion.identity);
			Destroy(this.gameObject);
		}
		
		
	}
	
	void OnDrawGizmos()
	{
	
		// Outside play mode the flag resets on every call, so the cross follows edits to the
		// position or offset; in play mode the spawn point is computed only once.
		if(Application.isEditor && !Application.isPlaying)
			gizmoAwake = false;
		
		if(!gizmoAwake)
		{
			gizmoAwake = true;
			seedTransform = transform.position + relativeSeedPos;
		}
		
		Gizmos.color = Color.yellow;
		
		
		// A zero length is written back as 0.5, so the default stays on the component.
		if(gizmoLineLength == 0f)
			gizmoLineLength = 0.5f;
		
		
		Gizmos.DrawLine(new Vector3( seedTransform.x + gizmoLineLength,  seedTransform.y, seedTransform.z), new Vector3( seedTransform.x - gizmoLineLength,  seedTransform.y, seedTransform.z));
		Gizmos.DrawLine(new Vector3( seedTransform.x,  seedTransform.y - gizmoLineLength, seedTransform.z), new Vector3(  seedTransform.x,  seedTransform.y + gizmoLineLength, seedTransform.z));


	}
}
