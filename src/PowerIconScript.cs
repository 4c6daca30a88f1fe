/*
 * Countdown icon for an active power. Activate starts a five-second timer, and Update counts it
 * down and trims the rim flags. When the timer runs out, Deactivate destroys the icon and
 * deactivates PowerObjStone if that object exists. SetClicked switches between the collected and
 * clicked textures.
 */
using UnityEngine;

public class PowerIconScript : MonoBehaviour{
	
	public Texture2D TextureCollected, TextureClicked;
    
    public Texture2D[] RimTextures = new Texture2D[5];
    
    private Texture2D texture;
	private bool[] rimObjects = new bool[5];

	private bool activated = false;
	private float activeTimer;
    private int numRims;
	
	// Use this for initialization
	void Start () {
		texture = TextureCollected;

        for (int i = 0; i < rimObjects.Length; i++) {
            rimObjects[i] = false;
        }

	}
	
	// Update is called once per frame
	void Update () {
		if(activated){
			if(activeTimer > 0){
				activeTimer -= Time.deltaTime;
                
                // Each time the seconds left drop below numRims, one rim is removed and flags 0 to
                // numRims stay set. At 3.9 seconds with numRims 4, numRims becomes 3 and rim 4
                // turns off; at most one step happens per frame.
                if(activeTimer < numRims){
                    numRims--;
                    for(int i = 0; i < rimObjects.Length; i++){
                        if(i <= numRims){
                            rimObjects[i] = true;
                        } else {
                            rimObjects[i] = false;
                        }
                    }
                }
                
			} else {
				Deactivate();
			}
		}
	}
	
	public void Activate(GameObject activatedObj){
		activated = true;
		activeTimer = 5.0f;
        numRims = 5;
	}
	
	
	public void Deactivate(){
        Destroy(gameObject);

        if(GameObject.Find("PowerObjStone") != null)
        GameObject.Find("PowerObjStone").GetComponent<PowerObjectStoneScript>().Deactivate();
	}
	
	public void SetClicked(bool on){
		if(on){
			texture = TextureClicked;
		} else {
			texture = TextureCollected;
		}
	}

	private void CreateRimObjects(){
        for (int i = 0; i < rimObjects.Length; i++) {
            rimObjects[i] = true;
        }
	}
}
