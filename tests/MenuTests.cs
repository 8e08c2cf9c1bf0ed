/*
 * Drive the menu through the text commands given to Game.Command (click, type, press, wait, mouse,
 * ad) after Run.NewStart, then read named UI components and PlayerPrefs to check names, the ball
 * shop, ad rewards and screen animations. Calling NewStart again with the same prefs file acts as
 * a relaunch, so the second half of a test checks what was saved. The two helpers turn a button's
 * Image color and the Stars text into strings for comparison.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// In the shop checks below, 00FF00 marks the selected ball, FFFFFF a bought one and FF0000 one
    /// not yet bought, as the assertions after each press show.
    /// </summary>
    static string Color(string button) => Run.Find<Image>(button).color.ToString();
    static string Stars => Run.Find<Text>("Stars").text;

    [Fact]
    public void ANewPlayerMustEnterANameBeforePlaying()
    {
        string prefs = Run.Prefs();
        Run.NewStart(prefs);
        // An empty prefs file has no username, so the name panel is sent down at start, and the
        // click that follows must leave PlayerInfo in place while no name is saved.
        Assert.Equal("sDOWN", Run.Find<Animator>("EnterName").trigger);
        Game.Command("click");
        Assert.NotNull(GameObject.Find("PlayerInfo"));

        Game.Command("type Alice");
        Game.Command("press NameOK");
        // The typed name is saved in lower case, so the capitalised name typed above is stored and
        // shown as alice.
        Assert.Equal("alice", PlayerPrefs.GetString("username"));
        Assert.Equal("alice", Run.Find<Text>("Username").text);
        Assert.Equal("sUP", Run.Find<Animator>("EnterName").trigger);
        Game.Command("click");
        Assert.Null(GameObject.Find("PlayerInfo"));

        // With the same prefs path the saved name is found, so the panel gets no trigger at all
        // rather than sUP.
        Run.NewStart(prefs);
        Assert.Null(Run.Find<Animator>("EnterName").trigger);
        Assert.Equal("alice", Run.Find<Text>("Username").text);
    }

    /// <summary>
    /// One case per refusal: under three characters, a space, and a word the game turns away; the
    /// alarm text is compared exactly, character for character.
    /// </summary>
    [Theory]
    [InlineData("ab", "Enter a name with atleast 3 characters")]
    [InlineData("a b c", "No Spaces")]
    [InlineData("Badass", "Please choose an appropriate name")]
    public void ABadNameIsRefusedAndNotSaved(string name, string message)
    {
        Run.NewStart(Run.Prefs());
        Game.Command("type " + name);
        Game.Command("press NameOK");
        Assert.Equal(message, Run.Find<Text>("NameAlarm").text);
        Assert.False(PlayerPrefs.HasKey("username"));
        Assert.Equal("sDOWN", Run.Find<Animator>("EnterName").trigger);
    }

    [Fact]
    public void TheShopSellsSelectsAndRemembersBalls()
    {
        // There is no stars key here, so the 10 shown is the game's default balance; tut=1 skips
        // the tutorial.
        string prefs = Run.Prefs("username=sam\ntut=1\n");
        Run.NewStart(prefs);
        Game.Command("press Shop");
        Assert.Equal("10", Stars);
        Assert.Equal("00FF00", Color("Ball1"));
        Assert.All(Enumerable.Range(2, 7), i => Assert.Equal("FF0000", Color("Ball" + i)));
        // Ball3 costs 20 (30 stars drop to 10 below), so with 10 the press plays the error clip
        // and shows StarAlarm, which is hidden again within 2.1 seconds.
        Game.Command("press Ball3");
        Assert.Equal("error", Run.Find<AudioSource>("BallShop").played.name);
        Assert.True(Run.Find<Text>("StarAlarm").enabled);
        Game.Command("wait 2.1");
        Assert.False(Run.Find<Text>("StarAlarm").enabled);
        Game.Command("press Ball2");
        Assert.Equal("FFFFFF", Color("Ball2"));

        // Setting the static gives 30 stars without saving them; the relaunch still shows 10
        // because the purchase that follows saves the new balance.
        GameController.stars = 30;
        Game.Command("press Ball3");
        Assert.Equal("10", Stars);
        Assert.Equal("FFFFFF", Color("Ball3"));
        // A second press on an owned ball selects it: Ball3 turns green, the earlier selection
        // goes back to white, and the unbought Ball4 stays red.
        Game.Command("press Ball3");
        Assert.Equal("00FF00", Color("Ball3"));
        Assert.Equal(new[] { "FFFFFF", "FFFFFF", "FF0000" }, new[] { "Ball1", "Ball2", "Ball4" }.Select(Color));
        Assert.Equal(1, PlayerPrefs.GetInt("Ball3Select"));
        Game.Command("press ShopBack");
        Assert.Equal("ball3", Run.Find<SpriteRenderer>("BallIcon").sprite.name);
        // The click starts play, and one frame later every spawned ball carries the chosen sprite.
        Game.Command("click");
        Engine.Frame();
        Assert.All(Run.Tagged("Ball"), b => Assert.Equal("ball3", b.GetComponent<SpriteRenderer>().sprite.name));

        // On relaunch the balance, the icon and which balls are bought and selected all come back
        // from the prefs file.
        Run.NewStart(prefs);
        Assert.Equal("10", Stars);
        Assert.Equal("ball3", Run.Find<SpriteRenderer>("BallIcon").sprite.name);
        Assert.Equal(new[] { "FFFFFF", "FFFFFF", "00FF00", "FF0000" }, new[] { "Ball1", "Ball2", "Ball3", "Ball4" }.Select(Color));
    }

    /// <summary>
    /// Each row is ball, starting stars, stars left: Ball5 costs 20 and Ball6 30, so both empty the
    /// balance, while Ball8 costs more than 29 and leaves it unchanged with the error clip.
    /// </summary>
    [Theory]
    [InlineData("Ball5", 20, 0)]
    [InlineData("Ball6", 30, 0)]
    [InlineData("Ball8", 29, 29)]
    public void BallsCostTheirPriceOrSoundTheError(string ball, int stars, int left)
    {
        Run.NewStart(Run.Prefs("username=sam\nstars=" + stars + "\n"));
        Game.Command("press " + ball);
        Assert.Equal(left, GameController.stars);
        // The default is the starting count, so a refused purchase that saves nothing still
        // compares equal to left.
        Assert.Equal(left, PlayerPrefs.GetInt("stars", stars));
        Assert.Equal(left == stars ? "error" : "unlock", Run.Find<AudioSource>("BallShop").played.name);
        Assert.Equal(left == stars ? 0 : 1, PlayerPrefs.GetInt(ball + "Bought"));
    }

    [Fact]
    public void AFinishedAdEarnsTenStarsAndAFailedOneShowsTheError()
    {
        // The player starts with 10 stars: the finished ad raises them to 20, and the skipped one
        // in the second pass adds nothing. The ad stub hands over its result a frame after the
        // press, so the wait lets it arrive.
        string prefs = Run.Prefs("username=sam\n");
        Run.NewStart(prefs);
        foreach (string result in new[] { "finished", "skipped" })
        {
            Game.Command("ad " + result);
            Game.Command("press EarnStars");
            Game.Command("wait 1.1");
            Assert.Equal("20", Stars);
        }
        // The relaunch shows that the reward was saved.
        Run.NewStart(prefs);
        Assert.Equal("20", Stars);

        Game.Command("ad failed");
        Game.Command("press EarnStars");
        // While AdError shows, this click on the field leaves PlayerInfo in place; after the
        // two-second wait hides the error, the same click starts play.
        Game.Command("mouse 540 900");
        Game.Command("click");
        Assert.True(Run.Find<Text>("AdError").enabled);
        Assert.NotNull(GameObject.Find("PlayerInfo"));
        Game.Command("wait 2");
        Assert.False(Run.Find<Text>("AdError").enabled);
        Game.Command("click");
        Assert.Null(GameObject.Find("PlayerInfo"));
    }

    [Fact]
    public void TheHighscoreScreenSlidesSoundSwitchesAndRateOpensTheStore()
    {
        // The saved highscore of 42 is shown in the Highscore text before any press.
        Run.NewStart(Run.Prefs("username=sam\nhighscore=42\n"));
        Assert.Equal("42", Run.Find<Text>("Highscore").text);
        Game.Command("press Highscores");
        // Both screens get the same trigger: down to open the list, up to close it.
        Assert.Equal(new[] { "sDOWN", "sDOWN" }, new[] { "MainScreen", "HighscoreScreen" }.Select(n => Run.Find<Animator>(n).trigger));
        Game.Command("press HighscoresBack");
        Assert.Equal(new[] { "sUP", "sUP" }, new[] { "MainScreen", "HighscoreScreen" }.Select(n => Run.Find<Animator>(n).trigger));

        AudioSource buttons = Run.Find<AudioSource>("UI");
        // Sound swaps the button sprite between soundOff and soundOn, and even while it shows
        // soundOff, played still records the clip each button chose: back for Highscores, click
        // for Shop.
        Game.Command("press Sound");
        Assert.Equal("soundOff", Run.Find<Image>("Sound").sprite.name);
        Game.Command("press Highscores");
        Assert.Equal("back", buttons.played.name);
        Game.Command("press Sound");
        Assert.Equal("soundOn", Run.Find<Image>("Sound").sprite.name);
        Game.Command("press Shop");
        Assert.Equal("click", buttons.played.name);

        // Run.Output swaps Console.Out only for the press, so the assertion sees exactly the one
        // line the Rate button writes, ending in the platform's newline.
        Assert.Equal("open URL https://play.google.com/store/apps/details?id=com.AlneDex.EndlessBallz" + Environment.NewLine,
            Run.Output(() => Game.Command("press Rate")));
    }

    [Fact]
    public void TheScreensMovingPartsMove()
    {
        // Each pass checks the hand, the star icon and the MainScreen alpha against formulas of
        // Time.time. At Time.time 0.5 these give hand y = -3 + 1/2 + 0.5 = -2, star z = 10 degrees
        // and alpha 1 - |0.5 - 1| = 0.5; at 1.5 they give y = -3, z = 30 and alpha 0.5.
        Run.NewStart(Run.Prefs("username=sam\ntut=1\n"));
        Transform hand = GameObject.Find("Hand").transform, star = GameObject.Find("StarIcon").transform;
        CanvasGroup blink = Run.Find<CanvasGroup>("MainScreen");
        foreach (string wait in new[] { "wait 0.5", "wait 1" })
        {
            Game.Command(wait);
            Assert.Equal(-3 + MathF.Sin(Time.time * MathF.PI) / 2 + 0.5f, hand.position.y, 3);
            Assert.Equal(20 * Time.time, star.eulerAngles.z, 3);
            Assert.Equal(1 - MathF.Abs(Time.time % 2 - 1), blink.alpha, 3);
        }

        Vector3 background = GameObject.Find("Background").transform.localScale;
        // The background scale is 19.2 / 10.24 = 1.875 on x, and y must equal it exactly.
        Assert.Equal(19.2f / 10.24f, background.x, 3);
        Assert.Equal(background.x, background.y);
        LineRenderer dotted = Run.Find<LineRenderer>("DottedLine");
        Assert.Equal(new Vector3(5.4f, -5.5f), dotted.points[1]);
        Assert.Equal(10, dotted.material.mainTextureScale.x);

        // Tips leaves the menu open; the click after the pointer move starts play, and one frame
        // later the first box's text renders on the Particle sorting layer, order 1.
        Game.Command("press Tips");
        Assert.NotNull(GameObject.Find("PlayerInfo"));
        Game.Command("mouse 540 900");
        Game.Command("click");
        Engine.Frame();
        MeshRenderer text = Run.Tagged("Box")[0].GetComponentInChildren<MeshRenderer>();
        Assert.Equal(("Particle", 1), (text.sortingLayerName, text.sortingOrder));

        // The box's particle prefab must outlive 0.9 s and be gone by 1.1 s. The checks use ==
        // rather than Assert.Null because Unity's Object overloads ==, so a destroyed object
        // compares equal to null while the reference itself is still set.
        Box box = Run.Tagged("Box")[0].GetComponent<Box>();
        GameObject particle = UnityEngine.Object.Instantiate(box.particle, new Vector3(), Quaternion.identity).gameObject;
        Game.Command("wait 0.9");
        Assert.True(particle != null);
        Game.Command("wait 0.2");
        Assert.True(particle == null);
    }
}
