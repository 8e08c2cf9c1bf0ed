using UnityEngine;

[DisallowMultipleComponent]
public class Oscillator : MonoBehaviour {
	[SerializeField] Vector3 movementVector = new Vector3(10f, 10f, 10f);
	[SerializeField] float period = 2f;

	float movementFactor; // 0 for not moved, 1 for fully moved. 


	Vector3 startingPos; 
	// Use this for initialization
	void Start () {
		startingPos = transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		// A zero period would divide by zero below.
		if (period <= Mathf.Epsilon) { return; }
		float cycles = Time.time / period;

		const float tau = Mathf.PI *2;   // constant value of 6.283
		float rawSinWave = Mathf.Sin(cycles * tau);

		// Maps the sine from -1..1 to 0..1. With period 2 the object goes end to end and back
		// every 2 seconds, starting halfway when Time.time is 0.
		movementFactor = rawSinWave / 2f + 0.5f;
		Vector3 offset = movementVector * movementFactor ;
		transform.position = startingPos + offset;
	}
}
