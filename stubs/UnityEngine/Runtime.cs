// Stand-in for the Unity engine (UnityEngine.dll): time, saved preferences, sound, scene loading,
// resources, the plain components (Canvas, Camera, Renderer, Collider, TextMesh...) and attributes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        /// <summary>The frame's seconds times timeScale.</summary>
        public static float deltaTime;
    }

    /// <summary>Kept in a plain text file, one "key, type, value" line a key, so the next start goes on from the last.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values = new Dictionary<string, object>();
        static string path;

        /// <summary>Set by the host: reads the file, when there is one, and writes every change to it.</summary>
        public static void Open(string file)
        {
            path = file;
            values.Clear();
            if (!File.Exists(file)) return;
            foreach (string line in File.ReadAllLines(file))
            {
                string[] parts = line.Split('\t');
                if (parts.Length == 3) values[parts[0]] = parts[1] == "int" ? (object)int.Parse(parts[2], CultureInfo.InvariantCulture) : parts[2];
            }
        }

        public static IEnumerable<KeyValuePair<string, object>> All() { return values.OrderBy(p => p.Key, StringComparer.Ordinal); }

        public static bool HasKey(string key) { return values.ContainsKey(key); }

        public static int GetInt(string key) { return values.TryGetValue(key, out object v) && v is int i ? i : 0; }

        public static string GetString(string key) { return GetString(key, ""); }

        public static string GetString(string key, string defaultValue) { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }

        public static void SetInt(string key, int value) { values[key] = value; Save(); }

        public static void SetString(string key, string value) { values[key] = value; Save(); }

        static void Save()
        {
            if (path == null) return;
            File.WriteAllLines(path, values.Select(p => p.Key + "\t" + (p.Value is int ? "int" : "string") + "\t" + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }

        /// <summary>As in Unity, a script's exception is logged and the game goes on.</summary>
        public static void LogException(Exception e) { Console.WriteLine("Exception: " + e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n').FirstOrDefault()?.Trim()); }
    }

    public static class Application
    {
        /// <summary>Prints the address; nothing is opened here.</summary>
        public static void OpenURL(string url) { Console.WriteLine("open URL " + url); }
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class Canvas : Behaviour { }

    public class Camera : Behaviour { }

    public class Collider : Component { }

    public class Material : Object
    {
        public Material(string name) { this.name = name; }
    }

    public class Renderer : Component
    {
        public Material material;
    }

    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public static class Resources
    {
        /// <summary>Reads a text asset from the Resources folder beside the game's assembly.</summary>
        public static T Load<T>(string path) where T : Object
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
            string file = Directory.Exists(folder) ? Directory.GetFiles(folder, path + ".*").FirstOrDefault() : null;
            if (file == null || typeof(T) != typeof(TextAsset)) return null;
            return new TextAsset { name = path, text = File.ReadAllText(file) } as T;
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly IEnumerator routine;
        internal object wait;
        internal int frame;
        internal Coroutine(IEnumerator routine) { this.routine = routine; }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal readonly string sceneName;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
        public bool allowSceneActivation = true;
        internal AsyncOperation(string sceneName) { this.sceneName = sceneName; }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }

    public static class SceneManager
    {
        /// <summary>
        /// Reports progress up to 0.9 over the next frames and waits there until allowSceneActivation;
        /// then the loaded scene's objects go, the host builds the named one, and isDone is set.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            return EngineLoop.BeginLoad(sceneName);
        }
    }
}
