// Stands in for the phone's touch screen and back key: Input, Touch, TouchPhase and KeyCode,
// holding what Host was given for the current frame.
using System;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended }

    public enum KeyCode { Escape }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
        public Vector2 deltaPosition;
    }

    public static class Input
    {
        internal static Touch[] touches = Array.Empty<Touch>();
        internal static bool escape;

        public static int touchCount => touches.Length;

        public static Touch GetTouch(int index) => touches[index];

        // On a phone the pointer follows the first finger and stays where it was lifted.
        public static Vector3 mousePosition { get; internal set; }

        public static bool GetKeyDown(KeyCode key) => key == KeyCode.Escape && escape;
    }
}
