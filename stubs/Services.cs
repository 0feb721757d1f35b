// Stand-in for the engine's UnityEngine API: input, preferences, logging, resources, scenes and script attributes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Input as the host set it; the setters are the host's part, not an engine API.</summary>
    public static class Input
    {
        static readonly Dictionary<string, float> axes = new();
        static readonly HashSet<string> held = new(), down = new();

        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0f;
        public static bool GetButton(string buttonName) => held.Contains(buttonName);
        public static bool GetButtonDown(string buttonName) => down.Contains(buttonName);
        public static bool GetMouseButtonDown(int button) => down.Contains("\0mouse" + button);

        /// <summary>Host: sets an axis until changed.</summary>
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;
        /// <summary>Host: holds or releases a button; a new hold is "down" until the end of the next frame.</summary>
        public static void SetButton(string buttonName, bool held) => Set(buttonName, held);
        /// <summary>Host: holds or releases a mouse button, as SetButton does.</summary>
        public static void SetMouseButton(int button, bool held) => Set("\0mouse" + button, held);

        static void Set(string key, bool hold)
        {
            if (!hold) { held.Remove(key); down.Remove(key); }
            else if (held.Add(key)) down.Add(key);
        }

        internal static void EndFrame() => down.Clear();
        internal static void Clear() { axes.Clear(); held.Clear(); down.Clear(); }
    }

    /// <summary>Preferences kept in memory.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new();
        public static bool HasKey(string key) => ints.ContainsKey(key);
        public static int GetInt(string key) => ints.TryGetValue(key, out int v) ? v : 0;
        public static void SetInt(string key, int value) => ints[key] = value;
        public static void DeleteAll() => ints.Clear();
    }

    /// <summary>Writes to the console.</summary>
    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    /// <summary>Quit only raises Engine.QuitRequested for the host's loop.</summary>
    public static class Application
    {
        public static void Quit() => Engine.QuitRequested = true;
    }

    /// <summary>Render settings; only the fog distance is kept.</summary>
    public static class RenderSettings
    {
        public static float fogEndDistance { get; set; } = 300f;
    }

    /// <summary>What the host registered, and every loaded object.</summary>
    public static class Resources
    {
        public static T[] FindObjectsOfTypeAll<T>() where T : Object => Engine.Find<T>(true);
        public static T Load<T>(string path) where T : Object => Engine.resources.TryGetValue(path, out Object o) ? o as T : null;
    }

    /// <summary>Marks a private field that the host fills, as a scene would.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    /// <summary>Editor menu entry for an asset type; no effect here.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
    }

    /// <summary>AddComponent first adds the named components that are missing.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        internal readonly Type[] types;
        public RequireComponent(params Type[] types) { this.types = types; }
    }
}

namespace UnityEngine.Assertions
{
    /// <summary>Empty: it only makes the namespace exist.</summary>
    public static class Assert { }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>How a scene is loaded; the host loads every scene singly.</summary>
    public enum LoadSceneMode { Single, Additive }

    /// <summary>A loaded scene.</summary>
    public struct Scene
    {
        internal Scene(string name) { this.name = name; }
        public string name { get; }
    }

    /// <summary>Loads the scenes the host registered, at the end of the frame; sceneLoaded follows each build.</summary>
    public static class SceneManager
    {
        public static event UnityEngine.Events.UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;
        internal static void Loaded(string sceneName) => sceneLoaded?.Invoke(new Scene(sceneName), LoadSceneMode.Single);
        public static Scene GetActiveScene() => new Scene(Engine.sceneName);
    }
}
