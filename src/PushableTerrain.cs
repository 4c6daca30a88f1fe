using UnityEngine;

public class PushableTerrain : MonoBehaviour {

    public float time = 3;
	public Vector3 destination;
	public iTween.EaseType easetype;
	
	private bool isBeingPushed = false;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	public void Move(){
		if(!isBeingPushed){
			isBeingPushed = true;
			iTween.Stop(gameObject);
			iTween.MoveTo(gameObject,iTween.Hash("time",time,"position",destination,"easetype",
		                     							easetype));
		}
	}
	
}
