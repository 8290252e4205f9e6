// Stand-in for the Unity engine's player loop and its services (time, scenes, coroutines,
// Application, Screen, PlayerPrefs, Input, Debug, Cursor, Random, Mathf). Not Unity's code: the
// host (the player in example/) registers scene builders and runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>The host's side of the engine: scenes, frames and input.</summary>
    public static class Engine
    {
        /// <summary>
        /// Runs the engine's frames for a host. The host registers scenes as builders. Each frame
        /// starts new scripts, calls Update, steps coroutines, then calls LateUpdate and OnGUI. It
        /// then counts held keys down, destroys queued objects and swaps in a requested scene. Time
        /// moves only in these fixed frames.
        /// </summary>
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Component> components = new List<Component>();
        internal static List<Object> destroyQueue = new List<Object>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static bool building;
        internal static long frame;
        private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        private static string pendingScene;
        private static readonly List<AsyncOperation> pendingLoads = new List<AsyncOperation>();
        internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static Dictionary<KeyCode, int> keysHeld = new Dictionary<KeyCode, int>();
        internal static List<string> drawn = new List<string>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public const float FrameTime = 0.02f;
        public static bool QuitRequested { get; internal set; }
        public static string ActiveScene { get; private set; }
        /// <summary>What OnGUI drew in the last frame.</summary>
        public static IReadOnlyList<string> Drawn { get { return drawn; } }
        /// <summary>Every live object, in creation order.</summary>
        public static IEnumerable<GameObject> Objects { get { return objects.Where(o => o != null); } }

        public static void RegisterScene(string name, Action build) { scenes[name] = build; }

        /// <summary>Drops every object and all engine state, as for a new start of the player.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects) go.destroyed = true;
            foreach (Component c in components) c.destroyed = true;
            objects.Clear(); components.Clear(); destroyQueue.Clear(); coroutines.Clear(); pendingLoads.Clear();
            keysDown.Clear(); keysHeld.Clear(); drawn.Clear();
            pendingScene = null; QuitRequested = false; frame = 0; ActiveScene = null;
            Application.isFocused = true;
            Screen.SetResolution(1280, 720, false);
            PlayerPrefs.loadedFrom = null;
        }

        /// <summary>Loads a scene at once (the host's first scene).</summary>
        public static void LoadScene(string name) { pendingScene = name; EndOfFrame(); }

        public static void Press(KeyCode key) { keysDown.Add(key); keysHeld[key] = 1; }
        public static void Hold(KeyCode key, float seconds) { keysHeld[key] = Math.Max(1, (int)Math.Round(seconds / FrameTime)); }

        /// <summary>Runs frames for that much game time.</summary>
        public static void Run(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Round(seconds / FrameTime));
            for (int i = 0; i < frames && !QuitRequested; i++) Frame();
        }

        public static void Frame()
        {
            frame++;
            StartPending();
            foreach (Behaviour b in Live<Behaviour>().Where(b => b.started)) Call(b, "Update");
            StepCoroutines();
            foreach (Behaviour b in Live<Behaviour>().Where(b => b.started)) Call(b, "LateUpdate");
            drawn.Clear();
            foreach (Behaviour b in Live<Behaviour>().Where(b => b.started)) Call(b, "OnGUI");
            keysDown.Clear();
            foreach (KeyCode key in keysHeld.Keys.ToList()) if (--keysHeld[key] <= 0) keysHeld.Remove(key);
            EndOfFrame();
        }

        /// <summary>Start on every live script that has not started yet, as before a frame's
        /// input and updates.</summary>
        public static void StartPending()
        {
            foreach (Behaviour b in Live<Behaviour>().Where(b => !b.started)) { b.started = true; Call(b, "Start"); }
        }

        private static List<T> Live<T>() where T : Behaviour
        {
            return components.OfType<T>().Where(b => b != null && b.awoken && b.enabled && b.gameObject.activeInHierarchy).ToList();
        }

        internal static void Call(Component c, string name)
        {
            if (c == null) return;
            MethodInfo method;
            if (!methods.TryGetValue((c.GetType(), name), out method))
            {
                for (Type t = c.GetType(); t != null && method == null; t = t.BaseType)
                    method = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                methods[(c.GetType(), name)] = method;
            }
            // An exception from a script method is rethrown here and ends the frame, unlike Unity,
            // which logs it and goes on with the other scripts.
            try { method?.Invoke(c, null); }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }

        internal static void Wake(Component c)
        {
            if (!c.awoken) { c.awoken = true; Call(c, "Awake"); }
            if (c != null && c.gameObject.activeInHierarchy) Call(c, "OnEnable");
        }

        internal static void ActivationChanged(GameObject go, bool active)
        {
            foreach (Component c in go.GetComponentsInChildren<Component>())
            {
                if (!c.gameObject.activeInHierarchy && active) continue;
                if (active) Wake(c);
                else if (c.awoken) Call(c, "OnDisable");
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine co = new Coroutine { routine = routine, owner = owner };
            if (Step(co)) coroutines.Add(co);
            return co;
        }

        /// <summary>Runs a coroutine to its next yield; false once it has ended.</summary>
        private static bool Step(Coroutine co)
        {
            if (!co.routine.MoveNext()) return false;
            co.waitFor = co.routine.Current;
            co.stepFrame = frame;
            if (co.waitFor is WaitForSeconds w) co.resumeAt = Time.timeAsDouble + w.seconds;
            return true;
        }

        private static void StepCoroutines()
        {
            foreach (Coroutine co in coroutines.ToList())
            {
                if (co.owner == null || !co.owner.gameObject.activeInHierarchy) { coroutines.Remove(co); continue; }
                if (co.stepFrame >= frame) continue;
                bool ready = co.waitFor is WaitForSeconds ? Time.timeAsDouble + 1e-6 >= co.resumeAt
                    : co.waitFor is AsyncOperation op ? op.isDone : true;
                if (ready && !Step(co)) coroutines.Remove(co);
            }
        }

        private static void EndOfFrame()
        {
            KillDestroyed();
            if (pendingScene == null) return;
            string name = pendingScene;
            pendingScene = null;
            foreach (GameObject go in objects.ToList()) if (go.transform.root.gameObject.keepOnLoad == false) Kill(go);
            Action build;
            if (!scenes.TryGetValue(name, out build)) throw new InvalidOperationException("Scene '" + name + "' is not in the build");
            int first = components.Count;
            building = true;
            try { build(); } finally { building = false; }
            ActiveScene = name;
            foreach (Component c in components.Skip(first).ToList()) if (c != null && c.gameObject.activeInHierarchy) Wake(c);
            foreach (AsyncOperation op in pendingLoads) op.isDone = true;
            pendingLoads.Clear();
            KillDestroyed();
        }

        private static void KillDestroyed()
        {
            foreach (Object o in destroyQueue.ToList()) Kill(o);
            destroyQueue.Clear();
        }

        private static void Kill(Object o)
        {
            if (o is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToList()) Kill(child.gameObject);
                foreach (Component c in go.components) { if (c.awoken) Call(c, "OnDestroy"); c.destroyed = true; components.Remove(c); }
                go.destroyed = true;
                go.transform.SetParent(null);
                objects.Remove(go);
            }
            else if (o is Component c)
            {
                if (c.awoken) Call(c, "OnDestroy");
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                components.Remove(c);
            }
        }

        internal static void RequestScene(string name) { pendingScene = name; }
        internal static void RequestSceneAsync(AsyncOperation op, string name) { pendingScene = name; pendingLoads.Add(op); }
    }

    public class YieldInstruction { }
    public class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
    public class WaitForFixedUpdate : YieldInstruction { }
    public class AsyncOperation : YieldInstruction { public bool isDone { get; internal set; } }

    public static class Time
    {
        /// <summary>
        /// Every frame lasts exactly 0.02 seconds in this stub, unlike Unity, where deltaTime
        /// follows the real time of each frame.
        /// </summary>
        public static float deltaTime { get { return Engine.FrameTime; } }
        public static float fixedDeltaTime { get { return Engine.FrameTime; } }
        public static float time { get { return (float)timeAsDouble; } }
        public static double timeAsDouble { get { return Engine.frame * (double)Engine.FrameTime; } }
    }

    public static class Application
    {
        /// <summary>
        /// The data path is the working folder in this stub, unlike Unity, which gives a per-user
        /// folder of the platform.
        /// </summary>
        public static string persistentDataPath = ".";
        /// <summary>
        /// Never true here, unlike Unity, where it is true inside its editor.
        /// </summary>
        public static bool isEditor { get { return false; } }
        public static bool isFocused { get; set; } = true;
        public static void Quit() { Engine.QuitRequested = true; }
    }

    public struct Resolution { public int width; public int height; }

    public static class Screen
    {
        public static int width { get; private set; } = 1280;
        public static int height { get; private set; } = 720;
        public static bool fullScreen { get; private set; }
        /// <summary>
        /// Always 1920 by 1080 here, unlike Unity, which reports the display's own mode.
        /// </summary>
        public static Resolution currentResolution { get { return new Resolution { width = 1920, height = 1080 }; } }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width; Screen.height = height; fullScreen = fullscreen;
        }
    }

    /// <summary>Kept in prefs.txt under persistentDataPath, so they last across starts.</summary>
    public static class PlayerPrefs
    {
        internal static string loadedFrom;
        private static Dictionary<string, string> values = new Dictionary<string, string>();

        private static string FilePath { get { return Path.Combine(Application.persistentDataPath, "prefs.txt"); } }

        private static Dictionary<string, string> Values()
        {
            if (loadedFrom != FilePath)
            {
                loadedFrom = FilePath;
                values = File.Exists(FilePath) ? File.ReadAllLines(FilePath).Select(l => l.Split('=', 2)).Where(p => p.Length == 2).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
            }
            return values;
        }

        private static void Set(string key, string value)
        {
            Values()[key] = value;
            Directory.CreateDirectory(Application.persistentDataPath);
            // Each set writes the whole file at once in this stub, whereas Unity keeps changes in
            // memory and writes them on quit or PlayerPrefs.Save.
            File.WriteAllLines(FilePath, values.Select(p => p.Key + "=" + p.Value));
        }

        public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
        public static void SetFloat(string key, float value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
        public static int GetInt(string key, int defaultValue = 0) { string v; return Values().TryGetValue(key, out v) ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0) { string v; return Values().TryGetValue(key, out v) ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue; }
    }

    /// <summary>
    /// Only five keys exist in this stub, while Unity's KeyCode has many more.
    /// </summary>
    public enum KeyCode { Return, UpArrow, DownArrow, LeftArrow, RightArrow }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) { return Engine.keysDown.Contains(key); }
        public static bool GetKey(KeyCode key) { return Engine.keysHeld.ContainsKey(key); }
        public static bool GetKey(string name) { return GetKey(KeyNamed(name)); }

        /// <summary>Unity's key names ("right", "up", "return") or a KeyCode name.</summary>
        public static KeyCode KeyNamed(string name)
        {
            switch (name.ToLowerInvariant())
            {
                case "right": return KeyCode.RightArrow;
                case "left": return KeyCode.LeftArrow;
                case "up": return KeyCode.UpArrow;
                case "down": return KeyCode.DownArrow;
                case "enter": return KeyCode.Return;
                default: return (KeyCode)Enum.Parse(typeof(KeyCode), name, true);
            }
        }
    }

    public static class Debug
    {
        public static bool quiet;
        public static void Log(object message) { if (!quiet) Console.WriteLine(message); }
        public static void LogError(object message) { if (!quiet) Console.WriteLine("ERROR: " + message); }
    }

    public enum CursorLockMode { None, Locked, Confined }
    public static class Cursor { public static CursorLockMode lockState; }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();
        /// <summary>The maximum is excluded.</summary>
        public static int Range(int min, int max) { return random.Next(min, max); }
    }

    public static class Mathf
    {
        public const float Rad2Deg = 57.29578f;
        public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
        public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
        public static int Max(int a, int b) { return Math.Max(a, b); }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadScene(string sceneName) { Engine.RequestScene(sceneName); }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            AsyncOperation op = new AsyncOperation();
            // The scene is built whole at the end of the current frame and isDone turns true then,
            // unlike Unity, which loads it over several frames in the background.
            Engine.RequestSceneAsync(op, sceneName);
            return op;
        }
    }
}
