// Stand-in for Unity's engine (UnityEngine), which cannot run here: time, screen, input, the
// application, saved preferences, resources under Assets/Resources, logging and system info.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using StbImageSharp;

namespace UnityEngine
{
    public static class Time
    {
        static double now, level;
        static int frames;
        public static float timeScale = 1;
        public static float deltaTime { get; private set; }
        public static float time => (float)now;
        /// <summary>
        /// This is the frame count times the fixed step, so it is simulated time that ignores
        /// timeScale, not wall-clock time as in Unity.
        /// </summary>
        public static float realtimeSinceStartup => frames * Player.FrameStep;
        public static float timeSinceLevelLoad { get => (float)level; internal set => level = value; }
        internal static void Advance()
        {
            deltaTime = Player.FrameStep * timeScale;
            now += deltaTime;
            level += deltaTime;
            frames++;
        }
        internal static void Reset() { timeScale = 1; deltaTime = 0; now = 0; level = 0; frames = 0; }
    }

    public static class Screen
    {
        public static int width { get; internal set; } = 1191;
        public static int height { get; internal set; } = 670;
    }

    public static class Input
    {
        public static Vector3 mousePosition { get; internal set; }
        /// <summary>
        /// No touch ever reaches the scripts: the count is always 0 and the array is always empty,
        /// while Unity reports touches on touch screens.
        /// </summary>
        public static int touchCount => 0;
        public static Touch[] touches => new Touch[0];
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; } = "";
        static string data;
        /// <summary>The Assets folder: the nearest one above the working directory or this program.</summary>
        public static string dataPath => data ??= new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory }.Select(Find).FirstOrDefault(d => d != null);
        static string Find(string from)
        {
            for (DirectoryInfo d = new DirectoryInfo(from); d != null; d = d.Parent)
                if (Directory.Exists(Path.Combine(d.FullName, "Assets", "Resources"))) return Path.Combine(d.FullName, "Assets");
            return null;
        }
        public static void LoadLevel(string name) => Player.RequestLevel(name);
        public static void Quit() => Player.quitRequested = true;
        /// <summary>No browser here: the address is printed.</summary>
        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
    }

    /// <summary>Strings and ints kept in a file: read on first use, written by Save and at quit.</summary>
    public static class PlayerPrefs
    {
        static string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.DoNotVerify), "dressup-doll", "PlayerPrefs.txt");
        static Dictionary<string, object> values;
        internal static void SetFile(string path) { file = path; values = null; }
        internal static void Reset() => values = null;
        static Dictionary<string, object> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, object>();
                if (File.Exists(file))
                    foreach (string line in File.ReadAllLines(file))
                    {
                        string[] f = line.Split('\t');
                        if (f.Length == 3) values[f[1]] = f[0] == "i" ? int.Parse(f[2], CultureInfo.InvariantCulture) : (object)f[2];
                    }
                return values;
            }
        }
        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static string GetString(string key) => Values.TryGetValue(key, out object v) && v is string s ? s : "";
        public static int GetInt(string key) => Values.TryGetValue(key, out object v) && v is int i ? i : 0;
        public static void SetString(string key, string value) => Values[key] = value ?? "";
        public static void SetInt(string key, int value) => Values[key] = value;
        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file)));
            File.WriteAllLines(file, Values.Select(kv => (kv.Value is int ? "i\t" : "s\t") + kv.Key + "\t" + kv.Value));
        }
    }

    /// <summary>Assets under Assets/Resources: .xml/.txt as TextAsset, .png as Texture2D, .prefab
    /// (one component type name a line) as a GameObject template; null when nothing is there.</summary>
    public static class Resources
    {
        internal static Dictionary<string, Object> cache = new Dictionary<string, Object>();
        public static Object Load(string path) => Load(path, typeof(Object));
        public static Object Load(string path, Type type)
        {
            if (path == null || Application.dataPath == null) return null;
            if (!cache.TryGetValue(path, out Object asset) || ((object)asset != null && !asset)) cache[path] = asset = Read(path);
            return asset != null && type.IsInstanceOfType(asset) ? asset : null;
        }
        static Object Read(string path)
        {
            string root = Path.Combine(Application.dataPath, "Resources", path);
            string name = Path.GetFileName(path);
            foreach (string ext in new[] { ".xml", ".txt" })
                if (File.Exists(root + ext)) return new TextAsset { name = name, text = File.ReadAllText(root + ext) };
            if (File.Exists(root + ".png"))
            {
                ImageResult image = ImageResult.FromMemory(File.ReadAllBytes(root + ".png"), ColorComponents.RedGreenBlueAlpha);
                return new Texture2D(image.Width, image.Height, image.Data) { name = name };
            }
            if (File.Exists(root + ".prefab"))
            {
                GameObject template = new GameObject(name, true) { isTemplate = true };
                foreach (string line in File.ReadAllLines(root + ".prefab").Select(l => l.Trim()).Where(l => l.Length > 0))
                    template.AddComponent(line);
                return template;
            }
            return null;
        }
        /// <summary>
        /// This does nothing, so loaded assets stay in the cache; Unity frees assets that nothing
        /// refers to.
        /// </summary>
        public static void UnloadUnusedAssets() { }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        /// <summary>
        /// This gives the same console output as Log, with none of the error level or stack trace
        /// that Unity's console shows.
        /// </summary>
        public static void LogError(object message) => Console.WriteLine(message);
    }

    public static class SystemInfo
    {
        /// <summary>
        /// This is the .NET runtime's OS description, and its wording can differ from Unity's.
        /// </summary>
        public static string operatingSystem => System.Runtime.InteropServices.RuntimeInformation.OSDescription;
    }
}
