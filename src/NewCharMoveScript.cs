/*
 * Tracks a swipe by storing the pointer position when the primary button goes down and again when
 * it comes up, logging each point.
 */
using UnityEngine;

public class NewCharMoveScript : MonoBehaviour {

	Vector2 swipeStart;
	Vector2 swipeEnd;
	bool swipeIsActive;
	float swipeThresh = 1.2f;

	void Update () {	
	//------------ input part -------------
		if (Input.GetMouseButtonDown(0))
		{            
			swipeIsActive = true;
			swipeStart = Input.mousePosition;
			Debug.Log("swipebegin " + swipeStart);
		}	
		else if (Input.GetMouseButtonUp(0) && swipeIsActive)
		{
			swipeIsActive = false;
			swipeEnd = Input.mousePosition;
			Debug.Log("swipedone " + swipeEnd);
		}
	}
	 
	void OnGUI(){
	}
	
	void processSwipe()
	{
	}
}
