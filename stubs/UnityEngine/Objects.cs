// A plain stand-in for the Unity engine: objects, components, scripts and coroutines. No rendering, no real physics.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        int id = ++nextId;
        public string name;
        internal bool destroyed;

        internal virtual bool Dead => destroyed;
        public int GetInstanceID() => id;

        // Like Unity's objects: a destroyed object equals null and converts to false.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.Dead, bNull = (object)b == null || b.Dead;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;

        internal virtual Object Clone()
        {
            var o = (Object)MemberwiseClone();
            o.id = ++nextId;
            return o;
        }

        // Copies the original's whole object, children and components with their field values; references inside the copied tree point into the copy.
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = source.Copy(map);
            foreach (Object o in map.Values)
                for (Type t = o.GetType(); t != typeof(Object); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.GetValue(o) is Object v && map.TryGetValue(v, out Object n)) f.SetValue(o, n);
            copy.name = source.name + "(Clone)";
            // The rotation argument is ignored, while Unity sets the copy's rotation from it.
            copy.transform.position = position;
            return (T)map[original];
        }

        // Takes effect at the end of the frame. The scripts destroy whole objects only.
        public static void Destroy(Object obj) => Engine.doomed.Add((GameObject)obj);
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.scene.Add(this);
        }

        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public Transform transform => (Transform)components[0];
        /// <summary>
        /// Only flips the flag, while Unity also calls OnEnable or OnDisable on the object's
        /// scripts.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
        /// <summary>
        /// Inactive children are included here, while Unity by default skips components on inactive
        /// objects.
        /// </summary>
        public T[] GetComponentsInChildren<T>() =>
            components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();

        public static GameObject Find(string name) => Engine.scene.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        /// <summary>
        /// A tag that is not defined gives an empty array here, unlike Unity, which throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.scene.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();

        internal GameObject Copy(Dictionary<Object, Object> map)
        {
            var copy = new GameObject(name) { tag = tag, activeSelf = activeSelf };
            copy.components.Clear();
            map[this] = copy;
            foreach (Component c in components) copy.components.Add((Component)(map[c] = c.Clone()));
            foreach (Transform child in transform.children)
            {
                Transform t = child.gameObject.Copy(map).transform;
                t.parentTransform = copy.transform;
                copy.transform.children.Add(t);
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        internal bool live;

        internal override bool Dead => destroyed || gameObject.Dead;
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
                if (t.GetComponent<T>() is T found) return found;
            return default;
        }
        internal virtual void OnLive() { }
        internal override Object Clone()
        {
            var c = (Component)base.Clone();
            c.live = false;
            return c;
        }
    }

    public class Transform : Component
    {
        public Vector3 localPosition, eulerAngles;
        public Vector3 localScale = new Vector3(1, 1, 1);
        internal Transform parentTransform;
        internal List<Transform> children = new List<Transform>();

        public Vector3 position
        {
            // Parent rotation and scale are ignored, so the world position is the plain sum of
            // positions, unlike Unity's Transform.
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 p = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = p;
            }
        }
        /// <summary>
        /// Adds to the stored angles and wraps with %, so negative sums stay negative, while Unity
        /// rotates in local space and reports angles from 0 to 360.
        /// </summary>
        public void Rotate(float x, float y, float z) =>
            eulerAngles = new Vector3((eulerAngles.x + x) % 360, (eulerAngles.y + y) % 360, (eulerAngles.z + z) % 360);

        internal override Object Clone()
        {
            var t = (Transform)base.Clone();
            t.children = new List<Transform>();
            t.parentTransform = null;
            return t;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        // Runs to the first yield at once; Engine.Frame resumes it.
        public void StartCoroutine(IEnumerator routine)
        {
            var r = new Routine { owner = this, it = routine };
            Engine.routines.Add(r);
            r.Step();
        }
        public void StartCoroutine(string methodName) =>
            StartCoroutine((IEnumerator)GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(this, null));
        public static void print(object message) => Debug.Log(message);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    class Routine
    {
        internal MonoBehaviour owner;
        internal IEnumerator it;
        internal double until;
        internal WWW www;
        internal int frame;

        internal bool Ready => frame < Engine.frame && Engine.time >= until - 1e-6 && (www == null || www.isDone);

        internal void Step()
        {
            frame = Engine.frame;
            bool more;
            try { more = it.MoveNext(); }
            catch (Exception e) { Debug.LogError(e); more = false; }
            if (!more) { Engine.routines.Remove(this); return; }
            www = it.Current as WWW;
            until = it.Current is WaitForSeconds w ? Engine.time + w.seconds : 0;
        }
    }
}
