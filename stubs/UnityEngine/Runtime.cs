// Stand-in for Unity's runtime services: Time, Input, Screen, Application, PlayerPrefs, Debug,
// Resources, SceneManager, the Android bridge and attributes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float fixedDeltaTime { get; set; }
        public static float timeScale { get; set; }
        public static int frameCount { get; internal set; }

        static Time() { Reset(); }

        internal static void Reset()
        {
            time = deltaTime = unscaledDeltaTime = 0;
            fixedDeltaTime = 0.02f;
            timeScale = 1;
            frameCount = 0;
        }
    }

    public enum KeyCode { None, Escape, Space, Return }

    /// <summary>Keys and axes come from the host's setters; a key released counts for one frame.</summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> s_KeysUp = new HashSet<KeyCode>();
        static readonly Dictionary<string, float> s_Axes = new Dictionary<string, float>();

        public static bool GetKeyUp(KeyCode key) { return s_KeysUp.Contains(key); }

        public static float GetAxis(string axisName)
        {
            float v;
            return s_Axes.TryGetValue(axisName, out v) ? v : 0;
        }

        /// <summary>Host: the key is reported released during the next frame.</summary>
        public static void ReleaseKey(KeyCode key) { s_KeysUp.Add(key); }

        /// <summary>Host: holds an axis ("Horizontal", "Vertical") at a value until changed.</summary>
        public static void SetAxis(string axisName, float value) { s_Axes[axisName] = value; }

        internal static void EndFrame() { s_KeysUp.Clear(); }

        internal static void Reset()
        {
            s_KeysUp.Clear();
            s_Axes.Clear();
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1280 by 720, while Unity reports the real screen or window size.
        /// </summary>
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
    }

    public enum RuntimePlatform { Android, IPhonePlayer, OSXPlayer, LinuxPlayer }
    public enum SystemLanguage { English, Russian }
    public enum LogType { Error, Log }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;
        public static event Action quitting;

        /// <summary>The game's target device; the host or a test may set another.</summary>
        public static RuntimePlatform platform { get; set; }

        /// <summary>From the current culture, so "ru" gives Russian.</summary>
        public static SystemLanguage systemLanguage
        {
            get { return CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "ru" ? SystemLanguage.Russian : SystemLanguage.English; }
        }

        /// <summary>
        /// Only logs the address, where Unity opens it in the browser.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("[url] " + url); }

        public static void Quit()
        {
            Debug.Log("[quit]");
            Engine.quitRequested = true;
            if (quitting != null) quitting();
        }

        internal static void Log(string message, LogType type)
        {
            if (logMessageReceived != null) logMessageReceived(message, "", type);
        }
    }

    /// <summary>Debug.Log raises Application.logMessageReceived; the host decides where it goes.</summary>
    public static class Debug
    {
        public static void Log(object message) { Application.Log(message == null ? "Null" : message.ToString(), LogType.Log); }
        public static void LogError(object message) { Application.Log(message == null ? "Null" : message.ToString(), LogType.Error); }
    }

    /// <summary>Kept in memory for the process.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> s_Values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0) { object v; return s_Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
        public static void SetInt(string key, int value) { s_Values[key] = value; }
        public static float GetFloat(string key, float defaultValue = 0) { object v; return s_Values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
        public static void SetFloat(string key, float value) { s_Values[key] = value; }
        public static string GetString(string key, string defaultValue = "") { object v; return s_Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
        public static void SetString(string key, string value) { s_Values[key] = value; }
        public static bool HasKey(string key) { return s_Values.ContainsKey(key); }
        public static void DeleteKey(string key) { s_Values.Remove(key); }
        public static void DeleteAll() { s_Values.Clear(); }
        /// <summary>
        /// Does nothing: values stay in memory and are lost when the process ends, while Unity
        /// writes them to persistent storage.
        /// </summary>
        public static void Save() { }
    }

    /// <summary>
    /// Prefabs come from the host's builders; text assets from Resources/&lt;path&gt;.txt beside the
    /// assembly; sprites, textures and sounds are blank placeholders named after the path.
    /// </summary>
    public static class Resources
    {
        static readonly Dictionary<string, Object> s_Loaded = new Dictionary<string, Object>();

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object Load(string path, Type type)
        {
            if (type.IsAssignableFrom(typeof(GameObject)))
            {
                GameObject prefab = Engine.GetPrefab(path);
                if (prefab != null || type == typeof(GameObject)) return prefab;
            }
            string key = type.Name + ":" + path;
            Object asset;
            if (s_Loaded.TryGetValue(key, out asset)) return asset;
            // A sprite, texture or sound path always yields a fresh placeholder here, where
            // Unity's Load gives null for a path with no asset.
            if (type == typeof(Sprite)) asset = new Sprite();
            else if (type == typeof(Texture2D)) asset = new Texture2D(256, 256);
            else if (type == typeof(AudioClip)) asset = new AudioClip();
            else if (type.IsAssignableFrom(typeof(TextAsset)))
            {
                string file = Path.Combine(Path.GetDirectoryName(typeof(Resources).Assembly.Location), "Resources", path + ".txt");
                if (!File.Exists(file)) return null;
                asset = new TextAsset(File.ReadAllText(file));
            }
            else return null;
            asset.name = path.Substring(path.LastIndexOf('/') + 1);
            s_Loaded[key] = asset;
            return asset;
        }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; private set; }
    }

    /// <summary>No Android activity here: every static is null.</summary>
    public class AndroidJavaObject
    {
        public void Call(string methodName, params object[] args) { }
        /// <summary>
        /// Returns default without calling any Java method, where Unity invokes the method on the
        /// Android object.
        /// </summary>
        public T Call<T>(string methodName, params object[] args) { return default(T); }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { }
        public T GetStatic<T>(string fieldName) { return default(T); }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        /// <summary>
        /// The type argument is dropped, so nothing can read which component is required, while
        /// Unity adds that component along with the one bearing the attribute.
        /// </summary>
        public RequireComponent(Type type) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    /// <summary>Loads happen at the end of the frame: everything not kept is destroyed and the host's builder runs.</summary>
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { Engine.RequestScene(sceneName, null); }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            AsyncOperation operation = new AsyncOperation();
            Engine.RequestScene(sceneName, operation);
            return operation;
        }

        public static Scene GetActiveScene() { return new Scene { name = Engine.activeScene }; }
    }
}
