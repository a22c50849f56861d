// Stand-in for the Unity engine's Input: no device; keys pressed through Input.PressKey (the Player's
// `key` command) read as down for one frame.
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127, UpArrow = 273, DownArrow, RightArrow, LeftArrow, Home = 278, End = 279,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        LeftShift = 304, RightShift = 303, LeftControl = 306, RightControl = 305, Menu = 319,
        Mouse0 = 323, Mouse1, Mouse2
    }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public struct Touch
    {
        public Vector2 position; public TouchPhase phase;
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> _down = new HashSet<KeyCode>();
        static int _downFrame = -1;
        public static Vector3 mousePosition;
        public static int touchCount { get { return 0; } }
        public static Touch[] touches { get { return new Touch[0]; } }
        public static Touch GetTouch(int index) { throw new System.ArgumentException("Index out of bounds."); }
        public static DeviceOrientation deviceOrientation { get { return DeviceOrientation.LandscapeLeft; } }

        /// <summary>Presses a key for the next frame (used by the Player's typed input).</summary>
        public static void PressKey(KeyCode key) { if (!Fresh) _down.Clear(); _down.Add(key); _downFrame = Host.Frame + 1; }
        static bool Fresh { get { return Host.Frame == _downFrame; } }

        public static bool GetKeyDown(KeyCode key) { return Fresh && _down.Contains(key); }
        internal static int TapFrame = -1;
        /// <summary>A tap at a screen point: mouse button 0 goes down on the next frame and up on the one after (the Player's `tap`).</summary>
        public static void Tap(Vector2 screen) { mousePosition = screen; TapFrame = Host.Frame + 1; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && Host.Frame == TapFrame; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && Host.Frame == TapFrame + 1; }
        public static bool GetMouseButton(int button) { return button == 0 && Host.Frame == TapFrame; }
    }
}

namespace UnityEngine
{
    public enum EventType { MouseDown = 0, MouseUp = 1, MouseMove = 2, MouseDrag = 3, KeyDown = 4, KeyUp = 5, ScrollWheel = 6, Repaint = 7, Layout = 8, Ignore = 11, Used = 12 }
    /// <summary>IMGUI input as OnGUI sees it; no pointer device here, so the current event is a layout pass.</summary>
    public sealed class Event
    {
        static readonly Event _current = new Event();
        public static Event current { get { return _current; } }
        public EventType type = EventType.Layout;
    }
}
