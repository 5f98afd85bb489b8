// Stand-in for Unity's static services: Time, Input, PlayerPrefs (kept in a file), Application,
// Debug, Screen, Cursor, RenderSettings and scene management. Own code.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        internal static double timeDouble, unscaledTimeDouble;

        public static float timeScale = 1f;
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get { return (float)timeDouble; } }
        public static int frameCount { get; private set; }

        internal static void Advance(float step)
        {
            frameCount++;
            unscaledDeltaTime = step;
            deltaTime = step * timeScale;
            timeDouble += deltaTime;
            unscaledTimeDouble += step;
        }

        internal static void ResetClock()
        {
            timeDouble = unscaledTimeDouble = 0;
            deltaTime = unscaledDeltaTime = 0;
            frameCount = 0;
            timeScale = 1f;
        }
    }

    public static class Input
    {
        internal static KeyCode pendingKey, key;
        internal static bool pendingMouseUp, mouseUp;

        public static Vector3 mousePosition;

        public static bool GetKeyDown(KeyCode k) { return key == k && k != KeyCode.None; }
        /// <summary>
        /// Only button 0 can report here; other button numbers always give false, while Unity
        /// reports buttons 1 and 2 as well.
        /// </summary>
        public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }

        internal static void BeginFrame()
        {
            key = pendingKey;
            mouseUp = pendingMouseUp;
            pendingKey = KeyCode.None;
            pendingMouseUp = false;
        }

        internal static void EndFrame()
        {
            key = KeyCode.None;
            mouseUp = false;
        }
    }

    /// <summary>Kept in PlayerPrefs.txt under Application.persistentDataPath, written on every Set
    /// and read on first use (again when that path changes), so progress survives a restart.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string loadedFrom;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null || loadedFrom != FilePath) Reload();
                return values;
            }
        }

        internal static void Reload()
        {
            loadedFrom = FilePath;
            values = new Dictionary<string, string>();
            if (!File.Exists(loadedFrom)) return;
            foreach (string line in File.ReadAllLines(loadedFrom))
            {
                int tab = line.IndexOf('\t');
                if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
            }
        }

        static void Set(string key, string value)
        {
            Values[key] = value;
            File.WriteAllLines(FilePath, values.Select(p => p.Key + "\t" + p.Value));
        }

        public static IEnumerable<string> AllKeys { get { return Values.Keys.ToArray(); } }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Values.TryGetValue(key, out string v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i) ? i : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            return Values.TryGetValue(key, out string v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : defaultValue;
        }

        public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
        public static void SetFloat(string key, float value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
    }

    public static class Application
    {
        static string dataPath;

        public static string persistentDataPath
        {
            get
            {
                string path = dataPath ?? Environment.GetEnvironmentVariable("GAME_DATA_DIR")
                    ?? Path.Combine(Directory.GetCurrentDirectory(), "save");
                Directory.CreateDirectory(path);
                return path;
            }
            // Unity's persistentDataPath is read-only; this stub lets a value be set and otherwise
            // falls back to GAME_DATA_DIR or a "save" folder. It also creates the folder on every
            // read.
            set { dataPath = value; }
        }

        public static int loadedLevel { get { return Engine.activeScene; } }

        /// <summary>
        /// Only prints the URL; Unity opens it with the system's handler.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("[url] " + url); }

        static readonly byte[] BlankPng = Convert.FromBase64String(
            "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg==");

        /// <summary>
        /// Writes the same fixed PNG bytes instead of the rendered frame, and superSize is ignored,
        /// unlike Unity.
        /// </summary>
        public static void CaptureScreenshot(string filename, int superSize)
        {
            File.WriteAllBytes(filename, BlankPng);
            Console.WriteLine("[screenshot] " + filename);
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine("[log] " + message); }
    }

    public static class Screen
    {
        public static int width = 1280, height = 720;

        public static void SetResolution(int w, int h, bool fullscreen)
        {
            width = w;
            height = h;
        }
    }

    public static class Cursor
    {
        public static bool visible = true;
    }

    public static class RenderSettings
    {
        public static bool fog = true;
        public static Color ambientLight = Color.grey;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) { Engine.pendingScene = sceneBuildIndex; }
        public static Scene GetActiveScene() { return new Scene { buildIndex = Engine.activeScene }; }
    }
}
