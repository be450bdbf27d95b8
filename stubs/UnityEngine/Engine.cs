// A stand-in for the Unity engine: the frame loop, scene loading, time, input, camera, logging and
// saved preferences.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        public static readonly List<GameObject> scene = new();
        public static readonly Dictionary<string, Action> scenes = new();
        public static double time;
        public static int frameCount;
        internal static string pending;

        static bool Live(MonoBehaviour b) { return b.gameObject.active && scene.Contains(b.gameObject); }

        static List<MonoBehaviour> Scripts() { return scene.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList(); }

        internal static void Awake(GameObject g)
        {
            foreach (var b in g.components.OfType<MonoBehaviour>().ToList().Where(b => Live(b) && !b.awoken)) { b.awoken = true; GameObject.Invoke(b, "Awake", null); }
        }

        // Plays one frame; true when it ended by loading a scene.
        public static bool Frame()
        {
            frameCount++;
            // Each frame lasts exactly timeScale / targetFrameRate seconds here (60 frames a
            // second when the rate is 0); Unity measures deltaTime from real time.
            Time.deltaTime = Time.timeScale / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 60);
            time += Time.deltaTime;
            foreach (var g in scene.ToList()) Awake(g);
            foreach (var b in Scripts().Where(b => Live(b) && b.enabled && !b.started)) { b.started = true; GameObject.Invoke(b, "Start", null); }
            // Velocity moves bodies with no gravity and no collisions here, unlike Unity, whose
            // Rigidbody2D falls under gravity by default.
            foreach (var r in scene.Where(g => g.active).SelectMany(g => g.components.OfType<Rigidbody2D>()))
            {
                r.transform.position.x += r.velocity.x * Time.deltaTime;
                r.transform.position.y += r.velocity.y * Time.deltaTime;
            }
            foreach (var b in Scripts().Where(b => Live(b) && b.enabled)) GameObject.Invoke(b, "Update", null);
            foreach (var b in Scripts().Where(Live)) b.Resume();
            if (pending == null) return false;
            Application.loadedLevelName = pending;
            pending = null;
            scene.Clear();
            scenes[Application.loadedLevelName]();
            return true;
        }
    }

    public static class Application
    {
        public static int targetFrameRate;
        public static string loadedLevelName;
        public static void LoadLevel(string name) { Engine.pending = name; }
        /// <summary>
        /// Only sends OnApplicationQuit and the program keeps running, unlike Unity, where Quit
        /// ends the player.
        /// </summary>
        public static void Quit() { foreach (var g in Engine.scene.ToList()) g.Call("OnApplicationQuit", null); }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime;
    }

    public class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Input
    {
        public static Vector3 mousePosition;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.Error.WriteLine(message); }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public int pixelWidth = 800, pixelHeight = 480;

        public static Camera main
        {
            get { return GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
        }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float unit = 2 * orthographicSize / pixelHeight;
            var c = transform.position;
            return new Vector3(c.x + (p.x - pixelWidth / 2f) * unit, c.y + (p.y - pixelHeight / 2f) * unit, c.z + p.z);
        }
    }

    // Saved values in a tab-separated file, at the path that PLAYERPREFS_FILE names (playerprefs.txt by default).
    public static class PlayerPrefs
    {
        static string Path() { return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt"; }

        static string loaded;
        static Dictionary<string, object> values;

        // Read once for each path; Set writes the file through, so a restart of the program finds what was set.
        static Dictionary<string, object> Values()
        {
            if (loaded == Path()) return values;
            loaded = Path();
            values = new Dictionary<string, object>();
            if (File.Exists(loaded))
                foreach (var f in File.ReadAllLines(loaded).Select(l => l.Split('\t')).Where(f => f.Length == 3))
                    values[f[0]] = f[1] == "i" ? int.Parse(f[2], CultureInfo.InvariantCulture) : (object)float.Parse(f[2], CultureInfo.InvariantCulture);
            return values;
        }

        static void Set(string key, object value)
        {
            Values()[key] = value;
            File.WriteAllLines(Path(), values.Select(v => v.Key + "\t" + (v.Value is int ? "i" : "f") + "\t" + Convert.ToString(v.Value, CultureInfo.InvariantCulture)));
        }

        public static int GetInt(string key) { return Values().TryGetValue(key, out var v) && v is int i ? i : 0; }
        public static float GetFloat(string key) { return Values().TryGetValue(key, out var v) && v is float f ? f : 0; }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
    }
}
