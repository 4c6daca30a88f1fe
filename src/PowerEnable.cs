/*
 * A component that only carries a type string, empty by default, and has no behaviour of its own.
 */
using UnityEngine;


public class PowerEnable: MonoBehaviour {
	
	public string type = string.Empty;

	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {}
	

}
