using UnityEngine;

public class TopBoundry : MonoBehaviour {

	public BallController BollPrefab;

	/// <summary>
	/// A ball touching this trigger is destroyed and replaced by a new one at the prefab position.
	/// </summary>
	void OnTriggerEnter2D(Collider2D coll){
		if (coll.gameObject.tag == "Ball") {
			Destroy (coll.gameObject);

			Instantiate(BollPrefab, new Vector3(BollPrefab.transform.position.x, BollPrefab.transform.position.y, BollPrefab.transform.position.z), Quaternion.identity);
		}
	}


	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
