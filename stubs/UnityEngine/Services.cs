// Stand-in for Unity's engine (UnityEngine): clock, input the host sets, PlayerPrefs in memory,
// log, application, screen and quality settings, attributes. Written from the game's calls; not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        /// <summary>Frames a second of game time when above 0, whatever the host's frame time.</summary>
        public static int captureFramerate;
        internal static void Advance(float frame) { deltaTime = captureFramerate > 0 ? 1f / captureFramerate : frame; time += deltaTime; }
        internal static void Reset() { time = deltaTime = 0; captureFramerate = 0; }
    }

    public enum KeyCode
    {
        None, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Space, Escape, Tab, Return, LeftAlt, LeftShift, LeftControl, F1, F2, F3,
        Mouse0, Mouse1, Mouse2
    }

    // Input the host sets: keys and mouse buttons held or pressed this frame, axes, the mouse position.
    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static Vector3 mousePosition;

        public static bool GetKey(KeyCode k) => held.Contains(k);
        public static bool GetKeyDown(KeyCode k) => down.Contains(k);
        public static bool GetKeyUp(KeyCode k) => up.Contains(k);
        public static bool GetMouseButton(int b) => held.Contains(KeyCode.Mouse0 + b);
        public static bool GetMouseButtonDown(int b) => down.Contains(KeyCode.Mouse0 + b);
        public static bool GetMouseButtonUp(int b) => up.Contains(KeyCode.Mouse0 + b);
        public static float GetAxis(string name) => axes.TryGetValue(name, out float v) ? v : 0;

        // The host's side.
        public static void Press(KeyCode k) { if (held.Add(k)) down.Add(k); }
        public static void Release(KeyCode k) { if (held.Remove(k)) up.Add(k); }
        public static void SetAxis(string name, float v) { axes[name] = v; }
        internal static void EndFrame() { down.Clear(); up.Clear(); }
        internal static void Reset() { held.Clear(); down.Clear(); up.Clear(); axes.Clear(); mousePosition = Vector3.zero; }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
        public static int GetInt(string key, int def = 0) => prefs.TryGetValue(key, out object v) && v is int i ? i : def;
        public static void SetInt(string key, int v) { prefs[key] = v; }
        public static float GetFloat(string key, float def = 0) => prefs.TryGetValue(key, out object v) && v is float f ? f : def;
        public static void SetFloat(string key, float v) { prefs[key] = v; }
        public static string GetString(string key, string def = "") => prefs.TryGetValue(key, out object v) && v is string s ? s : def;
        public static void SetString(string key, string v) { prefs[key] = v; }
        public static void DeleteAll() { prefs.Clear(); }
    }

    public static class Debug
    {
        public static void Log(object m) => Write(m);
        public static void LogError(object m) => Write("Error: " + m);
        public static void LogException(Exception e) { EngineHost.exceptions.Add(e); Write("Exception: " + e); }
        /// <summary>
        /// Each DrawRay overload draws nothing in this stub and ignores its arguments, unlike
        /// Unity, which shows the ray in the Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color c) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color c, float duration) { }
        static void Write(object m) => EngineHost.log.Add(m?.ToString());
    }

    public static class Application
    {
        /// <summary>Addresses the game opened, in order.</summary>
        public static readonly List<string> openedUrls = new List<string>();
        public static bool quitRequested;
        /// <summary>
        /// Only appends the address to openedUrls; Unity hands it to the system to open.
        /// </summary>
        public static void OpenURL(string url) { openedUrls.Add(url); }
        /// <summary>
        /// Only sets quitRequested for the host to read; Unity ends the running player.
        /// </summary>
        public static void Quit() { quitRequested = true; }
        internal static void Reset() { openedUrls.Clear(); quitRequested = false; }
    }

    public static class Screen
    {
        /// <summary>
        /// Plain fields with a fixed default that anyone can assign, unlike Unity, whose read-only
        /// values report the current window size.
        /// </summary>
        public static int width = 1280, height = 720;
    }

    public static class QualitySettings
    {
        public static int vSyncCount;
    }

    public class SerializeField : Attribute { }
    public class PropertyAttribute : Attribute { public int order { get; set; } }
    /// <summary>
    /// The constructors here and in HeaderAttribute, SpaceAttribute and RangeAttribute drop their
    /// arguments, unlike Unity's attributes, which keep them as public fields.
    /// </summary>
    public class TooltipAttribute : PropertyAttribute { public TooltipAttribute(string t) { } }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class HeaderAttribute : PropertyAttribute { public HeaderAttribute(string h) { } }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class SpaceAttribute : PropertyAttribute { public SpaceAttribute() { } public SpaceAttribute(float h) { } }
    public class RangeAttribute : PropertyAttribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public class RequireComponent : Attribute { public RequireComponent(Type t) { } }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        internal static string activeName = "";
        public static Scene GetActiveScene() => new Scene { name = activeName };
        public static void LoadScene(string name) => EngineHost.RequestScene(name);
        public static event System.Action<Scene> sceneLoaded;
        internal static void Loaded() => sceneLoaded?.Invoke(GetActiveScene());
    }
}
