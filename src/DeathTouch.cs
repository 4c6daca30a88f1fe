/*
 * Trigger that calls Dying on the object named Player when a Player-tagged collider enters, unless
 * Player is in Swimming form.
 */
using UnityEngine;

public class DeathTouch : MonoBehaviour {
    public byte deathType;

    void OnTriggerEnter(Collider other) {
        if (other.tag == "Player" && GameObject.Find("Player").GetComponent<CharMoveScript>().charForm != CharMoveScript.CharacterForm.Swimming) {
            GameObject.Find("Player").GetComponent<CharMoveScript>().Dying();
        }
    }
}
