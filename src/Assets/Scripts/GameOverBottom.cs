/*
 * Ends or pauses the run when a box reaches this trigger. The first hit, while RPB.RPBShow is
 * false, opens the continue panel and sets the static waitingOnReplay, so further hits are ignored
 * until the panel clears it. Once a continue has been used, the next hit plays the lose clip,
 * stores the score as the local high score if it is larger, and uploads it. One second later it
 * reloads the scene and shows an ad.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameOverBottom : MonoBehaviour {

	public GameObject RPBb;
	public static bool waitingOnReplay = false;
	public Highscores hs;
	public bool waitedUpload = false;
	public AudioSource audiosrc;
	public AudioClip loseClip;
	public bool loadlevel;
	public AdManager adman;

	public static bool waitingForReset = false;
	

	private void playDestroyClip()
	{
		audiosrc.clip = loseClip;
		audiosrc.Play();
	}

	public IEnumerator waitUpload(){

		yield return new WaitForSeconds (1f);
		waitedUpload = false;
		loadlevel = true;
		Application.LoadLevel(Application.loadedLevel);
		adman.ShowVideo ();
	}


	void OnTriggerEnter2D(Collider2D coll){
		if (coll.gameObject.tag == "Box" && !waitingOnReplay) {
			if (!RPB.RPBShow) {
				RPBb.SetActive (true);
				waitingOnReplay = true;
			} 
			else {

				if (!waitedUpload) {
					waitingForReset = true;
					waitedUpload = true;
					playDestroyClip();
					if(PlayerPrefs.GetInt("highscore") < GameController.score){
						PlayerPrefs.SetInt("highscore",GameController.score);
					}
					hs.AddNewHighscore(ui.playerName, GameController.score);
					StartCoroutine(waitUpload());
				}


				if (loadlevel){
					Application.LoadLevel(Application.loadedLevel);
					adman.ShowVideo ();
				}
			}
		}
	}

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
