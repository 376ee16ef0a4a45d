// Stand-in for the Unity player: the frame loop that the host drives, with time, input, scenes,
// PlayerPrefs, Resources, coroutines and invokes. Written for this project; nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    // Host: one Frame() is 1/60 s of real time.
    public static class PlayerLoop
    {
        internal class Routine { public MonoBehaviour owner; public IEnumerator body; public int frame; public double scaled, unscaled; }
        internal class Call { public MonoBehaviour owner; public string method; public double due; public float rate; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> pending = new List<MonoBehaviour>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<Call> invokes = new List<Call>();
        internal static readonly List<Object> doomed = new List<Object>();
        internal static bool loading, inFixed;
        static double fixedTime;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public static int frameCount { get; private set; }
        public static bool quit { get; internal set; }

        public static void Reset()
        {
            foreach (var go in objects.ToList()) Kill(go);
            pending.Clear(); routines.Clear(); invokes.Clear(); doomed.Clear();
            Time.Reset();
            fixedTime = 0;
            frameCount = 0;
            quit = false;
            Input.Reset();
            Physics.touching.Clear();
            SceneManager.Reset();
            Activity.Reset();
            Handheld.vibrations = 0;
        }

        // input runs as the event system would, after the pending Starts.
        public static void Frame(Action input = null)
        {
            frameCount++;
            Time.Advance(1.0 / 60);
            Activity.Deliver();
            RunStarts();
            input?.Invoke();
            while (fixedTime + Time.fixedDeltaTime <= Time.timeAsDouble + 1e-7)
            {
                fixedTime += Time.fixedDeltaTime;
                inFixed = true;
                try
                {
                    CallAll("FixedUpdate");
                    Physics.Step();
                }
                finally { inFixed = false; }
            }
            // No LateUpdate is called, unlike Unity.
            CallAll("Update");
            foreach (var r in routines.ToList())
                if (routines.Contains(r) && r.frame < frameCount && Time.timeAsDouble >= r.scaled - 1e-6 && Time.realtimeSinceStartupAsDouble >= r.unscaled - 1e-6)
                    if (!Resume(r)) routines.Remove(r);
            foreach (var c in invokes.ToList())
                if (invokes.Contains(c) && Time.timeAsDouble >= c.due - 1e-6)
                {
                    if (c.rate < 0) invokes.Remove(c); else c.due += c.rate;
                    Send(c.owner, c.method, null);
                }
            foreach (var o in doomed.ToList())
            {
                if (o is GameObject go) Kill(go);
                else if (o is Component c) { c.gameObject.components.Remove(c); c.destroyed = true; }
            }
            doomed.Clear();
            SceneManager.EndFrame();
            Input.EndFrame();
        }

        static void RunStarts()
        {
            while (pending.Count > 0)
            {
                var b = pending[0];
                pending.RemoveAt(0);
                if (!b || b.started || !b.enabled || !b.gameObject.activeInHierarchy) continue;
                b.started = true;
                if (Send(b, "Start", null) is IEnumerator e) b.StartCoroutine(e);
            }
        }

        static void CallAll(string message)
        {
            foreach (var b in objects.ToList().SelectMany(o => o.components.OfType<MonoBehaviour>().ToList()))
                if (b && b.started && b.enabled && b.gameObject.activeInHierarchy) Send(b, message, null);
        }

        // Runs a coroutine to its next yield; false when it has ended.
        internal static bool Resume(Routine r)
        {
            if (!r.body.MoveNext()) return false;
            r.frame = frameCount;
            r.scaled = r.unscaled = 0;
            // Any other yielded value, including a nested IEnumerator, waits one frame; Unity
            // waits for a nested coroutine to finish.
            if (r.body.Current is WaitForSeconds w) r.scaled = Time.timeAsDouble + w.seconds;
            if (r.body.Current is WaitForSecondsRealtime u) r.unscaled = Time.realtimeSinceStartupAsDouble + u.seconds;
            return true;
        }

        // Awake the first time the object is active, OnEnable each time, Start before the first Update.
        internal static void Wake(MonoBehaviour b)
        {
            if (!b.awoken) { b.awoken = true; Send(b, "Awake", null); }
            if (b.enabled) Send(b, "OnEnable", null);
            if (!b.started) pending.Add(b);
        }

        internal static void Activate(GameObject go)
        {
            if (loading || !go.activeInHierarchy) return;
            foreach (var b in go.components.OfType<MonoBehaviour>().ToList()) Wake(b);
            foreach (var child in go.transform.children.ToList()) Activate(child.gameObject);
        }

        /// <summary>
        /// No OnDisable or OnDestroy message is sent here, unlike Unity.
        /// </summary>
        internal static void Kill(GameObject go)
        {
            foreach (var child in go.transform.children.ToList()) Kill(child.gameObject);
            go.transform.parentTransform?.children.Remove(go.transform);
            go.destroyed = true;
            foreach (var c in go.components) c.destroyed = true;
            objects.Remove(go);
            routines.RemoveAll(r => r.owner.gameObject == go);
            invokes.RemoveAll(c => c.owner.gameObject == go);
        }

        // Messages are found by name at any visibility, in base classes too, as Unity does.
        internal static object Send(MonoBehaviour b, string message, object arg)
        {
            var type = b.GetType();
            if (!methods.TryGetValue((type, message), out var m))
            {
                for (var t = type; m == null && t != null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == message && x.GetParameters().Length <= 1);
                methods[(type, message)] = m;
            }
            if (m == null) return null;
            // The exception reaches the host and stops the frame; Unity logs exceptions from
            // messages and carries on.
            try { return m.Invoke(b, m.GetParameters().Length == 1 ? new[] { arg } : null); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
        }

        internal static void Send(GameObject go, string message, object arg)
        {
            foreach (var b in go.components.OfType<MonoBehaviour>().ToList()) Send(b, message, arg);
        }
    }

    public static class Time
    {
        static double scaled, unscaled;
        internal static double timeAsDouble => scaled;
        internal static double realtimeSinceStartupAsDouble => unscaled;
        static double frame;

        public static float timeScale { get; set; } = 1;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float time => (float)scaled;
        public static float deltaTime => PlayerLoop.inFixed ? fixedDeltaTime : (float)frame * timeScale;

        internal static void Advance(double seconds) { frame = seconds; unscaled += seconds; scaled += seconds * timeScale; }
        internal static void Reset() { scaled = unscaled = frame = 0; timeScale = 1; fixedDeltaTime = 0.02f; }
    }

    public class WaitForSeconds { internal readonly float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
    public class WaitForSecondsRealtime { internal readonly float seconds; public WaitForSecondsRealtime(float time) { seconds = time; } }

    public enum KeyCode { Backspace = 8, Escape = 27 }

    public static class Input
    {
        static bool down, up, held;
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static Vector3 mousePosition { get; private set; }

        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;
        /// <summary>
        /// Only button 0 is ever reported, whereas Unity reports every mouse button.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);

        // Host: a touch, for the frames that follow until the next EndFrame.
        public static void Press(float x, float y) { mousePosition = new Vector3(x, y, 0); down = held = true; }
        public static void Move(float x, float y) => mousePosition = new Vector3(x, y, 0);
        public static void Release() { if (held) up = true; held = false; }
        public static void Key(KeyCode key) => keys.Add(key);
        internal static void EndFrame() { down = up = false; keys.Clear(); }
        internal static void Reset() { EndFrame(); held = false; }
    }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed, while Unity reports the real screen.
        /// </summary>
        public static int width => 1080;
        public static int height => 1920;
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory and survive Reset; Unity writes them to disk.
        /// </summary>
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static int GetInt(string key) => values.TryGetValue(key, out var v) && v is int i ? i : 0;
        public static string GetString(string key) => values.TryGetValue(key, out var v) && v is string s ? s : "";
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetString(string key, string value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
    }

    public static class Resources
    {
        static readonly Dictionary<string, Func<GameObject>> builders = new Dictionary<string, Func<GameObject>>();
        static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

        // Host: the prefab is built on its first Load, in no scene.
        public static void Register(string name, Func<GameObject> build) { builders[name] = build; prefabs.Remove(name); }

        public static Object Load(string path)
        {
            if (!prefabs.TryGetValue(path, out var prefab) && builders.TryGetValue(path, out var build))
            {
                PlayerLoop.loading = true;
                try { prefab = build(); }
                finally { PlayerLoop.loading = false; }
                foreach (var t in prefab.Tree()) PlayerLoop.objects.Remove(t);
                prefabs[path] = prefab;
            }
            return prefab;
        }

        static IEnumerable<GameObject> Tree(this GameObject go) =>
            new[] { go }.Concat(go.transform.children.SelectMany(c => c.gameObject.Tree()));
    }

    public class AsyncOperation
    {
        internal int scene;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Handheld
    {
        public static int vibrations { get; internal set; }
        /// <summary>
        /// Only counts calls; nothing vibrates.
        /// </summary>
        public static void Vibrate() => vibrations++;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        static int? next;
        static AsyncOperation loadingAsync;

        // Host: scenes in build order, each with the code that builds it.
        public static void AddScene(string name, Action build) => scenes.Add((name, build));

        static int Index(string name) => scenes.FindIndex(s => s.name == name || s.name.EndsWith("/" + name));

        // Outside a frame (the host's first load) at once, else at the end of the frame.
        public static void LoadScene(int sceneBuildIndex)
        {
            if (PlayerLoop.frameCount == 0) Load(sceneBuildIndex); else next = sceneBuildIndex;
        }

        /// <summary>
        /// An unknown name gives index -1, which throws when the scene loads; Unity logs an error
        /// and loads nothing.
        /// </summary>
        public static void LoadScene(string sceneName) => LoadScene(Index(sceneName));

        /// <summary>
        /// Progress rises by 0.3 a frame up to 0.9, then the scene loads at the next end of frame;
        /// Unity's progress follows the real load and has allowSceneActivation, which this stub
        /// lacks.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(string sceneName) => loadingAsync = new AsyncOperation { scene = Index(sceneName) };

        internal static void EndFrame()
        {
            if (loadingAsync != null)
            {
                if (loadingAsync.progress >= 0.9f) { next = loadingAsync.scene; loadingAsync.isDone = true; loadingAsync = null; }
                else loadingAsync.progress = Math.Min(0.9f, loadingAsync.progress + 0.3f);
            }
            if (next is int index) { next = null; Load(index); }
        }

        internal static void Reset() { scenes.Clear(); next = null; loadingAsync = null; }

        // Destroys every object not kept by DontDestroyOnLoad and builds the scene.
        static void Load(int index)
        {
            foreach (var go in PlayerLoop.objects.Where(o => o.transform.parent == null && !o.kept).ToList()) PlayerLoop.Kill(go);
            int first = PlayerLoop.objects.Count;
            PlayerLoop.loading = true;
            try { scenes[index].build(); }
            finally { PlayerLoop.loading = false; }
            foreach (var go in PlayerLoop.objects.Skip(first).ToList())
                if (go.activeInHierarchy)
                    foreach (var b in go.components.OfType<MonoBehaviour>().ToList()) PlayerLoop.Wake(b);
        }
    }
}
