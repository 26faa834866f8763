// Stand-in for the UnityEngine game engine, which cannot be had here: only the members that the
// game's scripts use, plus the Engine class through which host/ plays the engine's part (scenes,
// frames, pointer, pause and quit, prefabs). It really runs the scripts; it renders nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        public static implicit operator bool(Object obj) => obj is not null && !obj.destroyed;

        public static void Destroy(Object obj) => Engine.doomed.Add(obj);

        public static T FindObjectOfType<T>() where T : Object => Engine.Live<T>().FirstOrDefault();

        /// <summary>Clones an object tree with its components under parent, keeping its local place.</summary>
        public static Object Instantiate(Object original, Transform parent)
        {
            // Only a GameObject can be passed here; a component throws InvalidCastException,
            // whereas Unity also clones a component's whole object and returns the copied
            // component.
            var copy = Copy((GameObject)original, parent);
            Engine.AwakeAll();
            return copy;
        }

        static GameObject Copy(GameObject source, Transform parent)
        {
            var go = new GameObject(source.name) { tag = source.tag, active = source.active };
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localScale = source.transform.localScale;
            go.transform.localEulerAngles = source.transform.localEulerAngles;
            go.transform.SetParent(parent, false);
            foreach (var c in source.components.Where(c => c is not Transform))
            {
                // MemberwiseClone copies fields as they stand, so a clone's references to objects
                // inside the copied tree still point at the source's; Unity points such references
                // at the new copies.
                var clone = (Component)c.MemberwiseClone();
                clone.gameObject = go;
                if (clone is MonoBehaviour b) b.awoken = b.started = false;
                go.components.Add(clone);
            }
            foreach (var child in source.transform.children) Copy(child.gameObject, go.transform);
            return go;
        }

        internal virtual void Doom() => destroyed = true;
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        public string tag = "Untagged";
        public Transform transform { get; }
        public GameObject gameObject => this;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => !destroyed && active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            // Switching an object on or off sends no OnEnable or OnDisable here, unlike Unity.
            active = value;
            if (value) Engine.AwakeAll();
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            Engine.AwakeAll();
            return c;
        }

        /// <summary>
        /// A tag that is not defined simply finds nothing here, whereas Unity throws for it.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Engine.objects.Where(o => o.activeInHierarchy && o.tag == tag).ToArray();

        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();

        internal override void Doom()
        {
            // No OnDisable or OnDestroy message is sent to the object's behaviours as it goes,
            // unlike Unity.
            base.Doom();
            foreach (var c in components) c.destroyed = true;
            foreach (var child in transform.children.ToList()) child.gameObject.Doom();
            transform.Attach(null);
            Engine.objects.Remove(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal override void Doom()
        {
            base.Doom();
            gameObject.components.Remove(this);
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field: setting it sends no OnEnable or OnDisable, unlike Unity's enabled
        /// property.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        internal bool Live => enabled && !destroyed && gameObject.activeInHierarchy;

        public void Invoke(string methodName, float time) => Engine.Schedule(this, methodName, null, time, -1);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.Schedule(this, methodName, null, time, repeatRate);
        public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);
    }

    /// <summary>2D transform: a place, a z angle and a uniform scale, under a parent.</summary>
    public class Transform : Component, IEnumerable
    {
        Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        float angle;
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        /// <summary>Setting the parent keeps the world place, angle and scale.</summary>
        public Transform parent
        {
            get => parentT;
            set
            {
                var p = position; var a = worldAngle; var s = lossyScale;
                Attach(value);
                localScale = Vector3.one * (s / (value ? value.lossyScale : 1));
                worldAngle = a;
                position = p;
            }
        }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (worldPositionStays) this.parent = parent; else Attach(parent);
        }

        internal void Attach(Transform value)
        {
            parentT?.children.Remove(this);
            parentT = value;
            value?.children.Add(this);
        }

        /// <summary>
        /// Only localScale.x counts, so scale is taken as uniform; Unity's lossyScale is a Vector3
        /// with a value per axis.
        /// </summary>
        internal float lossyScale => localScale.x * (parentT ? parentT.lossyScale : 1);
        internal float worldAngle { get => angle + (parentT ? parentT.worldAngle : 0); set => angle = value - (parentT ? parentT.worldAngle : 0); }

        public Vector3 position
        {
            get => parentT ? parentT.TransformPoint(localPosition) : localPosition;
            set => localPosition = parentT ? Turn(value - parentT.position, -parentT.worldAngle) / parentT.lossyScale : value;
        }

        internal Vector3 TransformPoint(Vector3 p) => position + Turn(p * lossyScale, worldAngle);

        public Vector3 localEulerAngles { get => new Vector3(0, 0, angle); set => angle = value.z; }

        public Vector3 up
        {
            get => Turn(new Vector3(0, 1), worldAngle);
            set => worldAngle = (float)(Math.Atan2(-value.x, value.y) * 180 / Math.PI);
        }

        /// <summary>
        /// Only the z part of the axis is used, whereas Unity's Rotate turns about any axis.
        /// </summary>
        public void Rotate(Vector3 axis, float angle) => this.angle += axis.z * angle;

        public void Translate(Vector3 translation) => position += Turn(translation, worldAngle);

        public Transform Find(string path)
        {
            var t = this;
            foreach (var part in path.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }

        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

        internal static Vector3 Turn(Vector3 v, float degrees)
        {
            double r = degrees * Math.PI / 180;
            float c = (float)Math.Cos(r), s = (float)Math.Sin(r);
            return new Vector3(v.x * c - v.y * s, v.x * s + v.y * c, v.z);
        }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public static Vector2 zero => default;
        public float magnitude => (float)Math.Sqrt(x * x + y * y);
        public Vector2 normalized => magnitude > 1e-5f ? this / magnitude : zero;

        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static Vector2 operator -(Vector2 a) => new Vector2(-a.x, -a.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static Vector2 operator *(float d, Vector2 a) => a * d;
        public static Vector2 operator /(Vector2 a, float d) => new Vector2(a.x / d, a.y / d);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);

        public static float Dot(Vector2 a, Vector2 b) => a.x * b.x + a.y * b.y;
        public static Vector2 Lerp(Vector2 a, Vector2 b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
        public static Vector2 Reflect(Vector2 inDirection, Vector2 inNormal) => inDirection - 2 * Dot(inDirection, inNormal) * inNormal;
        public override string ToString() => $"({x:0.##}, {y:0.##})";
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero => default;
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 forward => new Vector3(0, 0, 1);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
        /// <summary>
        /// Only x and y are printed; Unity's Vector3 also prints z.
        /// </summary>
        public override string ToString() => $"({x:0.##}, {y:0.##})";
    }

    public record struct Color(float r, float g, float b, float a)
    {
        public static Color red => new Color(1, 0, 0, 1);
        public static Color white => new Color(1, 1, 1, 1);
    }

    public record struct Rect(float x, float y, float width, float height)
    {
        public override string ToString() => $"({x:0.###}, {y:0.###}, {width:0.###}, {height:0.###})";
    }

    public static class Mathf
    {
        public static int CeilToInt(float f) => (int)Math.Ceiling(f);
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        public static void InitState(int seed) => random = new System.Random(seed);
        public static int Range(int min, int max) => max > min ? random.Next(min, max) : min;
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }

    /// <summary>A fixed step of 0.02 s a frame, scaled by timeScale.</summary>
    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime => 0.02f * timeScale;
        public static float unscaledDeltaTime => 0.02f;
    }

    public static class Screen
    {
        public static int width = 1080, height = 1920;
    }

    public static class Application
    {
        public static int targetFrameRate;
    }

    public static class Input
    {
        internal static bool down, up;
        public static Vector3 mousePosition { get; internal set; }
        /// <summary>
        /// Only button 0 ever reports a press or release in this stub; Unity reports the other
        /// mouse buttons too.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;
    }

    public enum EventType { MouseDrag, Repaint }

    public class Event
    {
        public static Event current { get; } = new Event();
        public EventType type { get; internal set; } = EventType.Repaint;
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
        static T Get<T>(string key, T unset) => prefs.TryGetValue(key, out var v) && v is T t ? t : unset;

        public static int GetInt(string key) => Get(key, 0);
        public static float GetFloat(string key) => Get(key, 0f);
        public static string GetString(string key) => Get(key, "");
        public static void SetInt(string key, int value) => prefs[key] = value;
        public static void SetFloat(string key, float value) => prefs[key] = value;
        public static void SetString(string key, string value) => prefs[key] = value;
        public static void DeleteAll() => prefs.Clear();
    }

    public class TextAsset : Object
    {
        public string text;
        public override string ToString() => text;
    }

    /// <summary>Text assets from Resources/NAME.txt beside the program; prefabs that host registers.</summary>
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (systemTypeInstance == typeof(TextAsset))
            {
                var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
                return File.Exists(file) ? new TextAsset { text = File.ReadAllText(file) } : null;
            }
            return Engine.prefabs.GetValueOrDefault(path);
        }
    }

    /// <summary>Orthographic: orthographicSize is half the viewed height in world units.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 1;
        public Rect rect = new Rect(0, 0, 1, 1);

        public static Camera main => Engine.Live<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera");

        float PixelsPerUnit => rect.height * Screen.height / (2 * orthographicSize);
        Vector3 Centre => new Vector3((rect.x + rect.width / 2) * Screen.width, (rect.y + rect.height / 2) * Screen.height);

        public Vector3 WorldToScreenPoint(Vector3 position) => Centre + (position - transform.position) * PixelsPerUnit;
        /// <summary>
        /// The camera's rotation and scale are ignored here, unlike Unity.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) => transform.position + (position - Centre) / PixelsPerUnit;
    }

    /// <summary>No sound device here: playing is a no-op.</summary>
    public class AudioSource : Behaviour
    {
        public float time, volume = 1;
        public void Play() { }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class HideInInspector : Attribute { }
    public class ExecuteInEditMode : Attribute { }
    /// <summary>
    /// The type is ignored: adding the component does not add the required one, as Unity does.
    /// </summary>
    public class RequireComponent : Attribute { public RequireComponent(Type type) { } }
    public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }

    /// <summary>What host drives: scenes, frames, the pointer, pause and quit; and where the stand-ins report.</summary>
    public static class Engine
    {
        public static TextWriter Output = Console.Out;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> doomed = new List<Object>();
        internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static readonly List<Timer> timers = new List<Timer>();
        internal static string nextScene;
        static bool building;
        static double time;

        class Timer
        {
            public MonoBehaviour owner;
            public string method;
            public IEnumerator routine;
            public double due, repeat;
        }

        public static void Report(string line) => Output.WriteLine(line);

        public static IEnumerable<GameObject> Roots => objects.Where(o => o.transform.parent == null);

        internal static IEnumerable<T> Live<T>() => objects.ToList().Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>().ToList());

        public static void RegisterScene(string name, Action build) => scenes[name] = build;

        /// <summary>The prefab leaves the scene: it is only the original that Instantiate copies.</summary>
        public static void RegisterPrefab(string name, GameObject prefab)
        {
            objects.RemoveAll(o => IsUnder(o.transform, prefab.transform));
            prefabs[name] = prefab;
        }

        static bool IsUnder(Transform t, Transform top) => t == top || (t.parent != null && IsUnder(t.parent, top));

        /// <summary>The old scene's objects go, the builder makes the new ones, then the scene's Awake runs.</summary>
        public static void LoadScene(string name)
        {
            foreach (var o in objects.ToList()) o.Doom();
            timers.Clear();
            nextScene = null;
            Physics2D.touching.Clear();
            building = true;
            scenes[name]();
            building = false;
            Report("scene " + name + " loaded");
            AwakeAll();
        }

        internal static void AwakeAll()
        {
            if (building) return;
            foreach (var b in Live<MonoBehaviour>().Where(b => !b.awoken))
            {
                b.awoken = true;
                Send(b, "Awake");
            }
        }

        /// <summary>One frame: Start, Update, FixedUpdate and physics, LateUpdate, OnGUI, timers, Destroy, scene load.</summary>
        public static void Frame()
        {
            foreach (var b in Live<MonoBehaviour>().Where(b => !b.started && b.Live))
            {
                b.started = true;
                Send(b, "Start");
            }
            Broadcast("Update");
            if (Time.timeScale > 0)
            {
                // Update runs before FixedUpdate, and FixedUpdate runs exactly once a frame; Unity
                // runs FixedUpdate first, as many times a frame as its fixed step needs, possibly
                // none.
                Broadcast("FixedUpdate");
                Physics2D.Step();
            }
            Broadcast("LateUpdate");
            Broadcast("OnGUI");
            time += Time.deltaTime;
            RunTimers();
            foreach (var o in doomed.ToList()) o.Doom();
            doomed.Clear();
            if (nextScene == null) return;
            var scene = nextScene;
            nextScene = null;
            LoadScene(scene);
        }

        public static void Press(float x, float y)
        {
            Input.mousePosition = new Vector3(x, y);
            Input.down = true;
            Frame();
            Input.down = false;
        }

        public static void DragTo(float x, float y)
        {
            Input.mousePosition = new Vector3(x, y);
            Event.current.type = EventType.MouseDrag;
            Frame();
            Event.current.type = EventType.Repaint;
        }

        public static void Release()
        {
            Input.up = true;
            Frame();
            Input.up = false;
        }

        public static void Pause(bool paused) => Broadcast("OnApplicationPause", paused);

        public static void Quit() => Broadcast("OnApplicationQuit");

        internal static void Broadcast(string message, params object[] args)
        {
            foreach (var b in Live<MonoBehaviour>().Where(b => b.started && b.Live)) Send(b, message, args);
        }

        /// <summary>Calls a method by name, private ones and those of base classes too; a script's exception is reported.</summary>
        internal static void Send(object target, string name, params object[] args)
        {
            var key = (target.GetType(), name, args.Length);
            if (!methods.TryGetValue(key, out var method))
            {
                for (var t = target.GetType(); t != null && method == null; t = t.BaseType)
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
                methods[key] = method;
            }
            try
            {
                method?.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Report($"exception in {target.GetType().Name}.{name}: {e.InnerException.GetType().Name}: {e.InnerException.Message}");
            }
        }

        internal static void Schedule(MonoBehaviour owner, string method, IEnumerator routine, double delay, double repeat) =>
            timers.Add(new Timer { owner = owner, method = method, routine = routine, due = time + delay, repeat = repeat });

        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            // Any yielded value other than WaitForSeconds, null included, waits nothing, so a
            // coroutine started in an update continues at the end of that same frame, whereas
            // Unity resumes after yield null on the next frame.
            if (routine.MoveNext()) Schedule(owner, null, routine, (routine.Current as WaitForSeconds)?.seconds ?? 0, -1);
        }

        /// <summary>Invokes and coroutines on scaled time; they reach live behaviours only.</summary>
        static void RunTimers()
        {
            foreach (var t in timers.Where(t => t.due <= time + 1e-6).ToList())
            {
                if (t.repeat >= 0) t.due += t.repeat; else timers.Remove(t);
                // A coroutine whose behaviour is merely disabled is dropped here, while Unity
                // keeps it running.
                if (!t.owner.Live) continue;
                if (t.routine == null) Send(t.owner, t.method); else Resume(t.owner, t.routine);
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The scenes swap at the end of the frame.</summary>
        public static void LoadSceneAsync(string sceneName) => Engine.nextScene = sceneName;
    }
}
