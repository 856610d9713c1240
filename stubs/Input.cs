// Stand-in for the Unity engine: keyboard input, fed by the host.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None, Backspace, Tab, Return, Escape, Space,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow, DownArrow, RightArrow, LeftArrow
    }

    public static class Input
    {
        private static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

        /// <summary>
        /// Same as GetKeyDown here; Unity's GetKey stays true for as long as the key is held.
        /// </summary>
        public static bool GetKey(KeyCode key)
        {
            return down.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return down.Contains(key);
        }

        /// <summary>Stand-in addition: the key is down during the next frame only.</summary>
        public static void Press(KeyCode key)
        {
            pressed.Add(key);
        }

        internal static void BeginFrame()
        {
            down.Clear();
            down.UnionWith(pressed);
            pressed.Clear();
        }

        internal static void EndFrame()
        {
            down.Clear();
        }
    }
}
