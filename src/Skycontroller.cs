/*
 * Pins each sky layer to the main camera's x and y every frame, stacking the layers 0.3 units
 * apart in z from startDistance. It exposes itself through a static instance so other scripts can
 * play the sky-change sound. About five seconds in, it raises sourceA to full volume once.
 */
using UnityEngine;

public class Skycontroller : MonoBehaviour
{
	public float startDistance = 11f;
	public GameObject[] Skies; 
	
	public static Skycontroller instance;
	// Use this for initialization

	void Start(){
		instance = this;
		if(Skies.Length == 0)
		{
			Debug.LogError ("Add some skies to this shit");
		}
		
		for(int i = 0;i< Skies.Length; i++)
		{
			// With startDistance 11, three skies sit at z 11, 11.3 and 11.6; the fixed scale is
			// applied only here, at Start.
			Skies[i].transform.position = new Vector3(Camera.main.transform.position.x,Camera.main.transform.position.y, startDistance + i * 0.30f);
			Skies[i].transform.localScale =new Vector3(1.365345f, 0.5f, 0.9420069f);
		}
	}
	
	
	// Update is called once per frame
	void Update ()
	{
		for(int i = 0; i < Skies.Length; i++)
		{
			Skies[i].transform.position = new Vector3(Camera.main.transform.position.x,Camera.main.transform.position.y, startDistance + i * 0.30f);
		}
		// The countdown starts at 5 and ends once it drops below zero, so sourceA keeps its given
		// volume until then and is set to 1 a single time.
		if(!preloadPlayed)
		{
			if(countDownForPreloadFinish < 0)
			{
				preloadPlayed = true;
				sourceA.volume = 1f;
			}
			countDownForPreloadFinish -= Time.deltaTime;
		}
	}
	
	public AudioSource sourceA;
	
	private bool preloadPlayed = false;
	private float countDownForPreloadFinish = 5f;
	public void PlaySkyChangeSound()
	{
		sourceA.Play();
	}
	
}
