// Stand-in for the engine (UnityEngine): scenes, frames, time, input, saved settings and the
// screen. Engine holds the host's hooks: register scenes, run one frame, press a key.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>The objects of the loaded scene, in the order they were made.</summary>
        public static readonly List<GameObject> objects = new List<GameObject>();

        /// <summary>Set by Application.Quit; the host ends then.</summary>
        public static bool quit;

        internal static readonly List<(MonoBehaviour behaviour, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly List<(MonoBehaviour behaviour, IEnumerator routine)> coroutines = new List<(MonoBehaviour, IEnumerator)>();
        internal static KeyCode? pressed;

        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        static int pendingLoad = -1;
        static bool building;

        public static void AddScene(string name, Action build)
        {
            scenes.Add((name, build));
        }

        /// <summary>The key counts as pressed during the next frame.</summary>
        public static void Press(KeyCode key)
        {
            pressed = key;
        }

        /// <summary>
        /// Runs one frame of the given real seconds: Start, Update, due Invokes, coroutines,
        /// LateUpdate and OnGUI, then a scene load that was asked for.
        /// </summary>
        public static void Step(float seconds)
        {
            Time.Advance(seconds);
            StartAll();
            Each("Update");
            foreach (var invoke in invokes.ToArray())
            {
                if (invoke.behaviour.destroyed)
                {
                    invokes.Remove(invoke);
                }
                else if (Time.time >= invoke.due && Live(invoke.behaviour))
                {
                    invokes.Remove(invoke);
                    Call(invoke.behaviour, invoke.method);
                }
            }
            // A coroutine goes on after its object is hidden: the pickup hides itself while its
            // own reset of the fade camera is still waiting.
            foreach (var coroutine in coroutines.ToArray())
            {
                if (coroutine.behaviour.destroyed || !coroutine.routine.MoveNext())
                {
                    coroutines.Remove(coroutine);
                }
            }
            Each("LateUpdate");
            Each("OnGUI");
            pressed = null;
            if (pendingLoad >= 0)
            {
                Load();
            }
        }

        internal static void Request(int index)
        {
            if (index < 0 || index >= scenes.Count)
            {
                Console.WriteLine("No scene " + index + " in the build");
                return;
            }
            pendingLoad = index;
        }

        internal static void Request(string name)
        {
            Request(scenes.FindIndex(s => s.name == name));
        }

        static void Load()
        {
            int index = pendingLoad;
            pendingLoad = -1;
            foreach (GameObject o in objects.ToArray())
            {
                Object.Destroy(o);
            }
            invokes.Clear();
            coroutines.Clear();
            Application.loadedLevel = index;
            Application.loadedLevelName = scenes[index].name;
            building = true;
            scenes[index].build();
            building = false;
            AwakeActive();
            StartAll();
        }

        static IEnumerable<MonoBehaviour> Behaviours()
        {
            return objects.ToArray().SelectMany(o => o.GetComponents<MonoBehaviour>());
        }

        static bool Live(MonoBehaviour behaviour)
        {
            return !behaviour.destroyed && behaviour.enabled && behaviour.gameObject.activeInHierarchy;
        }

        /// <summary>Awake once for each script whose object is active, unless a scene is being built.</summary>
        internal static void AwakeActive()
        {
            if (building)
            {
                return;
            }
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                if (!behaviour.awoken && !behaviour.destroyed && behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.awoken = true;
                    Call(behaviour, "Awake");
                }
            }
        }

        static void StartAll()
        {
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                if (!behaviour.started && Live(behaviour))
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
            }
        }

        static void Each(string method)
        {
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                if (behaviour.started && Live(behaviour))
                {
                    Call(behaviour, method);
                }
            }
        }

        /// <summary>
        /// Calls a script's method by name, private or not, with the value where it takes one, as
        /// the engine finds them; an error in the script is printed and the frame goes on.
        /// </summary>
        internal static void Call(MonoBehaviour behaviour, string method, object value = null)
        {
            BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            Type type = behaviour.GetType();
            MethodInfo info = (value == null ? null : type.GetMethod(method, flags, null, new[] { value.GetType() }, null))
                ?? type.GetMethod(method, flags, null, Type.EmptyTypes, null);
            try
            {
                info?.Invoke(behaviour, info.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine(type.Name + "." + method + ": " + e.InnerException.Message);
            }
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        static double now;
        static double real;

        public static float time { get { return (float)now; } }
        public static float deltaTime { get; private set; }
        public static float realtimeSinceStartup { get { return (float)real; } }

        internal static void Advance(float seconds)
        {
            real += seconds;
            deltaTime = seconds * timeScale;
            now += deltaTime;
        }
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; }
        public static int loadedLevel { get; internal set; }

        /// <summary>The scene is built at the end of the frame, once every object is unloaded.</summary>
        public static void LoadLevel(string name)
        {
            Engine.Request(name);
        }

        public static void LoadLevel(int index)
        {
            Engine.Request(index);
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("Opening " + url);
        }

        public static void Quit()
        {
            Console.WriteLine("Quitting the game");
            Engine.quit = true;
        }
    }

    public enum KeyCode
    {
        Escape
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key)
        {
            return Engine.pressed == key;
        }
    }

    /// <summary>Saved values, kept in memory for as long as the program runs.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static bool HasKey(string key)
        {
            return values.ContainsKey(key);
        }

        public static string GetString(string key)
        {
            return values.TryGetValue(key, out object value) && value is string text ? text : "";
        }

        public static void SetString(string key, string value)
        {
            values[key] = value;
        }

        public static int GetInt(string key)
        {
            return values.TryGetValue(key, out object value) && value is int number ? number : 0;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }

        public static void DeleteAll()
        {
            values.Clear();
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
        public static int sleepTimeout;
    }

    /// <summary>Keeps what the scripts set; draws nothing.</summary>
    public static class GUI
    {
        public static Color color;
        public static int depth;

        public static void DrawTexture(Rect position, Texture image)
        {
        }
    }
}
