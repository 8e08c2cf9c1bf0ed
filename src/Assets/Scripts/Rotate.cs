using UnityEngine;

public class Rotate : MonoBehaviour {


	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Turns 20 degrees per second about z, independent of frame rate, so a full turn takes 18
		// seconds.
		transform.Rotate (0f, 0f, 20* Time.deltaTime);
	}
}
