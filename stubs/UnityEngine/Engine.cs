/*
 * Stand-in for the engine's player loop, for the host example: scene loading, the life-cycle
 * messages found by name (Awake, OnEnable, Start, FixedUpdate, Update, OnDisable, OnDestroy),
 * coroutines, the physics step, destroys and frames of 0.02 s. Not the engine's code.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static List<GameObject> objects = new List<GameObject>();
        internal static List<(GameObject target, double time)> destroys = new List<(GameObject, double)>();
        internal static double time;
        internal static string pendingScene;
        static int frame;
        static bool building;
        static List<Routine> routines = new List<Routine>();
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        class Routine
        {
            public Object owner;
            public IEnumerator steps;
            public int frame;
            public double until;
        }

        /// <summary>Marks a host-built object as an asset (a prefab): outside the scene, it gets no message.</summary>
        public static void Prefab(GameObject g) => g.asset = true;

        /// <summary>Destroys every scene object, then builds the scene; messages wait until it is built.</summary>
        public static void Load(string scene)
        {
            objects.Where(g => g.transform.parent == null).ToList().ForEach(Kill);
            building = true;
            try { SceneManagement.SceneManager.builders[scene](); }
            finally { building = false; }
            objects.Where(g => g.transform.parent == null).ToList().ForEach(Activate);
        }

        public static void Frame()
        {
            frame++;
            // Every frame advances time by a fixed 0.02 s scaled by timeScale, unlike Unity, where
            // frame time follows real elapsed time.
            time += 0.02 * Time.timeScale;
            List<Behaviour> starts;
            while ((starts = Live().Where(b => !b.started).ToList()).Count > 0)
            {
                foreach (Behaviour b in starts.Where(b => b.enabledSent && !b.started))
                {
                    b.started = true;
                    Call(b, "Start");
                }
            }
            if (Time.timeScale > 0)
            {
                // FixedUpdate and the physics step run exactly once a frame here and not at all
                // while timeScale is 0; Unity runs FixedUpdate as many times a frame as its fixed
                // timestep fits into the elapsed time, which can be zero or several.
                Send("FixedUpdate");
                Physics.Step();
            }
            Send("Update");
            foreach (Routine r in routines.ToList())
            {
                if (r.owner == null) routines.Remove(r);
                else if (frame > r.frame && time >= r.until - 1e-4 && routines.Contains(r)) Step(r);
            }
            foreach (var d in destroys.Where(d => d.time <= time + 1e-4).ToList())
            {
                destroys.Remove(d);
                Kill(d.target);
            }
            if (pendingScene != null)
            {
                string scene = pendingScene;
                pendingScene = null;
                Load(scene);
            }
            Input.Clear();
        }

        static List<Behaviour> Live() => objects.SelectMany(g => g.components.OfType<Behaviour>()).Where(b => b.enabledSent).ToList();

        static void Send(string message)
        {
            foreach (Behaviour b in Live().Where(b => b.started))
            {
                if (b.enabledSent) Call(b, message);
            }
        }

        internal static void Call(Behaviour b, string message, object value = null)
        {
            if (!methods.TryGetValue((b.GetType(), message), out MethodInfo m))
            {
                for (Type t = b.GetType(); m == null && t != null; t = t.BaseType)
                {
                    m = t.GetMethod(message, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly);
                }
                methods[(b.GetType(), message)] = m;
            }
            try
            {
                m?.Invoke(m.IsStatic ? null : b, m.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine(e.InnerException);
            }
        }

        /// <summary>Whether the object belongs to a prefab: an asset outside the scene.</summary>
        public static bool IsAsset(GameObject g)
        {
            while (g.transform.parent != null) g = g.transform.parent.gameObject;
            return g.asset;
        }

        internal static bool Quiet(GameObject g) => building || IsAsset(g);

        /// <summary>The active scene objects: those the engine's services see.</summary>
        internal static IEnumerable<GameObject> Active() => objects.Where(g => g.activeInHierarchy && !Quiet(g)).ToList();

        internal static IEnumerable<GameObject> Tree(GameObject g) =>
            new[] { g }.Concat(g.transform.children.SelectMany(c => Tree(c.gameObject)));

        internal static void Activate(GameObject root)
        {
            if (Quiet(root)) return;
            foreach (GameObject g in Tree(root).Where(g => g.activeInHierarchy).ToList())
            {
                foreach (Behaviour b in g.GetComponents<Behaviour>()) Wake(b);
            }
        }

        internal static void Wake(Behaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            if (b.enabled && !b.enabledSent && b.gameObject.activeInHierarchy)
            {
                b.enabledSent = true;
                Call(b, "OnEnable");
            }
        }

        internal static void Sleep(GameObject g)
        {
            foreach (Behaviour b in g.GetComponents<Behaviour>().Where(b => b.enabledSent))
            {
                b.enabledSent = false;
                Call(b, "OnDisable");
            }
            routines.RemoveAll(r => r.owner is MonoBehaviour m && m.gameObject == g);
        }

        static void Kill(GameObject g)
        {
            if (g.dead) return;
            List<GameObject> tree = Tree(g).ToList();
            foreach (GameObject n in tree)
            {
                Sleep(n);
                foreach (Behaviour b in n.GetComponents<Behaviour>().Where(b => b.awoken)) Call(b, "OnDestroy");
            }
            foreach (GameObject n in tree)
            {
                n.dead = true;
                n.components.ForEach(c => c.dead = true);
            }
            objects.RemoveAll(o => o.dead);
            g.transform.parent?.children.Remove(g.transform);
        }

        /// <summary>Starts a coroutine: its first step runs now, the rest on later frames while its owner lives.</summary>
        internal static void Run(Object owner, IEnumerator steps)
        {
            var r = new Routine { owner = owner, steps = steps };
            routines.Add(r);
            Step(r);
        }

        static void Step(Routine r)
        {
            bool more;
            try { more = r.steps.MoveNext(); }
            catch (Exception e)
            {
                Console.WriteLine(e);
                more = false;
            }
            if (!more) routines.Remove(r);
            r.frame = frame;
            r.until = r.steps.Current is WaitForSeconds w ? time + w.seconds : 0;
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }
}
