/*
 * Runs the main menu. A tap on the main screen starts play, menu buttons slide the shop, highscore
 * and name-entry panels in and out through Animator triggers, and rewarded ads grant stars. The
 * static inShop flag works with TestOver.isOver and gameStart to gate the tap-to-start check in
 * Update, so the panel openers set inShop true and the back methods clear it. Start loads the
 * username, highscore and stars from PlayerPrefs into static fields and resets static flags on
 * several other classes before play begins.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class ui : MonoBehaviour
{
    /// <summary>
    /// Accumulated time scaled by speed, which drives the ping-pong fade of target in Update.
    /// </summary>
    private float _t;
    public float speed = 1.0f;
    public CanvasGroup target;
    /// <summary>
    /// Static so other scripts can read whether play has begun; Start resets it to false.
    /// </summary>
    public static bool gameStart;
    public GameObject gameStarted;
    public Text starText;
    public LineRenderer lr;
    public LineRenderer lr2;
    public GameObject title;
    public GameObject Hand;
    public GameObject DragInfo;
    public GameObject Earnstarsbutton;
    public GameObject SelectBallzbutton;
    public GameObject TipsButton;
    /// <summary>
    /// Static flag that is true while an overlay panel or ad is up; while it is set, the
    /// tap-to-start branch in Update does not run.
    /// </summary>
    public static bool inShop;

    public SpriteRenderer BallIcon;
    public GameObject mainScreen;
    public GameObject BallShop;


    public GameObject EnterName;
    /// <summary>
    /// Static; Start loads it from the "username" key, or backEnterName sets it.
    /// </summary>
    public static string playerName;
    public InputField inputNameText;
    public GameObject highscorescreen;
    public GameObject PlayerInfo;
    public Text usernameShowMain;
    public Text highscoreText;
    public Text nameAlarm;

    public AudioSource audioButton;
    public AudioClip backClick;
    public AudioClip buttonClick;

    /// <summary>
    /// Each entry is tested as a substring of the lowercased name, so a name containing one
    /// anywhere is refused.
    /// </summary>
    public string[] badwords = new string[]{"fuck","anus","arsehole","ass","cunt","dick","vagina","penis","nigger","nigga","nigg","bastard","fuck","bitch","crap","frigger","shit","whore","skank","thot","pussy"};
    public GameObject tutorial;
    public SpriteRenderer redZoneRender;

    public Image Ball1;
    public Image Ball2;
    public Image Ball3;
    public Image Ball4;
    public Image Ball5;
    public Image Ball6;
    public Image Ball7;
    public Image Ball8;
    public bool soundenable = true;
    public Button soundButton;
    public Sprite soundOffButton;
    public Sprite soundOnButton;

    public void RateMe()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.AlneDex.EndlessBallz");
    }

    public Text adError;

    /// <summary>
    /// Clears inShop one second after an ad result, which keeps taps in that second from starting
    /// the game.
    /// </summary>
    public IEnumerator adWait()
    {
        yield return new WaitForSeconds(1);
        inShop = false;
    }


    /// <summary>
    /// Hides the ad error text after two seconds and also clears inShop.
    /// </summary>
    public IEnumerator erroralarm()
    {
        yield return new WaitForSeconds(2);
        adError.enabled = false;
        inShop = false;
    }

    /// <summary>
    /// Show returns before the ad ends; the result arrives later in HandleShowResult, which
    /// releases inShop through adWait.
    /// </summary>
    public void ShowRewardedVideo()
    {
        ShowOptions showOptions = new ShowOptions();
        showOptions.resultCallback = HandleShowResult;
        Advertisement.Show("rewardedVideo", showOptions);
        inShop = true;
    }

    /// <summary>
    /// Every branch starts adWait, so inShop is released whatever the result. Only a finished video
    /// adds 10 stars, e.g. 10 stored stars become 20, written to the label and the "stars" key.
    /// </summary>
    void HandleShowResult(ShowResult result)
    {
        if(result == ShowResult.Finished)
        {
            Debug.Log("Video completed - Offer a reward to the player");
            GameController.stars = GameController.stars + 10;
            starText.text = "" + GameController.stars;
            PlayerPrefs.SetInt("stars",GameController.stars);
            StartCoroutine(adWait());

        } else if(result == ShowResult.Skipped)
        {
            Debug.LogWarning("Video was skipped - Do NOT reward the player");
            StartCoroutine(adWait());

        } else if(result == ShowResult.Failed)
        {
            Debug.LogError("Video failed to show");
            adError.enabled = true;
            StartCoroutine(erroralarm());
            StartCoroutine(adWait());
        }else
        {
            StartCoroutine(adWait());
        }
    }

    /// <summary>
    /// Toggles sound by enabling or disabling the shared button AudioSource; soundenable is not
    /// written to PlayerPrefs.
    /// </summary>
    public void soundSwitch()
    {
        if (soundenable == true)
        {
            soundButton.image.sprite = soundOffButton;
            soundenable = false;
            audioButton.enabled = false;
        }else
         {
            soundButton.image.sprite = soundOnButton;
            soundenable = true;
            audioButton.enabled = true;
        }
    }

    /// <summary>
    /// Both click helpers swap the clip on the one shared AudioSource before playing, so a new
    /// click restarts it with the new clip.
    /// </summary>
    void playBackClick()
    {
        audioButton.clip = backClick;
        audioButton.Play();
    }

     void playButtonClick()
    {
        audioButton.clip = buttonClick;
        audioButton.Play();
    }

    /// <summary>
    /// Checks the eight keys in order and keeps the last one equal to 1, e.g. with Ball2Select and
    /// Ball5Select both 1 the icon shows Ball5's sprite; if none is 1 the icon keeps its sprite.
    /// </summary>
    public void checkCurrentBall()
    {
         if(PlayerPrefs.GetInt("Ball1Select") == 1 )
        {
            BallIcon.sprite = Ball1.sprite;  
        }
         if(PlayerPrefs.GetInt("Ball2Select") == 1 )
        {
            BallIcon.sprite = Ball2.sprite;  
        }
         if(PlayerPrefs.GetInt("Ball3Select") == 1 )
        {
            BallIcon.sprite = Ball3.sprite;  
        }
         if(PlayerPrefs.GetInt("Ball4Select") == 1 )
        {
            BallIcon.sprite = Ball4.sprite;  
        }
         if(PlayerPrefs.GetInt("Ball5Select") == 1 )
        {
            BallIcon.sprite = Ball5.sprite;  
        }
         if(PlayerPrefs.GetInt("Ball6Select") == 1 )
        {
            BallIcon.sprite = Ball6.sprite;  
        }
         if(PlayerPrefs.GetInt("Ball7Select") == 1 )
        {
            BallIcon.sprite = Ball7.sprite;  
        }
         if(PlayerPrefs.GetInt("Ball8Select") == 1 )
        {
            BallIcon.sprite = Ball8.sprite;  
        }
    }



    /// <summary>
    /// Start calls this when no username is stored; inShop stays true until backEnterName accepts a
    /// name.
    /// </summary>
    public void showEnterName()
    {
        EnterName.GetComponent<Animator>().SetTrigger("sDOWN");
        inShop = true;
    }

    /// <summary>
    /// Lowercases the field first, so the stored name is lowercase and the word check ignores case.
    /// A banned substring returns at once, then a length under 3 is refused, then any space; e.g.
    /// "bo" gets the length message and "big bob" the space message.
    /// </summary>
    public void backEnterName()
    {
        inputNameText.text = inputNameText.text.ToLower();
        foreach (string badword in badwords)
        {
            if(inputNameText.text.Contains(badword))
            {
            nameAlarm.text = "Please choose an appropriate name";
            return;
            }
        }

        if(inputNameText.text.Length < 3 )
        {
            nameAlarm.text = "Enter a name with atleast 3 characters";
        }else if(inputNameText.text.Contains(" "))
        {
            nameAlarm.text = "No Spaces";
        }else
        {
        playBackClick();
        playerName = inputNameText.text;
        PlayerPrefs.SetString("username",playerName);
        // Clearing isOver and inShop lets the tap-to-start check in Update run again.
        TestOver.isOver = false;
        inShop = false;
        EnterName.GetComponent<Animator>().SetTrigger("sUP");
        usernameShowMain.text = playerName;
        }

    }

    /// <summary>
    /// Slides the main screen and highscore panel down together; backHighScore sends both up and
    /// clears inShop.
    /// </summary>
    public void showHighscore()
    {
        playButtonClick();
        inShop = true;
        mainScreen.GetComponent<Animator>().SetTrigger("sDOWN");
         highscorescreen.GetComponent<Animator>().SetTrigger("sDOWN");
    }

    public void backHighScore()
    {
        playBackClick();
        TestOver.isOver = false;
        inShop = false;
        mainScreen.GetComponent<Animator>().SetTrigger("sUP");
         highscorescreen.GetComponent<Animator>().SetTrigger("sUP");
    }

    /// <summary>
    /// Re-reads the selected ball after the shop closes, so the main-screen icon matches a choice
    /// made there.
    /// </summary>
    public void backShop()
    {
        playBackClick();
        TestOver.isOver = false;
        mainScreen.GetComponent<Animator>().SetTrigger("sUP");
        BallShop.GetComponent<Animator>().SetTrigger("sUP");
        inShop = false;
        checkCurrentBall();

    }

    public void showShop()
    {
        playButtonClick();
        inShop = true;
        mainScreen.GetComponent<Animator>().SetTrigger("sDOWN");
        BallShop.GetComponent<Animator>().SetTrigger("sDOWN");
    }
    /// <summary>
    /// Static fields keep their values across scene loads, so these assignments return the shared
    /// flags, score and ball count to a fresh-game state.
    /// </summary>
    private void Start()
    {
        checkCurrentBall();
        if(!PlayerPrefs.HasKey("username"))
        {
            showEnterName();
        }else
        {
            playerName = PlayerPrefs.GetString("username");
        }

        if(!PlayerPrefs.HasKey("highscore"))
        {
            GameController.highscore = 0;
        }else
        {
            GameController.highscore = PlayerPrefs.GetInt("highscore");
        }
        usernameShowMain.text = playerName;
        highscoreText.text = "" + GameController.highscore;
        // A player with no saved "stars" key starts with 10.
        GameController.stars = PlayerPrefs.GetInt("stars",10);
        starText.text = "" + GameController.stars;
        lr.enabled = false;
        lr2.enabled = false;
        adError.enabled = false;
        RedZone.redZone = false;
        GameOverBottom.waitingOnReplay = false;
        BallController.waitingForNext = false;
        BallController.pause = false;
        BallController.Frenzy2Shown = false;
        BallController.FrenzyShown = false;
        BallController.doubleDmg = false;
        gameStart = false;
        GameOverBottom.waitingForReset = false;
        SelectBallzbutton.GetComponent<Animator>().enabled = false;
        TipsButton.GetComponent<Animator>().enabled = false;
        DragInfo.GetComponent<Animator>().enabled = false;
        GameController.totalBalls = 10;
        GameController.score = 0;
        RPB.RPBShow = false;
    }

    /// <summary>
    /// First-run path: after 3 seconds it plays the HAND animation, hides the red zone, starts the
    /// game and writes the "tut" key so later runs skip the tutorial.
    /// </summary>
    public IEnumerator showTut()
    {
        yield return new WaitForSeconds(3);
        tutorial.GetComponent<Animator>().SetTrigger("HAND");
        redZoneRender.enabled = false;
        gameStart = true;
        gameStarted.SetActive(true);
        PlayerPrefs.SetInt("tut",1);
    }
    private void Update()
    {


        // Runs on a press of the primary mouse button only while no panel is open, no game over is
        // pending and play has not started; setting gameStart then stops this branch from running
        // again.
        if(Input.GetMouseButtonDown(0) && TestOver.isOver == false && inShop == false && gameStart == false)
        {
            playButtonClick();
            PlayerInfo.SetActive(false);
            lr.enabled = true;
            lr2.enabled =true;
            DragInfo.GetComponent<Animator>().enabled = true;
            Earnstarsbutton.SetActive(false);
            SelectBallzbutton.GetComponent<Animator>().enabled = true;
            TipsButton.GetComponent<Animator>().enabled = true;
            title.GetComponent<Animator>().SetTrigger("Anim");
            Hand.SetActive(false);

            // Without the "tut" key, gameStart is set by showTut after its delay instead of here.
            if(!PlayerPrefs.HasKey("tut"))
            {
                tutorial.SetActive(true);
                redZoneRender.enabled = true;
                StartCoroutine(showTut()); 

            }else
            {
                gameStart = true;
                gameStarted.SetActive(true);
            }
        }



        // _t grows without bound; PingPong(_t, 1) folds it into 0..1 and back, e.g. _t = 1.3 gives
        // alpha 0.7, so target fades in and out every 2/speed seconds.
        _t += Time.deltaTime * speed;

        target.alpha = Mathf.PingPong(_t, 1);

    }
}
