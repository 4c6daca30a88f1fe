/*
 * A water power object that only tags itself with the Swimming form; its Activate and Deactivate
 * override the base with empty bodies, so they never change activated.
 */
using UnityEngine;

public class PowerObjectWaterScript : PowerObjectScript {

	public GameObject GeyserWaterPrefab;
	private GameObject geyserWaterObj;
	private TideScript tideObjScript;
	
	private float desiredWaterHeight;

	
	// Use this for initialization
	void Start () 
	{
		form = CharMoveScript.CharacterForm.Swimming;
	}
	
	// Update is called once per frame
	void Update () 
	{	

		
		
	}

	public override void Activate ()
	{
	}

	public override void Deactivate ()
	{
	}
}
