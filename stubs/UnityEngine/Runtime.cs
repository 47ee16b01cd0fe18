// Stand-in for the Unity engine (not Unity): time, input, screen, random numbers, saved settings, logging
// and scene loading. The host sets the screen and the input; saved settings are kept in memory.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime => timeScale / 60f;
        public static float unscaledDeltaTime => 1f / 60f;
        /// <summary>Scaled seconds since the start.</summary>
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public static class Application
    {
        public static int targetFrameRate { get; set; }
        public static void OpenURL(string url) => Engine.Out.WriteLine("OpenURL " + url);
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Out.WriteLine(message);
    }

    public static class Screen
    {
        public static int width = 1080, height = 1920;
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        public static void InitState(int seed) => random = new System.Random(seed);
        /// <summary>From min up to max, max left out.</summary>
        public static int Range(int min, int max) => min < max ? random.Next(min, max) : min;
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key) => ints.TryGetValue(key, out int v) ? v : 0;
        public static void SetInt(string key, int value) => ints[key] = value;
        public static bool HasKey(string key) => ints.ContainsKey(key);
        public static void DeleteAll() => ints.Clear();
    }

    public enum KeyCode { Escape = 27 }

    public struct Touch { }

    /// <summary>The host sets the pointer, the mouse button and the keys; a press lasts the next frame.</summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static bool held, pressed, released;

        public static Vector3 mousePosition { get; set; }
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetMouseButtonDown(int button) => button == 0 && pressed;
        public static bool GetMouseButtonUp(int button) => button == 0 && released;

        public static void PressKey(KeyCode key) => keysDown.Add(key);
        public static void SetMouseButton(bool down)
        {
            pressed |= down && !held;
            released |= !down && held;
            held = down;
        }

        internal static void EndFrame()
        {
            keysDown.Clear();
            pressed = released = false;
        }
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
        /// <summary>Loads the scene at the end of the frame, through the builder the host registered.</summary>
        public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;
        public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };
    }
}
