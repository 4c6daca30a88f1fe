/*
 * Holds a StoneNumber for each stone; calling HasBeenTaken does nothing.
 */
using UnityEngine;

public class StoneScript : MonoBehaviour {

	public int StoneNumber;


	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void HasBeenTaken()
	{
	
	}
}
