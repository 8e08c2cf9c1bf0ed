/*
 * Represents a breakable block with integer health that sinks 0.015 units every fixed step while
 * ui.gameStart is true. Each frame, Update writes the health into the child TextMesh and calls
 * changeColorOfBox. That method tints the first SpriteRenderer by health band and, once health
 * reaches zero or below, spawns effects and rewards, plays a pop and destroys the block. Balls
 * lower Health through the property and then start lerpColors, which fades the tint when health
 * lands exactly on a band's upper edge. Flags pick the variant: circles award an extra ball, hexes
 * a star, and big squares and hexes destroy other boxes they touch.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Box : MonoBehaviour
{

    private int health;
    TextMesh healthText;

    /// <summary>
    /// Filled in Start from this object and its children; only element 0, the first renderer found,
    /// is ever recoloured.
    /// </summary>
    SpriteRenderer[] boxColor;

    public ParticleSystem particle;
    public ParticleSystem particle2;
    public ParticleSystem particle3;

    public GameObject BallPopup;

    public BallController ballPrefab;

    public bool isCircle;
    public bool isHex;

    public AudioSource audsrc;

    public AudioClip bubblepop;

    void playBubble()
    {
        // AudioManager is looked up on every pop, and the clip on its shared AudioSource is
        // replaced and replayed, so a new pop restarts any sound already playing there.
        audsrc = GameObject.Find("AudioManager").GetComponent<AudioSource>();
        audsrc.clip = bubblepop;
        audsrc.Play();
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        // Big squares and hexes destroy any Box-tagged object they touch outright, so that box
        // never reaches the health-zero path that spawns its effects and rewards.
        if ((isBigSquare) || (isHex))
        {
            if (collision.gameObject.tag == "Box")
            {
                Destroy(collision.gameObject);
            }
        }

    }

    // Start is called before the first frame update
    void Start()
    {
        healthText = GetComponentInChildren<TextMesh>();
        boxColor = GetComponentsInChildren<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        // Text and colour are refreshed every frame from health, so a change through Health shows
        // on the next Update.
        healthText.text = string.Empty + health;
        changeColorOfBox();
    }

    public float fadeInTime = 0.75f;
    public float fadeOutTime = 2f;
    public float fadeDelay = 3f;

    public bool isBigSquare;

    public IEnumerator lerpColors()
    {
        // Hexes and circles get no fade; big squares and plain boxes do.
        if ((!isHex) && (!isCircle))
        {
            // Each branch fades from the colour of the band above to the flat colour of the band
            // that the new health opens, matching the ranges in changeColorOfBox. Only exact
            // values fire: with double damage, a box going from 5 to 3 skips the 4 branch.
            if (health == 2)
            {
                // With fadeInTime 0.75 the loop runs for time 0.01, 0.11 … 0.71, eight frames, so
                // the blend goes from about 0.013 to 0.947 and never reaches 1; afterwards the
                // flat colour from changeColorOfBox takes over.
                for (float time = 0.01f; time < fadeInTime; time += 0.1f)
                {
                    // Once the box is destroyed this check fails, and the remaining iterations
                    // pass without yielding, ending the coroutine in that step.
                    if (this != null)
                    {
                        boxColor[0].color = Color.Lerp(new Color32(0, 191, 255, 255), new Color32(199, 255, 30, 255), time / fadeInTime);
                        // A coroutine that yields null resumes after Update, so this colour
                        // overrides the flat one changeColorOfBox set in the same frame.
                        yield return null;
                    }
                }
            }
            else if (health == 4)
            {
                for (float time = 0.01f; time < fadeInTime; time += 0.1f)
                {
                    if (this != null)
                    {
                        boxColor[0].color = Color.Lerp(new Color32(253, 193, 34, 255), new Color32(0, 191, 255, 255), time / fadeInTime);
                        yield return null;
                    }
                }
            }
            else if (health == 7)
            {
                for (float time = 0.01f; time < fadeInTime; time += 0.1f)
                {
                    if (this != null)
                    {
                        boxColor[0].color = Color.Lerp(new Color32(12, 255, 137, 255), new Color32(253, 193, 34, 255), time / fadeInTime);
                        yield return null;
                    }
                }
            }
            else if (health == 10)
            {
                for (float time = 0.01f; time < fadeInTime; time += 0.1f)
                {
                    if (this != null)
                    {
                        boxColor[0].color = Color.Lerp(new Color32(218, 13, 252, 255), new Color32(12, 255, 137, 255), time / fadeInTime);
                        yield return null;
                    }
                }
            }
            else if (health == 14)
            {
                for (float time = 0.01f; time < fadeInTime; time += 0.1f)
                {
                    if (this != null)
                    {
                        boxColor[0].color = Color.Lerp(new Color32(114, 75, 254, 255), new Color32(218, 13, 252, 255), time / fadeInTime);
                        yield return null;
                    }
                }
            }
            else if (health == 20)
            {
                for (float time = 0.01f; time < fadeInTime; time += 0.1f)
                {
                    if (this != null)
                    {
                        // Start and end colours are equal here, so the colour stays fixed through
                        // the fade's frames.
                        boxColor[0].color = Color.Lerp(new Color32(114, 75, 254, 255), new Color32(114, 75, 254, 255), time / fadeInTime);
                        yield return null;
                    }
                }
            }
            else if (health == 25)
            {
                for (float time = 0.01f; time < fadeInTime; time += 0.1f)
                {
                    if (this != null)
                    {
                        boxColor[0].color = Color.Lerp(new Color32(40, 159, 253, 255), new Color32(40, 159, 253, 255), time / fadeInTime);
                        yield return null;
                    }
                }
            }
            else if (health == 35)
            {
                for (float time = 0.01f; time < fadeInTime; time += 0.1f)
                {
                    if (this != null)
                    {
                        boxColor[0].color = Color.Lerp(new Color32(231, 135, 112, 255), new Color32(40, 159, 253, 255), time / fadeInTime);
                        yield return null;
                    }
                }
            }
            else if (health == 50)
            {
                for (float time = 0.01f; time < fadeInTime; time += 0.1f)
                {
                    if (this != null)
                    {
                        boxColor[0].color = Color.Lerp(new Color32(234, 28, 47, 255), new Color32(231, 135, 112, 255), time / fadeInTime);
                        yield return null;
                    }
                }
            }
        }
    }
    private void FixedUpdate()
    {
        if (ui.gameStart)
        {
            // Applied per fixed step, so the sinking speed follows the physics rate: at a 0.02 s
            // step it is 0.75 units per second.
            Vector3 followSpeed = new Vector3(0f, 0.015f, 0f);
            transform.position -= followSpeed;
        }
    }
    void changeColorOfBox()
    {
        // Double damage can take health below zero, so the test is at or below zero rather than
        // equal to zero.
        if (health <= 0)
        {
            // The circle check stands apart from the chain below, so a circle that is neither a
            // big square nor a hex also spawns the plain particle.
            if (isCircle)
            {
                Instantiate(BallPopup, transform.position, Quaternion.identity);
                // The new ball appears at the ball prefab's stored position, not at this box.
                Instantiate(ballPrefab, new Vector3(ballPrefab.transform.position.x, ballPrefab.transform.position.y, ballPrefab.transform.position.z), Quaternion.identity);
                GameController.totalBalls += 1;

            }
            if (isBigSquare == true)
            {
                Instantiate(particle2, transform.position, Quaternion.identity);

            }
            else if (isHex == true)
            {

                Instantiate(particle3, transform.position, Quaternion.identity);
                GameController.stars += 1;
                // The star total is written to PlayerPrefs on every hex break.
                PlayerPrefs.SetInt("stars", GameController.stars);
            }
            else
            {
                Instantiate(particle, transform.position, Quaternion.identity);
            }



            playBubble();
            // Destroy takes effect after this frame's updates; the band checks below still run in
            // this call, but none match health at or below zero.
            Destroy(this.gameObject);

        }

        // Bands run 1–2, 3–4, 5–7, 8–10, 11–14, 15–20, 21–25, 26–35, 36–50 and 51 up. Plain boxes
        // get one flat colour per band, big squares pulse between two colours, and hexes pulse
        // between the same pair in every band.
        if (health >= 1 && health <= 2)
        {
            if (isBigSquare == true)
            {

                // Mathf.PingPong(Time.time, 1) rises from 0 to 1 over one second and falls back
                // over the next, so the tint cycles every two seconds.
                boxColor[0].color = Color.Lerp(new Color32(0, 191, 255, 255), new Color32(199, 255, 30, 255), Mathf.PingPong(Time.time, 1));
            }
            else if (isHex == true)
            {
                boxColor[0].color = Color.Lerp(new Color32(242, 96, 111, 255), new Color32(242, 9, 32, 255), Mathf.PingPong(Time.time, 1));
            }
            else
            {
                boxColor[0].color = new Color32(199, 255, 30, 255);
            }

        }
        if (health >= 3 && health <= 4)
        {
            if (isBigSquare == true)
            {

                boxColor[0].color = Color.Lerp(new Color32(253, 193, 34, 255), new Color32(0, 191, 255, 255), Mathf.PingPong(Time.time, 1));
            }
            else if (isHex == true)
            {
                boxColor[0].color = Color.Lerp(new Color32(242, 96, 111, 255), new Color32(242, 9, 32, 255), Mathf.PingPong(Time.time, 1));
            }
            else
            {
                boxColor[0].color = new Color32(0, 191, 255, 255);
            }
        }
        if (health >= 5 && health <= 7)
        {
            if (isBigSquare == true)
            {

                boxColor[0].color = Color.Lerp(new Color32(12, 255, 137, 255), new Color32(253, 193, 34, 255), Mathf.PingPong(Time.time, 1));
            }
            else if (isHex == true)
            {
                boxColor[0].color = Color.Lerp(new Color32(242, 96, 111, 255), new Color32(242, 9, 32, 255), Mathf.PingPong(Time.time, 1));
            }
            else
            {
                boxColor[0].color = new Color32(253, 193, 34, 255);
            }
        }
        if (health >= 8 && health <= 10)
        {
            if (isBigSquare == true)
            {

                boxColor[0].color = Color.Lerp(new Color32(218, 13, 252, 255), new Color32(12, 255, 137, 255), Mathf.PingPong(Time.time, 1));
            }
            else if (isHex == true)
            {
                boxColor[0].color = Color.Lerp(new Color32(242, 96, 111, 255), new Color32(242, 9, 32, 255), Mathf.PingPong(Time.time, 1));
            }
            else
            {
                boxColor[0].color = new Color32(12, 255, 137, 255);
            }
        }
        if (health >= 11 && health <= 14)
        {
            if (isBigSquare == true)
            {
                boxColor[0].color = Color.Lerp(new Color32(114, 75, 254, 255), new Color32(218, 13, 252, 255), Mathf.PingPong(Time.time, 1));
            }
            else if (isHex == true)
            {
                boxColor[0].color = Color.Lerp(new Color32(242, 96, 111, 255), new Color32(242, 9, 32, 255), Mathf.PingPong(Time.time, 1));
            }
            else
            {
                boxColor[0].color = new Color32(218, 13, 252, 255);
            }
        }

        if (health >= 15 && health <= 20)
        {
            if (isBigSquare == true)
            {

                // From this band up, big squares pulse between the same pair of colours.
                boxColor[0].color = Color.Lerp(new Color32(40, 159, 253, 255), new Color32(114, 75, 254, 255), Mathf.PingPong(Time.time, 1));
            }
            else if (isHex == true)
            {
                boxColor[0].color = Color.Lerp(new Color32(242, 96, 111, 255), new Color32(242, 9, 32, 255), Mathf.PingPong(Time.time, 1));
            }
            else
            {
                boxColor[0].color = new Color32(114, 75, 254, 255);
            }
        }
        if (health >= 21 && health <= 25)
        {
            if (isBigSquare == true)
            {

                boxColor[0].color = Color.Lerp(new Color32(40, 159, 253, 255), new Color32(114, 75, 254, 255), Mathf.PingPong(Time.time, 1));
            }
            else if (isHex == true)
            {
                boxColor[0].color = Color.Lerp(new Color32(242, 96, 111, 255), new Color32(242, 9, 32, 255), Mathf.PingPong(Time.time, 1));
            }
            else
            {
                boxColor[0].color = new Color32(40, 159, 253, 255);
            }
        }

        if (health >= 26 && health <= 35)
        {
            if (isBigSquare == true)
            {
                boxColor[0].color = Color.Lerp(new Color32(40, 159, 253, 255), new Color32(114, 75, 254, 255), Mathf.PingPong(Time.time, 1));
            }
            else if (isHex == true)
            {
                boxColor[0].color = Color.Lerp(new Color32(242, 96, 111, 255), new Color32(242, 9, 32, 255), Mathf.PingPong(Time.time, 1));
            }
            else
            {
                boxColor[0].color = new Color32(248, 46, 126, 255);
            }
        }

        if (health >= 36 && health <= 50)
        {
            if (isBigSquare == true)
            {
                boxColor[0].color = Color.Lerp(new Color32(40, 159, 253, 255), new Color32(114, 75, 254, 255), Mathf.PingPong(Time.time, 1));
            }
            else if (isHex == true)
            {
                boxColor[0].color = Color.Lerp(new Color32(242, 96, 111, 255), new Color32(242, 9, 32, 255), Mathf.PingPong(Time.time, 1));
            }
            else
            {
                boxColor[0].color = new Color32(231, 135, 112, 255);
            }
        }

        if (health >= 51)
        {
            if (isBigSquare == true)
            {

                boxColor[0].color = Color.Lerp(new Color32(40, 159, 253, 255), new Color32(114, 75, 254, 255), Mathf.PingPong(Time.time, 1));
            }
            else if (isHex == true)
            {
                boxColor[0].color = Color.Lerp(new Color32(242, 96, 111, 255), new Color32(242, 9, 32, 255), Mathf.PingPong(Time.time, 1));
            }
            else
            {
                boxColor[0].color = new Color32(234, 28, 47, 255);
            }
        }
    }

    /// <summary>
    /// Reads and writes the raw value with no clamping; any int, including negatives, is stored and
    /// acted on at the next Update.
    /// </summary>
    public int Health
    {
        get
        {
            return health;
        }
        set
        {
            health = value;
        }
    }
}
