// Stand-in for the Unity engine (namespace UnityEngine), not the engine itself: only the members
// that the game's scripts, the start and the tests call, kept in plain memory. It draws nothing,
// plays no sound and has no physics: the host delivers trigger contacts with SendMessage. The host
// drives it through Engine (frames, prefabs) and Resources.Register (the asset table).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // A destroyed object equals null, as in Unity.
        public static bool operator ==(Object a, Object b) => a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => base.Equals(other);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// An active copy of the object, its components and its children at the position; references
        /// inside the copied hierarchy point at the copies, lists are copied, and Awake runs on them.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = Copy(original, map);
            // The copy is made active whatever the original's state, unlike Unity, where a clone
            // of an inactive object stays inactive and gets no Awake.
            copy.SetActive(true);
            // The rotation argument is ignored, unlike Unity, which sets the copy's rotation from
            // it.
            copy.transform.position = position;
            var copies = map.Values.OfType<Component>().Where(c => !(c is Transform)).ToList();
            foreach (Component c in copies)
                for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object value = f.GetValue(c);
                        if (value is Object o && map.TryGetValue(o, out Object mapped))
                            f.SetValue(c, mapped);
                        else if (value is IList list && f.FieldType.IsGenericType)
                            f.SetValue(c, Activator.CreateInstance(f.FieldType, list));
                    }
            foreach (Component c in copies)
                Engine.Call(c, "Awake");
            return copy;
        }

        static GameObject Copy(GameObject original, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(original.name) { layer = original.layer };
            copy.SetActive(original.activeSelf);
            copy.components.Clear();
            foreach (Component c in original.components)
            {
                var k = (Component)c.MemberwiseClone();
                k.gameObject = copy;
                if (k is MonoBehaviour m)
                    m.started = false;
                copy.components.Add(k);
                map[c] = k;
            }
            map[original] = copy;
            copy.transform = (Transform)map[original.transform];
            copy.transform.parentTransform = null;
            copy.transform.children = new List<Transform>();
            foreach (Transform child in original.transform.children)
                Copy(child.gameObject, map).transform.SetParent(copy.transform, false);
            return copy;
        }

        /// <summary>
        /// Takes effect at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj != null)
                Engine.pending.Add(obj);
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Engine.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal readonly bool asset;
        bool active = true;
        public int layer;
        public Transform transform { get; internal set; }

        /// <summary>
        /// typeof(RectTransform) among the types makes it a UI object.
        /// </summary>
        public GameObject(string name = "GameObject", params Type[] components) : this(name, false, components) { }

        internal GameObject(string name, bool asset, params Type[] components)
        {
            this.name = name;
            this.asset = asset;
            transform = Add(components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
            if (!asset)
                Engine.scene.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value) => active = value;

        /// <summary>
        /// Runs Awake, except on a prefab.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T c = Add(new T());
            // Awake runs even when the object is inactive, unlike Unity, which holds it back until
            // the object is activated.
            if (!asset)
                Engine.Call(c, "Awake");
            return c;
        }

        T Add<T>(T c) where T : Component
        {
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T found && !c.destroyed)
                    return found;
            return default;
        }

        /// <summary>
        /// Calls the method of that name, private ones too, on every component that has it.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            // A component without the method is skipped and no error is raised, unlike Unity's
            // default, which logs an error when nothing receives the message.
            foreach (Component c in components.ToArray())
                Engine.Call(c, methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.repeats.Add(new Engine.Repeat { target = this, method = methodName, next = Engine.clock + time, rate = repeatRate });
        }
    }

    /// <summary>
    /// Positions add up along the parents; scale and rotation of a parent are not applied.
    /// </summary>
    public class Transform : Component
    {
        internal Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }

        public Transform parent => parentTransform;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        /// <summary>
        /// A root object gives 0 here, unlike Unity, which gives its index among the scene's root
        /// objects.
        /// </summary>
        public int GetSiblingIndex() => parentTransform == null ? 0 : parentTransform.children.IndexOf(this);

        public void SetParent(Transform parent, bool worldPositionStays = true)
        {
            Vector3 world = position;
            parentTransform?.children.Remove(this);
            parentTransform = parent;
            parent?.children.Add(this);
            if (worldPositionStays)
                position = world;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1);
        public bool enabled = true;
    }

    public class Collider2D : Component { }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;
    }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    /// <summary>
    /// No sound device: a clip is handed over and nothing plays.
    /// </summary>
    public class AudioSource : Component
    {
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public override string ToString() => $"({x}, {y}, {z})";
    }

    public struct Quaternion
    {
        /// <summary>
        /// This is all zeros, unlike Unity's identity, whose w is 1.
        /// </summary>
        public static Quaternion identity => new Quaternion();
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        /// <summary>
        /// The maximum is excluded.
        /// </summary>
        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    /// <summary>
    /// Kept in memory for the run.
    /// </summary>
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, int> values = new Dictionary<string, int>();
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out int v) ? v : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
    }

    /// <summary>
    /// Reads the asset table that the host fills with Register.
    /// </summary>
    public static class Resources
    {
        static readonly Dictionary<string, Object[]> assets = new Dictionary<string, Object[]>();

        public static void Register(string path, params Object[] objects) => assets[path] = objects;
        public static T Load<T>(string path) where T : Object => LoadAll(path).OfType<T>().FirstOrDefault();
        public static Object[] LoadAll(string path) => assets.TryGetValue(path, out Object[] found) ? found : new Object[0];
        internal static void Clear() => assets.Clear();
    }

    /// <summary>
    /// The host's side of the engine: the frame loop, prefabs and a reset between runs.
    /// </summary>
    public static class Engine
    {
        internal class Repeat
        {
            public MonoBehaviour target;
            public string method;
            public float next, rate;
        }

        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<Object> pending = new List<Object>();
        internal static readonly List<Repeat> repeats = new List<Repeat>();
        internal static float clock;

        /// <summary>
        /// A prefab is an asset: AddComponent runs no Awake on it and it takes no part in frames.
        /// </summary>
        public static GameObject Prefab(string name) => new GameObject(name, true);

        /// <summary>
        /// One frame: Start once before a component's first Update, Update on active objects, the
        /// InvokeRepeating calls that are due, then the pending Destroys.
        /// </summary>
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            clock += deltaTime;
            var live = scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
            foreach (MonoBehaviour b in live.Where(b => !b.started))
            {
                b.started = true;
                Call(b, "Start");
            }
            foreach (MonoBehaviour b in live)
                if (!b.destroyed && b.gameObject.activeInHierarchy)
                    Call(b, "Update");
            repeats.RemoveAll(r => r.target == null);
            foreach (Repeat r in repeats.ToArray())
                if (clock >= r.next)
                {
                    r.next += r.rate;
                    Call(r.target, r.method);
                }
            foreach (Object o in pending.ToArray())
                Remove(o);
            pending.Clear();
        }

        public static void Reset()
        {
            scene.Clear();
            pending.Clear();
            repeats.Clear();
            clock = 0;
            Time.deltaTime = 0;
            PlayerPrefs.values.Clear();
            Resources.Clear();
        }

        static void Remove(Object o)
        {
            if (o.destroyed)
                return;
            if (o is GameObject g)
            {
                foreach (Transform child in g.transform.children.ToArray())
                    Remove(child.gameObject);
                foreach (Component c in g.components)
                    c.destroyed = true;
                g.transform.SetParent(null);
                scene.Remove(g);
            }
            else if (o is Component c)
                c.gameObject.components.Remove(c);
            o.destroyed = true;
        }

        internal static void Call(Component target, string method, params object[] args)
        {
            MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            // An exception from the called method goes straight out to the host, ending the frame
            // or the SendMessage loop, unlike Unity, which logs it and goes on with the other
            // scripts.
            if (m != null)
                m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : args, null);
        }
    }
}
