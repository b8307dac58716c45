// Engine stand-in: the frame loop, lifecycle calls, scenes, and the host's control of them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static TextWriter Output = Console.Out;

        public static bool QuitRequested { get; internal set; }

        static readonly Dictionary<string, Action> s_scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string, int), MethodInfo> s_methods = new Dictionary<(Type, string, int), MethodInfo>();
        internal static readonly List<GameObject> s_objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
        internal static readonly List<Animation> s_animations = new List<Animation>();
        internal static readonly List<(Object, double)> s_destroyQueue = new List<(Object, double)>();
        internal static bool s_building;
        internal static bool s_inFrame;
        internal static bool s_endOfFrame;
        internal static int s_frame;
        internal static double s_time;
        internal static string s_activeScene = "";
        internal static string s_pendingScene;

        public static void RegisterScene(string name, Action build) => s_scenes[name] = build;

        public static GameObject CreatePrefab(string name) => new GameObject(name) { m_asset = true };

        // Awake and OnEnable of the scene's objects wait until the whole scene is built.
        public static void LoadScene(string name)
        {
            if (!s_scenes.TryGetValue(name, out Action build))
            {
                throw new ArgumentException("Scene '" + name + "' is not registered.");
            }
            DestroyAll(go => !go.m_ddol && !go.m_asset);
            s_activeScene = name;
            Print("[scene] " + name);
            s_building = true;
            try
            {
                build();
            }
            finally
            {
                s_building = false;
            }
            s_objects.ToList().ForEach(Activate);
        }

        // Answers whether the frame ended with a scene load.
        public static bool Frame()
        {
            s_frame++;
            s_time += Time.deltaTime;
            s_inFrame = true;
            Input.BeginFrame();
            RunStarts();
            if (Time.timeScale > 0f)
            {
                // FixedUpdate runs once per frame in this stub, unlike Unity, which runs it as
                // many times as the fixed timestep fits into the elapsed time, which can be zero
                // times or several.
                Broadcast("FixedUpdate");
            }
            Broadcast("Update");
            RunCoroutines(false);
            s_animations.ToList().ForEach(a => a.Advance(Time.deltaTime));
            s_endOfFrame = true;
            RunCoroutines(true);
            s_endOfFrame = false;
            for (int pass = 0; pass < 10 && s_destroyQueue.Count > 0; pass++)
            {
                var due = s_destroyQueue.Where(d => s_time + 1e-6 >= d.Item2).ToList();
                s_destroyQueue.RemoveAll(due.Contains);
                due.ForEach(d => DestroyNow(d.Item1));
            }
            // Objects shown in this frame start before any input can reach them.
            RunStarts();
            string scene = s_pendingScene;
            s_pendingScene = null;
            if (scene != null)
            {
                LoadScene(scene);
            }
            Input.EndFrame();
            s_inFrame = false;
            return scene != null;
        }

        public static void SendToAll(string method, params object[] args)
        {
            foreach (MonoBehaviour b in s_behaviours.ToList())
            {
                if (b.m_awake && !b.m_destroyed && b.m_gameObject.activeInHierarchy)
                {
                    Call(b, method, args);
                }
            }
        }

        public static List<GameObject> Objects() => s_objects.Where(go => !go.IsAsset).ToList();

        public static void Reset()
        {
            s_inFrame = false;
            DestroyAll(go => true);
            s_objects.Clear();
            s_behaviours.Clear();
            s_coroutines.Clear();
            s_animations.Clear();
            s_destroyQueue.Clear();
            s_scenes.Clear();
            s_activeScene = "";
            s_pendingScene = null;
            s_frame = 0;
            s_time = 0;
            Time.timeScale = 1f;
            QuitRequested = false;
            AudioListener.volume = 1f;
            Gizmos.color = Color.white;
            Random.s_rng = new System.Random();
            PlayerPrefs.DeleteAll();
            Input.Reset();
            LayerMask.Reset();
        }

        internal static void Print(string line) => Output.WriteLine(line);

        // As the engine does, an exception in a script is logged and the frame goes on.
        internal static void Error(Exception e)
        {
            Print("[error] " + e.GetType().Name + ": " + e.Message);
            Console.Error.WriteLine(e);
        }

        // Finds a method by name and parameter count at any visibility, also on base classes.
        internal static object Call(MonoBehaviour b, string name, params object[] args)
        {
            Type type = b.GetType();
            if (!s_methods.TryGetValue((type, name, args.Length), out MethodInfo m))
            {
                for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args.Length);
                }
                s_methods[(type, name, args.Length)] = m;
            }
            try
            {
                return m?.Invoke(b, args);
            }
            catch (TargetInvocationException e)
            {
                Error(e.InnerException);
                return null;
            }
        }

        // Starts repeat while a Start shows more objects.
        static void RunStarts()
        {
            for (bool any = true; any;)
            {
                any = false;
                foreach (MonoBehaviour b in s_behaviours.ToList())
                {
                    if (b.m_awake && !b.m_started && b.isActiveAndEnabled)
                    {
                        any = b.m_started = true;
                        if (Call(b, "Start") is IEnumerator routine)
                        {
                            b.StartCoroutine(routine);
                        }
                    }
                }
            }
        }

        static void Broadcast(string method)
        {
            foreach (MonoBehaviour b in s_behaviours.ToList())
            {
                if (b.m_started && b.isActiveAndEnabled)
                {
                    Call(b, method);
                }
            }
        }

        static void RunCoroutines(bool endOfFrame)
        {
            s_coroutines.Where(c => c.Ready(endOfFrame)).ToList().ForEach(c => c.Step());
            s_coroutines.RemoveAll(c => c.m_done);
        }

        // Awake and OnEnable for the behaviours of one object, when it is in a scene and active.
        internal static void Activate(GameObject go)
        {
            foreach (Component c in go.m_components.ToList())
            {
                if (!(c is MonoBehaviour b) || s_building || go.IsAsset)
                {
                    continue;
                }
                if (!b.m_awake && go.activeInHierarchy && !b.m_destroyed)
                {
                    b.m_awake = true;
                    Call(b, "Awake");
                }
                if (!b.m_onEnable && go.activeInHierarchy && !b.m_destroyed)
                {
                    b.m_onEnable = true;
                    Call(b, "OnEnable");
                }
            }
        }

        internal static void ActivateTree(GameObject go)
        {
            Activate(go);
            go.transform.m_children.ToList().ForEach(t => ActivateTree(t.m_gameObject));
        }

        static void DeactivateTree(GameObject go)
        {
            foreach (Component c in go.m_components.ToList())
            {
                (c as MonoBehaviour)?.StopAllCoroutines();
                Disable(c as MonoBehaviour);
                (c as Animation)?.Stop();
            }
            go.transform.m_children.Where(t => t.m_gameObject.m_activeSelf).ToList().ForEach(t => DeactivateTree(t.m_gameObject));
        }

        static void Disable(MonoBehaviour b)
        {
            if (b != null && b.m_onEnable)
            {
                b.m_onEnable = false;
                Call(b, "OnDisable");
            }
        }

        internal static void ActiveChanged(GameObject go, bool was)
        {
            if (was && !go.activeInHierarchy)
            {
                DeactivateTree(go);
            }
            else if (!was && go.activeInHierarchy)
            {
                ActivateTree(go);
            }
        }

        static void DestroyAll(Func<GameObject, bool> which)
        {
            s_objects.Where(go => go.transform.m_parent is null && which(go)).ToList().ForEach(DestroyNow);
        }

        // OnDisable, then OnDestroy for what was awake; then the objects are the engine's null.
        static void DestroyNow(Object o)
        {
            if (o.m_destroyed || o is Transform)
            {
                return;
            }
            var go = o as GameObject;
            List<GameObject> tree = go != null ? Tree(go).ToList() : new List<GameObject>();
            List<MonoBehaviour> dead = tree.SelectMany(g => g.m_components).Append(o as Component).OfType<MonoBehaviour>().ToList();
            foreach (MonoBehaviour b in dead)
            {
                b.StopAllCoroutines();
                Disable(b);
            }
            dead.Where(b => b.m_awake).ToList().ForEach(b => Call(b, "OnDestroy"));
            foreach (GameObject g in tree)
            {
                g.m_components.ForEach(c => c.m_destroyed = true);
                g.m_destroyed = true;
                s_objects.Remove(g);
            }
            dead.ForEach(b => s_behaviours.Remove(b));
            (o as Component)?.m_gameObject.m_components.Remove((Component)o);
            go?.transform.m_parent?.m_children.Remove(go.transform);
            o.m_destroyed = true;
        }

        static IEnumerable<GameObject> Tree(GameObject go) => go.transform.m_children.SelectMany(t => Tree(t.m_gameObject)).Prepend(go);
    }

    public static class Time
    {
        public static float timeScale { get; set; } = 1f;
        /// <summary>
        /// Always 0.02 times timeScale in this stub, unlike Unity, where deltaTime is the measured
        /// length of the last frame scaled by timeScale.
        /// </summary>
        public static float deltaTime => 0.02f * timeScale;
        /// <summary>
        /// Fixed and read-only here; in Unity fixedDeltaTime defaults to 0.02 but can be set.
        /// </summary>
        public static float fixedDeltaTime => 0.02f;
    }

    public enum RuntimePlatform
    {
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13
    }

    public static class Application
    {
        /// <summary>
        /// Always LinuxPlayer here, unlike Unity, which reports the platform that is actually
        /// running.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        /// <summary>
        /// Only prints the address; Unity opens it in the system browser.
        /// </summary>
        public static void OpenURL(string url) => Engine.Print("[url] " + url);
        /// <summary>
        /// Only sets QuitRequested; in a Unity player, Quit shuts the application down.
        /// </summary>
        public static void Quit() => Engine.QuitRequested = true;
    }

    public static class Debug
    {
        /// <summary>
        /// Writes one line to Engine.Output instead of to Unity's console and log.
        /// </summary>
        public static void Log(object message) => Engine.Print(message?.ToString());
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.s_pendingScene = sceneName;
        /// <summary>
        /// The returned Scene carries only its name.
        /// </summary>
        public static Scene GetActiveScene() => new Scene { name = Engine.s_activeScene };
    }
}
