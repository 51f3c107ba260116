// Stand-in for the Unity engine (UnityEngine.Time, Screen, Application, Input, Debug, PlayerPrefs, Resources).
// A frame lasts a fixed 0.02 s; the host sets the screen, the language, the network and the input.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime => 0.02f;
        public static int frameCount { get; internal set; }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1920;
        public static int height { get; set; } = 1080;
    }

    public enum SystemLanguage
    {
        Chinese = 6, English = 10, French = 14, German = 15, Japanese = 22, Korean = 23, Spanish = 34,
        ChineseSimplified = 40, ChineseTraditional = 41, Unknown = 42
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
    }

    // Only the left mouse button (0) exists. A press or release set by the host is seen for the next frame.
    public static class Input
    {
        static bool held, down;
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; set; }

        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);

        // Host API.
        public static void SetMouseButton(bool pressed)
        {
            if (pressed == held) return;
            held = pressed;
            if (pressed) down = true;
        }

        public static void PressKey(KeyCode key) => keysDown.Add(key);

        internal static void NextFrame()
        {
            down = false;
            keysDown.Clear();
        }

        internal static void ResetState()
        {
            NextFrame();
            held = false;
            mousePosition = Vector3.zero;
        }
    }

    public static class Debug
    {
        public static void LogException(Exception exception) => Console.Error.WriteLine(exception);
    }

    // Kept in memory for the run.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

        // Stand-in only: the stored keys, for tests.
        public static IReadOnlyCollection<string> Keys => prefs.Keys;

        public static bool HasKey(string key) => prefs.ContainsKey(key);
        public static string GetString(string key, string defaultValue = "") => prefs.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static void SetString(string key, string value) => prefs[key] = value;
        public static void DeleteAll() => prefs.Clear();
    }

    // The game's art and sound are missing: a load gives a blank placeholder named after its path.
    public static class Resources
    {
        static readonly Dictionary<(Type, string), Object> loaded = new Dictionary<(Type, string), Object>();

        public static T Load<T>(string path) where T : Object
        {
            if (loaded.TryGetValue((typeof(T), path), out Object asset)) return (T)asset;
            if (typeof(T) == typeof(Sprite) || typeof(T) == typeof(AudioClip)) asset = (Object)Activator.CreateInstance(typeof(T));
            else return null;
            asset.name = path;
            loaded[(typeof(T), path)] = asset;
            return (T)asset;
        }
    }
}
