/*
 * Copies positions into the LineRenderer each frame and sets the texture's horizontal tiling to
 * the whole-unit distance between the first two points, so points 3.7 units apart give 3 tiles.
 */
using System.Collections.Generic;
using UnityEngine;

public class LineRendererDottedLIne : MonoBehaviour {

	private LineRenderer lR;
	public List<Vector2> positions;
	private Renderer rend;

	// Use this for initialization
	void Start () {
		lR = GetComponent<LineRenderer> ();
		rend = GetComponent<Renderer> ();
	}
	
	// Update is called once per frame
	void Update () {
		for(int i=0;i<positions.Count;i++)
		{
			lR.SetPosition (i, positions [i]);
		}

		rend.material.mainTextureScale = new Vector2 ((int)Vector2.Distance (positions[0], positions[1]),1);
	}
}
