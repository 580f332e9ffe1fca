// Stand-in for the Unity engine's runtime services: Time, Input, Debug, Application, scenes,
// Resources, PlayerPrefs, Screen, Cursor, QualitySettings and the attributes. Not Unity's code: a
// plain replacement written from the calls this project makes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float fixedDeltaTime = 0.02f;
        public static float deltaTime = 0.02f;
        public static float time, realtimeSinceStartup, timeScale = 1f;
        public static int frameCount;
        public static float smoothDeltaTime => deltaTime;
        public static int renderedFrameCount => frameCount;
    }

    public static class Input
    {
        /// <summary>True in the frame after the host pressed the key (Engine.Press).</summary>
        public static bool GetKeyDown(KeyCode key) => Engine.keys.TryGetValue(key, out int f) && f == Time.frameCount;
        /// <summary>
        /// An unknown name gives false here, unlike Unity, which throws an ArgumentException.
        /// </summary>
        public static bool GetKeyDown(string name) =>
            Enum.TryParse(name, true, out KeyCode key) && GetKeyDown(key);
    }

    public enum KeyCode
    {
        None, Escape, Return, Space, Tab, Backspace,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
        public static void LogException(Exception e) => Console.WriteLine("Exception: " + e);
    }

    public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer, LinuxEditor }

    public enum SystemLanguage { English, Russian, Unknown }

    public static class Application
    {
        /// <summary>
        /// Always LinuxPlayer in this stub, unlike Unity, which reports the platform actually
        /// running.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        public static SystemLanguage systemLanguage =>
            CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "ru" ? SystemLanguage.Russian
            : CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "en" ? SystemLanguage.English : SystemLanguage.Unknown;
        public static string loadedLevelName { get; internal set; } = "";
        public static readonly List<string> OpenedUrls = new List<string>();
        /// <summary>
        /// Only records and prints the address; Unity opens it in the system's handler.
        /// </summary>
        public static void OpenURL(string url) { OpenedUrls.Add(url); Console.WriteLine("OpenURL " + url); }
        /// <summary>
        /// Only sets a flag for the host; Unity closes the running player.
        /// </summary>
        public static void Quit() { Engine.QuitRequested = true; Console.WriteLine("Application.Quit"); }
        public static void LoadLevel(string name) => SceneManagement.SceneManager.LoadScene(name);
        public static void LoadLevel(int index)
        {
            if (index >= 0 && index < Engine.Scenes.Count) LoadLevel(Engine.Scenes.GetAt(index).Key);
            else Debug.LogError("Scene " + index + " couldn't be loaded because it has not been added to the build settings.");
        }
    }

    public static class Resources
    {
        public static Object Load(string path)
        {
            GameObject prefab = Engine.LoadPrefab(path);
            if (prefab is not null) return prefab;
            foreach (string ext in new[] { ".xml", ".txt" })
            {
                string file = Path.Combine(Engine.ResourcesFolder, path + ext);
                if (File.Exists(file)) return new TextAsset { name = path, text = File.ReadAllText(file) };
            }
            return null;
        }
        public static T Load<T>(string path) where T : Object => Load(path) as T;
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory for this process and are never written out, unlike Unity,
        /// which stores them on disk.
        /// </summary>
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static int GetInt(string key, int d = 0) => values.TryGetValue(key, out object v) && v is int i ? i : d;
        public static void SetInt(string key, int v) => values[key] = v;
        public static float GetFloat(string key, float d = 0) => values.TryGetValue(key, out object v) && v is float f ? f : d;
        public static void SetFloat(string key, float v) => values[key] = v;
        public static string GetString(string key, string d = "") => values.TryGetValue(key, out object v) && v is string s ? s : d;
        public static void SetString(string key, string v) => values[key] = v;
        public static void DeleteAll() => values.Clear();
    }

    public static class Screen
    {
        public static int width = 1280, height = 720;
    }

    public enum CursorLockMode { None, Locked, Confined }

    public static class Cursor
    {
        public static CursorLockMode lockState;
        public static bool visible = true;
    }

    public static class QualitySettings
    {
        static int level;
        public static void SetQualityLevel(int index) => level = index;
        public static int GetQualityLevel() => level;
    }

    public static class AudioListener
    {
        public static float volume = 1f;
    }

    /// <summary>No Java VM here: every use throws, as calling a missing Android class would.</summary>
    public class AndroidJavaClass
    {
        public AndroidJavaClass(string className) => throw new Exception("AndroidJavaClass " + className + ": no Java VM on this platform");
        public void CallStatic(string method, params object[] args) { }
    }

    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class SpaceAttribute : Attribute { public SpaceAttribute() { } public SpaceAttribute(float height) { } }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The load happens at the end of the frame, as in Unity.</summary>
        public static void LoadScene(string sceneName) => Engine.RequestLoad(sceneName);
    }
}

namespace UnityEngine.AI { }
