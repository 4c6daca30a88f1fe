using UnityEngine;

public class PersistantObjectSpawner : MonoBehaviour {

	public GameObject PersistantPrefab;
	
	// Use this for initialization
	void Start () 
	{
		if (GameObject.Find ("PersistantGameObject(Clone)") == null)
		{
			Instantiate (PersistantPrefab);
		}

		Destroy(gameObject);
	}
	
	// Update is called once per frame
	void Update () {
	
	}


}
