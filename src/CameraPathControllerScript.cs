/*
 * Moves this object along a chain of waypoints. Each FixedUpdate turns it toward Target and steps
 * it forward at the last reached waypoint's speeds, scaled by the speed setting and a catch-up
 * modifier. Touching Target in OnTriggerEnter advances to a successor, choosing between two by
 * closeness to the player's direction, and relays tide triggers to TideScript. The angle toward
 * Target, stored in angleMovement, is compared each step with the angle toward the player to tune
 * the modifier. MoveToClosestWaypoint places the object back on the path.
 */
using UnityEngine;

public class CameraPathControllerScript : MonoBehaviour 
{
	/// <summary>
	/// Settings 1, 2 and 3 scale moving and turning by 0.5, 1 and 1.5; any other value leaves both
	/// at zero, so the object stands still.
	/// </summary>
	public byte speed = 2;
	/// <summary>
	/// Catch-up multiplier, held between 1 and 2.4 by AnglesAreClose.
	/// </summary>
	float speedModifier = 1;
	
	public GameObject oldTarget;
	public GameObject Target;
	
	/// <summary>
	/// Angle from this object to Target, in radians from 0 to 2π, refreshed only when Target
	/// changes.
	/// </summary>
	float angleMovement;
	float playerAngleMovement;
	float distanceFromMiddleToPlayerModel;
	
	public float edgePosition;
	
	float rotSpeed;
	float moveSpeed;
	
	TideScript tideObj;
	
	Vector3 previousPos;
	
	bool endOfLevel;
	
	// Use this for initialization
	void Start () 
	{
		transform.position = Target.transform.position;
		oldTarget = Target;
		
		tideObj = GameObject.Find("TideObj").GetComponent<TideScript>();
	}
	
	void FixedUpdate()
	{
		float moveSpeedCalc = 0;
		float rotSpeedCalc = 0;
		
		if(speed == 1)
		{
			moveSpeedCalc = moveSpeed * 0.5f * speedModifier;
			rotSpeedCalc = rotSpeed * 0.5f * speedModifier;
		}
		else if(speed == 2)
		{
			moveSpeedCalc = moveSpeed * speedModifier;
			rotSpeedCalc = rotSpeed * speedModifier;
		}
		else if(speed == 3)
		{
			moveSpeedCalc = moveSpeed * 1.5f * speedModifier;
			rotSpeedCalc = rotSpeed * 1.5f * speedModifier;
		}
		
		previousPos = transform.position;
		
		// Movement waits while paused, after the path has ended, and for the first hundredth of a
		// second after load.
		if(Time.timeScale > 0 && !endOfLevel && Time.timeSinceLevelLoad > 0.01f)
		{
			// Turns at most rotSpeedCalc degrees per second toward Target, using negative z as the
			// up hint for a path lying in the xy plane.
			Quaternion targetRot = Quaternion.LookRotation(Target.transform.position - transform.position, new Vector3(0, 0, -1));
			transform.rotation = Quaternion.RotateTowards(transform.rotation, targetRot, rotSpeedCalc * Time.deltaTime);
			
			transform.position = new Vector3(transform.position.x, transform.position.y, 0);
			// z is zeroed before the step, and the step is a tenth of the scaled speed: speed 3,
			// MoveSpeed 4 and modifier 1 give 6 × 0.1 = 0.6 units per second.
			transform.Translate(Vector3.forward * ((moveSpeedCalc * 0.1f) * Time.deltaTime), Space.Self);
		}
		
		// Atan2 lies in [-π, π], so π minus it falls in [0, 2π], the same convention as
		// angleMovement.
		playerAngleMovement = Mathf.PI - GetAngle(new Vector2(transform.position.x, transform.position.y), new Vector2(GameObject.Find("Player").GetComponent<Transform>().transform.position.x, GameObject.Find("Player").GetComponent<Transform>().transform.position.y));
		
		// Angles count as close within 0.5 rad, also across the 0/2π seam: angleMovement 0.2
		// against a player angle of 6.1 fails the direct test (difference -5.9) but passes the
		// next, since 2π - 6.1 ≈ 0.18.
		if((angleMovement - playerAngleMovement < 0.5f) && (angleMovement - playerAngleMovement > -0.5f))
		{
			AnglesAreClose();
		}
		else if(((angleMovement < 0.5f) && ((2 * Mathf.PI) - playerAngleMovement < 0.5f)))
		{
			AnglesAreClose();
		}
		else if(((playerAngleMovement < 0.5f) && ((2 * Mathf.PI) - angleMovement < 0.5f)))
		{
			AnglesAreClose();
		}
	}
	
	void AnglesAreClose()
	{
		distanceFromMiddleToPlayerModel = Vector3.Distance(transform.position, GameObject.Find("Player").GetComponent<Transform>().transform.position);
		
		// Beyond 1.2 units the modifier grows by 0.75 per second; otherwise it shrinks by 1 per
		// second. Starting from 1, it reaches the 2.4 cap after about 1.9 seconds far away.
		if(distanceFromMiddleToPlayerModel > 1.2f)
		{
			speedModifier += Time.deltaTime * 0.75f;
			speedModifier = Mathf.Clamp(speedModifier, 1f, 2.4f);
		}
		else
		{
			speedModifier -= Time.deltaTime * 1f;
			speedModifier = Mathf.Clamp(speedModifier, 1f, 2.4f);
		}
	}
	
	/// <summary>
	/// Displacement over the latest FixedUpdate, since previousPos is captured at its start.
	/// </summary>
	public Vector3 DeltaMovement
	{
		get
		{
			return transform.position - previousPos;
		}
	}
	
	void OnTriggerEnter(Collider other) 
	{
		if(other.gameObject == Target)
		{
			WaypointScript wayPointScript; 
			wayPointScript = other.GetComponent<WaypointScript>();
			
			if(wayPointScript.Next != null)
			{
				if(wayPointScript.alternativeNext != null)
				{
					oldTarget = Target;
					//shortest route is calculated to bee chosen
					
					//angle to waypoint1
					float angleW1 = Mathf.PI - GetAngle(new Vector2(transform.position.x, transform.position.y), new Vector2(wayPointScript.Next.transform.position.x, wayPointScript.Next.transform.position.y));
					//angle to waypoint2
					float angleW2 = Mathf.PI - GetAngle(new Vector2(transform.position.x, transform.position.y), new Vector2(wayPointScript.alternativeNext.transform.position.x, wayPointScript.alternativeNext.transform.position.y));
					//angle to player
					playerAngleMovement = Mathf.PI - GetAngle(new Vector2(transform.position.x, transform.position.y), new Vector2(GameObject.Find("Player").GetComponent<Transform>().transform.position.x, GameObject.Find("Player").GetComponent<Transform>().transform.position.y));
					
					// In degrees, DeltaAngle handles wraparound. The successor with the smaller
					// gap to the player becomes Target, and a tie goes to Next.
					// playerAngleMovement stays in degrees until FixedUpdate recomputes it in
					// radians.
					angleW1 = angleW1 * (180/Mathf.PI);
					angleW2 = angleW2 * (180/Mathf.PI);
					
					playerAngleMovement = playerAngleMovement * (180/Mathf.PI);
					
					//if its waypoint1
					if(Mathf.Abs(Mathf.DeltaAngle(playerAngleMovement, angleW1)) <= Mathf.Abs(Mathf.DeltaAngle(playerAngleMovement, angleW2)))
					{
						Target = wayPointScript.Next;
					}
					else
					{
						Target = wayPointScript.alternativeNext;
					}
				}
				else
				{
					oldTarget = Target;
					Target = wayPointScript.Next;
				}	
			}
			else
			{
				// With no successor the path ends and FixedUpdate stops moving the object.
				endOfLevel = true;
			}
			
			rotSpeed = wayPointScript.RotSpeed;
			moveSpeed = wayPointScript.MoveSpeed;
		} 
		
		else if(other.tag == "Tide")
		{
			if(other.GetComponent<TideWaypointScript>().changeFlyingCondition == true)
			{
				tideObj.ChangeTide();
			}
			else
			{
				
				tideObj.ChangeTideLevel(other.GetComponent<TideWaypointScript>().tideLevel);
			}
		}
		
	
		// Checked by name for every trigger, whichever branch above ran.
		if(other.name == "ReverseWaterPowerUp")
		{
			GameObject.Find("Player").GetComponent<CharMoveScript>().rings = 5;
		}
		
		// oldTarget holds the previous Target once a switch is made, so this runs only when a new
		// Target was chosen.
		if(!GameObject.ReferenceEquals(oldTarget, Target))
		{
			angleMovement = Mathf.PI - GetAngle(new Vector2(transform.position.x, transform.position.y), new Vector2(Target.transform.position.x, Target.transform.position.y));
		}
	}
	
	/// <summary>
	/// Jumps to the waypoint nearest the given position and heads for its Next with its speeds.
	/// Waypoints 100000 or more units away are never picked, leaving index 0.
	/// </summary>
	public void MoveToClosestWaypoint(Vector3 checkpointPosition)
	{	
		GameObject[] objects = GameObject.FindGameObjectsWithTag("Waypoint");
		Vector3[] waypointPositions = new Vector3[objects.Length];
		float[] distanceFrom = new float[objects.Length];
		float closestDistance = 100000f;
		int closestDistanceRef = 0;
		
		for(int i = 0; i < objects.Length ; i++)
		{
			waypointPositions[i] = objects[i].transform.position;
			
			distanceFrom[i] = Vector3.Distance(checkpointPosition, objects[i].transform.position);
			
			if(Vector3.Distance(checkpointPosition, objects[i].transform.position) < closestDistance)
			{
				closestDistance = Vector3.Distance(checkpointPosition, objects[i].transform.position);
				closestDistanceRef = i;
			}
		}
		
		transform.position = objects[closestDistanceRef].transform.position;
		Target = objects[closestDistanceRef].GetComponent<WaypointScript>().Next;
		oldTarget = objects[closestDistanceRef];
		
		rotSpeed = objects[closestDistanceRef].GetComponent<WaypointScript>().RotSpeed;
		moveSpeed = objects[closestDistanceRef].GetComponent<WaypointScript>().MoveSpeed;
	}
	
	float GetAngle(Vector2 a, Vector2 b)
	{
		float rads = Mathf.Atan2(b.y - a.y, b.x - a.x);
		
		return rads;
	}
}
