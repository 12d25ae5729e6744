// Stand-in for the Unity engine's Input: keys and touches, set by the player host for the next
// frame; the mouse stays where it is, unpressed.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None,
        LeftArrow,
        RightArrow,
        UpArrow,
        DownArrow
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public struct Touch
    {
        public Touch(TouchPhase phase, Vector2 position)
        {
            this.phase = phase;
            this.position = position;
        }

        public TouchPhase phase { get; }
        public Vector2 position { get; }
    }

    public static class Input
    {
        private static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        private static Touch[] current = new Touch[0];

        public static Vector3 mousePosition;

        public static Touch[] touches
        {
            get { return (Touch[])current.Clone(); }
        }

        public static int touchCount
        {
            get { return current.Length; }
        }

        public static Touch GetTouch(int index)
        {
            return current[index];
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return keysDown.Contains(key);
        }

        public static bool GetMouseButton(int button)
        {
            return false;
        }

        /// <summary>The key reads as pressed during the next frame.</summary>
        public static void PressKey(KeyCode key)
        {
            keysDown.Add(key);
        }

        /// <summary>One finger at the position, in the phase, until changed or cleared.</summary>
        public static void SetTouch(TouchPhase phase, Vector2 position)
        {
            current = new[] { new Touch(phase, position) };
        }

        public static void Clear()
        {
            keysDown.Clear();
            current = new Touch[0];
        }

        internal static void EndFrame()
        {
            keysDown.Clear();
        }
    }
}
