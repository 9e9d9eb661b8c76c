// Stand-in for Unity's input: nothing is pressed unless the host feeds a finger: a swipe (a touch that
// begins, moves over a few frames and ends) or a tap (a touch that begins and ends), one step a frame.
// The mouse follows the first touch, as Unity's touch-to-mouse emulation does.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static readonly Queue<Touch> pending = new Queue<Touch>();
        static Touch[] current = new Touch[0];

        public static bool multiTouchEnabled { get; set; } = true;
        public static int touchCount { get { return current.Length; } }
        public static Touch[] touches { get { return (Touch[])current.Clone(); } }
        public static Vector3 mousePosition { get; private set; }
        public static Vector3 acceleration { get; internal set; }
        public static bool anyKey { get { return current.Length > 0; } }
        public static bool anyKeyDown { get { return GetMouseButtonDown(0); } }
        public static Touch GetTouch(int index)
        {
            if (index < 0 || index >= current.Length) throw new ArgumentException("Index out of bounds.");
            return current[index];
        }
        public static bool GetKey(KeyCode key) { return false; }
        public static bool GetKeyDown(KeyCode key) { return false; }
        public static bool GetKeyUp(KeyCode key) { return false; }
        public static bool GetKey(string name) { return false; }
        public static bool GetKeyDown(string name) { return false; }
        public static bool GetKeyUp(string name) { return false; }
        public static bool GetMouseButton(int button) { return button == 0 && current.Length > 0; }
        public static bool GetMouseButtonDown(int button) { return GetMouseButton(button) && current[0].phase == TouchPhase.Began; }
        public static bool GetMouseButtonUp(int button) { return GetMouseButton(button) && current[0].phase == TouchPhase.Ended; }
        public static float GetAxis(string axisName) { return 0f; }

        /// <summary>A finger's swipe from the screen's centre by (dx, dy) pixels over four frames.</summary>
        public static void Swipe(float dx, float dy)
        {
            Vector2 start = new Vector2(Screen.width / 2f, Screen.height / 2f);
            Feed(start, TouchPhase.Began, Vector2.zero);
            for (int i = 1; i <= 3; i++)
                Feed(start + new Vector2(dx, dy) * (i / 3f), TouchPhase.Moved, new Vector2(dx, dy) / 3f);
            Feed(start + new Vector2(dx, dy), TouchPhase.Ended, Vector2.zero);
        }

        /// <summary>A press and release at a screen point.</summary>
        public static void Tap(float x, float y)
        {
            Feed(new Vector2(x, y), TouchPhase.Began, Vector2.zero);
            Feed(new Vector2(x, y), TouchPhase.Ended, Vector2.zero);
        }

        static void Feed(Vector2 position, TouchPhase phase, Vector2 delta)
        {
            pending.Enqueue(new Touch { fingerId = 0, position = position, phase = phase, deltaPosition = delta, tapCount = 1 });
        }

        // at the start of a frame: the next step of the finger, or nothing pressed
        internal static void Step()
        {
            if (pending.Count == 0) { current = new Touch[0]; return; }
            Touch t = pending.Dequeue();
            current = new[] { t };
            mousePosition = new Vector3(t.position.x, t.position.y, 0f);
        }

        internal static void Reset() { pending.Clear(); current = new Touch[0]; }
    }
}
