/*
 * Drifts a platform with iTween. Whenever no tween is running on it, FixedUpdate starts a new
 * move: either to a random point in a box around the start position or, for elevators, alternately
 * to the top and bottom of its vertical range. Setting stop prevents new moves, and an editor
 * gizmo draws the vertical travel.
 */
using UnityEngine;

public class FloatingPlatform : MonoBehaviour 
{
	public float vertical;
	public float horizontal;
	public float moveTime;
	public bool elevator;
	
	public bool GizmoAwake;
	
	private Vector3 startPosition;
	private Vector3 gizmoStartPosition;
	
	private Vector3 targetPos;
	
	private bool goingUp = true;
	private float randTime;
	
	public bool stop;
	public Color gizmoColour;
	
	public bool newEzTime;
	
	// Use this for initialization
	void Start () 
	{
		startPosition = transform.position;
	}
	void FixedUpdate () 
	{
		if(!stop)
		{
			// Waiting for the running tween to finish keeps moves from overlapping.
			if(iTween.Count(gameObject) <= 0)
			{
				if(elevator)
				{
					elevatorNewTarget();
				}
				else
				{
					NewTarget();
				}
			}
		}
	}
	
	void elevatorNewTarget()
	{
		// Elevator legs take 0.65 to 1.25 times moveTime and shift x by up to half of horizontal
		// on either side of the start.
		randTime = Random.Range(moveTime * 0.65f, moveTime * 1.25f);
		
		if(goingUp)
		{
			targetPos = new Vector3(startPosition.x - horizontal/2 + Random.Range(0, horizontal), startPosition.y + vertical, startPosition.z);
			goingUp = false;
		}
		else
		{
			targetPos = new Vector3(startPosition.x - horizontal/2 + Random.Range(0, horizontal), startPosition.y, startPosition.z);
			goingUp = true;
		}
		
		if(!newEzTime)
		{
			iTween.MoveTo(gameObject, iTween.Hash("position", targetPos, "time", randTime, "easetype", iTween.EaseType.linear));
		}
		else
		{
			iTween.MoveTo(gameObject, iTween.Hash("position", targetPos, "time", randTime, "easetype", iTween.EaseType.easeInOutSine));
		}
	}
	
	void NewTarget()
	{
		randTime = Random.Range(moveTime * 0.75f, moveTime * 1.25f);
		
		targetPos = new Vector3(startPosition.x - horizontal/2 + Random.Range(0, horizontal), startPosition.y - vertical/2 + Random.Range(0, vertical), startPosition.z);
		// A player objectTimeScale below 1 slows the drift: moveTime 2 gives 1.5 to 2.5 seconds,
		// and a scale of 0.5 stretches that to 3 to 5.
		randTime = randTime / (GameObject.Find("Player").GetComponent<CharMoveScript>().objectTimeScale);
		
		if(!newEzTime)
		{
			iTween.MoveTo(gameObject, iTween.Hash("position", targetPos, "time", randTime, "easetype", iTween.EaseType.linear));
		}
		else
		{
			iTween.MoveTo(gameObject, iTween.Hash("position", targetPos, "time", randTime, "easetype", iTween.EaseType.easeInOutSine));
		}
	}
	
	void OnDrawGizmos()
	{
		if(Application.isEditor && !Application.isPlaying)
		{
			GizmoAwake = false;
		}
		
		// Outside play mode the start is recaptured on every draw, so the line follows the
		// renderer's top; during play it is captured once.
		if(!GizmoAwake)
		{
			GizmoAwake = true;
			gizmoStartPosition = new Vector3(transform.position.x, renderer.bounds.max.y, transform.position.z);
		}
		
		Gizmos.color = gizmoColour;
		Gizmos.DrawLine(gizmoStartPosition, new Vector3(gizmoStartPosition.x, gizmoStartPosition.y + vertical, gizmoStartPosition.z));
	}
}
