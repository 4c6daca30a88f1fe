/*
 * Makes a seed drift down in a zig-zag with iTween. A three-point curve sweeps right, a short
 * straight drop follows, then a curve sweeps left, and the cycle repeats without end. Each leg
 * starts from newStart, the end of the previous leg, and the oncomplete callbacks chain
 * DefinePath, GoingDownNow and DefinePathBack. Curve time is fallingTime divided by the player's
 * objectTimeScale, so a smaller time scale makes the seed fall more slowly.
 */
using UnityEngine;

public class SeedScript : MonoBehaviour
{

	public iTween.EaseType ezType;
	public float seedSpeed = 1f;
	public float seedHangTime = 0.1f;
	public float speed = 0.3f;
	public float fallingTime = 1.6f;
	
	public float distanceScaler = 1;
	private bool goingRight = true;
	private Vector3[] leafPath;
	private Vector3 newStart;
	private int dsa;
	// Use this for initialization
		void Start () {
		leafPath = new Vector3[3];
		newStart = transform.position;
		DefinePath();
	}

	void Update () {

	}
	
	void DefinePath()
	{
		// goingRight is set for the leg that follows: after this rightward curve it is false, so
		// GoingDownNow chains to DefinePathBack.
		goingRight = false;
		leafPath[0] = newStart + new Vector3(.4f, -0.3f, 0f); //every newStart is a new reference point for the next curve of the path
		leafPath[1] =  newStart + new Vector3(.6f, -0.2f, 0f);  
		leafPath[2] =  newStart + new Vector3(.7f, -0.15f, 0f);
		// One full cycle moves +0.7 and +0.1 on the drop, then -0.3 and +0.1 on the next drop, for
		// a net 0.6 right and 0.5 down.
		newStart = leafPath[2];
		
		// An objectTimeScale of 0.5 stretches the default 1.6 second curve to 3.2 seconds.
		float moveThyTime = fallingTime / GameObject.Find("Player").GetComponent<CharMoveScript>().objectTimeScale;
		iTween.MoveTo(gameObject, iTween.Hash("path", leafPath, "up", Vector3.back, "orienttopath", true, "lookahead", 0.01, "oncomplete", "GoingDownNow", "time", moveThyTime, "delay", 0, "easetype", ezType));
	}
	
	void DefinePathBack()
	{
		goingRight = true;
		leafPath[0] = newStart + new Vector3(-.1f, -0.3f, 0f); 
		leafPath[1] =  newStart + new Vector3(-.25f, -0.2f, 0f);  
		leafPath[2] =  newStart + new Vector3(-.3f, -0.15f, 0f);
		newStart = leafPath[2];
		
		float moveThyTime = fallingTime / GameObject.Find("Player").GetComponent<CharMoveScript>().objectTimeScale;
		iTween.MoveTo(gameObject, iTween.Hash("path", leafPath, "up", Vector3.back, "orienttopath", true, "lookahead", -0.0001, "oncomplete", "GoingDownNow", "time", moveThyTime, "delay", 0, "easetype", ezType));
	}
	
	void GoingDownNow()
	{
		// The drop runs at a fixed speed of 0.5 instead of a set time, so objectTimeScale does not
		// change it.
		Vector3 goDown = newStart + new Vector3(0.1f,-0.1f,0f);
		newStart = goDown;
		if (goingRight)
		{
			iTween.MoveTo(gameObject, iTween.Hash("position", goDown, "oncomplete", "DefinePath", "speed", 0.5, "delay", 0, "easetype", iTween.EaseType.linear));
		}else
		{
			iTween.MoveTo(gameObject, iTween.Hash("position", goDown, "oncomplete", "DefinePathBack", "speed", 0.5, "delay", 0, "easetype", iTween.EaseType.linear));
		}
	}
}
