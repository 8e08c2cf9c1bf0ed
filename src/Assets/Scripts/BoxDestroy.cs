using UnityEngine;

public class BoxDestroy : MonoBehaviour {
	
	void OnTriggerEnter2D(Collider2D coll)
	{
		if (coll.gameObject.tag == "Box")
		{
			// Any object tagged Box must carry a Box component, or this throws.
			coll.gameObject.GetComponent<Box>().Health = 0;
		}
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
