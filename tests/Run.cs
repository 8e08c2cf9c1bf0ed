using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game as the example does, each time as a new process would: script statics fresh, prefs from a file of the test's own.
static class Run
{
    public static string leaderboard = "http://127.0.0.1:9/lb/";   // a closed port unless a test starts the replacement

    // The scripts' static fields as a new process has them.
    static readonly (FieldInfo, object)[] statics = typeof(ui).Assembly.GetTypes()
        .SelectMany(t => { RuntimeHelpers.RunClassConstructor(t.TypeHandle); return t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic); })
        .Where(f => !f.IsLiteral && !f.IsInitOnly).Select(f => (f, f.GetValue(null))).ToArray();

    /// <summary>
    /// Each call makes a new file, so tests never share saved prefs. Passing the same path to
    /// NewStart again acts as a relaunch that keeps what was saved.
    /// </summary>
    public static string Prefs(string lines = "")
    {
        string path = Path.GetTempFileName();
        File.WriteAllText(path, lines);
        return path;
    }

    /// <summary>
    /// Environment variables are set before Game.Start, which is the point where the game reads
    /// them.
    /// </summary>
    public static void NewStart(string prefs)
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS", prefs);
        Environment.SetEnvironmentVariable("LEADERBOARD_URL", leaderboard);
        foreach ((FieldInfo field, object value) in statics) field.SetValue(null, value);
        // A test's "ad" command can change this, so every start goes back to ads that finish.
        Advertisement.nextResult = ShowResult.Finished;
        Input.mousePosition = new Vector3(0, 960);   // the left edge: balls miss the boxes
        // A fixed seed makes box layouts and health rolls the same on every run.
        UnityEngine.Random.InitState(7);
        Game.Start();
    }

    // A player with a name who has seen the tutorial clicks the play field: the game runs.
    public static void Started(string name = "tester", string prefs = "")
    {
        NewStart(Prefs("username=" + name + "\ntut=1\n" + prefs));
        Game.Command("click");
        Engine.Frame();
    }

    public static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();
    public static GameController Controller => Find<GameController>("GameController");
    public static GameObject[] Tagged(string tag) => GameObject.FindGameObjectsWithTag(tag);

    public static Box Place(Box prefab, float x, float y, int health)
    {
        Box box = UnityEngine.Object.Instantiate(prefab, new Vector3(x, y), Quaternion.identity);
        box.Health = health;
        return box;
    }

    // Just above GameOverBottom: it touches on the next frame.
    public static Box AtBottom() => Place(Controller.BoxPrefab, 3, -5.2f, 50);

    /// <summary>
    /// The condition is checked before each frame, so a condition that is already true runs no
    /// frame. The test fails once the frames that fit in `seconds` of game time have run.
    /// </summary>
    public static void Until(Func<bool> done, float seconds = 5)
    {
        for (int frames = (int)(seconds / Engine.step); !done(); frames--)
        {
            Assert.True(frames > 0, "not within " + seconds + " s");
            Engine.Frame();
        }
    }

    /// <summary>
    /// Console.Out is restored even when the action throws, so a failed assertion does not leave
    /// later output going into this writer.
    /// </summary>
    public static string Output(Action action)
    {
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try { action(); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }
}
