// A plain stand-in for the Unity engine's built-in components and assets: they keep what they show, nothing is drawn or simulated.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    // Blank placeholders with a name.
    public class Sprite : Object
    {
        public Bounds bounds = new Bounds { size = new Vector3(1, 1) };
    }
    public class AudioClip : Object { }

    public class Material
    {
        public Vector2 mainTextureScale = new Vector2(1, 1);
    }

    public class Renderer : Behaviour
    {
        public Material material = new Material();
        public int sortingOrder;
        public string sortingLayerName = "Default";
    }
    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class LineRenderer : Renderer
    {
        public List<Vector3> points = new List<Vector3>();
        public void SetPosition(int index, Vector3 position)
        {
            while (points.Count <= index) points.Add(new Vector3());
            points[index] = position;
        }
        internal override Object Clone()
        {
            var copy = (LineRenderer)base.Clone();
            copy.points = points.ToList();
            return copy;
        }
    }

    public class TrailRenderer : Renderer
    {
        public Color startColor = Color.white, endColor = Color.white;
        public float time = 5;
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1;
    }

    public class Animator : Behaviour
    {
        public string trigger;   // the last trigger set
        /// <summary>
        /// Only remembers the last trigger name; Unity's Animator feeds it to its state machine and
        /// plays the transition.
        /// </summary>
        public void SetTrigger(string name) => trigger = name;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public AudioClip played;   // the clip it last played
        public void Play()
        {
            if (enabled && gameObject.activeInHierarchy) played = clip;
        }
    }

    // Alive for its duration after it entered the scene.
    public class ParticleSystem : Component
    {
        public float duration = 1;
        float born;
        internal override void OnLive() => born = Time.time;
        public bool IsAlive() => Time.time - born < duration;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        /// <summary>
        /// The first camera on an active object, whatever its tag; Unity's Camera.main needs the
        /// MainCamera tag.
        /// </summary>
        public static Camera main => Engine.Live<Camera>().FirstOrDefault();

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float unit = 2 * orthographicSize / Screen.height;
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * unit, c.y + (p.y - Screen.height / 2f) * unit, c.z + p.z);
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1;
        public void AddRelativeForce(Vector2 force) => velocity = (Vector3)velocity + (Vector3)force * (Engine.step / mass);
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        internal abstract Vector2 extents { get; }
        /// <summary>
        /// Compares axis-aligned boxes, so a circle counts as its bounding square; Unity tests the
        /// real shapes.
        /// </summary>
        internal bool Touches(Collider2D other)
        {
            Vector3 d = transform.position - other.transform.position;
            return System.Math.Abs(d.x) < extents.x + other.extents.x && System.Math.Abs(d.y) < extents.y + other.extents.y;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal override Vector2 extents => new Vector2(size.x / 2, size.y / 2);
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override Vector2 extents => new Vector2(radius, radius);
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }
}
