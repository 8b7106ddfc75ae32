// Engine stand-in: Time, Application, PlayerPrefs (a file in the data folder), Debug (printed),
// Input (keys the host sends), SceneManager, Resources.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static float timeSinceLevelLoad { get; private set; }
        public static float timeScale = 1f;

        internal static void Reset()
        {
            deltaTime = unscaledDeltaTime = time = realtimeSinceStartup = timeSinceLevelLoad = 0;
            timeScale = 1f;
        }

        /// <summary>
        /// Time moves only by the steps the host passes in. This includes realtimeSinceStartup,
        /// which in Unity follows the wall clock.
        /// </summary>
        internal static void Advance(float step)
        {
            unscaledDeltaTime = step;
            deltaTime = step * timeScale;
            time += deltaTime;
            timeSinceLevelLoad += deltaTime;
            realtimeSinceStartup += step;
        }

        internal static void LevelLoaded() { timeSinceLevelLoad = 0; }
    }

    public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer, LinuxEditor }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        static string dataFolder = Path.GetFullPath("data");

        public static int targetFrameRate = -1;
        public static string persistentDataPath { get { return dataFolder; } }
        public static string dataPath { get { return dataFolder + "/Data"; } }
        /// <summary>
        /// The platform is always LinuxPlayer and the version always "1.0", whatever the machine or
        /// build.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        /// <summary>Not reachable while the latest web request could not connect to its server (WWW.NetworkReachable).</summary>
        public static NetworkReachability internetReachability
        {
            get { return WWW.NetworkReachable() ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable; }
        }
        public static string version { get { return "1.0"; } }

        internal static void SetDataFolder(string folder)
        {
            dataFolder = Path.GetFullPath(folder).Replace('\\', '/').TrimEnd('/');
            Directory.CreateDirectory(dataFolder);
            PlayerPrefs.Load();
        }

        /// <summary>
        /// Only prints the address, where Unity opens it in the system's browser.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("[OpenURL] " + url); }

        public static void Quit()
        {
            Console.WriteLine("[Application] Quit");
            Engine.QuitRequested = true;
        }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, JsonElement> values = new Dictionary<string, JsonElement>();

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        internal static void Load()
        {
            values = File.Exists(FilePath)
                ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath))
                : new Dictionary<string, JsonElement>();
        }

        static void Set(string key, object value)
        {
            values[key] = JsonSerializer.SerializeToElement(value);
            // Every change is written to the file at once, while Unity keeps changes in memory
            // until PlayerPrefs.Save or quit.
            File.WriteAllText(FilePath, JsonSerializer.Serialize(values));
        }

        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value.ToString("R", System.Globalization.CultureInfo.InvariantCulture)); }
        public static void SetString(string key, string value) { Set(key, new[] { value }); }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue)
        {
            return values.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.Number ? e.GetInt32() : defaultValue;
        }

        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue)
        {
            return values.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.String
                ? float.Parse(e.GetString(), System.Globalization.CultureInfo.InvariantCulture) : defaultValue;
        }

        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue)
        {
            return values.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.Array ? e[0].GetString() : defaultValue;
        }

        public static bool HasKey(string key) { return values.ContainsKey(key); }

        public static void DeleteKey(string key)
        {
            values.Remove(key);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(values));
        }

        public static void DeleteAll()
        {
            values.Clear();
            File.WriteAllText(FilePath, "{}");
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
        public static void LogException(Exception exception) { Console.WriteLine("Exception: " + exception); }
    }

    public enum KeyCode { None, A, B, D, E, H, I, L, M, O, R, S, Y, Z, Escape, Keypad1, Keypad2, Keypad3 }

    public struct Touch
    {
        public Vector2 position;
        public Vector2 deltaPosition;
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), held = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> releaseNext = new HashSet<KeyCode>();

        /// <summary>The host presses a key: down and held in the next frame, released in the one after.</summary>
        public static void Press(KeyCode key)
        {
            down.Add(key);
            held.Add(key);
            releaseNext.Add(key);
        }

        // A tap holds the left button down for the frame that follows it (Engine.Tap).
        internal static bool mouseDown;

        internal static void Clear() { down.Clear(); held.Clear(); up.Clear(); releaseNext.Clear(); mouseDown = false; }

        internal static void EndFrame()
        {
            mouseDown = false;
            up.Clear();
            foreach (KeyCode k in down) releaseNext.Add(k);
            down.Clear();
            foreach (KeyCode k in releaseNext)
                if (held.Remove(k)) up.Add(k);
            releaseNext.Clear();
        }

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
        /// <summary>
        /// The mouse is never held and stays at zero, and there are no touches. A tap gives
        /// GetMouseButtonDown(0) for a single frame.
        /// </summary>
        public static bool GetMouseButton(int button) { return false; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
        public static Vector3 mousePosition { get { return Vector3.zero; } }
        public static int touchCount { get { return 0; } }
        public static Touch GetTouch(int index) { return new Touch(); }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; private set; }
        public float progress { get; internal set; }

        internal void Finish()
        {
            progress = 1f;
            isDone = true;
        }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public static class Resources
    {
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (systemTypeInstance == typeof(TextAsset))
            {
                foreach (string ext in new[] { ".txt", ".json", ".xml", ".bytes" })
                {
                    string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
                    if (File.Exists(file)) return new TextAsset { name = path, text = File.ReadAllText(file) };
                }
                return null;
            }
            // GameObjects and components always give null. Any other type gives a new blank asset
            // named by the path even when no file exists, where Unity gives null.
            if (typeof(GameObject) == systemTypeInstance || typeof(Component).IsAssignableFrom(systemTypeInstance)) return null;
            Object blank = (Object)Activator.CreateInstance(systemTypeInstance, true);
            blank.name = path;
            return blank;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { Engine.RequestScene(sceneName, null); }

        public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }

        /// <summary>
        /// The mode is ignored: an additive load is requested exactly like a single one.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            AsyncOperation operation = new AsyncOperation();
            Engine.RequestScene(sceneName, operation);
            return operation;
        }
    }
}
