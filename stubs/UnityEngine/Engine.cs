// Stand-in for the Unity engine: the frame loop, time, coroutines, input and scene loading.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine {

    /// <summary>
    /// Runs frames at a fixed 0.02 s: Start, FixedUpdate, physics, Update, coroutines, then the
    /// destroys that are due and a scene load asked for during the frame.
    /// </summary>
    public static class Engine {
        internal class Routine {
            public MonoBehaviour owner;
            public IEnumerator it;
            public double due;
        }

        public const float step = 0.02f;
        internal static double now;
        internal static bool inFrame;
        internal static bool loading;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Routine> routines = new List<Routine>();
        internal static List<(Object, double)> destroys = new List<(Object, double)>();

        public static IEnumerable<GameObject> Objects { get { return objects; } }

        public static void Run(float seconds) {
            for (int i = Mathf.FloorToInt(seconds / step + 0.5f); i > 0; i--) {
                Step();
            }
        }

        public static void Step() {
            inFrame = true;
            now += step;
            Input.NextFrame();
            Each("FixedUpdate");
            Physics.Step();
            Each("Update");
            foreach (Routine r in routines.ToArray()) {
                if (routines.Contains(r) && now >= r.due - 1e-4) {
                    Advance(r);
                }
            }
            foreach (var (obj, at) in destroys.ToArray()) {
                if (now >= at - 1e-4) {
                    destroys.Remove((obj, at));
                    DestroyNow(obj as GameObject);
                }
            }
            inFrame = false;
            SceneManager.LoadPending();
        }

        static void Each(string message) {
            foreach (GameObject go in objects.ToArray()) {
                foreach (Component c in go.components.ToArray()) {
                    if (c is MonoBehaviour b && b.live) {
                        if (!b.started) {
                            b.started = true;
                            b.Call("Start");
                        }
                        if (b.live) {
                            b.Call(message);
                        }
                    }
                }
            }
        }

        internal static void Advance(Routine r) {
            if (r.owner.destroyed || !r.it.MoveNext()) {
                routines.Remove(r);
            } else {
                r.due = now + (r.it.Current is WaitForSeconds w ? w.seconds : step);
            }
        }

        internal static void Sync(GameObject go) {
            foreach (Component c in go.components.ToArray()) {
                (c as Behaviour)?.Sync();
            }
            foreach (Transform child in go.transform.children.ToArray()) {
                Sync(child.gameObject);
            }
        }

        static void DestroyNow(GameObject go) {
            if (go == null || go.destroyed) {
                return;
            }
            go.destroyed = true;
            objects.Remove(go);
            go.transform.parent?.children.Remove(go.transform);
            foreach (Component c in go.components) {
                c.destroyed = true;
            }
            foreach (Transform child in go.transform.children.ToArray()) {
                DestroyNow(child.gameObject);
            }
        }

        internal static void Clear() {
            foreach (GameObject go in objects.ToArray()) {
                DestroyNow(go);
            }
            routines.Clear();
            destroys.Clear();
            Physics.pairs.Clear();
        }
    }

    public static class Time {
        /// <summary>
        /// Always the fixed 0.02 s step here, unlike Unity, where deltaTime outside FixedUpdate is
        /// the measured time of the last frame.
        /// </summary>
        public static float deltaTime { get { return Engine.step; } }
        public static float time { get { return (float)Engine.now; } }
    }

    public class WaitForSeconds {
        internal float seconds;

        public WaitForSeconds(float seconds) {
            this.seconds = seconds;
        }
    }

    /// <summary>
    /// A button press or click is seen by the scripts in the one frame after it is made.
    /// </summary>
    public static class Input {
        static HashSet<string> pressed = new HashSet<string>();
        static HashSet<string> down = new HashSet<string>();
        static bool clicked;
        static bool clickDown;
        public static Vector3 mousePosition;

        public static void PressButton(string buttonName) {
            pressed.Add(buttonName);
        }

        public static void Click(float x, float y) {
            mousePosition = new Vector3(x, y, 0);
            clicked = true;
        }

        /// <summary>
        /// Any name is accepted and an unknown one reads false, unlike Unity, which throws an
        /// ArgumentException for a button not set up in the Input Manager.
        /// </summary>
        public static bool GetButtonDown(string buttonName) {
            return down.Contains(buttonName);
        }

        /// <summary>
        /// Only button 0 can read true here, unlike Unity, where 1 and 2 report the right and
        /// middle mouse buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) {
            return button == 0 && clickDown;
        }

        internal static void NextFrame() {
            down = pressed;
            pressed = new HashSet<string>();
            clickDown = clicked;
            clicked = false;
        }
    }
}

namespace UnityEngine.SceneManagement {

    public struct Scene {
        public string name;
    }

    public static class SceneManager {
        static Scene active;
        static int pending = -1;

        /// <summary>
        /// The build settings: each scene's name and the code that builds it, filled by the start.
        /// </summary>
        public static List<(string name, Action build)> buildScenes = new List<(string, Action)>();

        public static Scene GetActiveScene() {
            return active;
        }

        /// <summary>
        /// Asked for during a frame, the load happens at that frame's end; else at once.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex) {
            pending = sceneBuildIndex;
            if (!Engine.inFrame) {
                LoadPending();
            }
        }

        public static void LoadScene(string sceneName) {
            // An unknown name gives index -1, which loads nothing and prints nothing, unlike
            // Unity, which logs an error that the scene is not in the build settings.
            LoadScene(buildScenes.FindIndex(s => s.name == sceneName));
        }

        internal static void LoadPending() {
            if (pending < 0) {
                return;
            }
            var (name, build) = buildScenes[pending];
            pending = -1;
            Engine.Clear();
            active.name = name;
            Console.WriteLine("Scene: " + name);
            Engine.loading = true;
            build();
            Engine.loading = false;
            foreach (GameObject go in Engine.objects.ToArray()) {
                if (go.transform.parent == null) {
                    Engine.Sync(go);
                }
            }
        }
    }
}
