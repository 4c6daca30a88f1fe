using UnityEngine;

public class TideWaypointScript : MonoBehaviour 
{
	public byte tideLevel;
	public string help0 = "0 = no water";
	public string help1 = "1 = slight tide";
	public string help2 = "2 = medium tide";
	public string help3 = "3 = full tide";
	
	public bool changeFlyingCondition = true;
	
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
