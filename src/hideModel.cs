/*
 * Hides this object's renderer when it starts and leaves the rest of the object untouched.
 */
using UnityEngine;

public class hideModel : MonoBehaviour {

	// Use this for initialization
	void Start () {
		renderer.enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
