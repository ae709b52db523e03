// Stand-in for the Unity engine (UnityEngine, UnityEngine.SceneManagement): time, input, log,
// player prefs (kept in a plain file), application, quality settings, scenes and resources.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Static engine services sharing state with the Engine class: prefs file path, quit flag,
    /// pending and active scene.
    /// </summary>
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
        public static float time { get; internal set; }
        /// <summary>
        /// Returns scaled game time, unlike Unity, where it is real time unaffected by timeScale.
        /// </summary>
        public static float realtimeSinceStartup { get { return time; } }
        public static int frameCount { get; internal set; }
    }

    public enum KeyCode
    {
        Escape = 27
    }

    public static class Input
    {
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static readonly Dictionary<KeyCode, int> keys = new Dictionary<KeyCode, int>();

        /// <summary>
        /// An unknown axis gives 0, unlike Unity, which throws an ArgumentException.
        /// </summary>
        public static float GetAxis(string name) { return axes.TryGetValue(name, out float v) ? v : 0; }
        public static bool GetKeyDown(KeyCode key) { return keys.TryGetValue(key, out int f) && f == Time.frameCount; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    /* one "key<TAB>i|s<TAB>value" line a pref, written at each change */
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

        internal static void Load()
        {
            prefs.Clear();
            if (!File.Exists(Engine.PrefsFile)) return;
            foreach (var p in File.ReadAllLines(Engine.PrefsFile).Select(l => l.Split('\t')).Where(p => p.Length == 3))
                prefs[p[0]] = p[1] == "i" ? (object)int.Parse(p[2], CultureInfo.InvariantCulture) : p[2];
        }

        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(Engine.PrefsFile)));
            File.WriteAllLines(Engine.PrefsFile, prefs.Select(p => p.Key + "\t" + (p.Value is int ? "i" : "s") + "\t" + p.Value));
        }

        static void Set(string key, object value)
        {
            prefs[key] = value;
            // Writes the file at every change, unlike Unity, which writes prefs only on Save or
            // quit.
            Save();
        }

        public static bool HasKey(string key) { return prefs.ContainsKey(key); }
        public static int GetInt(string key) { return prefs.TryGetValue(key, out object v) && v is int i ? i : 0; }
        public static string GetString(string key) { return prefs.TryGetValue(key, out object v) && v is string s ? s : string.Empty; }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value); }

        public static void DeleteKey(string key)
        {
            if (prefs.Remove(key)) Save();
        }
    }

    public static class Application
    {
        static Assembly Program { get { return Engine.Program ?? Assembly.GetEntryAssembly(); } }

        public static string productName
        {
            get { return Program.GetCustomAttribute<AssemblyProductAttribute>()?.Product ?? string.Empty; }
        }

        public static string version
        {
            get { return (Program.GetCustomAttribute<AssemblyInformationalVersionAttribute>()?.InformationalVersion ?? string.Empty).Split('+')[0]; }
        }

        /// <summary>
        /// Only sets a flag, unlike Unity, which closes the player.
        /// </summary>
        public static void Quit() { Engine.HasQuit = true; }
    }

    public static class QualitySettings
    {
        public static string[] names { get; } = { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };
        public static int antiAliasing { get; set; }
        public static int GetQualityLevel() { return 2; }
    }

    public static class Resources
    {
        internal static readonly List<Object> assets = new List<Object>();

        public static Object Load(string path) { return Load<Object>(path); }
        public static T Load<T>(string path) where T : Object { return LoadAll<T>(path).FirstOrDefault(); }
        public static T[] LoadAll<T>(string path) where T : Object { return assets.Where(a => a.name == path).OfType<T>().ToArray(); }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) { Engine.pendingScene = sceneBuildIndex; }
        public static Scene GetActiveScene() { return Engine.active; }
    }
}
