using UnityEngine;

public class MeshRender : MonoBehaviour {

	// Use this for initialization
	void Start () {

		// Puts this mesh on the "Particle" sorting layer at order 1, above order 0 on that layer.
		gameObject.GetComponent<MeshRenderer> ().sortingOrder = 1;
		gameObject.GetComponent<MeshRenderer> ().sortingLayerName = "Particle";

	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
