/*
 * A stand-in for the Unity engine: time, input, saved preferences, the application, the console
 * and scene loading. The example feeds the input and registers a builder for each scene.
 */
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        private static bool held;
        private static bool down;
        private static bool up;
        private static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        private static Touch[] currentTouches = new Touch[0];

        public static Vector3 mousePosition { get; private set; }

        public static Touch[] touches { get { return currentTouches; } }

        public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
        public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }

        /// <summary>For the example: the pointer for the next frame, and whether its button is held.</summary>
        public static void SetMouse(Vector3 screenPosition, bool buttonHeld)
        {
            mousePosition = screenPosition;
            down |= buttonHeld && !held;
            up |= !buttonHeld && held;
            held = buttonHeld;
        }

        /// <summary>For the example: a key that is down in the next frame only.</summary>
        public static void PressKey(KeyCode key)
        {
            keys.Add(key);
        }

        /// <summary>For the example: the touches of the next frame.</summary>
        public static void SetTouches(params Touch[] touches)
        {
            currentTouches = touches;
        }

        internal static void EndFrame()
        {
            down = false;
            up = false;
            keys.Clear();
            currentTouches = new Touch[0];
        }
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        private static readonly SortedDictionary<string, int> ints = new SortedDictionary<string, int>();

        public static int GetInt(string key, int defaultValue)
        {
            return ints.TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            ints[key] = value;
        }

        public static void Save()
        {
        }

        public static void DeleteAll()
        {
            ints.Clear();
        }

        /// <summary>For the example: every saved key with its value, in key order.</summary>
        public static IEnumerable<KeyValuePair<string, int>> All { get { return ints; } }
    }

    public static class Application
    {
        public static void OpenURL(string url)
        {
            Console.Out.WriteLine("open " + url);
        }

        public static void Quit()
        {
            Engine.QuitRequested = true;
        }
    }

    /// <summary>The engine's console: standard error.</summary>
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine("Error: " + message);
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
        private static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        private static string activeScene = "";
        private static string pendingScene;

        /// <summary>Raised once a scene is built and awake.</summary>
        public static event Action<Scene> sceneLoaded;

        /// <summary>For the example: the code that builds the named scene.</summary>
        public static void AddScene(string sceneName, Action build)
        {
            builders[sceneName] = build;
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = activeScene };
        }

        /// <summary>Loads at the end of the current frame.</summary>
        public static void LoadScene(string sceneName)
        {
            if (!builders.ContainsKey(sceneName))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it is not in the build");
                return;
            }
            pendingScene = sceneName;
        }

        internal static void LoadPending()
        {
            if (pendingScene == null)
            {
                return;
            }
            string sceneName = pendingScene;
            pendingScene = null;
            Engine.ClearScene();
            activeScene = sceneName;
            Engine.building = true;
            try
            {
                builders[sceneName]();
            }
            finally
            {
                Engine.building = false;
            }
            Engine.AwakenAll();
            sceneLoaded?.Invoke(GetActiveScene());
        }
    }
}
