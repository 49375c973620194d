// Stand-in for the Unity engine: time, input, application, saved preferences and scenes.
// The setters marked "host" are the stand-in's own: a host or test gives input through them.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale { get; set; } = 1;
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public enum KeyCode { None, Escape }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        static readonly bool[] held = new bool[3], heldBefore = new bool[3];
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static Touch[] touches = new Touch[0];

        public static Vector3 mousePosition { get; set; } // set: host
        public static int touchCount => touches.Length;

        public static bool GetMouseButton(int button) => held[button];
        public static bool GetMouseButtonDown(int button) => held[button] && !heldBefore[button];
        public static bool GetMouseButtonUp(int button) => !held[button] && heldBefore[button];
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        public static Touch GetTouch(int index) => touches[index];

        // host: a button held from the next frame on, a key down in the next frame, the touches now.
        public static void SetMouseButton(int button, bool down) => held[button] = down;
        public static void PressKey(KeyCode key) => keysDown.Add(key);
        public static void SetTouches(params Touch[] current) => touches = current;

        internal static void EndFrame()
        {
            held.CopyTo(heldBefore, 0);
            keysDown.Clear();
        }

        internal static void Reset()
        {
            Array.Clear(held, 0, 3);
            Array.Clear(heldBefore, 0, 3);
            keysDown.Clear();
            touches = new Touch[0];
            mousePosition = Vector3.zero;
        }
    }

    public enum RuntimePlatform { WindowsEditor, WindowsPlayer, LinuxPlayer, OSXPlayer, Android, IPhonePlayer }

    public static class Application
    {
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer; // set: host
        public static string persistentDataPath { get; set; } =
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "Assembly-CSharp");

        public static void Quit() => EngineLoop.quit = true;
        public static void LoadLevel(string name) => SceneManagement.SceneManager.LoadScene(name);
    }

    // Kept in memory for the program's run.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static void SetInt(string key, int value) => ints[key] = value;
        public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out int v) ? v : defaultValue;
        public static bool HasKey(string key) => ints.ContainsKey(key);
        public static void DeleteAll() => ints.Clear();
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
        static Scene active;

        public static Scene GetActiveScene() => active;

        // The new scene is empty until a host builds it; objects kept by DontDestroyOnLoad stay.
        public static void LoadScene(string sceneName)
        {
            EngineLoop.LoadScene();
            active.name = sceneName;
        }
    }
}
