/*
 * Makes a plant react to being brushed. activatedFromLeft and activatedFromRight tween every child
 * named backleaf or frontleaf away from its starting Y rotation, turning the two kinds in opposite
 * directions, and iTween then calls RotateBack on this object to return each leaf. Setting
 * goingHealthy ramps a _Blend material value on all child renderers. Start must run before any
 * activation, because it caches the children and their rest rotations under shared indices.
 */
using UnityEngine;

public class PlantControl : MonoBehaviour {	
	
	public bool goingHealthy = false;	
	
	private float blendValue;
	
	public float pushTime = 2f;
	public float goBackTime = 1f;
	public float rotationAmount = 15f;
	
	private Renderer[] childrenRenders;
	private Transform[] childrenTranforms;
	
	/// <summary>
	/// Indexed in step with childrenTranforms, which also holds this object's own transform.
	/// </summary>
	private float[] childrenYRotations = null;
	
	public iTween.EaseType ease;
	
	// Use this for initialization
	void Start () 
	{
		childrenRenders = gameObject.GetComponentsInChildren<Renderer>();
		childrenTranforms = gameObject.GetComponentsInChildren<Transform>();
		
		childrenYRotations = new float[childrenTranforms.Length];
		for(int i = 0; i < childrenTranforms.Length; i++)
		{
			childrenYRotations[i] = childrenTranforms[i].transform.localRotation.eulerAngles.y;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{	
		if(goingHealthy)
		{						
			if(blendValue > 1)
			{
				goingHealthy = false;						
			}
			
			// Each step adds deltaTime/0.2, so the value reaches 1 after about 0.2 seconds. The
			// flag clears only on the frame after the value passes 1, so the final value ends a
			// step above 1.
			blendValue += (Time.deltaTime / 0.2f);
			
			foreach(Renderer r in childrenRenders)
			{
				r.renderer.material.SetFloat("_Blend", blendValue);
			}
		}
	}
	
	public void activatedFromLeft()
	{				
		for(int i = 0; i < childrenTranforms.Length; i++)
		{
			if(childrenTranforms[i].name == "backleaf")
			{
				GameObject go = childrenTranforms[i].gameObject;
				// The target is the rest angle minus rotationAmount, plus a random offset of up to
				// half that amount. With 15, a back leaf lands between rest-22.5 and rest-7.5, and
				// a front leaf swings the opposite way.
				float fRotationAngle = childrenYRotations[i] - rotationAmount + Random.Range(-rotationAmount/2, rotationAmount/2);
				// The leaf's index is passed to the callback so RotateBack can find its rest
				// angle. The callback goes to this object, not to the leaf.
				iTween.RotateTo(go, iTween.Hash("y", fRotationAngle, "speed", pushTime, "islocal", true, "easetype", ease, "onComplete", "RotateBack", "onCompleteParams", i, "oncompletetarget", gameObject, "delay", 0));
			}
			else if(childrenTranforms[i].name == "frontleaf")
			{
				GameObject go = childrenTranforms[i].gameObject;
				float fRotationAngle = childrenYRotations[i] + rotationAmount + Random.Range(-rotationAmount/2, rotationAmount/2);
				iTween.RotateTo(go, iTween.Hash("y", fRotationAngle, "speed", pushTime, "islocal", true, "easetype", ease, "onComplete", "RotateBack", "onCompleteParams", i, "oncompletetarget", gameObject, "delay", 0));
			}
		}
	}
		
	/// <summary>
	/// Mirrors activatedFromLeft with the signs swapped.
	/// </summary>
	public void activatedFromRight()
	{
		for(int i = 0; i < childrenTranforms.Length; i++)
		{
						
			if(childrenTranforms[i].name == "backleaf")
			{
				GameObject go = childrenTranforms[i].gameObject;
				float fRotationAngle = childrenYRotations[i] + rotationAmount + Random.Range(-rotationAmount/2, rotationAmount/2);
				iTween.RotateTo(go, iTween.Hash("y", fRotationAngle, "speed", pushTime, "islocal", true, "easetype", ease, "onComplete", "RotateBack", "onCompleteParams", i, "oncompletetarget", gameObject, "delay", 0));
			}
			else if(childrenTranforms[i].name == "frontleaf")
			{
				GameObject go = childrenTranforms[i].gameObject;
				float fRotationAngle = childrenYRotations[i] - rotationAmount + Random.Range(-rotationAmount/2, rotationAmount/2);
				iTween.RotateTo(go, iTween.Hash("y", fRotationAngle, "speed", pushTime, "islocal", true, "easetype", ease, "onComplete", "RotateBack", "onCompleteParams", i, "oncompletetarget", gameObject, "delay", 0));
			}
		}
	}
	
	/// <summary>
	/// iTween calls this when a push finishes. It turns the leaf back to its cached rest angle at
	/// the goBackTime speed.
	/// </summary>
	public void RotateBack(int i)
	{		
		GameObject go = childrenTranforms[i].gameObject;
		float fRotationAngle = childrenYRotations[i];
		iTween.RotateTo(go, iTween.Hash("y", fRotationAngle, "speed", goBackTime, "islocal", true, "easetype", ease, "delay", 0));		
	}
			
	void RotateBackz()
	{					
		Debug.Log("dsadsa");
	}
}
