/*
 * A particle that homes in on target and applies a form change on arrival. Start faces it toward
 * the target along X and randomises its speeds. Each Update steers moveDir toward the target;
 * within 0.2 units it either morphs a Player into form or deactivates an activated PowerObject,
 * then destroys itself. It also destroys itself once target is null. The starting direction comes
 * from SetMoveDir; without it moveDir starts at zero, so the first step points straight at the
 * target.
 */
using UnityEngine;

public class PowerParticleScript : MonoBehaviour {
	public GameObject target;
	
	
	private Vector3 moveDir;
	private float rotSpeed = 2;
	private float rotSpeedRange = 1;
	private float moveSpeed = 1;
	private float moveSpeedRange = 0.5f;
	private float aliveTimer = 0;
	private float aliveRotModifier = 1;
	
	public GameObject powerObject;
	public CharMoveScript.CharacterForm form;
	
	void Start () {
		if(target != null){
			if(transform.position.x > target.transform.position.x){
				transform.rotation = Quaternion.Euler(0,-90,0);
			} else {
				transform.rotation = Quaternion.Euler(0,90,0);
			}
		}
		
		
		// rotSpeed ends between 1 and 3, and moveSpeed between 0.5 and 1.5.
		rotSpeed += Random.Range(-rotSpeedRange,rotSpeedRange);
		moveSpeed += Random.Range(-moveSpeedRange,moveSpeedRange);
	}
	
	public void SetMoveDir(Vector3 dir){
		moveDir = dir;
	}
	
	
	// Update is called once per frame
	void Update () {
		if(target == null){
			Destroy(gameObject);
		} else {
			LoopStuff();
		}
	}
	
	void LoopStuff(){
		aliveTimer += Time.deltaTime;
		
		// Both speeds grow each frame by an amount tied to total alive time, so turning sharpens
		// and speed rises the longer the particle lives.
		rotSpeed += aliveTimer * aliveRotModifier;
		moveSpeed += aliveTimer * 0.01f;
		
		// Keeps the particle on the z = 0 plane; the target's z still affects the direction and
		// distance.
		transform.position = new Vector3(transform.position.x, transform.position.y, 0);
		
		Vector3 targetDir = target.transform.position-transform.position;
		
		// Adds a turn toward the target, weighted by rotSpeed and frame time, then normalises.
		// moveDir stays a unit vector, so distance per frame depends only on moveSpeed.
		moveDir += (targetDir*rotSpeed)*Time.deltaTime;
		moveDir.Normalize();
		
		transform.position += (moveDir*moveSpeed)*Time.deltaTime;
		
		if(Vector3.Distance(transform.position, target.transform.position) < 0.2f){
			
			if(target.tag == "Player"){
				// Acts only when the player is not already in form. If the player is in Fly or
				// CollideFly, ReverseMorph plays instead of the form's own morph, and charForm is
				// set directly. Only Plant, Stone and Swimming have branches, so any other form
				// changes nothing.
				if(target.GetComponent<CharMoveScript>().charForm != form){
					PlayerAnimationScript anim = target.GetComponent<PlayerAnimationScript>();
					
					
					if(form == CharMoveScript.CharacterForm.Plant && target.GetComponent<CharMoveScript>().charForm != CharMoveScript.CharacterForm.Plant){
						if(anim.CurrentAnim == PlayerAnimationScript.animType.Fly || anim.CurrentAnim == PlayerAnimationScript.animType.CollideFly){
							anim.ChangeAnim(PlayerAnimationScript.animType.ReverseMorph);
						} else {
							anim.ChangeAnim(PlayerAnimationScript.animType.PlantMorph);
						}
						target.GetComponent<CharMoveScript>().charForm = CharMoveScript.CharacterForm.Plant;
					} else if(form == CharMoveScript.CharacterForm.Stone && target.GetComponent<CharMoveScript>().charForm != CharMoveScript.CharacterForm.Stone){
						if(anim.CurrentAnim == PlayerAnimationScript.animType.Fly || anim.CurrentAnim == PlayerAnimationScript.animType.CollideFly){
							anim.ChangeAnim(PlayerAnimationScript.animType.ReverseMorph);
						} else {
							anim.ChangeAnim(PlayerAnimationScript.animType.MorphStone);
						}
						target.GetComponent<CharMoveScript>().charForm = CharMoveScript.CharacterForm.Stone;
					} else if(form == CharMoveScript.CharacterForm.Swimming && target.GetComponent<CharMoveScript>().charForm != CharMoveScript.CharacterForm.Swimming){
						if(anim.CurrentAnim == PlayerAnimationScript.animType.Fly || anim.CurrentAnim == PlayerAnimationScript.animType.CollideFly){
							anim.ChangeAnim(PlayerAnimationScript.animType.ReverseMorph);
						} else {
							anim.ChangeAnim(PlayerAnimationScript.animType.MorphSwimming);
						}
						target.GetComponent<CharMoveScript>().charForm = CharMoveScript.CharacterForm.Swimming;
					}
				}
			} else if(target.tag == "PowerObject"){
				if(target.GetComponent<PowerObjectScript>().activated == true){
					target.GetComponent<PowerObjectScript>().Deactivate();
				}
			}
			
			
			// Destroyed on arrival whether or not anything changed.
			Destroy(gameObject);
		}
	}
}
