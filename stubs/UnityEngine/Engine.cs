// Stand-in for the Unity engine (UnityEngine): the frame loop, scenes, time, input, random numbers,
// the log and the platform. A frame is 0.02 s of game time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    // Host-side, not Unity's: runs the frames and clears the world.
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<GameObject> doomed = new List<GameObject>();
        internal static List<Timer> timers = new List<Timer>();
        internal static bool building;
        internal static int frame;

        internal class Timer
        {
            public MonoBehaviour owner;
            public string method;
            public float due, rate;
            public IEnumerator routine;

            public void Resume()
            {
                if (routine.MoveNext())
                {
                    due = Time.time + (routine.Current is WaitForSeconds wait ? wait.seconds : 0.01f);
                }
                else
                {
                    timers.Remove(this);
                }
            }
        }

        // A GameObject outside every scene: it gets no messages, its timers never fire and Find does not see it.
        public static GameObject Prefab(string name)
        {
            return new GameObject(name) { prefab = true };
        }

        internal static List<T> All<T>() where T : Component
        {
            return objects.Where(o => o.Live).SelectMany(o => o.components.OfType<T>()).ToList();
        }

        public static void Step(int frames)
        {
            for (int i = 0; i < frames; i++)
            {
                frame++;
                foreach (MonoBehaviour b in All<MonoBehaviour>())
                {
                    if (!b.started && b.awoken && b.enabled && b.gameObject.Live)
                    {
                        b.started = true;
                        b.Call("Start");
                    }
                }
                Send("FixedUpdate");
                Physics2D.Simulate();
                Send("Update");
                foreach (Timer t in timers.ToArray())
                {
                    if (t.due <= Time.time + 0.001f && timers.Contains(t))
                    {
                        if (t.owner.gameObject.dead || t.owner.gameObject.prefab)
                        {
                            timers.Remove(t);
                        }
                        else if (t.routine != null)
                        {
                            t.Resume();
                        }
                        else
                        {
                            t.due += t.rate;
                            if (t.rate <= 0)
                            {
                                timers.Remove(t);
                            }
                            t.owner.Call(t.method);
                        }
                    }
                }
                All<Animator>().ForEach(a => a.Tick());
                doomed.ForEach(o => o.Kill());
                doomed.Clear();
                SceneManager.Finish();
                Input.last = new HashSet<string>(Input.held);
            }
        }

        private static void Send(string message)
        {
            foreach (MonoBehaviour b in All<MonoBehaviour>())
            {
                if (b.started && b.enabled && b.gameObject.Live)
                {
                    b.Call(message);
                }
            }
        }

        public static void Reset()
        {
            objects.ForEach(o => o.dead = true);
            objects.Clear();
            doomed.Clear();
            timers.Clear();
            frame = 0;
            Physics2D.touching.Clear();
            Input.held.Clear();
            Application.platform = RuntimePlatform.LinuxEditor;
            AudioListener.volume = 1;
            Screen.SetResolution(1920, 1080, true);
        }
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at 0.02 s in this stub, so time is always frame × 0.02; in Unity, deltaTime is the
        /// measured length of the last frame and varies.
        /// </summary>
        public static float deltaTime => 0.02f;

        public static float time => Engine.frame * deltaTime;
    }

    public static class Input
    {
        internal static HashSet<string> held = new HashSet<string>(), last = new HashSet<string>();

        // Settable host-side.
        public static Vector3 mousePosition;

        public static bool GetKey(string name)
        {
            return held.Contains(name);
        }

        public static bool GetKeyDown(string name)
        {
            return held.Contains(name) && !last.Contains(name);
        }

        public static bool GetMouseButton(int button)
        {
            return GetKey("mouse " + button);
        }

        public static bool GetMouseButtonDown(int button)
        {
            return GetKeyDown("mouse " + button);
        }

        // Host-side, not Unity's: a person holds or lets go of a key or a mouse button.
        public static void SetKey(string name, bool down)
        {
            if (down)
            {
                held.Add(name);
            }
            else
            {
                held.Remove(name);
            }
        }

        public static void SetMouseButton(int button, bool down)
        {
            SetKey("mouse " + button, down);
        }
    }

    public static class Random
    {
        private static System.Random random = new System.Random();

        public static void InitState(int seed)
        {
            random = new System.Random(seed);
        }

        public static float Range(float minInclusive, float maxInclusive)
        {
            // NextDouble stays below 1, so this stub never returns maxInclusive itself, unlike
            // Unity's float Range, which can return the maximum.
            return minInclusive + (float)random.NextDouble() * (maxInclusive - minInclusive);
        }

        public static int Range(int minInclusive, int maxExclusive)
        {
            return random.Next(minInclusive, maxExclusive);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            // Prints exactly as Log does, with no warning marker, unlike Unity, which records the
            // message at warning level.
            Console.WriteLine(message);
        }
    }

    public enum RuntimePlatform { LinuxEditor, WindowsEditor, OSXEditor, LinuxPlayer, WindowsPlayer, OSXPlayer, Android, IPhonePlayer, WebGLPlayer }

    public static class Application
    {
        // Settable host-side.
        public static RuntimePlatform platform = RuntimePlatform.LinuxEditor;

        // The web page's part: prints the call.
        public static void ExternalCall(string functionName, params object[] args)
        {
            Console.WriteLine("[page] " + functionName + "(" + string.Join(", ", args) + ")");
        }
    }

    public static class Screen
    {
        public static int width = 1920, height = 1080;

        /// <summary>
        /// The fullscreen argument is ignored here, unlike Unity, which also applies the
        /// full-screen mode; width and height are plain settable fields rather than Unity's
        /// read-only properties.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    public static class SceneManager
    {
        private static List<(string name, Action build)> scenes = new List<(string, Action)>();
        private static Scene active;
        private static int? pending;

        // Host-side, not Unity's: registers a scene's builder in build order.
        public static void AddScene(string name, Action build)
        {
            scenes.Add((name, build));
        }

        public static void LoadScene(string sceneName)
        {
            pending = scenes.FindIndex(s => s.name == sceneName);
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            pending = sceneBuildIndex;
        }

        public static Scene GetActiveScene()
        {
            return active;
        }

        internal static void Finish()
        {
            if (pending is int index)
            {
                pending = null;
                Engine.objects.FindAll(o => o.transform.parent == null && !o.keep).ForEach(o => o.Kill());
                active = new Scene { name = scenes[index].name, buildIndex = index };
                int count = Engine.objects.Count;
                Engine.building = true;
                scenes[index].build();
                Engine.building = false;
                Engine.objects.GetRange(count, Engine.objects.Count - count).FindAll(o => o.transform.parent == null).ForEach(o => o.Activate());
            }
        }
    }
}
