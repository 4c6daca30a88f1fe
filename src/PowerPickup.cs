/*
 * Click handler for a power icon tied to powerUp. OnClicked checks which power script powerUp
 * carries and, while this icon is visible and powerUp's isInsideHalo is true, triggers that power
 * and hides the icon. ReEnablePowerIcon shows the icon and its collider again.
 */
using UnityEngine;

public class PowerPickup : MonoBehaviour {
	public GameObject powerUp;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Every branch requires renderer.enabled, so after one branch hides the icon the later ones in
	/// the same call do nothing. All three also need a PowerObjectScript on powerUp.
	/// </summary>
	public void OnClicked(){
		if(powerUp.GetComponent<PowerObjectStoneScript>() != null && renderer.enabled && powerUp.GetComponent<PowerObjectScript>().isInsideHalo()){
			powerUp.GetComponent<PowerObjectStoneScript>().PowerPickupEnabled();
            renderer.enabled = false;
        }

        if (powerUp.GetComponent<PowerObjectPlantScript>() != null && renderer.enabled && powerUp.GetComponent<PowerObjectScript>().isInsideHalo()) {
            // The plant power also needs Player's position inside powerUp's collider bounds and
            // Player in Normal form.
            if (powerUp.collider.bounds.Contains(GameObject.Find("Player").GetComponent<Transform>().transform.position) &&
            GameObject.Find("Player").GetComponent<CharMoveScript>().charForm == CharMoveScript.CharacterForm.Normal) {
                powerUp.GetComponent<PowerObjectPlantScript>().Activate();
                GameObject.Find("Player").GetComponent<CharMoveScript>().ChangeForm(CharMoveScript.CharacterForm.Plant);
                renderer.enabled = false;
            }
        }

        if (powerUp.GetComponent<PowerObjectWaterScript>() != null && renderer.enabled && powerUp.GetComponent<PowerObjectScript>().isInsideHalo()) {
            powerUp.GetComponent<PowerObjectWaterScript>().Activate();
            GameObject.Find("Player").GetComponent<CharMoveScript>().ChangeForm(CharMoveScript.CharacterForm.Swimming);
            renderer.enabled = false;
        }
	}

	public void ReEnablePowerIcon(){
		renderer.enabled = true;
		collider.enabled = true;
	}
}
