/*
 * Exercise the running game: each test starts a named player past the tutorial, mostly through
 * Run.Started, places boxes with a set health, moves the pointer and steps frames, then reads
 * statics of GameController, BallController and GameOverBottom alongside PlayerPrefs and scene
 * objects. Statics set here, such as totalBalls or doubleDmg, are put back by the next
 * Run.NewStart. Shot tells a moving ball from one waiting at the cannon, and Named counts scene
 * objects by name, which is how spawned clones such as Particle(Clone) are counted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayTests
{
    static Vector2 Velocity(GameObject ball) => ball.GetComponent<Rigidbody2D>().velocity;
    static bool Shot(GameObject ball) => Velocity(ball).x != 0 || Velocity(ball).y != 0;
    static int Named(string name) => Engine.scene.Count(g => g.name == name);

    [Fact]
    public void BallsFireOneAtATimeTowardThePointerAndFasterInAFrenzy()
    {
        Run.Started();
        Game.Command("mouse 1080 1368");
        Engine.Frame();
        // The pointer at pixel (1080, 1368) gives the aim (5.4, 11.58) normalized; the cannon line
        // starts at y -7.5 and its end lies 1.4 units along that aim.
        Vector3 toPointer = new Vector3(5.4f, 11.58f).normalized;
        List<Vector3> line = Run.Find<LineRenderer>("Cannon").points;
        Assert.Equal(-7.5f, line[0].y);
        Assert.Equal(0, ((Vector3)line[1] - line[0] - toPointer * 1.4f).magnitude, 3);

        var fired = new List<int>();
        // Each frame in which another ball starts moving is recorded, and the gaps between those
        // frames must all be 6, so balls leave one at a time, every sixth frame.
        for (int i = 0; i < 30; i++)
        {
            int before = Run.Tagged("Ball").Count(Shot);
            Engine.Frame();
            if (Run.Tagged("Ball").Count(Shot) > before) fired.Add(Engine.frame);
        }
        Assert.All(fired.Zip(fired.Skip(1), (a, b) => b - a), gap => Assert.Equal(6, gap));
        // Every moving ball heads the same way as the aim, checked on the x part of its direction.
        Assert.All(Run.Tagged("Ball").Where(Shot), b => Assert.Equal(0, ((Vector3)Velocity(b)).normalized.x - toPointer.x, 3));

        // With totalBalls at 15, two spawns bring up one frenzy text and a ball that flies at
        // speed 23; raising the count to 21 and spawning once more brings up a second text.
        GameController.totalBalls = 15;
        Run.Controller.spawnBall();
        Run.Controller.spawnBall();
        Engine.Frame();
        Assert.Equal(1, Named("FrenzyText(Clone)"));
        GameObject frenzyBall = Run.Tagged("Ball").Last();
        Run.Until(() => Shot(frenzyBall));
        Assert.Equal(23, ((Vector3)Velocity(frenzyBall)).magnitude, 3);
        GameController.totalBalls = 21;
        Run.Controller.spawnBall();
        Engine.Frame();
        Assert.Equal(2, Named("FrenzyText(Clone)"));
    }

    [Fact]
    public void ABallTakesHealthFromTheBoxItHitsUntilItBreaks()
    {
        Run.Started();
        // The pointer points up the middle, so balls from the cannon meet the box placed at (0,
        // -3).
        Game.Command("mouse 540 1700");
        GameController gc = Run.Controller;
        Box box = Run.Place(gc.BoxPrefab, 0, -3, 3);
        // The first hit takes one health, scores one point and fires the Anim trigger; the number
        // on the box changes a frame later.
        Run.Until(() => box.Health < 3);
        Assert.Equal(2, box.Health);
        Assert.Equal(1, GameController.score);
        Assert.Equal("Anim", box.GetComponent<Animator>().trigger);
        Engine.Frame();
        Assert.Equal("2", box.GetComponentInChildren<TextMesh>().text);
        // A box at (3, 0) with health 9, off the line of fire, has taken the color 0CFF89 within
        // 0.04 s of being placed.
        Box aside = Run.Place(gc.BoxPrefab, 3, 0, 9);
        Game.Command("wait 0.04");
        Assert.Equal("0CFF89", aside.GetComponent<SpriteRenderer>().color.ToString());
        // Breaking the box leaves one particle clone and plays the bubblepop clip.
        Run.Until(() => box == null);
        Assert.Equal(1, Named("Particle(Clone)"));
        Assert.Equal("bubblepop", Run.Find<AudioSource>("AudioManager").played.name);

        // With doubleDmg on, a new ball is colored E43A3A and one hit takes two health, 20 to 18;
        // the flag is then cleared and the box removed so the circle below is hit normally.
        BallController.doubleDmg = true;
        gc.spawnBall();
        Engine.Frame();
        Assert.Equal("E43A3A", Run.Tagged("Ball").Last().GetComponent<SpriteRenderer>().color.ToString());
        Box strong = Run.Place(gc.BoxPrefab, 0, -3, 20);
        Run.Until(() => strong.Health < 20);
        Assert.Equal(18, strong.Health);
        BallController.doubleDmg = false;
        UnityEngine.Object.Destroy(strong.gameObject);

        // Place sets only health, so the flag is set by hand. Breaking the circle raises
        // totalBalls from the starting 10 to 11, adds one ball to the scene and shows one
        // BallPopup.
        Box circle = Run.Place(gc.CirclePrefab, 0, -3, 1);
        circle.isCircle = true;
        int balls = Run.Tagged("Ball").Length;
        Run.Until(() => circle == null);
        Engine.Frame();
        Assert.Equal(11, GameController.totalBalls);
        Assert.Equal(balls + 1, Run.Tagged("Ball").Length);
        Assert.Equal(1, Named("BallPopup(Clone)"));

        // Breaking a hex adds one star to the starting 10 and saves the new count at once.
        Box hex = Run.Place(gc.HexPrefab, 0, -3, 1);
        hex.isHex = true;
        Run.Until(() => hex == null);
        Assert.Equal(11, GameController.stars);
        Assert.Equal(11, PlayerPrefs.GetInt("stars"));
    }

    [Fact]
    public void ABigSquareOrHexDestroysTheBoxItTouches()
    {
        Run.Started();
        // Each strong shape has a box 0.8 units above it; within one frame both boxes are gone,
        // while the shapes, at health 30, remain.
        Box bigSquare = Run.Place(Run.Controller.BigSquarePrefab, 3, -1, 30);
        bigSquare.isBigSquare = true;
        Box hex = Run.Place(Run.Controller.HexPrefab, -3, -1, 30);
        hex.isHex = true;
        Box[] touching = { Run.Place(Run.Controller.BoxPrefab, 3, -0.2f, 5), Run.Place(Run.Controller.BoxPrefab, -3, -0.2f, 5) };
        Engine.Frame();
        Assert.All(touching, box => Assert.True(box == null));
        Assert.True(bigSquare != null && hex != null);
    }

    [Fact]
    public void RowsComeEvery37SecondsAndFallOnlyWhileTheGameRuns()
    {
        Run.NewStart(Run.Prefs("username=tester\ntut=1\n"));
        // Before the click, the controller is reached through the ui component's gameStarted
        // object, and a box placed then stays at y 2 for a full second.
        Box still = Run.Place(Run.Find<ui>("UI").gameStarted.GetComponent<GameController>().BoxPrefab, 3, 2, 5);
        Game.Command("wait 1");
        Assert.Equal(2, still.transform.position.y);

        // After the click, boxes sink 0.015 per frame, and a new row, seen at y 7.4, arrives about
        // 3.7 s after the first running frame.
        Game.Command("click");
        Engine.Frame();
        float start = Time.time, y = still.transform.position.y;
        Engine.Frame();
        Assert.Equal(y - 0.015f, still.transform.position.y, 4);
        Run.Until(() => Run.Tagged("Box").Any(b => b.transform.position.y == 7.4f));
        Assert.Equal(3.7f, Time.time - start, 2);

        // Aiming up the middle lets the balls hit boxes, and the HUD texts must then match the
        // statics they show.
        Game.Command("mouse 540 1700");
        Game.Command("wait 2");
        Assert.True(GameController.score > 0);
        Assert.Equal("" + GameController.score, Run.Find<Text>("Score").text);
        Assert.Equal("" + GameController.stars, Run.Find<Text>("Stars").text);
        Assert.Equal("" + GameController.totalBalls, Run.Find<TextMesh>("BallCount").text);
    }

    [Fact]
    public void BallsLeavingTheFieldComeBackAtTheCannonAndLiveTenSeconds()
    {
        // The pointers aim up, down and at the left edge; each time the first fired ball is
        // removed, a still ball waits at the cannon at y -7.5, and the count stays 10.
        foreach (string pointer in new[] { "540 1700", "540 0", "0 960" })
        {
            Run.Started();
            Game.Command("mouse " + pointer);
            Engine.Frame();
            GameObject first = Run.Tagged("Ball").First(Shot);
            Run.Until(() => first == null);
            Assert.Equal(10, Run.Tagged("Ball").Length);
            Assert.Contains(Run.Tagged("Ball"), b => !Shot(b) && b.transform.position.y == -7.5f);
        }

        // While waitingOnReplay is set, a newly spawned ball is removed after 10 s: present at
        // 9.9, gone at 10.1.
        GameOverBottom.waitingOnReplay = true;
        Run.Controller.spawnBall();
        Engine.Frame();
        GameObject waiting = Run.Tagged("Ball").Last();
        Game.Command("wait 9.9");
        Assert.True(waiting != null);
        Game.Command("wait 0.2");
        Assert.True(waiting == null);
    }

    [Fact]
    public void ABoxInTheRedZoneShowsItForFourSeconds()
    {
        Run.Started();
        SpriteRenderer zone = Run.Find<SpriteRenderer>("RedZone");
        // A box at y -3.1 lights RedZone within 0.1 s, keeps it lit at 3.9 s and lets it go dark
        // by 4.1 s.
        Run.Place(Run.Controller.BoxPrefab, 3, -3.1f, 50);
        Game.Command("wait 0.1");
        Assert.True(zone.enabled);
        Game.Command("wait 3.8");
        Assert.True(zone.enabled);
        Game.Command("wait 0.2");
        Assert.False(zone.enabled);
    }

    [Fact]
    public void AFinishedContinueAdClearsTheBottomAndTheNextBoxThereEndsTheGame()
    {
        Run.Started("dan", "highscore=4\n");
        // A score of 5 beats the saved highscore of 4, so it must be saved when the game ends.
        GameController.score = 5;
        // The first box at the bottom opens the continue panel and stops the firing within a
        // second; low and high show which boxes the destroyer clears.
        Run.AtBottom();
        Box low = Run.Place(Run.Controller.BoxPrefab, 3, -2, 50);
        Box high = Run.Place(Run.Controller.BoxPrefab, 3, 3, 50);
        Game.Command("wait 0.04");
        Assert.Equal("gotocont", Run.Find<Animator>("ContinuePanel").trigger);
        Game.Command("wait 1");
        Assert.DoesNotContain(Run.Tagged("Ball"), Shot);

        // A skipped or failed ad does not continue: the loading bar keeps filling and no
        // BoxDestroyer appears.
        foreach (string failure in new[] { "skipped", "failed" })
        {
            Game.Command("ad " + failure);
            Game.Command("press Continue");
            float fill = Run.Find<Image>("LoadingBar").fillAmount;
            Game.Command("wait 0.2");
            Assert.True(Run.Find<Image>("LoadingBar").fillAmount > fill);
            Assert.Null(GameObject.Find("BoxDestroyer"));
        }

        // Only a finished ad brings a BoxDestroyer, for half a second; it removes the box at y -2
        // but not the one at y 3, and firing resumes.
        Game.Command("ad finished");
        Game.Command("press Continue");
        Engine.Frame();
        Assert.NotNull(GameObject.Find("BoxDestroyer"));
        Game.Command("wait 0.5");
        Assert.Null(GameObject.Find("BoxDestroyer"));
        Assert.True(low == null);
        Assert.True(high != null);
        Run.Until(() => Run.Tagged("Ball").Any(Shot));

        string output = Run.Output(() =>
        {
            // A second trip to the bottom after continuing ends the game: the lose clip plays, the
            // upload to the closed port in Run.leaderboard prints Error Uploading, and the ad is
            // shown once even though two boxes reach the bottom together.
            Run.AtBottom();
            Run.AtBottom();
            Game.Command("wait 0.1");
            Assert.Equal("lose", Run.Find<AudioSource>("AudioManager").played.name);
            Game.Command("wait 1");
        });
        Assert.Equal(5, PlayerPrefs.GetInt("highscore"));
        Assert.Contains("Error Uploading", output);
        Assert.Single(output.Split('\n'), line => line == "ad: video");
        Assert.Null(GameObject.Find("GameController"));
    }

    [Fact]
    public void AFullBarEndsTheGameAndKeepsTheBestScore()
    {
        string prefs = Run.Prefs("username=eve\ntut=1\n");
        // Two games share one prefs file: 9 is saved as the best, and the later 4 leaves both the
        // saved value and the Highscore text at 9.
        foreach (int score in new[] { 9, 4 })
        {
            Run.NewStart(prefs);
            Game.Command("click");
            Engine.Frame();
            GameController.score = score;
            Run.AtBottom();
            // Without a continue, the bar is full after about four seconds and the panel goes
            // back; one more second shows the ad and resets the score to 0.
            Game.Command("wait 4.1");
            Assert.Equal("backcont", Run.Find<Animator>("ContinuePanel").trigger);
            AudioSource audio = Run.Find<AudioSource>("AudioManager");
            Assert.Equal("lose", audio.played.name);
            audio.played = null;
            string output = Run.Output(() => Game.Command("wait 1"));
            Assert.Null(audio.played);   // the lose clip and the upload are not repeated when the wait ends
            Assert.Contains("ad: video", output);
            Assert.Equal(0, GameController.score);
            Assert.Equal(9, PlayerPrefs.GetInt("highscore"));
            Assert.Equal("9", Run.Find<Text>("Highscore").text);
        }
    }

    [Theory]
    [InlineData(0, 2, 10)]
    [InlineData(14, 5, 15)]
    [InlineData(15, 10, 20)]
    [InlineData(26, 20, 45)]
    [InlineData(27, 35, 55)]
    [InlineData(41, 40, 65)]
    [InlineData(100, 50, 90)]
    [InlineData(101, 0, 1)]
    public void BoxHealthRangesFollowTheBalls(int balls, int min, int max)
    {
        GameController.totalBalls = balls;
        // The private method is called through reflection on a GameController made with new. Each
        // row gives a ball count, the lowest health drawn and one past the highest, and 400 draws
        // are expected to reach both ends: with 14 balls health runs from 5 to 14, with 15 from 10
        // to 19, and past 100 it is always 0.
        MethodInfo health = typeof(GameController).GetMethod("DetermineBoxHealth", BindingFlags.Instance | BindingFlags.NonPublic);
        var seen = Enumerable.Range(0, 400).Select(_ => (int)health.Invoke(new GameController(), null)).ToList();
        Assert.Equal(min, seen.Min());
        Assert.Equal(max - 1, seen.Max());
    }
}
