/*
 * Each frame, moves this background opposite to the CameraPathController object, scaled per axis,
 * at the fixed depth Zpos.
 */
using UnityEngine;

public class BackgroundScript : MonoBehaviour {
	public float Zpos = 1;
	public float speedXMulti = 1;
	public float speedYMulti = 1;
	private GameObject playerController;
	
	// Use this for initialization
	void Start () {
		playerController = GameObject.Find ("CameraPathController");
	}
	
	// Update is called once per frame
	void Update ()
    {
        if(playerController != null)
        {
		    // With both multipliers at 0.5, a controller at (4, 2) puts the background at (-2, -1,
		    // Zpos).
		    transform.position = new Vector3(-playerController.transform.position.x * speedXMulti,
				    -playerController.transform.position.y * speedYMulti,Zpos);
        }
	}
}
