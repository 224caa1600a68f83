// Stand-in for Unity: the legacy UnityEngine.Input, and the keyboard and mouse that the start feeds
// (controls named as Input System paths, such as "<Keyboard>/d" or "<Mouse>/leftButton").
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        private static readonly HashSet<string> held = new HashSet<string>();
        private static readonly Dictionary<string, int> pressedOnFrame = new Dictionary<string, int>();

        public static Vector3 mousePosition { get; private set; }

        public static bool GetKeyDown(KeyCode key)
        {
            string name = key.ToString();
            return WentDown("<Keyboard>/" + char.ToLowerInvariant(name[0]) + name.Substring(1));
        }

        /// <summary>
        /// Stand-in only: the control goes down; it counts as pressed on the next frame.
        /// </summary>
        public static void Press(string control)
        {
            if (held.Add(control))
            {
                pressedOnFrame[control] = Time.frameCount + 1;
            }
        }

        /// <summary>
        /// Stand-in only: the control goes up.
        /// </summary>
        public static void Release(string control)
        {
            held.Remove(control);
        }

        /// <summary>
        /// Stand-in only: puts the mouse at a screen position in pixels.
        /// </summary>
        public static void SetMousePosition(float x, float y)
        {
            mousePosition = new Vector3(x, y, 0f);
        }

        internal static bool IsHeld(string control)
        {
            return held.Contains(control) || WentDown(control);
        }

        internal static bool WentDown(string control)
        {
            return pressedOnFrame.TryGetValue(control, out int frame) && frame == Time.frameCount;
        }

        internal static void Reset()
        {
            held.Clear();
            pressedOnFrame.Clear();
            mousePosition = Vector3.zero;
        }
    }
}
