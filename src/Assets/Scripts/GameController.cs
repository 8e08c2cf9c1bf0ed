/*
 * Spawns the waves of boxes the balls must break and keeps the score, star and ball counters on
 * screen. Start, when ui.gameStart is set, lays the first wave and creates totalBalls balls.
 * SpawnBoxRow then schedules itself through waitForNewRow every 3.7 seconds, and waitforrow blocks
 * calls made while a wave is pending. Box health and the odds of hexagon and big square pieces
 * come from bands of totalBalls, and the static counters keep their values when the scene is
 * reloaded.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameController : MonoBehaviour {

	public Box BoxPrefab;
	public Box TriPrefab;
	public Box Tri2Prefab;
	public Box CirclePrefab;
	public Box BigSquarePrefab;
	public Box HexPrefab;
	public BallController BollPrefab;
	public int boxOnRow = 0;

	public static int score = 0;
	public static int stars = 0;
	public int maxBoxInRow;
	private int maxColOnScreen;
	public static int highscore;
	public Text scoreText;
	public Text starText;
	public bool waitforrow = false;
	/// <summary>
	/// Starts at 10; besides setting how many balls Start creates, it picks the health band in
	/// DetermineBoxHealth and the special piece odds in SpawnBoxRow.
	/// </summary>
	public static int totalBalls = 10;
	public GameObject[] balls;
	public TextMesh ballText;

	// Use this for initialization
	void Start () {

		if (ui.gameStart) {

			SpawnBoxRow();

			// Counts from 1 to totalBalls inclusive, so one ball is created per unit of
			// totalBalls, all at the prefab's own position.
			for(int i=1; i<=totalBalls; i++){
				Instantiate(BollPrefab, new Vector3(BollPrefab.transform.position.x, BollPrefab.transform.position.y, BollPrefab.transform.position.z), Quaternion.identity);
			}

		}

	}
	
	// Update is called once per frame
	void Update () {

		starText.text = "" + stars;
		scoreText.text = "" + score;


		balls = GameObject.FindGameObjectsWithTag ("Ball");

		ballText.text = "" + totalBalls;
	}

	/// <summary>
	/// Fixes the grid before each wave: maxBoxInRow slots across, and maxColOnScreen is used as the
	/// number of rows the outer loop builds.
	/// </summary>
	void DetermineBoxRow(){

		maxBoxInRow = 7;

		maxColOnScreen = 2;
	}

	/// <summary>
	/// Integer Random.Range excludes its upper bound, so at 12 balls the health is 5 to 14, and at
	/// 30 balls it is 35 to 54.
	/// </summary>
	int DetermineBoxHealth(){
		int health = 0;

		if (totalBalls <= 9 && totalBalls >= 0) {
			health = Random.Range (2, 10);
		} else if (totalBalls <= 14 && totalBalls >= 10) {
			health = Random.Range(5,15);
		} else if (totalBalls <= 20 && totalBalls >= 15) {
			health = Random.Range (10, 20);
		} else if (totalBalls <= 26 && totalBalls >= 21) {
			health = Random.Range (20, 45);
		} else if (totalBalls <= 40 && totalBalls >= 27) {
			health = Random.Range (35, 55);
		} else if (totalBalls <= 60 && totalBalls >= 41) {
			health = Random.Range (40, 65);
		} else if (totalBalls <= 100 && totalBalls >= 61) {
			health = Random.Range (50, 90);
		} 

		return health;
	}

	public void spawnBall(){
		Instantiate(BollPrefab, new Vector3(BollPrefab.transform.position.x, BollPrefab.transform.position.y, BollPrefab.transform.position.z), Quaternion.identity);
	}
		
	/// <summary>
	/// Clears the wave lock before spawning, so the SpawnBoxRow call is not ignored and starts this
	/// coroutine again, keeping waves coming.
	/// </summary>
	IEnumerator waitForNewRow(){
		yield return new WaitForSeconds (3.7f);
		waitforrow = false;
		SpawnBoxRow ();
	}

	public void SpawnBoxRow(){

		if (!waitforrow) {
			DetermineBoxRow ();

			for (int row = 0; row < maxColOnScreen; row++) {
				int whatChance = 1;
				int hexChance = 1;
				// A hexagon appears only when hexChance rolls 2: 1 in 8 below 15 balls, 1 in 10
				// from 15 to 24, and 1 in 11 from 25 to 34.
				if (totalBalls < 15 && totalBalls > 0) {
					hexChance = Random.Range (1, 9);
				} else if (totalBalls < 25 && totalBalls >= 15) {
					hexChance = Random.Range (1, 11);
				} else if (totalBalls < 35 && totalBalls >= 25) {
					hexChance = Random.Range (1, 12);
				} else if (totalBalls < 99 && totalBalls >= 36) {
					hexChance = Random.Range (1, 10);
				}

				// A coin flip puts the hexagon at the prefab position or 3.3 units right of it;
				// its health ignores the bands, 40 to 59 above 15 balls and 10 to 24 otherwise.
				if (hexChance == 2) {

					int left_or_right = Random.Range(1, 3);

					if (left_or_right == 2) {

						Box created_hex = Instantiate (HexPrefab, new Vector3 (HexPrefab.transform.position.x, HexPrefab.transform.position.y, HexPrefab.transform.position.z), Quaternion.identity);

						if (totalBalls > 15) {
							created_hex.Health = Random.Range (40, 60);
						} else {
							created_hex.Health = Random.Range (10, 25);
						}
						
						created_hex.isHex = true;
						created_hex.transform.position = new Vector3 (created_hex.transform.position.x, created_hex.transform.position.y, created_hex.transform.position.z);
					} else {
						Box created_hex = Instantiate (HexPrefab, new Vector3 (HexPrefab.transform.position.x, HexPrefab.transform.position.y, HexPrefab.transform.position.z), Quaternion.identity);

						if (totalBalls > 15) {
							created_hex.Health = Random.Range (40, 60);
						} else {
							created_hex.Health = Random.Range (10, 25);
						}
						
						created_hex.isHex = true;
						created_hex.transform.position = new Vector3 (created_hex.transform.position.x + 3.3f, created_hex.transform.position.y, created_hex.transform.position.z);
					}
					
				}


				// Rolling 2 here adds a big square: 1 in 9 below 15 balls, then 1 in 8, 1 in 7 and
				// 1 in 5 as the count rises.
				if (totalBalls < 15) {
					whatChance = Random.Range (1, 10);
				} else if (totalBalls >= 15 && totalBalls < 20) {
					whatChance = Random.Range (1, 9);
				} else if (totalBalls >= 21 && totalBalls < 25) {
					whatChance = Random.Range (1, 8);
				} else if (totalBalls >= 25 && totalBalls < 35) {
					whatChance = Random.Range (1, 6);
				}

				if (whatChance == 2) {


					int left_or_right = Random.Range(1, 3);

					if (left_or_right == 2) {
						Box created_big_square = Instantiate (BigSquarePrefab, new Vector3 (BigSquarePrefab.transform.position.x, BigSquarePrefab.transform.position.y, BigSquarePrefab.transform.position.z), Quaternion.identity);
						// Big squares get band health plus 5 to 14 and sit at the prefab position
						// or 2.5 units right of it.
						created_big_square.Health = DetermineBoxHealth () + Random.Range (5, 15);
						created_big_square.isBigSquare = true;
						created_big_square.transform.position = new Vector3 (created_big_square.transform.position.x, created_big_square.transform.position.y, created_big_square.transform.position.z);
					} else {
						Box created_big_square = Instantiate (BigSquarePrefab, new Vector3 (BigSquarePrefab.transform.position.x, BigSquarePrefab.transform.position.y, BigSquarePrefab.transform.position.z), Quaternion.identity);
						created_big_square.Health = DetermineBoxHealth () + Random.Range (5, 15);
						created_big_square.isBigSquare = true;
						created_big_square.transform.position = new Vector3 (created_big_square.transform.position.x + 2.5f, created_big_square.transform.position.y, created_big_square.transform.position.z);
					}

				}

				//Types of Boxes
				for (int rowBox = 0; rowBox < maxBoxInRow; rowBox++) {

					// Range(0, 2) returns 0 or 1, so each of the 7 slots stays empty half the
					// time.
					int random = Random.Range (0, 2);


					if (random == 0) {
						continue;
					}

					// Set only once a slot is filled, so a wave whose slots all came up empty
					// leaves later calls free to spawn at once.
					waitforrow = true;

					// Values run 1 to 13: 2 gives a triangle from TriPrefab or Tri2Prefab by
					// another flip (1 in 13), 3 or 4 a circle (2 in 13), anything else a plain
					// box.
					int chance = Random.Range (1, 14);


					if (chance == 2) {

						int left_or_right = Random.Range(1, 3);

						if (left_or_right == 1) {
							Box created_tri = Instantiate (TriPrefab, new Vector3 (TriPrefab.transform.position.x, TriPrefab.transform.position.y, TriPrefab.transform.position.z), Quaternion.identity);
							created_tri.Health = DetermineBoxHealth ();
							// Slots are 1.4 units apart, so slot 3 of row 1 lands 4.2 units right
							// of and 1.4 units above the prefab position.
							created_tri.transform.position = new Vector3 (created_tri.transform.position.x + rowBox * 1.4f, created_tri.transform.position.y + (row * 1.4f), created_tri.transform.position.z);
						} else {
							Box created_tri = Instantiate (Tri2Prefab, new Vector3 (Tri2Prefab.transform.position.x, Tri2Prefab.transform.position.y, Tri2Prefab.transform.position.z), Quaternion.identity);
							created_tri.Health = DetermineBoxHealth ();
							created_tri.transform.position = new Vector3 (created_tri.transform.position.x + rowBox * 1.4f, created_tri.transform.position.y + (row * 1.4f), created_tri.transform.position.z);
						}

					} else if(((chance == 3) || (chance == 4))){

						Box created_circle = Instantiate (CirclePrefab, new Vector3 (CirclePrefab.transform.position.x, CirclePrefab.transform.position.y, CirclePrefab.transform.position.z), Quaternion.identity);
						created_circle.isCircle = true;
						created_circle.Health = DetermineBoxHealth ();
						created_circle.transform.position = new Vector3 (created_circle.transform.position.x + rowBox * 1.4f, created_circle.transform.position.y + (row * 1.4f), created_circle.transform.position.z);

					} else {
						Box created_box = Instantiate (BoxPrefab, new Vector3 (BoxPrefab.transform.position.x, BoxPrefab.transform.position.y, BoxPrefab.transform.position.z), Quaternion.identity);
						created_box.Health = DetermineBoxHealth ();
						created_box.transform.position = new Vector3 (created_box.transform.position.x + rowBox * 1.4f, created_box.transform.position.y + (row * 1.4f), created_box.transform.position.z);
					}




				}
			}
			StartCoroutine (waitForNewRow());

		}
	}

}
