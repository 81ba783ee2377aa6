// Stand-in for the Unity engine, not the engine: objects, components, the frame loop, scenes, time and
// input, written from how src/ calls them. The host builds scenes with AddComponent, feeds Input and
// calls Engine.Step once a frame.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text.Json;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;
        public virtual string name { get => objectName; set => objectName = value; }
        public static implicit operator bool(Object o) => (object)o != null && !o.destroyed;

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            // Only GameObjects are queued; destroying a component does nothing in this stub,
            // whereas Unity removes that component from its object.
            if (obj is GameObject go) Engine.doomed.Add(go);
        }

        public static void DontDestroyOnLoad(Object obj)
        {
            Transform t = (obj as GameObject ?? ((Component)obj).gameObject).transform;
            while (t.parent != null) t = t.parent;
            t.gameObject.kept = true;
        }

        /// <summary>Copies the object with its children into the scene; its behaviours start fresh.</summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject copy = Engine.Copy((GameObject)(Object)original, null);
            copy.name += "(Clone)";
            return (T)(Object)copy;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool kept, inScene;
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.objects.Add(this);
            inScene = true;
        }

        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>Started behaviours that stop or start running hear OnDisable or OnEnable.</summary>
        public void SetActive(bool value)
        {
            if (active == value) return;
            if (!value) Engine.Notify(this, "OnDisable");
            active = value;
            if (value) Engine.Notify(this, "OnEnable");
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components) if (c is T t) return t;
            return default;
        }

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            if (c is Transform t)
            {
                if (transform != null)
                {
                    t.position = transform.position;
                    t.localScale = transform.localScale;
                    components.Remove(transform);
                }
                transform = t;
            }
            Attach(c);
            return c;
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour m) Engine.behaviours.Add(m);
        }

        /// <summary>Active objects only, in creation order; objects kept over scene loads come first.</summary>
        public static GameObject Find(string name) =>
            Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Engine.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        internal virtual Component Copy() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class Transform : Component
    {
        Vector3 worldPosition;
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localScale = Vector3.one;
        public Quaternion rotation;

        /// <summary>World position; moving a transform moves its children with it.</summary>
        public Vector3 position
        {
            get => worldPosition;
            set
            {
                Vector3 shift = value - worldPosition;
                worldPosition = value;
                foreach (Transform child in children) child.position += shift;
            }
        }

        /// <summary>Setting it keeps the world position.</summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        /// <summary>
        /// Only the z angle is added, straight into rotation.z, and x and y are ignored; Unity
        /// applies all three Euler angles as a real rotation.
        /// </summary>
        public void Rotate(Vector3 eulers) => rotation.z += eulers.z;

        public void SetAsFirstSibling()
        {
            parentTransform.children.Remove(this);
            parentTransform.children.Insert(0, this);
        }

        internal override Component Copy()
        {
            Transform t = (Transform)base.Copy();
            t.children = new List<Transform>();
            t.parentTransform = null;
            return t;
        }
    }

    /// <summary>Its position is in screen pixels.</summary>
    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }

    public static class Time
    {
        /// <summary>
        /// Each frame counts as exactly 1/60 s here, whatever the real time taken; Unity measures
        /// the actual time between frames.
        /// </summary>
        public static float deltaTime => 1f / 60f;
        public static float time => Engine.frame / 60f;
    }

    public static class Application
    {
        /// <summary>Set by the host: the folder that holds the shipped save.</summary>
        public static string dataPath = ".";
        /// <summary>Set by the host: the writable folder that holds the player's save.</summary>
        public static string persistentDataPath = ".";
        public static int targetFrameRate;
        public static string loadedLevelName { get; internal set; }
    }

    /// <summary>
    /// The stub has only these two keys, where Unity's KeyCode lists every key.
    /// </summary>
    public enum KeyCode { Space, Escape }

    /// <summary>The host feeds the pointer, the buttons (0 left, 1 right, 2 middle) and keys.</summary>
    public static class Input
    {
        static readonly bool[] held = new bool[3], down = new bool[3], up = new bool[3];
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static Vector3 mousePosition { get; set; }
        public static bool GetMouseButtonDown(int button) => down[button];
        public static bool GetMouseButton(int button) => held[button];
        public static bool GetMouseButtonUp(int button) => up[button];
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);

        public static void SetMouseButton(int button, bool pressed)
        {
            if (pressed && !held[button]) down[button] = true;
            if (!pressed && held[button]) up[button] = true;
            held[button] = pressed;
        }

        /// <summary>The key is down for the next frame.</summary>
        public static void PressKey(KeyCode key) => keys.Add(key);

        internal static void EndFrame()
        {
            Array.Clear(down);
            Array.Clear(up);
            keys.Clear();
        }
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
    }

    /// <summary>The host's side of the stand-in: the frame loop and the prefab templates.</summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<GameObject> doomed = new List<GameObject>();
        internal static int frame;
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Every object of the scene, active or not, in creation order.</summary>
        public static IEnumerable<GameObject> SceneObjects => objects;

        /// <summary>Empties the engine, kept objects too, and sets the clock back to zero.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToList()) Remove(go);
            behaviours.Clear();
            doomed.Clear();
            for (int button = 0; button < 3; button++) Input.SetMouseButton(button, false);
            Input.mousePosition = Vector3.zero;
            Input.EndFrame();
            frame = 0;
        }

        /// <summary>Takes the object and its children out of the scene: a template that only Instantiate copies in.</summary>
        public static GameObject Prefab(GameObject template)
        {
            foreach (GameObject o in Tree(template)) { objects.Remove(o); o.inScene = false; }
            return template;
        }

        /// <summary>One frame of 1/60 s.</summary>
        public static void Step()
        {
            SceneManager.LoadPending();
            for (int i = 0; i < behaviours.Count; i++)
            {
                MonoBehaviour b = behaviours[i];
                // Only Start is sent on a behaviour's first live frame; Awake and the first
                // OnEnable, which Unity sends before Start, never come in this stub.
                if (!b.started && Live(b)) { b.started = true; Send(b, "Start"); }
            }
            int count = behaviours.Count;
            for (int i = 0; i < count; i++)
            {
                MonoBehaviour b = behaviours[i];
                if (b.started && Live(b)) Send(b, "Update");
            }
            Physics2D.Step();
            // A behaviour's OnDestroy may doom more objects, and they go in the same frame.
            while (doomed.Count > 0) { GameObject go = doomed[0]; doomed.RemoveAt(0); Remove(go); }
            Input.EndFrame();
            frame++;
        }

        static bool Live(MonoBehaviour b) => b.enabled && b.gameObject.inScene && b.gameObject.activeInHierarchy;

        static IEnumerable<MonoBehaviour> Started(GameObject root) =>
            Tree(root).SelectMany(o => o.GetComponents<MonoBehaviour>()).Where(b => b.started).ToList();

        internal static void Notify(GameObject root, string message)
        {
            foreach (MonoBehaviour b in Started(root)) if (Live(b)) Send(b, message);
        }

        internal static void Send(MonoBehaviour b, string message, params object[] args)
        {
            Type type = b.GetType();
            if (!messages.TryGetValue((type, message), out MethodInfo method))
                messages[(type, message)] = method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null) return;
            try { method.Invoke(b, args); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }

        internal static IEnumerable<GameObject> Tree(GameObject root) =>
            new[] { root }.Concat(root.transform.children.ToList().SelectMany(c => Tree(c.gameObject)));

        internal static void Remove(GameObject go)
        {
            if (go.destroyed) return;
            foreach (MonoBehaviour b in Started(go)) Send(b, "OnDestroy");
            go.transform.parent = null;
            foreach (GameObject o in Tree(go)) { o.destroyed = true; o.inScene = false; objects.Remove(o); }
            behaviours.RemoveAll(b => b.gameObject.destroyed);
        }

        /// <summary>Unloads every object that was not kept; templates of the old scene go too.</summary>
        internal static void Unload()
        {
            foreach (GameObject go in objects.Where(o => o.transform.parent == null && !o.kept).ToList()) Remove(go);
            behaviours.RemoveAll(b => !b.gameObject.inScene);
            doomed.Clear();
        }

        internal static GameObject Copy(GameObject original, Transform parent)
        {
            GameObject go = new GameObject(original.name) { tag = original.tag };
            go.SetActive(original.activeSelf);
            go.components.Clear();
            foreach (Component c in original.components)
            {
                Component k = c.Copy();
                if (k is MonoBehaviour m) m.started = false;
                if (k is Transform t) go.transform = t;
                go.Attach(k);
            }
            go.transform.parent = parent;
            foreach (Transform child in original.transform.children.ToList()) Copy(child.gameObject, go.transform);
            return go;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static string pending;

        /// <summary>The host registers the code that builds each scene.</summary>
        public static void AddScene(string name, Action build) => builders[name] = build;

        /// <summary>Takes effect at the start of the next frame.</summary>
        public static void LoadScene(string name) => pending = name;

        internal static void LoadPending()
        {
            if (pending == null) return;
            string name = pending;
            pending = null;
            Engine.Unload();
            Application.loadedLevelName = name;
            Console.WriteLine($"{Time.time:F2} scene {name}");
            // A name that was never registered throws KeyNotFoundException here, where Unity logs
            // an error and loads nothing.
            builders[name]();
        }
    }
}
