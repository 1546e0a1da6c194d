// Stand-in for the Unity engine's services (UnityEngine, UnityEngine.SceneManagement,
// UnityEngine.Events): time, logging, scene loading, input the host sets, screen and device,
// file-backed PlayerPrefs, Resources, JsonUtility and WWW with a real HTTP GET.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;
using StandIn;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The scene loads at the end of the frame.</summary>
        public static void LoadScene(int sceneBuildIndex) => Engine.pendingScene = sceneBuildIndex;
    }
}

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
        public static void LogException(Exception exception) => Console.WriteLine("Exception: " + exception);
    }

    public static class Application
    {
        public static void LoadLevel(int index) => SceneManagement.SceneManager.LoadScene(index);
    }

    public enum KeyCode { RightArrow = 275, LeftArrow = 276, Q = 113, W = 119 }

    public struct Touch
    {
        public Vector2 position { get; internal set; }
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static bool mouseDown;

        public static Vector3 mousePosition { get; internal set; }
        public static Vector3 acceleration { get; internal set; }
        public static bool GetKey(KeyCode key) => keys.Contains(key);
        public static bool GetMouseButton(int button) => button == 0 && mouseDown;

        /// <summary>A pressed mouse is also a touch at its position.</summary>
        public static Touch[] touches =>
            mouseDown ? new[] { new Touch { position = new Vector2(mousePosition.x, mousePosition.y) } } : new Touch[0];
    }

    public static class Screen
    {
        public static int width => 1080;
    }

    public static class SystemInfo
    {
        /// <summary>The setting DEVICE_MODEL, else the machine's own model name.</summary>
        public static string deviceModel => Environment.GetEnvironmentVariable("DEVICE_MODEL") ?? machineModel;

        static readonly string machineModel =
            File.Exists("/sys/class/dmi/id/product_name") ? File.ReadAllText("/sys/class/dmi/id/product_name").Trim() : Environment.MachineName;
    }

    /// <summary>
    /// Kept in memory and in the file that the setting PLAYERPREFS_FILE names (PlayerPrefs.txt in the
    /// working folder by default), one key=value a line, written on each Set.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> data;

        static string FilePath => Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "PlayerPrefs.txt";

        static Dictionary<string, string> Data => data ??= File.Exists(FilePath)
            ? File.ReadAllLines(FilePath).Where(l => l.Contains('=')).ToDictionary(l => l.Substring(0, l.IndexOf('=')), l => l.Substring(l.IndexOf('=') + 1))
            : new Dictionary<string, string>();

        static void Set(string key, string value)
        {
            Data[key] = value;
            File.WriteAllLines(FilePath, Data.Select(kv => kv.Key + "=" + kv.Value));
        }

        public static int GetInt(string key) => Data.TryGetValue(key, out var v) && int.TryParse(v, out var i) ? i : 0;
        public static float GetFloat(string key) =>
            Data.TryGetValue(key, out var v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out var f) ? f : 0;
        public static string GetString(string key) => Data.TryGetValue(key, out var v) ? v : "";
        public static void SetInt(string key, int value) => Set(key, value.ToString(CultureInfo.InvariantCulture));
        public static void SetFloat(string key, float value) => Set(key, value.ToString("R", CultureInfo.InvariantCulture));
        public static void SetString(string key, string value) => Set(key, value);

        public static void DeleteAll()
        {
            Data.Clear();
            File.Delete(FilePath);
        }
    }

    /// <summary>Loads from the Resources folder beside the program: .prefab files as prefabs, others as audio clips.</summary>
    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            if (loaded.TryGetValue(path, out var asset)) return asset;
            var folder = Path.Combine(AppContext.BaseDirectory, "Resources");
            var file = Directory.Exists(folder) ? Directory.GetFiles(folder).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == path) : null;
            if (file == null) return null;
            return loaded[path] = Path.GetExtension(file) == ".prefab" ? new GameObject(path, true) : (Object)new AudioClip(path);
        }

        public static T Load<T>(string path) where T : Object => Load(path) as T;

        /// <summary>Nothing here holds memory worth freeing.</summary>
        public static void UnloadUnusedAssets() { }
    }

    public static class JsonUtility
    {
        /// <summary>Fills the public fields of the type.</summary>
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, new JsonSerializerOptions { IncludeFields = true });
    }

    /// <summary>
    /// A real HTTP GET. The setting WWW_BASE sends it to that base address instead of the host the
    /// URL names, keeping the path; a coroutine that yields it resumes once it is done.
    /// </summary>
    public class WWW
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly Task<HttpResponseMessage> request;
        bool done;

        public string text { get; private set; } = "";
        public string error { get; private set; }

        public WWW(string url)
        {
            var baseAddress = Environment.GetEnvironmentVariable("WWW_BASE");
            if (!string.IsNullOrEmpty(baseAddress)) url = baseAddress.TrimEnd('/') + new Uri(url).PathAndQuery;
            request = client.GetAsync(url);
        }

        internal void Finish()
        {
            if (done) return;
            done = true;
            try
            {
                var response = request.GetAwaiter().GetResult();
                text = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception e) { error = e.Message; }
        }
    }
}
