/*
 * Drives one projectile ball. When it spawns, it takes its sprite from the scene's BallIcon
 * object, colours itself by the shared doubleDmg flag, and picks launch force and spacing from
 * GameController.totalBalls. In fixed steps it fires once toward the mouse when the shared static
 * flags allow it, then holds back other balls through waitingForNext until its delay ends. Hitting
 * a Box-tagged object lowers that Box's Health and starts its hit animation and colour fade. Each
 * ball destroys itself ten seconds after its Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class BallController : MonoBehaviour
{
    [SerializeField]
    private float shootSpeed = 1050f;

    public Vector3 mousePos;
    public CircleCollider2D colliderr;
    public bool shot;
    public float nextBallSpeed = 0.1f;

    public GameObject FrenzyText;


    /// <summary>
    /// Shared by all balls: true from a launch until that ball's nextBall delay ends, so only one
    /// ball can fire per delay window.
    /// </summary>
    public static bool waitingForNext;
    /// <summary>
    /// Starts true so no ball fires at first; pausee clears it 0.05 s after being started.
    /// </summary>
    static public bool pause = true;

    Rigidbody2D rb;


    /// <summary>
    /// Static, so each frenzy banner spawns at most once across all balls while its flag stays
    /// true.
    /// </summary>
    public static bool FrenzyShown;
    public static bool Frenzy2Shown;

    public static bool doubleDmg;
    private float starttime;

    public BallController BollPrefab;

    public GameObject BallIcon;

    void checkBallIcon()
    {
        BallIcon = GameObject.Find("BallIcon");
        // Each selection key that reads 1 copies the BallIcon sprite onto this ball; unset keys
        // read 0 and are skipped.
        if (PlayerPrefs.GetInt("Ball1Select") == 1)
        {
            GetComponent<SpriteRenderer>().sprite = BallIcon.GetComponent<SpriteRenderer>().sprite;
        }
        if (PlayerPrefs.GetInt("Ball2Select") == 1)
        {
            GetComponent<SpriteRenderer>().sprite = BallIcon.GetComponent<SpriteRenderer>().sprite;
        }
        if (PlayerPrefs.GetInt("Ball3Select") == 1)
        {
            GetComponent<SpriteRenderer>().sprite = BallIcon.GetComponent<SpriteRenderer>().sprite;
        }
        if (PlayerPrefs.GetInt("Ball4Select") == 1)
        {
            GetComponent<SpriteRenderer>().sprite = BallIcon.GetComponent<SpriteRenderer>().sprite;
        }
        if (PlayerPrefs.GetInt("Ball5Select") == 1)
        {
            GetComponent<SpriteRenderer>().sprite = BallIcon.GetComponent<SpriteRenderer>().sprite;
        }
        if (PlayerPrefs.GetInt("Ball6Select") == 1)
        {
            GetComponent<SpriteRenderer>().sprite = BallIcon.GetComponent<SpriteRenderer>().sprite;
        }
        if (PlayerPrefs.GetInt("Ball7Select") == 1)
        {
            GetComponent<SpriteRenderer>().sprite = BallIcon.GetComponent<SpriteRenderer>().sprite;
        }
        if (PlayerPrefs.GetInt("Ball8Select") == 1)
        {
            GetComponent<SpriteRenderer>().sprite = BallIcon.GetComponent<SpriteRenderer>().sprite;
        }
    }
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Box")
        {
            // Double damage takes 2, so a box at 1 health drops to -1; Box treats any value at or
            // below 0 as destroyed.
            if (doubleDmg)
            {
                collision.gameObject.GetComponent<Box>().Health -= 2;
            }
            else
            {
                collision.gameObject.GetComponent<Box>().Health--;
            }
            // Score rises by one per hit, whatever the damage.
            GameController.score++;
            collision.gameObject.GetComponent<Animator>().SetTrigger("Anim");
            StartCoroutine(collision.gameObject.GetComponent<Box>().lerpColors());
        }
    }


    void Start()
    {
        checkBallIcon();

        starttime = Time.timeSinceLevelLoad;
        if (doubleDmg)
        {
            SpriteRenderer spriteRenderer = GetComponent<SpriteRenderer>();
            TrailRenderer trailRenderer = GetComponent<TrailRenderer>();
            spriteRenderer.color = new Color32(228, 58, 58, 255);
            trailRenderer.endColor = new Color32(228, 58, 58, 255);
            trailRenderer.startColor = new Color32(200, 30, 30, 255);
            trailRenderer.time = 0.08f;

        }
        else
        {
            SpriteRenderer spriteRenderer = GetComponent<SpriteRenderer>();
            TrailRenderer trailRenderer = GetComponent<TrailRenderer>();
            spriteRenderer.color = new Color32(255, 255, 255, 255);
            trailRenderer.endColor = new Color32(173, 173, 173, 255);
            trailRenderer.startColor = new Color32(173, 173, 173, 255);
            trailRenderer.time = 0.05f;
        }
        colliderr = GetComponent<CircleCollider2D>();
        rb = GetComponent<Rigidbody2D>();

        // The tiers are checked in order, so at 21 or more balls the second overwrites the first:
        // totalBalls 22 ends with force 1300 and a 0.035 s gap, and if neither banner was shown
        // yet, both spawn in this Start.
        if (GameController.totalBalls >= 15)
        {
            shootSpeed = 1150f;
            nextBallSpeed = 0.075f;
            if (FrenzyShown == false)
            {
                Instantiate(FrenzyText, new Vector3(FrenzyText.transform.position.x, FrenzyText.transform.position.y, FrenzyText.transform.position.z), Quaternion.identity);
                FrenzyShown = true;
            }
        }
        if (GameController.totalBalls >= 21)
        {
            shootSpeed = 1300f;
            nextBallSpeed = 0.035f;
            if (Frenzy2Shown == false)
            {
                Instantiate(FrenzyText, new Vector3(FrenzyText.transform.position.x, FrenzyText.transform.position.y, FrenzyText.transform.position.z), Quaternion.identity);
                Frenzy2Shown = true;
            }
        }
        
    }

    public IEnumerator nextBall()
    {
        yield return new WaitForSeconds(nextBallSpeed);
        waitingForNext = false;
    }
    public IEnumerator pausee()
    {
        yield return new WaitForSeconds(0.05f);
        pause = false;
    }
    private void FixedUpdate()
    {
        float currentTimeAlive = Time.timeSinceLevelLoad - starttime;
        // Age is measured from starttime, so a ball is removed after 10 s of level time whether or
        // not it was fired.
        if (currentTimeAlive > 10 && this.gameObject != null)
        {
            Destroy(this.gameObject);
        }
        // A new coroutine starts every fixed step; whichever finishes first sets the shared pause
        // flag to false.
        StartCoroutine(pausee());
        if (!GameOverBottom.waitingOnReplay && !GameOverBottom.waitingForReset)
        {
            if (!pause && !shot && !waitingForNext)
            {
                mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

                // Zeroing z keeps the aim vector in the 2D plane, so the camera's depth does not
                // shrink the normalized x and y.
                mousePos.z = 0;
                shot = true;

                // The unit aim direction times shootSpeed gives the force, which is added in the
                // body's local frame.
                rb.AddRelativeForce(((mousePos - transform.position).normalized * shootSpeed));
                waitingForNext = true;
                StartCoroutine(nextBall());
            }
        }
    }
}
