// Stand-in for Unity's engine services: Time, Random, Debug, Application, PlayerPrefs, Resources, Screen, Input, SystemInfo.
// PlayerPrefs live in one file under Application.persistentDataPath, which the UNITY_PERSISTENT_DATA_PATH variable moves.
// Resources.Load reads files from the Resources folder beside the game's assembly. Input never reports a key.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        static float frameDelta;
        static bool inFixedStep;

        // Inside FixedUpdate the step is the fixed one, as in Unity.
        public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : frameDelta; } }
        public static float time { get; private set; }
        public static float fixedTime { get; private set; }
        public static float fixedDeltaTime { get { return 0.02f; } }
        // The player's own clock: the frames' lengths, whatever the time scale.
        public static float realtimeSinceStartup { get; private set; }
        public static int frameCount { get; private set; }
        public static float timeScale { get; set; } = 1f;

        internal static void Advance(float dt)
        {
            frameCount++;
            realtimeSinceStartup += dt;
            frameDelta = dt * timeScale;
            time += frameDelta;
        }

        // Takes the next fixed step if the fixed clock is behind the game clock.
        internal static bool NextFixedStep()
        {
            inFixedStep = fixedTime + fixedDeltaTime <= time;
            if (inFixedStep) fixedTime += fixedDeltaTime;
            return inFixedStep;
        }

        internal static void Reset() { frameDelta = 0f; time = 0f; fixedTime = 0f; realtimeSinceStartup = 0f; timeScale = 1f; }
    }

    public static class Random
    {
        static System.Random rng = new System.Random();

        // The int form excludes max; the float form includes it.
        public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
        public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
        public static float RandomRange(float min, float max) { return Range(min, max); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
    }

    public static class Application
    {
        public static bool isPlaying { get { return true; } }
        public static string loadedLevelName { get; internal set; } = "";
        public static bool quitRequested { get; private set; }

        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Baseball");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        // No scenes ship with the scripts: loading a level names it as the loaded one and, at the end of the frame,
        // destroys the objects of the scene it leaves (all but those kept by DontDestroyOnLoad).
        public static void LoadLevel(string name)
        {
            loadedLevelName = name;
            foreach (GameObject go in GameObject.all)
                if (go.transform.parent == null && !go.keepOnLoad) Object.Destroy(go);
        }
        public static void Quit() { quitRequested = true; }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string loadedFrom;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        static Dictionary<string, string> Values
        {
            get
            {
                string path = FilePath;
                if (values == null || loadedFrom != path)
                {
                    loadedFrom = path;
                    values = File.Exists(path)
                        ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path))
                        : new Dictionary<string, string>();
                }
                return values;
            }
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { string v; return Values.TryGetValue(key, out v) ? v : defaultValue; }
        public static void SetString(string key, string value) { Values[key] = value; }
        public static int GetInt(string key, int defaultValue) { string v; int i; return Values.TryGetValue(key, out v) && int.TryParse(v, out i) ? i : defaultValue; }
        public static void SetInt(string key, int value) { Values[key] = value.ToString(); }

        public static void Save()
        {
            JsonSerializerOptions options = new JsonSerializerOptions { WriteIndented = true, Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Values, options));
        }

        // A new player process reads the file again.
        internal static void Forget() { values = null; }
    }

    public class TextAsset : Object
    {
        readonly byte[] data;
        internal TextAsset(byte[] data) { this.data = data; }
        public byte[] bytes { get { return data; } }
        public string text { get { return System.Text.Encoding.UTF8.GetString(data); } }
    }

    public static class Resources
    {
        static readonly string[] textExtensions = { ".xml", ".txt", ".bytes", ".json" };

        static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        // Text files load as TextAssets; a path with no file (art, prefabs) gives null.
        public static Object Load(string path)
        {
            foreach (string ext in textExtensions)
            {
                string file = Path.Combine(Root, path + ext);
                if (File.Exists(file)) return new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(path) };
            }
            return null;
        }
    }

    public static class Screen
    {
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
    }

    public enum KeyCode { None = 0, Escape = 27 }

    public static class Input
    {
        public static Vector3 mousePosition { get { return Vector3.zero; } }
        public static bool GetKeyUp(KeyCode key) { return false; }
    }

    public static class SystemInfo
    {
        public static bool supportsImageEffects { get { return false; } }
    }
}
