/*
 * On each press of the primary button or a tap, casts a ray from the main camera through the
 * pointer and logs the name of the first collider it hits on thisLayerMask.
 */
using UnityEngine;

public class ClimbScript : MonoBehaviour {
	
	public LayerMask thisLayerMask;



	void Start () 
	{
	}
	

	void Update () 
	{

		if (Input.GetMouseButtonDown (0)) 
		{
			Ray ray;
			
			ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			RaycastHit hit;
			
			if (Physics.Raycast(ray, out hit, Mathf.Infinity, thisLayerMask)) 
			{
				Debug.Log(hit.collider.name);
			}
		}
		
	}
}
