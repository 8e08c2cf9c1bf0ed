// Builds the game's one scene in code, as the Unity scene holds it: every script on its object, its fields wired as the inspector would.
// World units: camera at the origin, 9.6 to the top edge; the cannon at (0, -7.5), the first box at (-4.2, 6).
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scene
{
    /// <summary>
    /// With no parent the object stays at the root; x and y default to the origin.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0)
    {
        var g = new GameObject(name);
        g.transform.parent = parent?.transform;
        g.transform.position = new Vector3(x, y);
        return g;
    }

    // A private [SerializeField] or a field named by a number, set as the inspector does.
    static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);

    /// <summary>
    /// Both sides of the bounds get size, so the background is a square 10.24 units wide; the
    /// default is 1 by 1.
    /// </summary>
    static Sprite Art(string name, float size = 1) => new Sprite { name = name, bounds = new Bounds { size = new Vector3(size, size) } };
    static AudioClip Clip(string name) => new AudioClip { name = name };

    static Text Label(string name, GameObject parent, string text = "")
    {
        var label = Obj(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// Every button gets an Image to draw with; testOver adds the TestOver that Game.Press sends
    /// the pointer enter to.
    /// </summary>
    static Button UIButton(string name, GameObject parent, Action onClick, bool testOver = false)
    {
        var g = Obj(name, parent);
        g.AddComponent<Image>();
        var button = g.AddComponent<Button>();
        button.onClick = onClick;
        if (testOver) g.AddComponent<TestOver>();
        return button;
    }

    /// <summary>
    /// A trigger box at the root, centred at (x, y), width by height units: the top edge at y 10.1,
    /// 1 high, spans 9.6 to 10.6, just above the camera's top at 9.6, and the side edges at x ±5.9,
    /// 1 wide, have their inner faces at ±5.4.
    /// </summary>
    static T Edge<T>(string name, float x, float y, float width, float height) where T : Component, new()
    {
        var g = Obj(name, null, x, y);
        var collider = g.AddComponent<BoxCollider2D>();
        collider.size = new Vector2(width, height);
        collider.isTrigger = true;
        return g.AddComponent<T>();
    }

    /// <summary>
    /// The ParticleSystem is added after Prefab, which only takes the object out of the scene list
    /// and so doesn't stop components being added.
    /// </summary>
    static ParticleSystem Particle(string name)
    {
        var g = Obj(name);
        g.AddComponent<ParticleSystemAutoDestroy>();
        Engine.Prefab(g);
        return g.AddComponent<ParticleSystem>();
    }

    /// <summary>
    /// A floating text prefab whose text is fixed here, "FRENZY!" or "+1".
    /// </summary>
    static GameObject Popup(string name, string text)
    {
        var g = Obj(name);
        g.AddComponent<TextMesh>().text = text;
        Engine.Prefab(g);
        return g;
    }

    public static void Build()
    {
        // With Screen's 1920 pixel height, size 9.6 makes a pixel 0.01 world units: the view spans
        // y -9.6 to 9.6 and, 1080 pixels wide, x -5.4 to 5.4.
        Obj("Main Camera").AddComponent<Camera>().orthographicSize = 9.6f;
        var background = Obj("Background");
        background.AddComponent<SpriteRenderer>().sprite = Art("background", 10.24f);
        background.AddComponent<Scaler>();
        var audioManager = Obj("AudioManager").AddComponent<AudioSource>();
        var loseClip = Clip("lose");
        var ballSprites = new List<Sprite>();
        // Index 0 is ball1, used for the ball prefab, the main-screen icon and the first shop
        // button.
        for (int i = 1; i <= 8; i++) ballSprites.Add(Art("ball" + i));

        // Prefabs
        var ballObj = Obj("Ball", null, 0, -7.5f);
        ballObj.tag = "Ball";
        var ball = ballObj.AddComponent<BallController>();
        ballObj.AddComponent<SpriteRenderer>().sprite = ballSprites[0];
        ballObj.AddComponent<TrailRenderer>();
        ballObj.AddComponent<CircleCollider2D>().radius = 0.25f;
        ballObj.AddComponent<Rigidbody2D>();
        ball.FrenzyText = Popup("FrenzyText", "FRENZY!");
        // The prefab's component refers to itself; the boxes, the edges and the GameController get
        // the same one as their ball prefab.
        ball.BollPrefab = ball;
        Engine.Prefab(ballObj);
        // Three particle prefabs, one set shared by all six box kinds.
        ParticleSystem particle = Particle("Particle"), particle2 = Particle("Particle2"), particle3 = Particle("Particle3");
        var ballPopup = Popup("BallPopup", "+1");
        var boxes = new Dictionary<string, Box>();
        // One box prefab per kind, kept under its kind name so the GameController's private fields
        // can be filled from it below: "Hex" goes into HexPrefab.
        foreach (string kind in new[] { "Box", "Tri", "Tri2", "Circle", "BigSquare", "Hex" })
        {
            // Every kind sits where the first box goes, and its Text child at the same spot.
            var g = Obj(kind, null, -4.2f, 6);
            g.tag = "Box";
            var box = boxes[kind] = g.AddComponent<Box>();
            g.AddComponent<SpriteRenderer>().sprite = Art(kind);
            var text = Obj("Text", g, -4.2f, 6);
            text.AddComponent<TextMesh>();
            text.AddComponent<MeshRenderer>();
            text.AddComponent<MeshRender>();
            g.AddComponent<Animator>();
            // A 1.3 by 1.3 square collider for every shape, circles and hexagons alike.
            g.AddComponent<BoxCollider2D>().size = new Vector2(1.3f, 1.3f);
            box.particle = particle;
            box.particle2 = particle2;
            box.particle3 = particle3;
            box.BallPopup = ballPopup;
            box.ballPrefab = ball;
            box.bubblepop = Clip("bubblepop");
            // Prefab recurses through children, so the Text child leaves the scene with its box.
            Engine.Prefab(g);
        }

        // The play field
        var cannon = Obj("Cannon", null, 0, -7.5f);
        cannon.AddComponent<CannonAim>();
        // The cannon's own LineRenderer is the aim line handed to ui as lr; the dotted line is a
        // second one on its own object.
        var aimLine = cannon.AddComponent<LineRenderer>();
        var dotted = Obj("DottedLine");
        var dottedLine = dotted.AddComponent<LineRenderer>();
        // The dotted line crosses the field at y -5.5 from x -5.4 to 5.4, the same line as the
        // GameOverBottom trigger built below.
        dotted.AddComponent<LineRendererDottedLIne>().positions = new List<Vector2> { new Vector2(-5.4f, -5.5f), new Vector2(5.4f, -5.5f) };
        var ballCount = Obj("BallCount", null, 0, -8.5f).AddComponent<TextMesh>();
        // Four triggers frame the field: one TopBoundry above it and three GameDone objects below
        // and at the sides, all given the ball prefab.
        Edge<TopBoundry>("TopBoundry", 0, 10.1f, 12.8f, 1).BollPrefab = ball;
        Edge<GameDone>("GameDone", 0, -10.1f, 12.8f, 1).BollPrefab = ball;
        Edge<GameDone>("GameDone", -5.9f, 0, 1, 21.2f).BollPrefab = ball;
        Edge<GameDone>("GameDone", 5.9f, 0, 1, 21.2f).BollPrefab = ball;
        // The red zone spans y -5.4 to -3.8 across 10.8 units; only its SpriteRenderer is kept,
        // for ui.
        var redZone = Edge<RedZone>("RedZone", 0, -4.6f, 10.8f, 1.6f).gameObject.AddComponent<SpriteRenderer>();
        // Covers y -9.6 to 0 but starts inactive, so it is neither woken nor tested for overlaps
        // until something activates it; RPB is given it below.
        var boxDestroyer = Edge<BoxDestroy>("BoxDestroyer", 0, -4.8f, 10.8f, 9.6f).gameObject;
        boxDestroyer.SetActive(false);
        var hs = Obj("Leaderboard").AddComponent<Highscores>();
        // LEADERBOARD_URL overrides the leaderboard's address; without it a local port is used.
        hs.webURL = Environment.GetEnvironmentVariable("LEADERBOARD_URL") ?? "http://127.0.0.1:5080/lb/";
        var adman = Obj("AdManager").AddComponent<AdManager>();
        var gameStarted = Obj("GameController");
        // Deactivated before the GameController is added, so Wake skips its Awake and Start until
        // ui.gameStarted is activated.
        gameStarted.SetActive(false);
        var gc = gameStarted.AddComponent<GameController>();
        // Fills BoxPrefab, TriPrefab, Tri2Prefab, CirclePrefab, BigSquarePrefab and HexPrefab by
        // reflection; a kind without a matching field makes the build fail.
        foreach (var pair in boxes) Set(gc, pair.Key + "Prefab", pair.Value);
        gc.BollPrefab = ball;
        gc.ballText = ballCount;
        Obj("StarIcon", null, 4.6f, 9).AddComponent<Rotate>();

        // The screens
        var uiObj = Obj("UI");
        var ui = uiObj.AddComponent<ui>();
        // One Stars label is shared by the GameController, the shop and ui.
        var stars = Label("Stars", uiObj);
        gc.starText = stars;
        gc.scoreText = Label("Score", uiObj);
        var main = Obj("MainScreen", uiObj);
        main.AddComponent<Animator>();
        ui.target = main.AddComponent<CanvasGroup>();
        ui.title = Obj("Title", main);
        ui.title.AddComponent<Animator>();
        ui.Hand = Obj("Hand", main, 0, -3);
        // The hand moves along y only; movementVector is private, so it is set by reflection.
        Set(ui.Hand.AddComponent<Oscillator>(), "movementVector", new Vector3(0, 1));
        ui.DragInfo = Obj("DragInfo", main);
        ui.DragInfo.AddComponent<Animator>();
        ui.PlayerInfo = Obj("PlayerInfo", main);
        ui.usernameShowMain = Label("Username", main);
        ui.highscoreText = Label("Highscore", main);
        var ballIcon = Obj("BallIcon", main).AddComponent<SpriteRenderer>();
        ballIcon.sprite = ballSprites[0];
        // Main-screen buttons get TestOver so a press sends them the pointer enter; the other
        // screens' buttons don't.
        UIButton("Name", main, ui.showEnterName, true);
        ui.SelectBallzbutton = UIButton("Shop", main, ui.showShop, true).gameObject;
        ui.SelectBallzbutton.AddComponent<Animator>();
        // Tips has no onClick, so pressing it only runs the pointer enter and the click frame.
        ui.TipsButton = UIButton("Tips", main, null, true).gameObject;
        ui.TipsButton.AddComponent<Animator>();
        UIButton("Highscores", main, ui.showHighscore, true);
        ui.Earnstarsbutton = UIButton("EarnStars", main, ui.ShowRewardedVideo, true).gameObject;
        ui.soundButton = UIButton("Sound", main, ui.soundSwitch, true);
        UIButton("Rate", main, ui.RateMe, true);

        ui.EnterName = Obj("EnterName", uiObj);
        ui.EnterName.AddComponent<Animator>();
        // The object the type command fills.
        ui.inputNameText = Obj("NameInput", ui.EnterName).AddComponent<InputField>();
        UIButton("NameOK", ui.EnterName, ui.backEnterName);
        ui.nameAlarm = Label("NameAlarm", ui.EnterName);

        ui.BallShop = Obj("BallShop", uiObj);
        ui.BallShop.AddComponent<Animator>();
        var shop = ui.BallShop.AddComponent<ShopHandler>();
        for (int i = 1; i <= 8; i++)
        {
            // Binds the shop's BuyBall1 to BuyBall8 by name; CreateDelegate throws
            // ArgumentException if one is missing, and nothing here catches it.
            var button = UIButton("Ball" + i, ui.BallShop, (Action)Delegate.CreateDelegate(typeof(Action), shop, "BuyBall" + i));
            // Button i shows ball sprite i, at index i - 1.
            button.image.sprite = ballSprites[i - 1];
            Set(shop, "Ball" + i, button);
            // The shop holds each button as Ball1 to Ball8 and ui holds the same button's Image
            // under the same name.
            Set(ui, "Ball" + i, button.image);
        }
        UIButton("ShopBack", ui.BallShop, ui.backShop);
        shop.startext = stars;
        shop.staralarm = Label("StarAlarm", ui.BallShop, "Not enough stars");
        shop.audiosrc = ui.BallShop.AddComponent<AudioSource>();
        shop.unlockClip = Clip("unlock");
        shop.selectClip = Clip("select");
        shop.errorClip = Clip("error");

        ui.highscorescreen = Obj("HighscoreScreen", uiObj);
        ui.highscorescreen.AddComponent<Animator>();
        hs.highscoreList = Label("HighscoreList", ui.highscorescreen);
        UIButton("HighscoresBack", ui.highscorescreen, ui.backHighScore);

        var continuePanel = Obj("ContinuePanel", uiObj);
        continuePanel.AddComponent<Animator>();
        var rpbObj = Obj("RPB", continuePanel);
        // Starts inactive, so its components sleep; GameOverBottom holds it as RPBb.
        rpbObj.SetActive(false);
        var rpb = rpbObj.AddComponent<RPB>();
        rpb.loadingBar = Obj("LoadingBar", rpbObj).transform;
        // The loading bar starts empty.
        rpb.loadingBar.gameObject.AddComponent<Image>().fillAmount = 0;
        UIButton("Continue", rpbObj, rpb.ContinueAd);
        rpb.boxDestroyer = boxDestroyer;
        rpb.hs = hs;
        rpb.audiosrc = audioManager;
        rpb.loseClip = loseClip;
        rpb.adman = adman;
        // speed is private, so it is set by reflection.
        Set(rpb, "speed", 25f);

        // A 0.2 high trigger at y -5.5, spanning x -5.4 to 5.4 along the dotted line.
        var bottom = Edge<GameOverBottom>("GameOverBottom", 0, -5.5f, 10.8f, 0.2f);
        bottom.RPBb = rpbObj;
        bottom.hs = hs;
        bottom.audiosrc = audioManager;
        bottom.loseClip = loseClip;
        bottom.adman = adman;

        ui.tutorial = Obj("Tutorial", uiObj);
        ui.tutorial.AddComponent<Animator>();
        // The tutorial starts inactive.
        ui.tutorial.SetActive(false);
        ui.adError = Label("AdError", uiObj, "Ad failed to load");
        ui.gameStarted = gameStarted;
        ui.starText = stars;
        ui.lr = aimLine;
        ui.lr2 = dottedLine;
        ui.BallIcon = ballIcon;
        ui.mainScreen = main;
        ui.audioButton = uiObj.AddComponent<AudioSource>();
        ui.backClick = Clip("back");
        ui.buttonClick = Clip("click");
        ui.redZoneRender = redZone;
        // The same soundOn sprite is the sound button's first image and ui.soundOnButton, so the
        // button starts showing sound on.
        ui.soundOnButton = ui.soundButton.image.sprite = Art("soundOn");
        ui.soundOffButton = Art("soundOff");
    }
}
