/*
 * Looping flipbook that follows its original parent. Start detaches the object but keeps a
 * reference to the parent, then picks one of three texture sequences at random. Update pins it 0.2
 * in front of the parent on z and cycles frames every secondsPerFrame. It destroys itself once the
 * parent is gone.
 */
using UnityEngine;

public class ParticleGfxScript : MonoBehaviour {
	
	public string PathName = "";
	public float secondsPerFrame = 0.08f;
	
	private int numFrames;
	private int currentFrame = 1;
	private float fpsTimer;
	
	private Object[] sequence;
	
	private GameObject par;
	
	void Start () {
		par = transform.parent.gameObject;
		transform.parent = null;
		
		// Integer Random.Range excludes the maximum, so rand is 1, 2 or 3, each picking one
		// subfolder.
		int rand = Random.Range(1,4);
		
		if(rand == 1){
			sequence = TextureLoadController.LoadTexturesFromString(PathName + "/squareLine");
		} else if (rand == 2){
			sequence = TextureLoadController.LoadTexturesFromString(PathName + "/circleLine");
		} else if (rand == 3){
			sequence = TextureLoadController.LoadTexturesFromString(PathName + "/3squares");
		}
		
		numFrames = sequence.Length;
		
		
		renderer.material.mainTextureScale = new Vector2(-1, -1);
		
		
		if(sequence.Length == 0){
			Debug.Log("Didn't find textures at: " + PathName);
		}
	}
	
	void Update() {
		transform.rotation = Quaternion.Euler(0,270,90);
		
		if(par != null){
			transform.position = par.transform.position + new Vector3(0,0,-0.2f);
		} else {
			Destroy(gameObject);
		}
		
		if(sequence.Length > 0){
			fpsTimer += Time.deltaTime;
			
			if(fpsTimer >= secondsPerFrame){
				fpsTimer = 0; 
				renderer.material.mainTexture = (Texture2D) sequence[currentFrame-1];
				currentFrame++;
				
				if(currentFrame > numFrames){
					// Wraps back to the first frame instead of ending.
					currentFrame = 1;
				}
			}
		}
	}
}
