// Stand-in for Unity's Input (UnityEngine): keys and the mouse as the host feeds them, with per-frame edges.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Only the left mouse button is tracked: GetMouseButton, GetMouseButtonDown and
    /// GetMouseButtonUp give false for any button number other than 0, unlike Unity, which also
    /// reports the right and middle buttons.
    /// </summary>
    public static class Input
    {
        private static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> pressedSince = new HashSet<KeyCode>();
        private static HashSet<KeyCode> down = new HashSet<KeyCode>();
        private static bool mouseHeld, mousePressedSince, mouseReleasedSince, mouseDown, mouseUp;

        public static Vector3 mousePosition { get; private set; }

        public static bool anyKeyDown { get { return down.Count > 0 || mouseDown; } }

        public static bool GetKey(KeyCode key) { return held.Contains(key) || down.Contains(key); }

        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }

        public static bool GetMouseButton(int button) { return button == 0 && (mouseHeld || mouseDown); }

        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }

        public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }

        internal static void Press(KeyCode key)
        {
            if (held.Add(key))
                pressedSince.Add(key);
        }

        internal static void Release(KeyCode key) { held.Remove(key); }

        internal static void MouseDown(Vector2 position)
        {
            mousePosition = position;
            if (!mouseHeld)
            {
                mouseHeld = true;
                mousePressedSince = true;
            }
        }

        internal static void MouseMove(Vector2 position) { mousePosition = position; }

        internal static void MouseUp()
        {
            if (mouseHeld)
            {
                mouseHeld = false;
                mouseReleasedSince = true;
            }
        }

        /// <summary>What was pressed since the last frame becomes this frame's down edges; the mouse gets its up edge too.</summary>
        internal static void BeginFrame()
        {
            down = new HashSet<KeyCode>(pressedSince);
            pressedSince.Clear();
            mouseDown = mousePressedSince;
            mouseUp = mouseReleasedSince;
            mousePressedSince = mouseReleasedSince = false;
        }

        internal static void Clear()
        {
            held.Clear();
            pressedSince.Clear();
            down.Clear();
            mouseHeld = mousePressedSince = mouseReleasedSince = mouseDown = mouseUp = false;
            mousePosition = Vector3.zero;
        }
    }
}
