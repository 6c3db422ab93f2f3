// Stands in for the Unity engine's player loop and its static services (Time, Input, Screen,
// Application, Debug). Player is the host-facing part: Load builds a scene, Step plays one frame,
// Clear empties the scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Player
    {
        internal class Routine
        {
            public MonoBehaviour owner;
            public string name;
            public IEnumerator body;
            public bool done;
            object wait;
            double due;
            int frame;

            public void Resume()
            {
                bool more = false;
                try { more = !done && owner != null && body.MoveNext(); }
                catch (Exception e) { Debug.LogError(e); }
                done = done || !more;
                if (done) return;
                wait = body.Current;
                frame = Player.frame;
                due = wait is WaitForSeconds w ? time + w.seconds : time;
            }

            /// <summary>null or a number waits a frame, WaitForSeconds its time; WaitForEndOfFrame waits for the frame's end.</summary>
            public bool Ready(bool endOfFrame)
            {
                if (done || wait is WaitForEndOfFrame != endOfFrame) return false;
                return endOfFrame || (frame < Player.frame && time >= due);
            }
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<(MonoBehaviour owner, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
        internal static readonly List<(Object target, double due)> destroys = new List<(Object, double)>();
        internal static bool loading;
        internal static double time;
        static int frame;

        /// <summary>Builds a scene as the engine loads one: fields are set before Awake and OnEnable run.</summary>
        public static void Load(Action build)
        {
            loading = true;
            try { build(); }
            finally { loading = false; }
            foreach (var go in objects.ToList())
                foreach (var c in go.components.ToList()) c.Sync();
        }

        /// <summary>One frame: Start, Update, coroutines, Invokes, OnPostRender, end-of-frame coroutines, Destroys.</summary>
        public static void Step(float deltaTime)
        {
            frame++;
            time += deltaTime;
            Time.deltaTime = deltaTime;
            // Follows the sum of the frame times given to Step rather than wall-clock time, unlike
            // Unity's realtimeSinceStartup.
            Time.realtimeSinceStartup = (float)time;
            foreach (var c in Live())
                if (c.live && !c.started)
                {
                    c.started = true;
                    c.Message("Start");
                }
            foreach (var c in Live()) if (c.live && c.started) c.Message("Update");
            Resume(false);
            foreach (var i in invokes.Where(i => i.due <= time).ToList())
            {
                invokes.Remove(i);
                if (i.owner != null) i.owner.Message(i.method);
            }
            foreach (var camera in Live().OfType<Camera>())
                foreach (var c in camera.GetComponents<Component>()) if (c.live) c.Message("OnPostRender");
            Resume(true);
            // Queued destroys run last, after OnPostRender and the end-of-frame coroutines,
            // whereas Unity carries them out after the Update loop and before rendering.
            foreach (var d in destroys.Where(d => d.due <= time).ToList())
            {
                destroys.Remove(d);
                if (!d.target.destroyed) d.target.DestroyNow();
            }
            Input.EndFrame();
        }

        static List<Component> Live()
        {
            return objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components).Where(c => c.live).ToList();
        }

        static void Resume(bool endOfFrame)
        {
            foreach (var r in routines.ToList()) if (r.Ready(endOfFrame)) r.Resume();
            routines.RemoveAll(r => r.done);
        }

        /// <summary>Destroys every object and resets time and input, so that a new scene starts empty.</summary>
        public static void Clear()
        {
            foreach (var go in objects.ToList()) if (!go.destroyed && go.transform.parent == null) go.DestroyNow();
            objects.Clear();
            routines.Clear();
            invokes.Clear();
            destroys.Clear();
            time = 0;
            frame = 0;
            Time.deltaTime = 0;
            Time.realtimeSinceStartup = 0;
            Input.Reset();
            Application.platform = RuntimePlatform.LinuxPlayer;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
    }

    public enum KeyCode { None = 0, Escape = 27 }

    public struct Touch
    {
        public Vector2 position;
    }

    /// <summary>The host sets the mouse, keys, scroll and touches before a frame; a press or release shows for that frame.</summary>
    public static class Input
    {
        static bool held, wasHeld;
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        static Vector2[] touches = new Vector2[0];

        public static Vector3 mousePosition { get; private set; }
        public static Vector2 mouseScrollDelta { get; set; }
        public static int touchCount { get { return touches.Length; } }

        /// <summary>
        /// Only the left button is modelled, so buttons 1 and 2 always read as up, whereas Unity
        /// also reports the right and middle buttons.
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && held; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && held && !wasHeld; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && !held && wasHeld; }
        public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
        public static Touch GetTouch(int index) { return new Touch { position = touches[index] }; }

        public static void SetMouse(Vector3 position, bool down)
        {
            mousePosition = position;
            held = down;
        }

        public static void PressKey(KeyCode key) { keys.Add(key); }

        public static void SetTouches(params Vector2[] positions) { touches = positions; }

        internal static void EndFrame()
        {
            wasHeld = held;
            keys.Clear();
            mouseScrollDelta = new Vector2(0, 0);
        }

        internal static void Reset()
        {
            SetMouse(Vector3.zero, false);
            EndFrame();
            touches = new Vector2[0];
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed values here, not the actual window size Unity reports.
        /// </summary>
        public static int width = 1280;
        public static int height = 720;
        public static float dpi = 96;
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public enum RuntimePlatform { LinuxPlayer, WindowsPlayer, Android, IPhonePlayer }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        public static int targetFrameRate = -1;

        /// <summary>Raised by Quit; the host ends its run on it.</summary>
        public static event Action quitting;

        public static void Quit()
        {
            // Only raises the event and leaves the process running, whereas Unity's Quit ends the
            // player.
            if (quitting != null) quitting();
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }
}
