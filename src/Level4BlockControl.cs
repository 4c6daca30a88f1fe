/*
 * For the first timer seconds, pins the object each frame to its starting position and rotation
 * and zeroes its rigidbody velocity, then leaves it to physics.
 */
using UnityEngine;

public class Level4BlockControl : MonoBehaviour {
	
	public float timer = 1f;
	private Vector3 startPosition;
	private Vector3 startRotation;
	
	// Use this for initialization
	void Start () {
		startPosition = this.transform.position;
		startRotation = this.transform.rotation.eulerAngles;
		
		// Passing false turns collisions between layers 11 and 14 back on.
		Physics.IgnoreLayerCollision(11, 14, false);
	}
	
	// Update is called once per frame
	void Update () {
		if (timer > 0.0f)
		{
			timer -= Time.deltaTime;
			this.transform.position = startPosition;
			this.transform.eulerAngles = startRotation;
			this.rigidbody.velocity = Vector3.zero;
		}
	}
}
