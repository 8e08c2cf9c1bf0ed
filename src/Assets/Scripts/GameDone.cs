/*
 * Destroys any object tagged "Ball" that enters this trigger and creates a new ball at the ball
 * prefab's own position.
 */
using UnityEngine;

public class GameDone : MonoBehaviour {

	private bool deathwait = false;
	public BallController BollPrefab;

	void OnTriggerEnter2D(Collider2D coll){
		if (coll.gameObject.tag == "Ball") {
			Destroy (coll.gameObject);

			Instantiate(BollPrefab, new Vector3(BollPrefab.transform.position.x, BollPrefab.transform.position.y, BollPrefab.transform.position.z), Quaternion.identity);
		}
	}
}
