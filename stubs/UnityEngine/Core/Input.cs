// Stand-in for Unity's UnityEngine.Input and KeyCode: the finger/mouse and keys as the host sets
// them (Input.SetPointer, Input.PressKey); the down/up edges hold for the one frame after the change.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0,
        Escape = 27
    }

    public static class Input
    {
        private static Vector3 pointer;
        private static bool pressed;
        private static bool pendingDown;
        private static bool pendingUp;
        private static bool frameDown;
        private static bool frameUp;
        private static readonly HashSet<KeyCode> pendingKeys = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> frameKeys = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get { return pointer; } }

        public static bool GetMouseButton(int button)
        {
            return button == 0 && pressed;
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && frameDown;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && frameUp;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return frameKeys.Contains(key);
        }

        // Host-facing (not Unity's): puts finger/mouse button 0 at a screen point, pressed or not.
        // A press and a release between two frames still give one Down frame and one Up frame.
        public static void SetPointer(Vector3 screenPosition, bool pressed)
        {
            pointer = screenPosition;
            if (pressed && !Input.pressed)
                pendingDown = true;
            if (!pressed && Input.pressed)
                pendingUp = true;
            Input.pressed = pressed;
        }

        // Host-facing (not Unity's): GetKeyDown(key) is true during the next frame.
        public static void PressKey(KeyCode key)
        {
            pendingKeys.Add(key);
        }

        internal static void NewFrame()
        {
            frameDown = pendingDown;
            frameUp = pendingUp;
            pendingDown = false;
            pendingUp = false;
            frameKeys.Clear();
            frameKeys.UnionWith(pendingKeys);
            pendingKeys.Clear();
        }

        internal static void Reset()
        {
            pointer = Vector3.zero;
            pressed = false;
            pendingDown = pendingUp = frameDown = frameUp = false;
            pendingKeys.Clear();
            frameKeys.Clear();
        }
    }
}
