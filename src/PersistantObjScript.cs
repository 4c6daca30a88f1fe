/*
 * Keeps its object alive across scene loads and holds a start-screen flag that is false whenever
 * it wakes.
 */
using UnityEngine;

public class PersistantObjScript : MonoBehaviour {
	public bool HasShownStartScreen { get; set; } 

	
	// Use this for initialization
	void Awake () 
	{
		DontDestroyOnLoad(gameObject);
		HasShownStartScreen = false;
	}
	
	void Start () 
	{
	
	}
	void Update () 
	{
	
	}
}
