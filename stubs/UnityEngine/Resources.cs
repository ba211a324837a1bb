// Stand-in for the Unity engine (not the real engine): Resources, TextAsset, PlayerPrefs (in memory), Debug (console), Input.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        /// <summary>The asset the host registered under the path, else a TextAsset from the file Resources/&lt;path&gt;.* beside the program, else null.</summary>
        public static Object Load(string path)
        {
            if (path != null && EngineHost.assets.TryGetValue(path, out Object asset) && !Object.IsNull(asset)) return asset;
            return LoadText(path);
        }

        public static T Load<T>(string path) where T : Object
        {
            if (path != null && EngineHost.assets.TryGetValue(path, out Object asset) && asset is T t && !Object.IsNull(asset)) return t;
            return typeof(T).IsAssignableFrom(typeof(TextAsset)) ? (T)(Object)LoadText(path) : null;
        }

        static TextAsset LoadText(string path)
        {
            if (string.IsNullOrEmpty(path)) return null;
            string full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            string dir = Path.GetDirectoryName(full);
            if (!Directory.Exists(dir)) return null;
            string[] files = Directory.GetFiles(dir, Path.GetFileName(full) + ".*");
            if (files.Length == 0) return null;
            return new TextAsset(File.ReadAllText(files[0])) { name = Path.GetFileName(path) };
        }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; }
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0f) { return values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteKey(string key) { values.Remove(key); }
        public static void DeleteAll() { values.Clear(); }
    }

    public static class Debug
    {
        /// <summary>
        /// Messages go to this process's standard output and standard error here, with "Error: " or
        /// "Exception: " put in front. Unity sends them to its console and log file instead.
        /// </summary>
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
        public static void LogException(Exception exception) { Console.Error.WriteLine("Exception: " + exception); }
    }

    /// <summary>
    /// Only five keys exist here, while Unity's KeyCode has many more. These five keep the values
    /// Unity gives them.
    /// </summary>
    public enum KeyCode { None = 0, Escape = 27, Space = 32, C = 99, V = 118 }

    /// <summary>Only presses the host makes: a key or button is "down" for the one frame after the press.</summary>
    public static class Input
    {
        internal static readonly HashSet<KeyCode> pendingKeys = new HashSet<KeyCode>();
        internal static readonly HashSet<int> pendingButtons = new HashSet<int>();
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static readonly HashSet<int> buttonsDown = new HashSet<int>();

        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
        public static bool GetMouseButtonDown(int button) { return buttonsDown.Contains(button); }

        internal static void BeginFrame()
        {
            keysDown.UnionWith(pendingKeys);
            buttonsDown.UnionWith(pendingButtons);
            pendingKeys.Clear();
            pendingButtons.Clear();
        }

        internal static void EndFrame()
        {
            keysDown.Clear();
            buttonsDown.Clear();
        }
    }
}
