// Stand-in for the engine's static services (UnityEngine): application, time, input, screen,
// player prefs, debug log, resources, WWW and the immediate-mode GUI. Plain, in-memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum RuntimePlatform { WindowsPlayer, OSXPlayer, OSXEditor, OSXWebPlayer, Android, IPhonePlayer }
    public enum SystemLanguage { English, Spanish }
    public enum KeyCode { Tab, Return, Escape, Space, KeypadEnter, UpArrow, DownArrow, RightArrow, LeftArrow, A, D, S, W, LeftControl, RightControl, Mouse0, Mouse1 }
    public enum TextAnchor { MiddleCenter }

    public static class Application
    {
        public static RuntimePlatform platform => Host.Platform;
        public static void LoadLevel(string name) => Host.pendingLevel = name;
        public static void OpenURL(string url) => Host.OpenedUrls.Add(url);
        public static void Quit() => Host.QuitAsked = true;
        /// <summary>
        /// Only the first argument reaches BrowserPage, turned into a string, or an empty string
        /// when there is none; Unity passes every argument to the page function.
        /// </summary>
        public static void ExternalCall(string function, params object[] args) => BrowserPage.Call(function, args.Length > 0 ? args[0] + "" : "");
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        /// <summary>
        /// Unity keeps fixedDeltaTime as its own setting for the physics step; here it is just the
        /// current frame's deltaTime.
        /// </summary>
        public static float fixedDeltaTime => deltaTime;
        public static float timeScale { get; set; } = 1;
    }

    public static class Screen
    {
        public static int width => Host.ScreenWidth;
        public static int height => Host.ScreenHeight;
        public static bool showCursor { get; set; } = true;
    }

    public static class Input
    {
        public static Vector3 mousePosition => Host.MousePosition;
        public static bool GetKey(KeyCode key) => Host.held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => Host.down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => Host.up.Contains(key);
        public static bool GetMouseButtonDown(int button) => GetKeyDown(button == 0 ? KeyCode.Mouse0 : KeyCode.Mouse1);
        /// <summary>
        /// Unity smooths keyboard axes and throws for an unknown axis name; here the value is
        /// straight -1, 0 or 1, and any name but Horizontal reads the vertical keys.
        /// </summary>
        public static float GetAxis(string axis)
        {
            bool plus = axis == "Horizontal" ? GetKey(KeyCode.RightArrow) || GetKey(KeyCode.D) : GetKey(KeyCode.UpArrow) || GetKey(KeyCode.W);
            bool minus = axis == "Horizontal" ? GetKey(KeyCode.LeftArrow) || GetKey(KeyCode.A) : GetKey(KeyCode.DownArrow) || GetKey(KeyCode.S);
            return (plus ? 1 : 0) - (minus ? 1 : 0);
        }
        public static int touchCount => Host.Touches.Length;
        public static Touch[] touches => Host.Touches.ToArray();
        public static Touch GetTouch(int i) => Host.Touches[i];
    }

    /// <summary>Kept in memory; Save writes them to the file the host named, read back at start.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static string file;
        internal static void Reset(string path)
        {
            values.Clear();
            file = path;
            if (path == null || !File.Exists(path)) return;
            foreach (string line in File.ReadAllLines(path))
            {
                string[] p = line.Split('\t');
                values[p[0]] = p[1] == "i" ? int.Parse(p[2]) : (object)p[2];
            }
        }
        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetString(string key, string value) => values[key] = value;
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void Save()
        {
            if (file != null) File.WriteAllLines(file, values.Select(kv => kv.Key + "\t" + (kv.Value is int ? "i" : "s") + "\t" + kv.Value));
        }
    }

    public static class Debug
    {
        static void Keep(string kind, object message)
        {
            string line = kind + message;
            Host.Log.Add(line);
            Console.WriteLine(line);
        }
        public static void Log(object message) => Keep("", message);
        public static void LogWarning(object message) => Keep("Warning: ", message);
        public static void LogError(object message) => Keep("Error: ", message);
        public static void LogException(Exception e) => Keep("Exception: ", e);
        /// <summary>
        /// Unity draws these lines in the Scene view; here they do nothing.
        /// </summary>
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawLine(Vector3 from, Vector3 to, Color color) { }
        public static void DrawRay(Vector3 from, Vector3 direction, Color color) { }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public static class Resources
    {
        /// <summary>Reads the Resources folder beside the game's assembly; a .txt file is a TextAsset.</summary>
        public static Object Load(string path, Type type)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            if (!File.Exists(file) || !type.IsAssignableFrom(typeof(TextAsset))) return null;
            return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
        }
    }

    /// <summary>There is no network here: a download is done at once and has failed.</summary>
    public class WWW : YieldInstruction
    {
        public WWW(string url) { }
        public bool isDone => true;
        public string error => "Could not resolve host: no network";
    }

    public class GUIStyle
    {
        public TextAnchor alignment;
    }
    public class GUILayoutOption { }

    public static class GUI
    {
        public static bool Button(Rect position, string text)
        {
            Host.GuiTexts.Add(text);
            return Host.frameClicks.Contains(text);
        }
        public static void Label(Rect position, Texture image) { }
    }

    public static class GUILayout
    {
        public static bool Button(string text, params GUILayoutOption[] options) => GUI.Button(default, text);
        /// <summary>
        /// Unity returns the text as the user edited it; here the field never changes and returns
        /// its input.
        /// </summary>
        public static string TextField(string text, GUIStyle style) { Host.GuiTexts.Add(text); return text; }
        public static void BeginArea(Rect screenRect, Texture image) { }
        public static void EndArea() { }
        public static void BeginVertical(params GUILayoutOption[] options) { }
        public static void EndVertical() { }
        public static void BeginHorizontal(params GUILayoutOption[] options) { }
        public static void EndHorizontal() { }
        public static void FlexibleSpace() { }
        public static GUILayoutOption Width(float width) => new GUILayoutOption();
        public static GUILayoutOption Height(float height) => new GUILayoutOption();
    }
}
