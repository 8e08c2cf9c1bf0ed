/*
 * Shows a warning sprite for 4 seconds when a box enters this trigger and keeps the static redZone
 * true for that time. Hits during those 4 seconds are ignored rather than extending them. Update
 * pulses the colour between two reds, one full cycle every 2 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RedZone : MonoBehaviour {

	public static bool redZone = false;
	private bool redZoneWaitTime = false;
	private SpriteRenderer sr;

	public IEnumerator redZoneWait(){
		yield return new WaitForSeconds (4.0f);
		redZone = false;
		redZoneWaitTime = false;
		sr.enabled = false;
	}

	void OnTriggerEnter2D(Collider2D coll){
		if (coll.gameObject.tag == "Box") {
			if (!redZoneWaitTime) {
				sr.enabled = true;

				redZoneWaitTime = true;
				redZone = true;
				StartCoroutine (redZoneWait ());
			}
		}
	}

	// Use this for initialization
	void Start () {
		sr = GetComponent<SpriteRenderer> ();
		sr.enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
		if (sr.enabled) {
			sr.color = Color.Lerp (new Color32 (243, 84, 84, 80), new Color32 (146, 14, 14, 80), Mathf.PingPong (Time.time * 1, 1));
		}
	}
}
