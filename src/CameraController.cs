/*
 * Follows the assigned object from ten units back on z each frame, sorts transparency
 * orthographically, and wipes all PlayerPrefs when D is pressed.
 */
using UnityEngine;

public class CameraController : MonoBehaviour 
{
	public GameObject controller;
	
	void Awake()
	{
		Camera.main.transparencySortMode = TransparencySortMode.Orthographic;
		camera.transparencySortMode = TransparencySortMode.Orthographic;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(controller != null)
		{
			transform.position = controller.transform.position + new Vector3(0f,0f,-10f);
		}
		
		if(Input.GetKeyDown(KeyCode.D))
		{
			PlayerPrefs.DeleteAll();
		}
	}
}
