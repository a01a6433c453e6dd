// Stand-in for the game engine's services: time, random numbers, logging, input, screen, camera,
// device, application, URL escaping, player preferences and resources. Plain code written from the
// game's calls; what a run must see (URLs opened, a quit, vibrations, log lines) is kept in public fields.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float time, deltaTime, timeScale = 1f, fixedDeltaTime = 0.02f;
    }

    public static class Random
    {
        static System.Random rng = new System.Random();
        public static void InitState(int seed) { rng = new System.Random(seed); }
        public static float value { get { return (float)rng.NextDouble(); } }
        /// <summary>Both ends included.</summary>
        public static float Range(float min, float max) { return min + (max - min) * (float)(rng.Next(0, int.MaxValue) / (double)(int.MaxValue - 1)); }
        /// <summary>The top is excluded.</summary>
        public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
        public static Vector3 insideUnitSphere
        {
            get
            {
                while (true)
                {
                    Vector3 v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
                    if (v.sqrMagnitude <= 1f) return v;
                }
            }
        }
    }

    public static class Debug
    {
        /// <summary>Every line logged in this run.</summary>
        public static readonly List<string> lines = new List<string>();
        public static void Log(object message) { Write(message + ""); }
        public static void LogError(object message) { Write("Error: " + message); }
        public static void LogException(Exception e) { Write("Exception: " + e); }
        static void Write(string line) { lines.Add(line); Console.WriteLine(line); }
    }

    public enum KeyCode { None, Escape, JoystickButton0, JoystickButton1 }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) { return Engine.keysDown.Contains(key); }
    }

    public static class Screen
    {
        public static int width = 1136, height = 640;
        /// <summary>
        /// The fullscreen argument is ignored in this stub; Unity also applies the display mode.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; }
    }

    /// <summary>An orthographic camera looking down +z.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.Live())
                    if (go.tag == "MainCamera" && go.GetComponent<Camera>() is Camera c && c.enabled) return c;
                return null;
            }
        }
        /// <summary>
        /// This stub always maps as an unrotated orthographic camera; Unity uses the camera's own
        /// projection and rotation.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 point)
        {
            float halfHeight = orthographicSize, halfWidth = orthographicSize * Screen.width / Screen.height;
            Vector3 at = transform.position;
            return new Vector3(at.x + (point.x / Screen.width * 2 - 1) * halfWidth, at.y + (point.y / Screen.height * 2 - 1) * halfHeight, at.z + point.z);
        }
    }

    public static class Handheld
    {
        public static int vibrations;
        public static void Vibrate() { vibrations++; }
    }

    public static class Application
    {
        public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "game-data");
        public static bool isEditor;
        public static int targetFrameRate = -1;
        public static readonly List<string> openedURLs = new List<string>();
        public static bool quitRequested;
        /// <summary>
        /// OpenURL here only records the URL and Quit only sets a flag, so the run goes on; Unity
        /// opens the URL and ends the player.
        /// </summary>
        public static void OpenURL(string url) { openedURLs.Add(url); Debug.Log("Open URL: " + url); }
        public static void Quit() { quitRequested = true; Debug.Log("Quit"); }
    }

    public class WWW
    {
        /// <summary>Form style: spaces become '+', everything but letters, digits and -_.~ is %XX escaped.</summary>
        public static string EscapeURL(string s) { return Uri.EscapeDataString(s).Replace("%20", "+"); }
    }

    /// <summary>Keys kept in memory; Save writes them to a file in persistentDataPath, read back on a new start.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0f) { return values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void DeleteAll() { values.Clear(); }

        /// <summary>
        /// In this stub only Save writes the file; Unity also writes PlayerPrefs when the
        /// application quits.
        /// </summary>
        public static void Save()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, object> kv in values)
                lines.Add((kv.Value is int ? "int" : "float") + "\t" + kv.Key + "\t" + Convert.ToString(kv.Value, CultureInfo.InvariantCulture));
            File.WriteAllLines(FilePath, lines);
        }

        internal static void ReadBack()
        {
            values.Clear();
            if (!File.Exists(FilePath)) return;
            foreach (string line in File.ReadAllLines(FilePath))
            {
                string[] part = line.Split('\t');
                if (part.Length != 3) continue;
                values[part[1]] = part[0] == "int" ? (object)int.Parse(part[2], CultureInfo.InvariantCulture) : float.Parse(part[2], CultureInfo.InvariantCulture);
            }
        }
    }

    public class TextAsset : Object
    {
        public string text;
        public TextAsset(string text) { this.text = text; }
    }

    /// <summary>A prefab registered by the host, or a text asset from the Resources folder copied beside the build.</summary>
    public static class Resources
    {
        public static Object Load(string path)
        {
            if (Engine.resources.TryGetValue(path, out Object found)) return found;
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            if (!Directory.Exists(folder)) return null;
            // Here the first file matching the name comes back as a TextAsset of its text,
            // whatever its kind; Unity returns the asset as the type it was imported as.
            foreach (string file in Directory.GetFiles(folder, Path.GetFileName(path) + ".*"))
                return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
            return null;
        }
        public static Object Load(string path, Type systemTypeInstance)
        {
            Object found = Load(path);
            return systemTypeInstance.IsInstanceOfType(found) ? found : null;
        }
    }

    public static class Gizmos
    {
        public static Color color;
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }
}
