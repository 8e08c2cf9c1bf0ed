/*
 * Runs the continue offer shown after the first game over. A bar fills from 0 to 100 at speed
 * units per second and pauses while a rewarded ad plays. A finished ad enables boxDestroyer for
 * half a second, resumes play and sets RPBShow, so GameOverBottom ends the game on the next box
 * hit. If the bar fills first, the score is saved and uploaded, and a second later the scene
 * reloads with an ad.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

public class RPB : MonoBehaviour {

	public GameObject boxDestroyer;
	public Transform loadingBar;
	public Highscores hs;
	public bool loadlevel;
	public bool waitedUpload = false;
	public AudioSource audiosrc;
	public AudioClip loseClip;

	public AdManager adman;

	private bool watchingAd = false;

	[SerializeField] float currentAmount;
	[SerializeField] float speed;
	public static bool RPBShow = false;

	public void ShowRewardedVideo ()
	{
		var options = new ShowOptions { resultCallback = HandleShowResult };
		Advertisement.Show("rewardedVideo", options);
		watchingAd = true;
	}

	private void HandleShowResult (ShowResult result)
	{
		// Only a finished ad resumes play. It clears the static pause flags and disables this
		// component so Update stops filling the bar, while waitBoxDestroyer keeps running because
		// Unity continues coroutines on a disabled component. A skipped or failed ad only lets the
		// bar continue.
		if (result == ShowResult.Finished) {
			Debug.Log ("Video completed - Offer a reward to the player");
			GetComponentInParent<Animator>().SetTrigger("backcont");
			boxDestroyer.SetActive (true);

			StartCoroutine(waitBoxDestroyer());
			RPBShow = true;
			GameOverBottom.waitingOnReplay = false;
			BallController.pause = false;
			BallController.waitingForNext = false;
			enabled = false;
			watchingAd = false;

			GameOverBottom.waitingForReset = false;

		} else if (result == ShowResult.Skipped) {
			Debug.LogWarning ("Video was skipped - Do NOT reward the player");
			watchingAd = false;
		} else if (result == ShowResult.Failed) {
			Debug.LogError ("Video failed to show");
			watchingAd = false;
		}
	}

	private void playDestroyClip()
	{
		audiosrc.clip = loseClip;
		audiosrc.Play();
	}


	public IEnumerator waitBoxDestroyer(){
		yield return new WaitForSeconds (0.5f);

		boxDestroyer.SetActive (false);
	}


	// Use this for initialization
	void Start () {
		GetComponentInParent<Animator>().SetTrigger("gotocont");
	}

	public void ContinueAd(){
		ShowRewardedVideo ();
	}
	
	

	// Update is called once per frame
	void Update () {
		// With speed 20 the bar fills in 5 seconds. waitedUpload makes the save and upload run
		// once, and the reload waits for waitUpload to set loadlevel.
		if (currentAmount < 100) {
			if (watchingAd == false) {
				currentAmount += speed * Time.deltaTime;
			}
		} else {
			GetComponentInParent<Animator> ().SetTrigger ("backcont");
			if (!waitedUpload) {
				playDestroyClip();
				waitedUpload = true;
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

		loadingBar.GetComponent<Image> ().fillAmount = currentAmount / 100;

	}

	public IEnumerator waitUpload(){

		yield return new WaitForSeconds (1f);
		loadlevel = true;
	}
}
