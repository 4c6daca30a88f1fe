/*
 * Each frame checks whether Player's position lies inside this collider's bounds and, only when
 * that changes, tells the parent's TideScript to switch its graphic: true on entering, false on
 * leaving.
 */
using UnityEngine;

public class IsSubmersed : MonoBehaviour {

    /// <summary>
    /// Last known state, so each transition triggers ChangeTideGraphic only once.
    /// </summary>
    public bool submersed = false;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (gameObject.collider.bounds.Contains(GameObject.Find("Player").GetComponent<Transform>().transform.position) && submersed == false){
            gameObject.transform.parent.gameObject.GetComponent<TideScript>().ChangeTideGraphic(true);
            submersed = true;
        }else if (!(gameObject.collider.bounds.Contains(GameObject.Find("Player").GetComponent<Transform>().transform.position)) && submersed == true) {
            gameObject.transform.parent.gameObject.GetComponent<TideScript>().ChangeTideGraphic(false);
            submersed = false;
        }
	}
}
