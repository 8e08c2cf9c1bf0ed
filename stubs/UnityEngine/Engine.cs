// A plain stand-in for the Unity engine's player loop, time, input, screen, PlayerPrefs, WWW and logging.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    // Runs the frames: what Unity's player does between the scene and the scripts.
    public static class Engine
    {
        public const float step = 0.02f;
        public static readonly List<GameObject> scene = new List<GameObject>();
        public static int frame;
        internal static double time, levelStart;
        internal static bool reload;
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<Action> later = new List<Action>();
        internal static readonly List<GameObject> doomed = new List<GameObject>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static Action build;

        // Builds the scene with builder; Application.LoadLevel builds it anew with the same.
        public static void Load(Action builder)
        {
            Clear();
            later.Clear();
            frame = 0;
            time = levelStart = 0;
            Input.downFrame = -1;
            build = builder;
            build();
        }

        // Takes a scene object out of the scene: it stays an asset that only its copies bring to life.
        public static void Prefab(GameObject g)
        {
            scene.Remove(g);
            foreach (Transform child in g.transform.children) Prefab(child.gameObject);
        }

        public static void Run(float seconds)
        {
            for (int n = (int)Math.Round(seconds / step); n > 0; n--) Frame();
        }

        // One frame with the mouse button pressed.
        public static void Click()
        {
            Input.downFrame = frame + 1;
            Frame();
        }

        public static List<T> Live<T>() => scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToList();

        public static void Frame()
        {
            if (WWW.pending > 0) Thread.Sleep(20);
            frame++;
            time = frame * 0.02;
            Action[] calls = later.ToArray();
            later.Clear();
            foreach (Action call in calls) call();
            Wake();
            // FixedUpdate runs exactly once a frame and every frame lasts 0.02 seconds, where
            // Unity runs it zero or more times to keep up with a real, varying frame time.
            Send("FixedUpdate");
            Physics();
            Send("Update");
            routines.RemoveAll(r => r.owner.Dead || !r.owner.gameObject.activeInHierarchy);
            foreach (Routine r in routines.ToArray()) if (r.Ready) r.Step();
            foreach (GameObject g in doomed) Kill(g);
            doomed.Clear();
            if (reload)
            {
                reload = false;
                Clear();
                levelStart = time;
                build();
            }
        }

        static void Wake()
        {
            for (List<Component> fresh; (fresh = Live<Component>().Where(c => !c.live && (c as Behaviour)?.enabled != false).ToList()).Count > 0;)
            {
                foreach (Component c in fresh) { c.live = true; c.OnLive(); Call(c, "Awake"); }
                foreach (Component c in fresh) Call(c, "Start");
            }
        }

        static void Send(string message)
        {
            foreach (MonoBehaviour b in Live<MonoBehaviour>())
                if (b.live && b.enabled && b.gameObject.activeInHierarchy) Call(b, message);
        }

        // Bodies move by their velocity; colliders whose bounding boxes begin to overlap get the enter messages, once until they part.
        static void Physics()
        {
            // No gravity and no collision response: unlike Unity's Rigidbody2D, velocity changes
            // only when scripts set it and bodies pass through each other.
            foreach (Rigidbody2D body in Live<Rigidbody2D>()) body.transform.position += (Vector3)body.velocity * step;
            List<Collider2D> colliders = Live<Collider2D>().Where(c => c.enabled).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                    if (colliders[i].gameObject != colliders[j].gameObject && colliders[i].Touches(colliders[j])) now.Add((colliders[i], colliders[j]));
            var begun = now.Where(p => !touching.Contains(p)).ToList();
            touching = now;
            foreach (var (a, b) in begun)
            {
                if (a.isTrigger || b.isTrigger)
                {
                    Message(a.gameObject, "OnTriggerEnter2D", b);
                    Message(b.gameObject, "OnTriggerEnter2D", a);
                }
                else
                {
                    Message(a.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
                    Message(b.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject });
                }
            }
        }

        static void Message(GameObject g, string name, object arg)
        {
            foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList()) Call(b, name, arg);
        }

        // Messages are found by name, public or private, as Unity finds them.
        static void Call(Component c, string name, object arg = null)
        {
            if (!methods.TryGetValue((c.GetType(), name), out MethodInfo m))
                methods[(c.GetType(), name)] = m = c.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try { m?.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
        }

        static void Kill(GameObject g)
        {
            g.destroyed = true;
            scene.Remove(g);
            foreach (Transform child in g.transform.children) Kill(child.gameObject);
        }

        static void Clear()
        {
            foreach (GameObject g in scene) g.destroyed = true;
            scene.Clear();
            routines.Clear();
            doomed.Clear();
            touching.Clear();
        }
    }

    public static class Time
    {
        public static float deltaTime => Engine.step;
        public static float time => (float)Engine.time;
        public static float timeSinceLevelLoad => (float)(Engine.time - Engine.levelStart);
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1080 by 1920; Unity reports the real screen.
        /// </summary>
        public const int width = 1080, height = 1920;
    }

    public static class Input
    {
        public static Vector3 mousePosition;
        internal static int downFrame = -1;
        /// <summary>
        /// Only the left button, and only on a frame Engine.Click set; Unity reports every mouse
        /// button.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && downFrame == Engine.frame;
    }

    public static class Application
    {
        public static int loadedLevel => 0;
        /// <summary>
        /// Always rebuilds the same scene at the end of the current frame, whatever the index;
        /// Unity loads the scene at that build index.
        /// </summary>
        public static void LoadLevel(int index) => Engine.reload = true;
        public static void OpenURL(string url) => Console.WriteLine("open URL " + url);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        /// <summary>
        /// Warnings and errors print like any log line, to standard output; Unity's console marks
        /// their severity.
        /// </summary>
        public static void LogWarning(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine(message);
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        public static void InitState(int seed) => random = new System.Random(seed);
        public static int Range(int min, int max) => random.Next(min, max);
    }

    // Kept in a plain text file, key=value a line: $PLAYERPREFS, else a file in the user's home folder.
    public static class PlayerPrefs
    {
        static Dictionary<string, string> prefs;
        static string loadedFrom;

        static Dictionary<string, string> Prefs
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PLAYERPREFS") ??
                    Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".endlessballz-prefs");
                if (path != loadedFrom)
                {
                    loadedFrom = path;
                    prefs = File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
                }
                return prefs;
            }
        }

        static void Set(string key, string value)
        {
            Prefs[key] = value;
            // Every change is written to the file at once; Unity keeps changes in memory until
            // PlayerPrefs.Save or quitting.
            File.WriteAllLines(loadedFrom, prefs.Select(p => p.Key + "=" + p.Value));
        }

        public static int GetInt(string key, int defaultValue = 0) => Prefs.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue;
        public static void SetInt(string key, int value) => Set(key, value.ToString());
        public static string GetString(string key) => Prefs.TryGetValue(key, out string v) ? v : "";
        public static void SetString(string key, string value) => Set(key, value);
        public static bool HasKey(string key) => Prefs.ContainsKey(key);
    }

    // A real HTTP GET, run in the background so that frames go on while it waits.
    public class WWW
    {
        static readonly HttpClient http = new HttpClient();
        internal static int pending;
        public string error = "", text = "";
        volatile bool done;

        public WWW(string url)
        {
            Interlocked.Increment(ref pending);
            Task.Run(async () =>
            {
                try
                {
                    HttpResponseMessage response = await http.GetAsync(url);
                    text = await response.Content.ReadAsStringAsync();
                    if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
                catch (Exception e) { error = e.Message; }
                done = true;
                Interlocked.Decrement(ref pending);
            });
        }

        public bool isDone => done;
        public static string EscapeURL(string s) => Uri.EscapeDataString(s);
    }
}
