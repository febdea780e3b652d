// Stand-in for the Unity engine: frame time, keys, quitting and debug drawing, set by the host that runs the frames.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        Space
    }

    public static class Time
    {
        public static float deltaTime { get; set; }
    }

    public static class Input
    {
        public static readonly HashSet<string> heldKeys = new HashSet<string>(); // Unity's key names, held by the host
        public static bool GetKey(string name) => heldKeys.Contains(name);
        public static bool GetKey(KeyCode key) => GetKey(key.ToString().ToLower());
        /// <summary>
        /// Jumps straight to -1, 0 or 1, while Unity's default axes ramp.
        /// </summary>
        public static float GetAxis(string axisName) => axisName == "Horizontal" ? Axis("right", "left") : Axis("up", "down");
        static float Axis(string positive, string negative) => (GetKey(positive) ? 1f : 0f) - (GetKey(negative) ? 1f : 0f);
    }

    public static class Application
    {
        public static event Action quitting;
        public static void Quit() => quitting?.Invoke();
    }

    public static class Debug
    {
        // no renderer: nothing is drawn
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration, bool depthTest)
        {
        }
    }
}
