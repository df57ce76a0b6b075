// Stand-in for the Unity engine (UnityEngine), the host the game's scripts run in. It is not Unity:
// it keeps the loaded scene's objects, runs their Awake, Start and Update and their coroutines one
// frame at a time when Engine.Frame is called, and loads scenes through the builders that the start
// registers with SceneManager.Register. Nothing is drawn and there is no physics: a trigger is
// entered by sending OnTriggerEnter with SendMessage. Debug.Log and print write to standard output.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // As in Unity, a destroyed object tests false although the reference is still set.
        public static implicit operator bool(Object obj) => (object)obj != null && !obj.destroyed;

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        public static T[] FindObjectsOfType<T>() where T : Object => Engine.components.OfType<T>().Where(c => (c as Component).gameObject.activeInHierarchy).ToArray();

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var clone = (original as GameObject).Clone(null);
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            return clone as T;
        }

        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;

        public static void DestroyImmediate(Object obj)
        {
            if (obj is GameObject go)
            {
                foreach (var child in go.transform.children.ToList()) DestroyImmediate(child.gameObject);
                go.transform.parent?.children.Remove(go.transform);
                foreach (var c in go.components) { c.destroyed = true; Engine.components.Remove(c); }
            }
            else if (obj is Component component)
            {
                component.gameObject.components.Remove(component);
                Engine.components.Remove(component);
            }
            obj.destroyed = true;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();
        internal readonly bool asset;
        internal bool kept;
        bool active = true;

        public GameObject(string name = "New Game Object") : this(name, false) { }

        // An asset (a prefab) is no scene object: no search finds it and its scripts don't run.
        public GameObject(string name, bool asset)
        {
            this.name = name;
            this.asset = asset;
            Add(new Transform());
        }

        public Transform transform => (Transform)components[0];
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value) => active = value;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new() => (T)Add(new T());

        Component Add(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            if (!asset) Engine.components.Add(component);
            return component;
        }

        // Itself first, then its children in order; inactive objects are skipped.
        public T[] GetComponentsInChildren<T>()
        {
            if (!activeInHierarchy) return new T[0];
            return components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();
        }

        public void SendMessage(string methodName, object value)
        {
            foreach (var script in components.OfType<MonoBehaviour>().ToList()) Engine.Send(script, methodName, value);
        }

        public static GameObject FindGameObjectWithTag(string tag) => FindObjectsOfType<Transform>().Select(t => t.gameObject).FirstOrDefault(g => g.tag == tag);

        internal GameObject Clone(Transform parent)
        {
            var clone = new GameObject(parent == null ? name + "(Clone)" : name) { tag = tag, active = active };
            clone.transform.parent = parent;
            clone.transform.localPosition = transform.localPosition;
            clone.transform.localRotation = transform.localRotation;
            clone.transform.localScale = transform.localScale;
            foreach (var c in components.Skip(1)) clone.Add(c.Copy());
            foreach (var child in transform.children) child.gameObject.Clone(clone.transform);
            return clone;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        internal bool awoken, started;

        internal Component Copy()
        {
            var copy = (Component)MemberwiseClone();
            copy.awoken = copy.started = false;
            return copy;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
        public static void print(object message) => Debug.Log(message);
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float wait;
        internal int frame;
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        // Keeps the world position and rotation, as Unity does.
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = p;
                rotation = r;
            }
        }

        public Transform GetChild(int index) => children[index];

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
        public Vector3 normalized => magnitude > 0 ? this * (1 / magnitude) : zero;
        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public override string ToString() => FormattableString.Invariant($"({x:F1}, {y:F1}, {z:F1})");
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        // Degrees about z, then x, then y, as in Unity.
        public static Quaternion Euler(float x, float y, float z) => AngleAxis(y, 0, 1, 0) * AngleAxis(x, 1, 0, 0) * AngleAxis(z, 0, 0, 1);

        public static Quaternion LookRotation(Vector3 forward)
        {
            Vector3 f = forward.normalized;
            double deg = 180 / Math.PI;
            return Euler((float)(-Math.Asin(f.y) * deg), (float)(Math.Atan2(f.x, f.z) * deg), 0);
        }

        public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

        static Quaternion AngleAxis(float degrees, float ax, float ay, float az)
        {
            double half = degrees * Math.PI / 360;
            float s = (float)Math.Sin(half);
            return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(half));
        }

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * Inverse(q);
            return new Vector3(r.x, r.y, r.z);
        }
    }

    public class Collider : Behaviour { }
    public class BoxCollider : Collider { }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    public class Animator : Behaviour
    {
        // Every trigger set, in order; there are no animations to play.
        public readonly List<string> triggers = new List<string>();
        public void SetTrigger(string name) => triggers.Add(name);
    }

    // Kept in memory; Load and Save keep them in a file, as Unity keeps them on the device.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
        static string file;

        public static int GetInt(string key) => prefs.TryGetValue(key, out object v) && v is int i ? i : 0;
        public static string GetString(string key) => prefs.TryGetValue(key, out object v) && v is string s ? s : "";
        public static void SetInt(string key, int value) => prefs[key] = value;
        public static void SetString(string key, string value) => prefs[key] = value;
        public static bool HasKey(string key) => prefs.ContainsKey(key);
        public static void DeleteAll() => prefs.Clear();

        // Lines of key, "int" or "string", and value, split by tabs.
        public static void Load(string path)
        {
            file = path;
            if (!File.Exists(path)) return;
            foreach (var parts in File.ReadAllLines(path).Select(l => l.Split('\t')))
                prefs[parts[0]] = parts[1] == "int" ? int.Parse(parts[2]) : parts[2];
        }

        public static void Save() => File.WriteAllLines(file, prefs.Select(p => p.Key + "\t" + (p.Value is int ? "int" : "string") + "\t" + p.Value));
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Mathf
    {
        public static float Floor(float f) => (float)Math.Floor(f);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        // The keys let go of in the coming frame; cleared once it has run.
        public static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
        public static bool GetKeyUp(KeyCode key) => keysUp.Contains(key);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation
    {
        internal string scene;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    // Unity's frame loop.
    public static class Engine
    {
        internal static readonly List<Component> components = new List<Component>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static int frameCount;

        // One frame of the given length: a pending scene load goes on; then Awake, Start before the
        // first Update, and Update for each active script in the order they were made; then the
        // coroutines.
        public static void Frame(float deltaTime)
        {
            frameCount++;
            Time.deltaTime = deltaTime;
            SceneManager.Advance();
            foreach (var s in Scripts()) if (!s.awoken && s && s.gameObject.activeInHierarchy) { s.awoken = true; Send(s, "Awake", null); }
            foreach (var s in Scripts()) if (!s.started && s.enabled && s && s.gameObject.activeInHierarchy) { s.started = true; Send(s, "Start", null); }
            foreach (var s in Scripts()) if (s.started && s.enabled && s && s.gameObject.activeInHierarchy) Send(s, "Update", null);
            foreach (var c in coroutines.ToList())
            {
                if (c.frame == frameCount || (c.wait -= deltaTime) > 1e-4f) continue;
                if (!c.owner || !Resume(c)) coroutines.Remove(c);
            }
            Input.keysUp.Clear();
        }

        // Ends every object, those kept across loads too, and every coroutine.
        public static void Reset()
        {
            foreach (var go in Roots()) go.kept = false;
            Unload();
            coroutines.Clear();
            SceneManager.Reset();
        }

        // A copy, as scripts may make or end objects while it is gone through; each is checked as it comes.
        static List<MonoBehaviour> Scripts() => components.OfType<MonoBehaviour>().ToList();

        static List<GameObject> Roots() => components.OfType<Transform>().Where(t => t.parent == null).Select(t => t.gameObject).ToList();

        internal static void Unload()
        {
            foreach (var go in Roots()) if (!go.kept) Object.DestroyImmediate(go);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, routine = routine };
            if (Resume(c)) coroutines.Add(c);
            return c;
        }

        // An exception in a running coroutine is logged and ends it; on its first step it goes to
        // the caller of StartCoroutine.
        static bool Resume(Coroutine c)
        {
            c.frame = frameCount;
            try
            {
                if (!c.routine.MoveNext()) return false;
            }
            catch (Exception e) when (coroutines.Contains(c))
            {
                Debug.LogError(e);
                return false;
            }
            c.wait = c.routine.Current is WaitForSeconds w ? w.seconds : 0;
            return true;
        }

        // Calls a script's method by name, private ones too, as Unity sends its messages. An
        // exception is logged and the frame goes on.
        internal static void Send(MonoBehaviour script, string method, object value)
        {
            var m = script.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).FirstOrDefault(x => x.Name == method && x.GetParameters().Length <= 1);
            try
            {
                m?.Invoke(script, m.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }
    }
}

namespace UnityEngine.UI
{
    // Two scripts import this namespace and use none of its widgets.
    internal static class Widgets { }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static string active = "";
        static string next;
        static AsyncOperation loading;

        // The start registers how each scene is built; an unknown name loads an empty scene.
        public static void Register(string name, Action build) => builders[name] = build;

        public static Scene GetActiveScene() => new Scene { name = active };

        // The load happens at the start of the next frame.
        public static void LoadScene(string sceneName) => next = sceneName;

        // Progress rises over the next frames, then the scene switches and isDone is set.
        public static AsyncOperation LoadSceneAsync(string sceneName) => loading = new AsyncOperation { scene = sceneName };

        internal static void Advance()
        {
            if (loading != null && loading.progress < 0.9f)
            {
                loading.progress = Math.Min(0.9f, loading.progress + 0.3f);
            }
            else if (loading != null)
            {
                next = loading.scene;
                loading.progress = 1;
                loading.isDone = true;
                loading = null;
            }
            if (next == null) return;
            active = next;
            next = null;
            Engine.Unload();
            if (builders.TryGetValue(active, out Action build)) build();
        }

        internal static void Reset()
        {
            active = "";
            next = null;
            loading = null;
        }
    }
}
