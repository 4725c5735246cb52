// Stand-in for Unity's engine, not Unity itself: time, saved settings, input, logging, random
// numbers, the movie player and immediate-mode buttons, as the game's scripts call them.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime => Engine.Step * timeScale;
        public static float unscaledDeltaTime => Engine.Step;
    }

    /// <summary>Kept in memory; Save writes them as key=value lines to the file that the host names.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, string> values = new Dictionary<string, string>();
        static string file;

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var text) && int.TryParse(text, out var value) ? value : defaultValue;

        public static float GetFloat(string key, float defaultValue = 0f) => values.TryGetValue(key, out var text) && float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out var value) ? value : defaultValue;

        public static void SetInt(string key, int value) => values[key] = value.ToString(CultureInfo.InvariantCulture);

        public static void SetFloat(string key, float value) => values[key] = value.ToString(CultureInfo.InvariantCulture);

        public static void Save()
        {
            if (file != null)
                File.WriteAllLines(file, values.Select(pair => pair.Key + "=" + pair.Value));
        }

        internal static void Use(string path)
        {
            values.Clear();
            file = path;
            if (path == null || !File.Exists(path))
                return;
            foreach (var pair in File.ReadAllLines(path).Select(line => line.Split('=', 2)).Where(pair => pair.Length == 2))
                values[pair[0]] = pair[1];
        }
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => key != KeyCode.None && Engine.key == key;
    }

    public static class Application
    {
        public static void OpenURL(string url) => Engine.Print("[url] " + url);
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Print("[log] " + message);
    }

    public static class Random
    {
        static System.Random generator = new System.Random();

        public static void InitState(int seed) => generator = new System.Random(seed);

        /// <summary>From min to max - 1; min when max is not above min.</summary>
        public static int Range(int min, int max) => max > min ? generator.Next(min, max) : min;
    }

    public static class Handheld
    {
        public static void PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode) => Engine.Print("[movie] " + path + " plays until a touch");
    }

    public static class GUI
    {
        /// <summary>True in the one frame where the host pressed the button with this label.</summary>
        public static bool Button(Rect position, string text) => Engine.PressedGui(text);
    }

    public class AsyncOperation
    {
        internal readonly string scene;

        internal AsyncOperation(string scene)
        {
            this.scene = scene;
        }

        /// <summary>The scene is read at once: it waits at 0.9 until activation is allowed.</summary>
        public float progress { get; internal set; } = 0.9f;
        public bool allowSceneActivation = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static AsyncOperation LoadSceneAsync(string sceneName) => Engine.LoadAsync(sceneName);

        public static Scene GetActiveScene() => new Scene { name = Engine.SceneName };
    }
}
