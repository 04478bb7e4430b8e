// The host's side of the stand-in, for the example and the tests: what Unity's player does around
// the scripts. It keeps the scene, builds scene 0 through the registered builder (again after
// Application.LoadLevel), runs frames with their input, and resets everything for a new run.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly HashSet<GameObject> kept = new HashSet<GameObject>();
        static readonly List<(MonoBehaviour owner, IEnumerator routine)> coroutines = new List<(MonoBehaviour, IEnumerator)>();
        static Action buildScene;
        internal static string artFolder, dataFolder;
        internal static bool loadLevel, exited;
        internal static float time;

        // What callbacks and handlers threw; Unity's console prints it and the frame goes on.
        public static readonly List<Exception> Errors = new List<Exception>();

        // True once the activity's exit was called.
        public static bool Exited => exited;

        public static void Reset(string artFolder, string dataFolder, Action buildScene0)
        {
            scene.ToList().ForEach(Destroy);
            kept.Clear();
            coroutines.Clear();
            Errors.Clear();
            loadLevel = exited = false;
            time = 0;
            Input.touches = Array.Empty<Touch>();
            Input.mousePosition = default;
            Host.artFolder = artFolder;
            Host.dataFolder = dataFolder;
            PlayerPrefs.Load();
            buildScene = buildScene0;
            buildScene();
        }

        // A prefab is no scene object: Find never returns it and it runs no callbacks.
        public static void Prefab(GameObject prefab) => scene.Remove(prefab);

        public static void MovePointer(Vector2 position) => Input.mousePosition = position;

        public static void Frame(Touch[] touches = null, bool escape = false)
        {
            Input.touches = touches ?? Array.Empty<Touch>();
            Input.escape = escape;
            if (Input.touchCount > 0)
            {
                Input.mousePosition = Input.touches[0].position;
            }
            List<MonoBehaviour> behaviours = scene.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (!behaviour.started && Runs(behaviour))
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                    Call(behaviour, "OnApplicationFocus", true);
                }
            }
            foreach (string step in new[] { "FixedUpdate", "Update" })
            {
                foreach (MonoBehaviour behaviour in behaviours.Where(b => b.started && Runs(b)))
                {
                    Call(behaviour, step);
                }
            }
            foreach (var coroutine in coroutines.ToList().Where(c => !c.owner.destroyed))
            {
                Step(coroutine);
            }
            time += Time.deltaTime;
            if (loadLevel)
            {
                loadLevel = false;
                scene.Where(g => !kept.Contains(g)).ToList().ForEach(Destroy);
                buildScene();
            }
        }

        static bool Runs(MonoBehaviour behaviour) => !behaviour.destroyed && behaviour.enabled && behaviour.gameObject.activeInHierarchy;

        // Lifecycle methods are found by name, private ones too, as Unity does.
        internal static void Call(MonoBehaviour behaviour, string method, params object[] args)
        {
            MethodInfo info = behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (info != null)
            {
                Run(() => info.Invoke(behaviour, args));
            }
        }

        // Runs a callback or a handler; what it throws is printed and kept.
        public static void Run(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Exception error = e is TargetInvocationException { InnerException: not null } ? e.InnerException : e;
                Console.WriteLine(error);
                Errors.Add(error);
            }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            coroutines.Add((owner, routine));
            Step((owner, routine));
        }

        static void Step((MonoBehaviour owner, IEnumerator routine) coroutine)
        {
            if (coroutine.routine.Current is CustomYieldInstruction wait && wait.keepWaiting)
            {
                return;
            }
            bool running = false;
            Run(() => running = coroutine.routine.MoveNext());
            if (!running)
            {
                coroutines.Remove(coroutine);
            }
        }

        internal static void Destroy(GameObject gameObject)
        {
            gameObject.destroyed = true;
            gameObject.components.ForEach(c => c.destroyed = true);
            scene.Remove(gameObject);
        }
    }
}
