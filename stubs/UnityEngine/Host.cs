// Stand-in for the Unity engine (host, not on these machines): the player loop, scenes, input and the
// few host calls with which example/ and tests play the engine's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    /// <summary>
    /// Drives a simulated player loop: Frame advances Time, starts new live components, runs
    /// FixedUpdate and Update, resumes coroutines, raises Updating and runs LateUpdate, then
    /// applies queued destroys and any pending scene load. Unlike Unity, FixedUpdate runs exactly
    /// once per frame with no fixed timestep, and OnDestroy is never called.
    /// </summary>
    public static class Host
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Object> destroyQueue = new List<Object>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static string sceneToLoad;
        static int frameCount;
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Raised once a frame after Update and coroutines: the hook of tweening plug-ins.</summary>
        public static event Action Updating;

        public static void AddScene(string name, Action build) => scenes[name] = build;

        /// <summary>An object for Resources.Load; a GameObject becomes a prefab that never runs itself.</summary>
        public static void AddResource(string path, Object asset)
        {
            if (asset is GameObject g) Prefab(g);
            Resources.assets[path] = asset;
        }

        public static GameObject Prefab(GameObject g)
        {
            g.asset = true;
            return g;
        }

        /// <summary>The active objects of the loaded scene, depth first.</summary>
        public static List<GameObject> Scene() =>
            objects.Where(g => g.transform.parent == null && g.Live).ToList().SelectMany(g => g.Tree()).Where(g => g.Live).ToList();

        public static void Mouse(Vector2 position, bool leftButtonDown)
        {
            Input.mousePosition = position;
            Input.held[0] = leftButtonDown;
        }

        public static void MouseButton(int button, bool down) => Input.held[button] = down;
        public static void Touches(params Touch[] touches) => Input.touches = touches;

        /// <summary>Clicks the object's button through the event system in the next frame.</summary>
        public static void Click(GameObject target) => EventSystem.current.clicked = target;

        public static void Run(float seconds)
        {
            for (float end = Time.time + seconds - Time.deltaTime / 2; Time.time < end;) Frame();
        }

        public static void Frame()
        {
            frameCount++;
            Time.time += Time.deltaTime;
            List<Component> live = Scene().SelectMany(g => g.components).ToList();
            foreach (Component c in live)
                if (!c.started && Runs(c))
                {
                    c.started = true;
                    if (Invoke(c, "Start", null) is IEnumerator e && c is MonoBehaviour m) m.StartCoroutine(e);
                }
            foreach (string step in new[] { "FixedUpdate", "Update" })
                foreach (Component c in live) if (c.started && Runs(c)) Call(c, step, null);
            foreach (Coroutine c in coroutines.ToList())
            {
                // Only a dead GameObject stops a coroutine here, so destroying just the
                // MonoBehaviour that started it leaves it running, unlike Unity, which stops it.
                if (c.done || !c.owner.gameObject.Live) coroutines.Remove(c);
                else if (c.frame < frameCount && Time.time >= c.wakeAt) Resume(c);
            }
            Updating?.Invoke();
            foreach (Component c in live) if (c.started && Runs(c)) Call(c, "LateUpdate", null);
            EndOfFrame();
        }

        static bool Runs(Component c) => !c.destroyed && c.gameObject.Live && (!(c is Behaviour b) || b.enabled);

        static void EndOfFrame()
        {
            Input.previous = (bool[])Input.held.Clone();
            foreach (Object o in destroyQueue.ToList()) DestroyNow(o);
            destroyQueue.Clear();
            if (sceneToLoad == null) return;
            string name = sceneToLoad;
            sceneToLoad = null;
            foreach (GameObject g in objects.Where(g => g.transform.parent == null && !g.root.asset).ToList()) DestroyNow(g);
            coroutines.Clear();
            Debug.Log("scene " + name);
            scenes[name]();
        }

        static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is Component c)
            {
                if (c is Behaviour b && b.enabled && c.gameObject.Live) Call(c, "OnDisable", null);
                c.gameObject.components.Remove(c);
                c.destroyed = true;
                return;
            }
            var g = (GameObject)o;
            if (g.Live) g.SetActive(false);
            foreach (GameObject d in g.Tree().ToList())
            {
                d.destroyed = true;
                d.components.ForEach(x => x.destroyed = true);
                objects.Remove(d);
            }
            g.transform.Attach(null);
        }

        /// <summary>Awake, OnEnable or OnDisable for each object whose being live in the scene changed.</summary>
        internal static void Activation(GameObject g, bool wasLive)
        {
            bool now = g.Live;
            if (now == wasLive) return;
            foreach (GameObject d in g.Tree().ToList())
            {
                if (now ? !d.Live : !ActiveBelow(d, g)) continue;
                foreach (Component c in d.components.ToList())
                {
                    if (now) Wake(c);
                    else if (c is Behaviour b && b.enabled) Call(c, "OnDisable", null);
                }
            }
        }

        static bool ActiveBelow(GameObject d, GameObject top) => d == top || d.activeSelf && ActiveBelow(d.transform.parent.gameObject, top);

        internal static void Wake(Component c)
        {
            if (!c.awoken)
            {
                c.awoken = true;
                Call(c, "Awake", null);
            }
            if (c is Behaviour b && b.enabled && c.gameObject.Live) Call(c, "OnEnable", null);
        }

        internal static void Resume(Coroutine c)
        {
            c.frame = frameCount;
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { Report(e); more = false; }
            if (!more) { c.done = true; return; }
            // Any yielded value other than WaitForSeconds, a Coroutine included, resumes next
            // frame, whereas Unity waits for a yielded Coroutine to finish.
            c.wakeAt = c.routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
        }

        /// <summary>Calls a message method found by name on the most derived type, private ones included.</summary>
        internal static bool Call(Component c, string name, object value)
        {
            if (Find(c.GetType(), name) == null) return false;
            Invoke(c, name, value);
            return true;
        }

        static object Invoke(Component c, string name, object value)
        {
            MethodInfo m = Find(c.GetType(), name);
            if (m == null) return null;
            try { return m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value }); }
            catch (TargetInvocationException e) { Report(e.InnerException); return null; }
        }

        /// <summary>As the engine's console does, an exception in a script is logged and the frame goes on.</summary>
        static void Report(Exception e) => Console.Error.WriteLine(e);

        static MethodInfo Find(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
            return methods[(type, name)] = found;
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        /// <summary>
        /// Fixed per frame here, while Unity's follows the real frame duration.
        /// </summary>
        public static float deltaTime { get; internal set; } = 0.02f;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    /// <summary>Set by the host before a frame; Down and Up are true only in the frame of the change.</summary>
    public static class Input
    {
        internal static bool[] held = new bool[3], previous = new bool[3];
        internal static Touch[] touches = new Touch[0];
        public static Vector3 mousePosition { get; internal set; }
        public static bool GetMouseButton(int button) => held[button];
        public static bool GetMouseButtonDown(int button) => held[button] && !previous[button];
        public static bool GetMouseButtonUp(int button) => !held[button] && previous[button];
        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];
    }

    public enum RuntimePlatform { WindowsEditor, IPhonePlayer, Android }

    public static class Application
    {
        /// <summary>Set by the host; in the editor the scripts read the mouse.</summary>
        public static RuntimePlatform platform = RuntimePlatform.WindowsEditor;
        public static string openedURL;
        public static void OpenURL(string url)
        {
            // Records and logs the URL instead of opening it as Unity does.
            openedURL = url;
            Debug.Log("open " + url);
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed values here, while Unity reports the real screen size.
        /// </summary>
        public static int width = 1920, height = 1080;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Resources
    {
        internal static Dictionary<string, Object> assets = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
        public static T Load<T>(string path) where T : Object => assets.TryGetValue(path, out Object o) ? o as T : null;
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        /// <summary>
        /// Values last only for the run and Save does nothing, unlike Unity, which writes them to
        /// persistent storage.
        /// </summary>
        static Dictionary<string, object> values = new Dictionary<string, object>();
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object v) ? (int)v : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => values.TryGetValue(key, out object v) ? (float)v : defaultValue;
        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out object v) ? (string)v : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static void SetString(string key, string value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
        public static void Save() { }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>At the end of the frame the scene's objects go and the named scene is built.</summary>
        public static void LoadScene(string name) => Host.sceneToLoad = name;
    }
}
