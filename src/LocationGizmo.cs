/*
 * Draws an editor gizmo cross at the object's position: horizontal and vertical lines, each twice
 * gizmoLineLength long, in gizmoLineColor.
 */
using UnityEngine;

public class LocationGizmo : MonoBehaviour {
	public float gizmoLineLength;
	public Color gizmoLineColor;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnDrawGizmos(){
		Gizmos.color = gizmoLineColor;
		// A zero length is replaced with 0.5 and written back to the field, giving a cross one
		// unit across.
		if (gizmoLineLength == 0) {
			gizmoLineLength = 0.5f;
		}
		Gizmos.DrawLine(new Vector3(transform.position.x + gizmoLineLength, transform.position.y, transform.position.z), new Vector3(transform.position.x - gizmoLineLength, transform.position.y, transform.position.z));
		Gizmos.DrawLine(new Vector3(transform.position.x, transform.position.y - gizmoLineLength, transform.position.z), new Vector3(transform.position.x, transform.position.y + gizmoLineLength, transform.position.z));
	}
}
