// Stand-in for Unity's platform services (UnityEngine): Input, Application, PlayerPrefs, Debug,
// Handheld, QualitySettings; the host sets the touches and keys through Engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { Escape = 27 }

    public enum RuntimePlatform { Android = 11 }

    public struct Touch
    {
        public Vector2 position;
    }

    public static class Input
    {
        public static int touchCount => Engine.Touches.Count;
        public static Touch GetTouch(int index) => new Touch { position = Engine.Touches[index] };
        public static bool GetKey(KeyCode key) => Engine.Keys.Contains(key);
    }

    public static class Application
    {
        /// <summary>The stand-in plays the phone the game is built for.</summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static string loadedLevelName => Engine.scene;
        public static void LoadLevel(string name) => Engine.pendingLoad = name;
        public static void Quit() => Engine.Quit = true;
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();
        public static int GetInt(string key) => values.TryGetValue(key, out var v) ? v : 0;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Handheld
    {
        public static void Vibrate() => Engine.Vibrations++;
    }

    public static class QualitySettings
    {
        static int level;
        public static void SetQualityLevel(int index) => level = index;
        public static int GetQualityLevel() => level;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string name) => Application.LoadLevel(name);
    }
}

namespace UnityEngine.Animations
{
    /// <summary>Nothing in src/ takes from this namespace; it only has to exist.</summary>
    public enum Axis { None = 0, X = 1, Y = 2, Z = 4 }
}
