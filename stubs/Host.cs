// Stand-in for the Unity engine, its host side: what the engine does around the scripts. It builds
// a registered scene and wakes it, runs frames, delivers trigger enter and exit, and prints what a
// player would see or hear, one line each.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>Seconds of one frame: 50 frames a second.</summary>
        const float Frame = 0.02f;
        public static readonly List<string> Log = new List<string>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> doomed = new List<GameObject>();
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static bool building;
        static double now;

        /// <summary>Nothing is printed while a scene is being built.</summary>
        public static void Print(string line)
        {
            if (building) return;
            Log.Add(line);
            Console.WriteLine(line);
        }

        public static void Register(string scene, Action build)
        {
            scenes[scene] = build;
        }

        /// <summary>Keeps an object out of the scene, as a prefab.</summary>
        public static GameObject Prefab(GameObject g)
        {
            foreach (GameObject t in g.Tree()) objects.Remove(t);
            return g;
        }

        /// <summary>Clears the running scene, builds the registered one whole, then wakes it.</summary>
        internal static void Load(string scene)
        {
            foreach (GameObject g in objects) g.destroyed = true;
            objects.Clear();
            doomed.Clear();
            routines.Clear();
            building = true;
            scenes[scene]();
            building = false;
            Wake(objects.ToList());
            Print("scene " + scene);
        }

        internal static IEnumerable<GameObject> Active()
        {
            return objects.Where(g => g.activeInHierarchy);
        }

        internal static void Wake(List<GameObject> list)
        {
            foreach (GameObject g in list.Where(g => g.activeInHierarchy))
            {
                foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToList())
                {
                    if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
                    if (mb.enabled) Call(mb, "OnEnable");
                }
            }
        }

        /// <summary>Runs frames for the given seconds, at least one.</summary>
        public static void Run(float seconds)
        {
            for (int i = Math.Max(1, (int)Math.Round(seconds / Frame)); i > 0; i--) Step();
        }

        static void Step()
        {
            Time.deltaTime = Frame * Time.timeScale;
            now += Time.deltaTime;
            foreach (MonoBehaviour mb in Running().Where(m => !m.started).ToList())
            {
                if (Live(mb)) { mb.started = true; Call(mb, "Start"); }
            }
            foreach (MonoBehaviour mb in Running().Where(m => m.started).ToList())
            {
                if (Live(mb)) Call(mb, "Update");
            }
            Resume(false);
            Resume(true);
            foreach (GameObject g in doomed.ToList())
            {
                foreach (GameObject t in g.Tree()) { t.destroyed = true; objects.Remove(t); }
                g.transform.SetParent(null);
            }
            doomed.Clear();
        }

        static IEnumerable<MonoBehaviour> Running()
        {
            return Active().SelectMany(g => g.components).OfType<MonoBehaviour>().Where(m => m.enabled);
        }

        static bool Live(MonoBehaviour mb)
        {
            return !mb.gameObject.destroyed && mb.gameObject.activeInHierarchy && mb.enabled;
        }

        internal static Coroutine StartRoutine(GameObject owner, IEnumerator routine, MonoBehaviour behaviour = null)
        {
            Coroutine c = new Coroutine { owner = owner, behaviour = behaviour, routine = routine };
            Advance(c);
            return c;
        }

        internal static void StopRoutines(MonoBehaviour behaviour)
        {
            routines.RemoveAll(c => c.behaviour == behaviour);
        }

        static void Advance(Coroutine c)
        {
            if (!c.routine.MoveNext()) return;
            c.endOfFrame = c.routine.Current is WaitForEndOfFrame;
            c.until = now + ((c.routine.Current as WaitForSeconds)?.seconds ?? 0);
            routines.Add(c);
        }

        /// <summary>Resumes the routines whose wait is over; those of destroyed or inactive objects stop.</summary>
        static void Resume(bool endOfFrame)
        {
            foreach (Coroutine c in routines.ToList())
            {
                if (!routines.Contains(c)) continue;
                if (c.owner.destroyed || !c.owner.activeInHierarchy) { routines.Remove(c); continue; }
                if (c.endOfFrame != endOfFrame || now < c.until - 1e-6) continue;
                routines.Remove(c);
                Advance(c);
            }
        }

        internal static IEnumerator After(float seconds, Action action)
        {
            if (seconds > 0) yield return new WaitForSeconds(seconds);
            action();
        }

        /// <summary>Calls a script's method by name, private ones too; one that returns IEnumerator runs
        /// as a coroutine.</summary>
        internal static void Call(MonoBehaviour mb, string method, params object[] args)
        {
            MethodInfo m = mb.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m?.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, args, null) is IEnumerator routine) mb.StartCoroutine(routine);
        }

        internal static void Send(GameObject g, string method, params object[] args)
        {
            foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToList()) Call(mb, method, args);
        }

        /// <summary>Delivers OnTriggerEnter or OnTriggerExit to both objects, each with the other's
        /// collider, when both are active and their colliders enabled.</summary>
        public static void Trigger(GameObject a, GameObject b, bool enter)
        {
            Collider ca = a.GetComponent<Collider>(), cb = b.GetComponent<Collider>();
            if (!a.activeInHierarchy || !b.activeInHierarchy || !ca.enabled || !cb.enabled) return;
            string method = enter ? "OnTriggerEnter" : "OnTriggerExit";
            Send(a, method, cb);
            Send(b, method, ca);
        }
    }
}
