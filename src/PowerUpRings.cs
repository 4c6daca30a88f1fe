/*
 * Ring effect that grows by 0.01 per axis each physics step while iTween fades it from 0.4 to full
 * alpha, then to 0.1, each over 0.6 seconds, before destroying it.
 */
using UnityEngine;

public class PowerUpRings : MonoBehaviour {

	// Use this for initialization
	void Start () {
        renderer.material.color = new Color(1, 1, 1, 0.4f);
        iTween.FadeTo(gameObject, iTween.Hash("alpha", 1f, "time", 0.6f, "oncomplete", "SecondPhase", "easetype", iTween.EaseType.linear));
	}
	
	void FixedUpdate () {
        transform.localScale += new Vector3(0.01f, 0.01f, 0.01f);
	}

    void SecondPhase()
    {
        iTween.FadeTo(gameObject, iTween.Hash("alpha", 0.1f, "time", 0.6f, "oncomplete", "ThirdPhase", "easetype", iTween.EaseType.linear));
    }

    void ThirdPhase()
    {
        Destroy(gameObject);
    }
}
