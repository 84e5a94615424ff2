// Stand-in for Unity (UnityEngine.Input, Touch, TouchPhase, KeyCode): no device; nothing is pressed or touched
// unless a test sets it through the internal hooks. Down/up states last one frame; after each frame a touch that
// began or moved is stationary, and one that ended or was cancelled is gone.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

    /// <summary>
    /// Only a handful of Unity's key codes are declared here, each with the same number Unity gives
    /// it.
    /// </summary>
    public enum KeyCode
    {
        None = 0, Backspace = 8,
        UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
        JoystickButton0 = 330, JoystickButton1 = 331, JoystickButton2 = 332, JoystickButton3 = 333,
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
        public int tapCount { get; set; }
    }

    public static class Input
    {
        static Touch[] touchList = new Touch[0];
        static readonly HashSet<int> mouseHeld = new HashSet<int>(), mouseDown = new HashSet<int>(), mouseUp = new HashSet<int>();
        static readonly HashSet<KeyCode> keyHeld = new HashSet<KeyCode>(), keyDown = new HashSet<KeyCode>(), keyUp = new HashSet<KeyCode>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static string[] joystickNames = new string[0];

        // No game controller is connected unless a test says so.
        public static string[] GetJoystickNames() => (string[])joystickNames.Clone();
        internal static void SetJoystickNames(params string[] names) => joystickNames = names ?? new string[0];

        public static int touchCount => touchList.Length;
        public static Touch GetTouch(int index) => touchList[index];
        public static Vector3 mousePosition { get; private set; }

        public static bool GetMouseButtonDown(int button) => mouseDown.Contains(button);
        public static bool GetMouseButtonUp(int button) => mouseUp.Contains(button);

        public static bool GetKeyDown(KeyCode key) => keyDown.Contains(key);
        public static bool GetKeyDown(string name) => keyDown.Contains(KeyByName(name));

        /// <summary>
        /// Unity throws an ArgumentException for an axis not set up in its Input Manager; here any
        /// name that no test has set gives 0.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0f;

        /// <summary>
        /// Unity accepts many more key names, such as "space" or letters, but this stub knows only
        /// the four arrow names and throws for every other name.
        /// </summary>
        static KeyCode KeyByName(string name)
        {
            switch (name)
            {
                case "up": return KeyCode.UpArrow;
                case "down": return KeyCode.DownArrow;
                case "left": return KeyCode.LeftArrow;
                case "right": return KeyCode.RightArrow;
                default: throw new ArgumentException("Input Key named: " + name + " is unknown");
            }
        }

        // ---- test hooks: what a finger, a mouse or a keyboard would give ----

        internal static void SetTouches(params Touch[] touches) => touchList = touches ?? new Touch[0];

        internal static void SetMouse(Vector3 position) => mousePosition = position;

        internal static void SetMouseButton(int button, bool pressed) => Press(mouseHeld, mouseDown, mouseUp, button, pressed);

        internal static void SetKey(KeyCode key, bool pressed) => Press(keyHeld, keyDown, keyUp, key, pressed);

        internal static void SetAxis(string axisName, float value) => axes[axisName] = value;

        static void Press<T>(HashSet<T> held, HashSet<T> down, HashSet<T> up, T key, bool pressed)
        {
            if (pressed && held.Add(key)) down.Add(key);
            else if (!pressed && held.Remove(key)) up.Add(key);
        }

        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void Hook() => EngineLoop.FrameEnd += EndFrame;

        static void EndFrame()
        {
            mouseDown.Clear(); mouseUp.Clear(); keyDown.Clear(); keyUp.Clear();
            var left = new List<Touch>();
            foreach (Touch t in touchList)
            {
                if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) continue;
                Touch kept = t;
                kept.phase = TouchPhase.Stationary;
                kept.deltaPosition = Vector2.zero;
                left.Add(kept);
            }
            touchList = left.ToArray();
        }
    }
}
