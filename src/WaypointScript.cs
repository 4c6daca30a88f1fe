/*
 * Marks a node of the camera path. It holds one or two successors and the turn and move speeds
 * that the path follower adopts on reaching it. In the editor it draws a magenta cross, a red line
 * to Next and a green line to alternativeNext.
 */
using UnityEngine;

public class WaypointScript : MonoBehaviour 
{
	public GameObject Next;
	public GameObject alternativeNext;
	
	public float RotSpeed;
	public float MoveSpeed;
	
	/// <summary>
	/// Half the length of each cross arm, so the cross spans 0.5 units.
	/// </summary>
	float gizmoLineLength = 0.25f;
	
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () {}
	
	void OnDrawGizmos()
	{
		Gizmos.color = Color.magenta;
		
		Gizmos.DrawLine(new Vector3(transform.position.x + gizmoLineLength, transform.position.y, transform.position.z), new Vector3(transform.position.x - gizmoLineLength, transform.position.y, transform.position.z));
		Gizmos.DrawLine(new Vector3(transform.position.x, transform.position.y - gizmoLineLength, transform.position.z), new Vector3(transform.position.x, transform.position.y + gizmoLineLength, transform.position.z));
		
		Gizmos.color = Color.red;
		
		if(Next != null)
		{
			Gizmos.DrawLine(transform.position, Next.transform.position);
		}
		
		Gizmos.color = Color.green;
		
		if(alternativeNext != null)
		{
			Gizmos.DrawLine(transform.position, alternativeNext.transform.position);
		}
	}
}
