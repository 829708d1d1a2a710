// Stand-in for Unity's Time, Input, KeyCode, Screen, Application, PlayerPrefs, Resources and Debug.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        internal static double s_time;
        internal static float s_deltaTime, s_timeScale = 1f, s_fixedDeltaTime = 0.02f;
        internal static int s_frameCount;

        public static float time { get { return (float)s_time; } }
        public static float deltaTime { get { return s_deltaTime; } }
        public static float fixedDeltaTime { get { return s_fixedDeltaTime; } }
        public static float timeScale { get { return s_timeScale; } set { s_timeScale = Math.Max(0f, value); } }
        public static int frameCount { get { return s_frameCount; } }

        internal static void Reset()
        {
            s_time = 0;
            s_deltaTime = 0f;
            s_timeScale = 1f;
            s_fixedDeltaTime = 0.02f;
            s_frameCount = 0;
        }
    }

    public enum KeyCode
    {
        None = 0,
        /// <summary>
        /// Numbered 1 to 7 in declaration order, unlike Unity, where letter keys hold their
        /// lowercase ASCII codes (B is 98), so an int cast gives other numbers.
        /// </summary>
        B, C, I, M, O, P, R
    }

    public static class Input
    {
        // Controls are named "key:A", "mouse:0" or "button:Submit"; edges last one frame.
        static readonly HashSet<string> s_held = new HashSet<string>(), s_down = new HashSet<string>(), s_up = new HashSet<string>();
        static readonly Dictionary<string, float> s_axes = new Dictionary<string, float>();

        internal static void Set(string control, bool down)
        {
            if (down ? s_held.Add(control) : s_held.Remove(control)) (down ? s_down : s_up).Add(control);
        }

        internal static void SetAxis(string name, float value) { s_axes[name] = value; }
        internal static void EndFrame() { s_down.Clear(); s_up.Clear(); }
        internal static void Reset() { s_held.Clear(); EndFrame(); s_axes.Clear(); }

        public static Vector3 mousePosition { get { return Host.MousePosition; } }
        /// <summary>
        /// A button that was never set gives false here, while Unity throws an ArgumentException
        /// for a button that is not set up in the Input Manager.
        /// </summary>
        public static bool GetButton(string name) { return s_held.Contains("button:" + name); }
        public static bool GetButtonDown(string name) { return s_down.Contains("button:" + name); }
        public static bool GetKey(KeyCode key) { return s_held.Contains("key:" + key); }
        public static bool GetKeyDown(KeyCode key) { return s_down.Contains("key:" + key); }
        public static bool GetMouseButtonDown(int button) { return s_down.Contains("mouse:" + button); }
        public static bool GetMouseButtonUp(int button) { return s_up.Contains("mouse:" + button); }
        /// <summary>
        /// Gives the last Host.SetAxis value with no smoothing, or 0 for an unknown name, where
        /// Unity throws.
        /// </summary>
        public static float GetAxis(string name) { return s_axes.TryGetValue(name, out float v) ? v : 0f; }
    }

    public static class Screen
    {
        public static int width { get { return Host.ScreenWidth; } }
        public static int height { get { return Host.ScreenHeight; } }
    }

    public static class Application
    {
        /// <summary>
        /// Only sets a flag that ends Host.Run; the program goes on and no OnApplicationQuit is
        /// sent, unlike Unity.
        /// </summary>
        public static void Quit() { Host.QuitRequested = true; }
    }

    // Kept in the text file Host.PlayerPrefsPath, one "key<TAB>type<TAB>value" a line; written on every change.
    public static class PlayerPrefs
    {
        static Dictionary<string, string> s_values;
        static string s_loadedPath;

        static Dictionary<string, string> Values
        {
            get
            {
                if (s_values != null && s_loadedPath == Host.PlayerPrefsPath) return s_values;
                s_loadedPath = Host.PlayerPrefsPath;
                s_values = new Dictionary<string, string>();
                if (File.Exists(s_loadedPath))
                    foreach (string line in File.ReadAllLines(s_loadedPath))
                    {
                        int tab = line.IndexOf('\t');
                        if (tab > 0) s_values[line.Substring(0, tab)] = line.Substring(tab + 1);
                    }
                return s_values;
            }
        }

        static void Write(string key, string typedValue)
        {
            Values[key] = typedValue;
            Save();
        }

        static string Get(string key, char type)
        {
            return Values.TryGetValue(key, out string v) && v.Length > 1 && v[0] == type ? v.Substring(2) : null;
        }

        public static void SetInt(string key, int value) { Write(key, "i\t" + value.ToString(CultureInfo.InvariantCulture)); }
        public static int GetInt(string key, int defaultValue = 0)
        {
            string v = Get(key, 'i');
            return v != null ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }

        public static void Save()
        {
            var lines = new List<string>();
            foreach (var kv in Values) lines.Add(kv.Key + "\t" + kv.Value);
            File.WriteAllLines(s_loadedPath, lines);
        }
    }

    public static class Resources
    {
        public static Object Load(string path) { return Host.s_resources.TryGetValue(path, out Object o) && o ? o : null; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message ?? "Null"); }
        public static void Log(object message, Object context) { Log(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }

        public static void LogException(Exception e)
        {
            string stack = e.StackTrace ?? "";
            int nl = stack.IndexOf('\n');
            LogError(e.GetType().Name + ": " + e.Message + "\n" + (nl < 0 ? stack : stack.Substring(0, nl)).TrimEnd());
        }

        /// <summary>
        /// Draws nothing, unlike Unity, which shows the line in the Editor's Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }
}
