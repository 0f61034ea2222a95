// Stand-in for Unity's static services (Time, Input, Screen, Cursor, Debug, QualitySettings,
// Shader): plain state that the host sets and the scripts read. Not Unity.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>The frame's length times timeScale.</summary>
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1;
    }

    public enum KeyCode { A, D, P, Space }

    /// <summary>
    /// The host sets keys, the mouse button and the mouse position; a key or button is down on the
    /// first frame it is held.
    /// </summary>
    public static class Input
    {
        static HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        static bool mouseHeld, mouseDown;
        public static Vector3 mousePosition;

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }

        public static void SetKey(KeyCode key, bool pressed)
        {
            if (!pressed) held.Remove(key);
            else if (held.Add(key)) down.Add(key);
        }

        public static void SetMouseButton(bool pressed)
        {
            mouseDown |= pressed && !mouseHeld;
            mouseHeld = pressed;
        }

        internal static void EndFrame() { down.Clear(); mouseDown = false; }
        internal static void Clear() { held.Clear(); EndFrame(); mouseHeld = false; mousePosition = Vector3.zero; }
    }

    public static class Screen
    {
        public static int width = 1920, height = 1080;
    }

    public static class Cursor
    {
        public static bool visible = true;
    }

    public static class Debug
    {
        /// <summary>Writes the message as a line to standard output.</summary>
        public static void Log(object message) { System.Console.WriteLine(message); }
    }

    public static class QualitySettings
    {
        internal static int level = 5;
        public static string[] names { get { return new[] { "Very Low", "Low", "Medium", "High", "Very High", "Ultra" }; } }
        public static int GetQualityLevel() { return level; }
        public static void SetQualityLevel(int index) { level = (int)Mathf.Clamp(index, 0, names.Length - 1); }
    }

    public static class Shader
    {
        internal static Dictionary<string, float> globals = new Dictionary<string, float>();
        public static void SetGlobalFloat(string name, float value) { globals[name] = value; }
        public static float GetGlobalFloat(string name) { return globals.TryGetValue(name, out float v) ? v : 0; }
    }
}
