// Stand-in for the Unity engine's services: Time, Input, Screen, Application, Debug, Resources, PlayerPrefs and SceneManager.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// Fixed at 1/60 s and read-only here, where Unity's fixedDeltaTime defaults to 0.02 s and
        /// can be set.
        /// </summary>
        public const float fixedDeltaTime = 1f / 60f;
        public static float time { get; private set; }
        /// <summary>
        /// Every frame lasts exactly one fixed step, unlike Unity, where deltaTime is the measured
        /// frame time.
        /// </summary>
        public static float deltaTime { get { return fixedDeltaTime; } }
        public static float smoothDeltaTime { get { return fixedDeltaTime; } }
        public static float timeSinceLevelLoad { get; internal set; }
        /// <summary>
        /// Follows the stepped game clock rather than real elapsed time as in Unity.
        /// </summary>
        public static float realtimeSinceStartup { get { return time; } }
        internal static void Step() { time += fixedDeltaTime; timeSinceLevelLoad += fixedDeltaTime; }
        internal static void Reset() { time = timeSinceLevelLoad = 0; }
    }

    public enum KeyCode { None, Escape }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public Vector2 deltaPosition;
        public TouchPhase phase;
    }

    public static class Input
    {
        static readonly Queue<Touch> touchQueue = new Queue<Touch>();
        static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        static Touch[] current = new Touch[0];

        public static Touch[] touches { get { return current; } }
        public static Vector3 mousePosition { get; private set; }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }

        /// <summary>Host: a key press, seen by GetKeyDown in the next frame.</summary>
        public static void PressKey(KeyCode key) { pressed.Add(key); }

        /// <summary>Host: a finger down at a screen point (began in the next frame, ended in the one after), or moved by a delta.</summary>
        public static void Tap(Vector2 at)
        {
            touchQueue.Enqueue(new Touch { position = at, phase = TouchPhase.Began });
            touchQueue.Enqueue(new Touch { position = at, phase = TouchPhase.Ended });
        }
        public static void Drag(Vector2 delta) { touchQueue.Enqueue(new Touch { position = mousePosition, deltaPosition = delta, phase = TouchPhase.Moved }); }

        internal static void BeginFrame()
        {
            down.Clear(); down.UnionWith(pressed); pressed.Clear();
            // At most one queued touch is delivered per frame, so a Tap takes two frames to begin
            // and end.
            current = touchQueue.Count > 0 ? new[] { touchQueue.Dequeue() } : new Touch[0];
            if (current.Length > 0 && current[0].phase != TouchPhase.Moved) mousePosition = current[0].position;
        }
        internal static void Reset() { touchQueue.Clear(); pressed.Clear(); down.Clear(); current = new Touch[0]; mousePosition = Vector3.zero; }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1280 by 720, where Unity reports the real screen size.
        /// </summary>
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
        public static bool autorotateToLandscapeLeft, autorotateToLandscapeRight, autorotateToPortrait, autorotateToPortraitUpsideDown;
    }

    public enum ThreadPriority { Low, BelowNormal, Normal, High }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static int targetFrameRate = -1;
        public static ThreadPriority backgroundLoadingPriority = ThreadPriority.BelowNormal;
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static void Quit() { Engine.QuitRequested = true; Debug.Log("Application.Quit"); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("ERROR: " + message); }
    }

    public static class Resources
    {
        /// <summary>The art is not here: every load gives a blank placeholder named by its path.</summary>
        public static T Load<T>(string path) where T : Object
        {
            T asset = (T)Activator.CreateInstance(typeof(T), true);
            asset.name = path;
            return asset;
        }
    }

    /// <summary>Keeps its keys in a file, prefs.txt, in the folder named by GAME_PREFS_DIR (default ~/.game-prefs).</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;

        static string Folder
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("GAME_PREFS_DIR");
                return string.IsNullOrEmpty(dir) ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".game-prefs") : dir;
            }
        }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, string>();
                string file = Path.Combine(Folder, "prefs.txt");
                if (File.Exists(file))
                    foreach (string line in File.ReadAllLines(file).Where(l => l.Contains('=')))
                        values[Uri.UnescapeDataString(line.Substring(0, line.IndexOf('=')))] = Uri.UnescapeDataString(line.Substring(line.IndexOf('=') + 1));
                return values;
            }
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static int GetInt(string key, int defaultValue = 0) { return HasKey(key) ? int.Parse(Values[key]) : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return HasKey(key) ? Values[key] : defaultValue; }
        public static void SetInt(string key, int value) { Values[key] = value.ToString(); }
        public static void SetString(string key, string value) { Values[key] = value; }

        public static void Save()
        {
            Directory.CreateDirectory(Folder);
            File.WriteAllLines(Path.Combine(Folder, "prefs.txt"), Values.Select(p => Uri.EscapeDataString(p.Key) + "=" + Uri.EscapeDataString(p.Value)));
        }

        internal static void Reset() { values = null; }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { Engine.LoadScene(sceneName); }
    }
}
