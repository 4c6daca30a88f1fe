/*
 * Plays a one-shot flipbook on this object's material. Start loads the frames from PathName, and
 * Update shows the next frame every secondsPerFrame seconds. The object is destroyed after the
 * last frame, or at once if no frames loaded.
 */
using UnityEngine;

public class CollectItemEffectScript : MonoBehaviour {
	
	public string PathName = "";
	public float secondsPerFrame = 0.08f;
	
	private int numFrames;
	/// <summary>
	/// One-based, hence the minus one on every index.
	/// </summary>
	private int currentFrame = 1;
	private float fpsTimer;
	
	private Object[] sequence;
	
	
	void Start () {
		
		sequence = TextureLoadController.LoadTexturesFromString(PathName);
		numFrames = sequence.Length;
		
		renderer.material.mainTextureScale = new Vector2(-1, -1);
		if(sequence.Length > 0)
			renderer.material.mainTexture = (Texture2D) sequence[currentFrame-1];	
	}
	
	void Update() {
		
		if(sequence.Length > 0){
			fpsTimer += Time.deltaTime;
			
			if(fpsTimer >= secondsPerFrame){
				fpsTimer = 0; 
				renderer.material.mainTexture = (Texture2D) sequence[currentFrame-1];
				currentFrame++;
				
				if(currentFrame > numFrames){
					Destroy(gameObject);
				}
			}
		} else {
			Destroy(gameObject);
		}
	}
}
