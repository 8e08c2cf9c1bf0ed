/*
 * Runs a shop screen where eight ball buttons are bought with stars or selected, keeping ownership
 * and the one current choice both in PlayerPrefs and in static int flags. Start loads the bought
 * flags, falls back to ball 1 when no other ball is stored as selected, and then colors the
 * buttons. Each BuyBallN handler either unlocks ball N (free for 1 and 2, 20 stars for 3–5, 30 for
 * 6–8) or, once it is owned, makes it the only selected ball. Buttons are red when not owned,
 * green when selected and white when owned but idle. Handlers call updateButtons last, so its
 * colors are the ones left on screen. The star balance lives in GameController.stars and is
 * written back to the "stars" key after each purchase.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class ShopHandler : MonoBehaviour

{
	/// <summary>
	/// Bought flags: 1 means owned, 0 means not. They are static, so they keep their values across
	/// scene loads in the same run. Ball1B starts at 1 and is not read back from PlayerPrefs in
	/// Start, so ball 1 counts as owned from the start.
	/// </summary>
	public static int Ball1B = 1;
	public static int Ball2B;
	public static int Ball3B;
	public static int Ball4B;
	public static int Ball5B;
	public static int Ball6B;
	public static int Ball7B;
	public static int Ball8B;
	/// <summary>
	/// Selected flags: 1 marks the chosen ball. The select branches clear all eight through resets
	/// before setting one, so those paths leave at most one flag set. These flags drive
	/// updateButtons, while the "BallNSelect" keys drive checkActive.
	/// </summary>
	public static int Ball1S;
	public static int Ball2S;
	public static int Ball3S;
	public static int Ball4S;
	public static int Ball5S;
	public static int Ball6S; 
	public static int Ball7S;
	public static int Ball8S;

	/// <summary>
	/// UI buttons for balls 1–8, colored by the handlers. The color tells the player whether a ball
	/// is owned and whether it is in use.
	/// </summary>
	public Button Ball1;
	public Button Ball2;
	public Button Ball3;
	public Button Ball4;
	public Button Ball5;
	public Button Ball6;
	public Button Ball7;
	public Button Ball8;


	//noise makers
	public AudioClip unlockClip;
	public AudioClip selectClip;
	public AudioClip errorClip;
	/// <summary>
	/// One source plays every clip. Assigning a new clip and calling Play cuts off whatever sound
	/// was still playing.
	/// </summary>
	public AudioSource audiosrc;

	//other text
	public Text startext;
	/// <summary>
	/// Not-enough-stars message. It is hidden in Start, shown when a purchase fails, and hidden
	/// again by erroralarm.
	/// </summary>
	public Text staralarm;


	/// <summary>
	/// Coroutine started after a failed purchase. It waits two seconds of scaled game time and then
	/// hides the alarm text.
	/// </summary>
	public IEnumerator erroralarm()
	{
		yield return new WaitForSeconds (2f);
		staralarm.enabled = false;
	}

	//noises
	void playerror()
	{
		audiosrc.clip = errorClip;
		audiosrc.Play();
	}
	void playUnlock() 
	{
		audiosrc.clip = unlockClip;
		audiosrc.Play ();
	} 
	void playSelect() 
	{
		audiosrc.clip = selectClip;
		audiosrc.Play ();
	} 

	// Use this for initialization
	void Start ()
	{
		// Hides the alarm at scene start so it only appears after a failed purchase.
		staralarm.enabled = false;
		// A key that was never saved reads as 0, so on a fresh install balls 2–8 start as not
		// owned.
		Ball2B = PlayerPrefs.GetInt ("Ball2Bought");
		Ball3B = PlayerPrefs.GetInt ("Ball3Bought");
		Ball4B = PlayerPrefs.GetInt ("Ball4Bought");
		Ball5B = PlayerPrefs.GetInt ("Ball5Bought");
		Ball6B = PlayerPrefs.GetInt ("Ball6Bought");
		Ball7B = PlayerPrefs.GetInt ("Ball7Bought");
		Ball8B = PlayerPrefs.GetInt ("Ball8Bought");

		// When no ball 2–8 is stored as selected, ball 1 becomes the default choice and is saved.
		// The static Ball1S is set as well, so updateButtons paints ball 1 green.
		if (PlayerPrefs.GetInt ("Ball2Select") == 0 && PlayerPrefs.GetInt ("Ball3Select") == 0 && PlayerPrefs.GetInt ("Ball4Select") == 0 
			&& PlayerPrefs.GetInt ("Ball5Select") == 0 && PlayerPrefs.GetInt ("Ball6Select") == 0 && PlayerPrefs.GetInt ("Ball7Select") == 0 && PlayerPrefs.GetInt ("Ball8Select") == 0) 
		{
			Ball1S = 1;
			PlayerPrefs.SetInt ("Ball1Select", Ball1S);
		}

		// updateButtons runs before checkActive. updateButtons colors from the static flags and
		// paints owned balls white. checkActive then paints green any ball whose saved Select key
		// is 1, which covers a choice stored in PlayerPrefs but not yet loaded into the static
		// Ball2S–Ball8S.
		updateButtons ();
		checkActive ();


	}

	/// <summary>
	/// Paints red every ball whose "BallNBought" key reads 0. A missing key counts as 0, so a ball
	/// whose key was never written shows red here even if its static flag is 1.
	/// </summary>
	public void checkBought ()
	{
		if (PlayerPrefs.GetInt ("Ball1Bought") == 0) 
		{
			Ball1.image.color = Color.red;
		}
		if (PlayerPrefs.GetInt ("Ball2Bought") == 0) 
		{
			Ball2.image.color = Color.red;
		}
		if (PlayerPrefs.GetInt ("Ball3Bought") == 0) 
		{
			Ball3.image.color = Color.red;
		}
		if (PlayerPrefs.GetInt ("Ball4Bought") == 0) 
		{
			Ball4.image.color = Color.red;
		}
		if (PlayerPrefs.GetInt ("Ball5Bought") == 0) 
		{
			Ball5.image.color = Color.red;
		}
		if (PlayerPrefs.GetInt ("Ball6Bought") == 0) 
		{
			Ball6.image.color = Color.red;
		}
		if (PlayerPrefs.GetInt ("Ball7Bought") == 0) 
		{
			Ball7.image.color = Color.red;
		}
		if (PlayerPrefs.GetInt ("Ball8Bought") == 0) 
		{
			Ball8.image.color = Color.red;
		}


	}

	/// <summary>
	/// Paints green each ball whose saved Select key equals 1, using PlayerPrefs rather than the
	/// static flags. It only sets green, so the colors of the other buttons stay as they were.
	/// </summary>
	public void checkActive ()
	{
		if (PlayerPrefs.GetInt ("Ball1Select") == 1) 
		{
			Ball1.image.color = Color.green;
		} 
		if (PlayerPrefs.GetInt ("Ball2Select") == 1) 
		{
			Ball2.image.color = Color.green;
		} 
		if (PlayerPrefs.GetInt ("Ball3Select") == 1) 
		{
			Ball3.image.color = Color.green;
		} 
		if (PlayerPrefs.GetInt ("Ball4Select") == 1) 
		{
			Ball4.image.color = Color.green;

		} 
		if (PlayerPrefs.GetInt ("Ball5Select") == 1) 
		{
			Ball5.image.color = Color.green;

		} 
		if (PlayerPrefs.GetInt ("Ball6Select") == 1) 
		{
			Ball6.image.color = Color.green;

		} 
		if (PlayerPrefs.GetInt ("Ball7Select") == 1) 
		{
			Ball7.image.color = Color.green;

		} 
		if (PlayerPrefs.GetInt ("Ball8Select") == 1) 
		{
			Ball8.image.color = Color.green;

		} 

	}
	// Update is called once per frame
	void Update ()
	{
		
	}

	/// <summary>
	/// Clears only the static selection flags. The PlayerPrefs Select keys are left alone, and each
	/// select branch writes them itself.
	/// </summary>
	public void resets()
	{
		Ball1S = 0;
		Ball2S = 0;
		Ball3S = 0;
		Ball4S = 0;
		Ball5S = 0;
		Ball6S = 0;
		Ball7S = 0;
		Ball8S = 0;
	}

	/// <summary>
	/// Button handler for ball 1. If the ball is not owned, it is unlocked without checking or
	/// spending stars. If it is owned, it becomes the only selected ball.
	/// </summary>
	public void BuyBall1 ()
	{
		if (Ball1B == 0) 
		{			
			playUnlock ();
			Ball1B = 1;
			PlayerPrefs.SetInt ("Ball1Bought", Ball1B);

			updateButtons();

		} 

		else 
		{
			// Selection path: it clears every flag, marks ball 1, saves it as the only Select key
			// set to 1, and paints ball 1 green and the rest white. The following updateButtons
			// call then turns any ball that is not owned back to red.
			resets();
			Ball1S = 1;
			playSelect ();
			PlayerPrefs.SetInt ("Ball1Select", Ball1S);
			PlayerPrefs.SetInt ("Ball2Select", 0);
			PlayerPrefs.SetInt ("Ball3Select", 0);
			PlayerPrefs.SetInt ("Ball4Select", 0);
			PlayerPrefs.SetInt ("Ball5Select", 0);
			PlayerPrefs.SetInt ("Ball6Select", 0);
			PlayerPrefs.SetInt ("Ball7Select", 0);
			PlayerPrefs.SetInt ("Ball8Select", 0);
			Ball1.image.color = Color.green;
			Ball2.image.color = Color.white;
			Ball3.image.color = Color.white;
			Ball4.image.color = Color.white;
			Ball5.image.color = Color.white;
			Ball6.image.color = Color.white;
			Ball7.image.color = Color.white;
			Ball8.image.color = Color.white;

			updateButtons();
		}
	}

	/// <summary>
	/// Same pattern as BuyBall1 for ball 2: it unlocks for free, or selects the ball once it is
	/// owned.
	/// </summary>
	public void BuyBall2 ()
	{
		if (Ball2B == 0) 
		{			
			playUnlock ();
			Ball2B = 1;
			PlayerPrefs.SetInt ("Ball2Bought", Ball2B);

			updateButtons();
		} 

		else 
		{
			resets();
			Ball2S = 1;
			playSelect ();
			PlayerPrefs.SetInt ("Ball1Select", 0);
			PlayerPrefs.SetInt ("Ball2Select", Ball2S);
			PlayerPrefs.SetInt ("Ball3Select", 0);
			PlayerPrefs.SetInt ("Ball4Select", 0);
			PlayerPrefs.SetInt ("Ball5Select", 0);
			PlayerPrefs.SetInt ("Ball6Select", 0);
			PlayerPrefs.SetInt ("Ball7Select", 0);
			PlayerPrefs.SetInt ("Ball8Select", 0);
			Ball1.image.color = Color.white;
			Ball2.image.color = Color.green;
			Ball3.image.color = Color.white;
			Ball4.image.color = Color.white;
			Ball5.image.color = Color.white;
			Ball6.image.color = Color.white;
			Ball7.image.color = Color.white;
			Ball8.image.color = Color.white;
			updateButtons();
		}
	}


	/// <summary>
	/// Handler for ball 3, which costs 20 stars. If the ball is not owned, it tries the purchase.
	/// If it is owned, it selects the ball and deselects all the others.
	/// </summary>
	public void BuyBall3 ()
	{
		if (Ball3B == 0) 
		{
			// The check is >= so an exact balance is enough. For example, with 20 stars the
			// purchase goes through and leaves 0; with 19 it fails.
			if (GameController.stars >= 20) 
			{
				// Order inside a purchase: deduct the stars, show the new balance, save it under
				// "stars", then mark the ball as owned and save that too. With 25 stars the label
				// then reads "5".
				GameController.stars -= 20;
				startext.text = "" + GameController.stars;
				PlayerPrefs.SetInt ("stars", GameController.stars);
				playUnlock ();

				Ball3B = 1;
				PlayerPrefs.SetInt ("Ball3Bought", Ball3B);

				updateButtons();
			} 

			else 
			{
				// Failed purchase: it plays the error sound, shows the alarm and starts the
				// coroutine that hides it two seconds later. Nothing else changes.
				playerror ();
				staralarm.enabled = true;
				StartCoroutine (erroralarm ());
			}
		} 

		else 
		{
			// Same selection steps as BuyBall1, here with ball 3 marked. Playing the sound before
			// or after resets makes no difference.
			playSelect ();
			resets ();
			Ball3S = 1;
			PlayerPrefs.SetInt ("Ball1Select", 0);
			PlayerPrefs.SetInt ("Ball2Select", 0);
			PlayerPrefs.SetInt ("Ball3Select", Ball3S);
			PlayerPrefs.SetInt ("Ball4Select", 0);
			PlayerPrefs.SetInt ("Ball5Select", 0);
			PlayerPrefs.SetInt ("Ball6Select", 0);
			PlayerPrefs.SetInt ("Ball7Select", 0);
			PlayerPrefs.SetInt ("Ball8Select", 0);
			Ball1.image.color = Color.white;
			Ball2.image.color = Color.white;
			Ball3.image.color = Color.green;
			Ball4.image.color = Color.white;
			Ball5.image.color = Color.white;
			Ball6.image.color = Color.white;
			Ball7.image.color = Color.white;
			Ball8.image.color = Color.white;
			updateButtons();
		}


	}
	/// <summary>
	/// Ball 4 follows BuyBall3 exactly: it costs 20 stars, and once owned the handler selects it.
	/// </summary>
	public void BuyBall4 ()
	{
		if (Ball4B == 0) 
		{
			if (GameController.stars >= 20) 
			{
				GameController.stars -= 20;
				startext.text = "" + GameController.stars;
				PlayerPrefs.SetInt ("stars", GameController.stars);
				playUnlock ();

				Ball4B = 1;
				PlayerPrefs.SetInt ("Ball4Bought", Ball4B);

				updateButtons();
			} 

			else 
			{
				playerror ();
				staralarm.enabled = true;
				StartCoroutine (erroralarm ());
			}
		} 

		else 
		{
			playSelect ();
			resets ();
			Ball4S = 1;
			PlayerPrefs.SetInt ("Ball1Select", 0);
			PlayerPrefs.SetInt ("Ball2Select", 0);
			PlayerPrefs.SetInt ("Ball3Select", 0);
			PlayerPrefs.SetInt ("Ball4Select", Ball4S);
			PlayerPrefs.SetInt ("Ball5Select", 0);
			PlayerPrefs.SetInt ("Ball6Select", 0);
			PlayerPrefs.SetInt ("Ball7Select", 0);
			PlayerPrefs.SetInt ("Ball8Select", 0);
			Ball1.image.color = Color.white;
			Ball2.image.color = Color.white;
			Ball3.image.color = Color.white;
			Ball4.image.color = Color.green;
			Ball5.image.color = Color.white;
			Ball6.image.color = Color.white;
			Ball7.image.color = Color.white;
			Ball8.image.color = Color.white;
			updateButtons();
		}


	}

	/// <summary>
	/// Ball 5 follows BuyBall3 exactly: it costs 20 stars, and once owned the handler selects it.
	/// </summary>
	public void BuyBall5 ()
	{
		if (Ball5B == 0) 
		{
			if (GameController.stars >= 20) 
			{
				GameController.stars -= 20;
				startext.text = "" + GameController.stars;
				PlayerPrefs.SetInt ("stars", GameController.stars);
				playUnlock ();

				Ball5B = 1;
				PlayerPrefs.SetInt ("Ball5Bought", Ball5B);
				updateButtons();
			} 

			else 
			{
				playerror ();
				staralarm.enabled = true;
				StartCoroutine (erroralarm ());
			}
		} 

		else 
		{
			playSelect ();
			resets ();
			Ball5S = 1;
			PlayerPrefs.SetInt ("Ball1Select", 0);
			PlayerPrefs.SetInt ("Ball2Select", 0);
			PlayerPrefs.SetInt ("Ball3Select", 0);
			PlayerPrefs.SetInt ("Ball4Select", 0);
			PlayerPrefs.SetInt ("Ball5Select", Ball5S);
			PlayerPrefs.SetInt ("Ball6Select", 0);
			PlayerPrefs.SetInt ("Ball7Select", 0);
			PlayerPrefs.SetInt ("Ball8Select", 0);
			Ball1.image.color = Color.white;
			Ball2.image.color = Color.white;
			Ball3.image.color = Color.white;
			Ball4.image.color = Color.white;
			Ball5.image.color = Color.green;
			Ball6.image.color = Color.white;
			Ball7.image.color = Color.white;
			Ball8.image.color = Color.white;
			updateButtons();
		}


	}

	/// <summary>
	/// Ball 6 uses the same purchase and selection steps as BuyBall3 but costs 30 stars.
	/// </summary>
	public void BuyBall6 ()
	{
		if (Ball6B == 0) 
		{
			// For example, with 25 stars this fails and shows the alarm, while BuyBall3 would
			// succeed with the same balance.
			if (GameController.stars >= 30) 
			{
				GameController.stars -= 30;
				startext.text = "" + GameController.stars;
				PlayerPrefs.SetInt ("stars", GameController.stars);
				playUnlock ();

				Ball6B = 1;
				PlayerPrefs.SetInt ("Ball6Bought", Ball6B);

				updateButtons();
			} 

			else 
			{
				playerror ();
				staralarm.enabled = true;
				StartCoroutine (erroralarm ());
			}
		} 

		else 
		{
			playSelect ();
			resets ();
			Ball6S = 1;
			PlayerPrefs.SetInt ("Ball1Select", 0);
			PlayerPrefs.SetInt ("Ball2Select", 0);
			PlayerPrefs.SetInt ("Ball3Select", 0);
			PlayerPrefs.SetInt ("Ball4Select", 0);
			PlayerPrefs.SetInt ("Ball5Select", 0);
			PlayerPrefs.SetInt ("Ball6Select", Ball6S);
			PlayerPrefs.SetInt ("Ball7Select", 0);
			PlayerPrefs.SetInt ("Ball8Select", 0);
			Ball1.image.color = Color.white;
			Ball2.image.color = Color.white;
			Ball3.image.color = Color.white;
			Ball4.image.color = Color.white;
			Ball5.image.color = Color.white;
			Ball6.image.color = Color.green;
			Ball7.image.color = Color.white;
			Ball8.image.color = Color.white;
			updateButtons();
		}


	}

	/// <summary>
	/// Ball 7 uses the same steps as BuyBall6, also at 30 stars.
	/// </summary>
	public void BuyBall7 ()
	{
		if (Ball7B == 0) 
		{
			if (GameController.stars >= 30) 
			{
				GameController.stars -= 30;
				startext.text = "" + GameController.stars;
				PlayerPrefs.SetInt ("stars", GameController.stars);
				playUnlock ();

				Ball7B = 1;
				PlayerPrefs.SetInt ("Ball7Bought", Ball7B);

				updateButtons();
			} 

			else 
			{
				playerror ();
				staralarm.enabled = true;
				StartCoroutine (erroralarm ());
			}
		} 

		else 
		{
			playSelect ();
			resets ();
			Ball7S = 1;
			PlayerPrefs.SetInt ("Ball1Select", 0);
			PlayerPrefs.SetInt ("Ball2Select", 0);
			PlayerPrefs.SetInt ("Ball3Select", 0);
			PlayerPrefs.SetInt ("Ball4Select", 0);
			PlayerPrefs.SetInt ("Ball5Select", 0);
			PlayerPrefs.SetInt ("Ball6Select", 0);
			PlayerPrefs.SetInt ("Ball7Select", Ball7S);
			PlayerPrefs.SetInt ("Ball8Select", 0);
			Ball1.image.color = Color.white;
			Ball2.image.color = Color.white;
			Ball3.image.color = Color.white;
			Ball4.image.color = Color.white;
			Ball5.image.color = Color.white;
			Ball6.image.color = Color.white;
			Ball7.image.color = Color.green;
			Ball8.image.color = Color.white;
			updateButtons();
		}
			
	}

	/// <summary>
	/// Ball 8 uses the same steps as BuyBall6, also at 30 stars.
	/// </summary>
	public void BuyBall8 ()
	{
		if (Ball8B == 0) 
		{
			if (GameController.stars >= 30) 
			{
				GameController.stars -= 30;
				startext.text = "" + GameController.stars;
				PlayerPrefs.SetInt ("stars", GameController.stars);
				playUnlock ();

				Ball8B = 1;
				PlayerPrefs.SetInt ("Ball8Bought", Ball8B);

				updateButtons();
			} 

			else 
			{
				playerror ();
				staralarm.enabled = true;
				StartCoroutine (erroralarm ());
			}
		} 

		else 
		{
			playSelect ();
			resets ();
			Ball8S = 1;
			PlayerPrefs.SetInt ("Ball1Select", 0);
			PlayerPrefs.SetInt ("Ball2Select", 0);
			PlayerPrefs.SetInt ("Ball3Select", 0);
			PlayerPrefs.SetInt ("Ball4Select", 0);
			PlayerPrefs.SetInt ("Ball5Select", 0);
			PlayerPrefs.SetInt ("Ball6Select", 0);
			PlayerPrefs.SetInt ("Ball7Select", 0);
			// In this branch the ball is owned, so the value saved under "Ball8Select" is the
			// value Ball8B holds, which is 1 in every path the code sets.
			PlayerPrefs.SetInt ("Ball8Select", Ball8B);
			Ball1.image.color = Color.white;
			Ball2.image.color = Color.white;
			Ball3.image.color = Color.white;
			Ball4.image.color = Color.white;
			Ball5.image.color = Color.white;
			Ball6.image.color = Color.white;
			Ball7.image.color = Color.white;
			Ball8.image.color = Color.green;
			updateButtons();
		}
			
	}

	/// <summary>
	/// Recolors all eight buttons from the static flags by running one block per ball, in order
	/// from 1 to 8. Each block follows three rules. A ball that is not owned turns red. A selected
	/// ball turns green and every other owned ball turns white. Any other ball turns white.
	/// </summary>
	public void updateButtons() 
	{
		// Ownership is checked before selection, so a ball that is not owned shows red even if its
		// selected flag is 1.
		if (Ball1B == 0) 
		{
			Ball1.image.color = Color.red;
		}

		else if (Ball1S == 1) 
		{
			Ball1.image.color = Color.green;

			// Balls that are not owned are skipped here, so their red stays.
			if (Ball2B == 1) 
			{
				Ball2.image.color = Color.white;
			}
			if (Ball3B == 1) 
			{
				Ball3.image.color = Color.white;
			}
			if (Ball4B == 1) 
			{
				Ball4.image.color = Color.white;
			}
			if (Ball5B == 1) 
			{
				Ball5.image.color = Color.white;
			}
			if (Ball6B == 1) 
			{
				Ball6.image.color = Color.white;
			}
			if (Ball7B == 1) 
			{
				Ball7.image.color = Color.white;
			}
			if (Ball8B == 1) 
			{
				Ball8.image.color = Color.white;
			}
		}
	
		else 
		{
			Ball1.image.color = Color.white;
		}

		// Later blocks can overwrite colors that earlier blocks set. If more than one selected
		// flag were 1, the highest-numbered selected ball would end green, because its block
		// whitens all the others.
		if (Ball2B == 0) 
		{
			Ball2.image.color = Color.red;
		}

		else if (Ball2S == 1) 
		{
			Ball2.image.color = Color.green;
			if (Ball1B == 1) 
			{
				Ball1.image.color = Color.white;
			}
			if (Ball3B == 1) 
			{
				Ball3.image.color = Color.white;
			}
			if (Ball4B == 1) 
			{
				Ball4.image.color = Color.white;
			}
			if (Ball5B == 1) 
			{
				Ball5.image.color = Color.white;
			}
			if (Ball6B == 1) 
			{
				Ball6.image.color = Color.white;
			}
			if (Ball7B == 1) 
			{
				Ball7.image.color = Color.white;
			}
			if (Ball8B == 1) 
			{
				Ball8.image.color = Color.white;
			}
		} 

		else 
		{
			Ball2.image.color = Color.white;
		}

		if (Ball3B == 0) 
		{
			Ball3.image.color = Color.red;
		}

		else if (Ball3S == 1) 
		{
			Ball3.image.color = Color.green;

			if (Ball2B == 1) 
			{
				Ball2.image.color = Color.white;
			}
			if (Ball1B == 1) 
			{
				Ball1.image.color = Color.white;
			}
			if (Ball4B == 1) 
			{
				Ball4.image.color = Color.white;
			}
			if (Ball5B == 1) 
			{
				Ball5.image.color = Color.white;
			}
			if (Ball6B == 1) 
			{
				Ball6.image.color = Color.white;
			}
			if (Ball7B == 1) 
			{
				Ball7.image.color = Color.white;
			}
			if (Ball8B == 1) 
			{
				Ball8.image.color = Color.white;
			}
		} 

		else 
		{
			Ball3.image.color = Color.white;
		}

		if (Ball4B == 0) 
		{
			Ball4.image.color = Color.red;
		}

		else if (Ball4S == 1) 
		{
			// From ball 4 onward, each block whitens the other owned balls first and turns its own
			// ball green last. The result is the same as in blocks 1–3.
			if (Ball2B == 1) 
			{
				Ball2.image.color = Color.white;
			}
			if (Ball1B == 1) 
			{
				Ball1.image.color = Color.white;
			}
			if (Ball3B == 1) 
			{
				Ball3.image.color = Color.white;
			}
			if (Ball5B == 1) 
			{
				Ball5.image.color = Color.white;
			}
			if (Ball6B == 1) 
			{
				Ball6.image.color = Color.white;
			}
			if (Ball7B == 1) 
			{
				Ball7.image.color = Color.white;
			}
			if (Ball8B == 1) 
			{
				Ball8.image.color = Color.white;
			}
			Ball4.image.color = Color.green;
		} 
	
		else 
		{
			Ball4.image.color = Color.white;
		}

		if (Ball5B == 0) 
		{
			Ball5.image.color = Color.red;
		}

		else if (Ball5S == 1) 
		{
			if (Ball2B == 1) 
			{
				Ball2.image.color = Color.white;
			}
			if (Ball1B == 1) 
			{
				Ball1.image.color = Color.white;
			}
			if (Ball4B == 1) 
			{
				Ball4.image.color = Color.white;
			}
			if (Ball3B == 1) 
			{
				Ball3.image.color = Color.white;
			}
			if (Ball6B == 1) 
			{
				Ball6.image.color = Color.white;
			}
			if (Ball7B == 1) 
			{
				Ball7.image.color = Color.white;
			}
			if (Ball8B == 1) 
			{
				Ball8.image.color = Color.white;
			}
			Ball5.image.color = Color.green;
		} 
		else 
		{
			Ball5.image.color = Color.white;
		}
		if (Ball6B == 0) 
		{
			Ball6.image.color = Color.red;
		}
		else if (Ball6S == 1) 
		{
			if (Ball2B == 1) 
			{
				Ball2.image.color = Color.white;
			}
			if (Ball1B == 1) 
			{
				Ball1.image.color = Color.white;;
			}
			if (Ball4B == 1) 
			{
				Ball4.image.color = Color.white;
			}
			if (Ball5B == 1) 
			{
				Ball5.image.color = Color.white;
			}
			if (Ball3B == 1) 
			{
				Ball3.image.color = Color.white;
			}
			if (Ball7B == 1) 
			{
				Ball7.image.color = Color.white;
			}
			if (Ball8B == 1) 
			{
				Ball8.image.color = Color.white;
			}
			Ball6.image.color = Color.green;
		} 

		else 
		{
			Ball6.image.color = Color.white;
		}

		if (Ball7B == 0) 
		{
			Ball7.image.color = Color.red;
		}

		else if (Ball7S == 1) 
		{
			if (Ball2B == 1) 
			{
				Ball2.image.color = Color.white;
			}
			if (Ball1B == 1) 
			{
				Ball1.image.color = Color.white;;
			}
			if (Ball4B == 1) 
			{
				Ball4.image.color = Color.white;
			}
			if (Ball5B == 1) 
			{
				Ball5.image.color = Color.white;
			}
			if (Ball6B == 1) 
			{
				Ball6.image.color = Color.white;
			}
			if (Ball3B == 1) 
			{
				Ball3.image.color = Color.white;
			}
			if (Ball8B == 1) 
			{
				Ball8.image.color = Color.white;
			}
			Ball7.image.color = Color.green;
		} 
		else 
		{
			Ball7.image.color = Color.white;
		}


		// Worked example: Ball1B=1, Ball2B=0, Ball3B=1, Ball3S=1, balls 4–8 not owned. Block 1
		// makes ball 1 white, block 2 makes ball 2 red, and block 3 makes ball 3 green. Blocks 4–8
		// make balls 4–8 red.
		if (Ball8B == 0) 
		{
			Ball8.image.color = Color.red;
		}

		else if (Ball8S == 1) 
		{
			if (Ball2B == 1) 
			{
				Ball2.image.color = Color.white;
			}
			if (Ball1B == 1) 
			{
				Ball1.image.color = Color.white;
			}
			if (Ball4B == 1) 
			{
				Ball4.image.color = Color.white;
			}
			if (Ball5B == 1) 
			{
				Ball5.image.color = Color.white;
			}
			if (Ball6B == 1) 
			{
				Ball6.image.color = Color.white;
			}
			if (Ball7B == 1) 
			{
				Ball7.image.color = Color.white;
			}
			if (Ball3B == 1) 
			{
				Ball3.image.color = Color.white;
			}
			Ball8.image.color = Color.green;
		} 

		else 
		{
			Ball8.image.color = Color.white;
		}
	}

}
