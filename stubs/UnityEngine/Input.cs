/*
 * Stands in for the Unity engine's Input and Screen: the host presses a mouse button for the
 * next frame or holds a key for some frames; the screen is a phone's.
 */
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static readonly HashSet<int> buttons_down = new HashSet<int>();
        static readonly Dictionary<KeyCode, int> keys_held = new Dictionary<KeyCode, int>();

        public static void press_mouse_button(int button)
        {
            buttons_down.Add(button);
        }

        public static void hold_key(KeyCode key, int frames)
        {
            keys_held[key] = frames;
        }

        public static bool GetMouseButtonDown(int button)
        {
            return buttons_down.Contains(button);
        }

        public static bool GetKey(KeyCode key)
        {
            int frames;
            return keys_held.TryGetValue(key, out frames) && frames > 0;
        }

        internal static void end_frame()
        {
            buttons_down.Clear();
            foreach (KeyCode key in new List<KeyCode>(keys_held.Keys))
            {
                keys_held[key]--;
            }
        }
    }

    public enum KeyCode
    {
        UpArrow = 273,
        DownArrow = 274
    }

    public static class Screen
    {
        public static int width = 1080;
        public static int height = 1920;
    }
}
