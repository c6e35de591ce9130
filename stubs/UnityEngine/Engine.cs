// A stand-in for Unity's engine, not the engine: the host's side of it. Scenes are built by the
// host's builders, then each frame sends the scripts their messages as Unity does: Start,
// FixedUpdate, the physics step, Update, coroutines, then the end of the frame.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.AI;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>The scene builders, by build index.</summary>
        public static readonly Dictionary<int, System.Action> scenes = new Dictionary<int, System.Action>();
        /// <summary>What a player would see or hear happen, for the host to print and clear.</summary>
        public static readonly List<string> notes = new List<string>();
        public static bool quit;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> doomed = new List<Object>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static bool building;
        internal static int frame, activeScene;
        internal static int? nextScene;
        static List<(SphereCollider, SphereCollider)> touching = new List<(SphereCollider, SphereCollider)>();
        static readonly Dictionary<(System.Type, string, int), MethodInfo> methods = new Dictionary<(System.Type, string, int), MethodInfo>();
        static readonly Dictionary<System.Type, int> orders = new Dictionary<System.Type, int>();

        internal class Routine : Coroutine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public int dueFrame;
        }

        /// <summary>Starts the game: time from zero, nothing held, then scene index.</summary>
        public static void Boot(int index)
        {
            frame = 0;
            quit = false;
            notes.Clear();
            Input.Release();
            Load(index);
        }

        /// <summary>Takes a hierarchy the host built out of the scene: a prefab, kept as an asset.</summary>
        public static T Asset<T>(T prefab) where T : Object
        {
            foreach (var g in Tree(prefab as GameObject ?? (prefab as Component).gameObject))
            {
                g.scene = false;
                objects.Remove(g);
            }
            return prefab;
        }

        public static void Frame()
        {
            frame++;
            foreach (var b in Behaviours()) if (!b.started && Running(b)) { b.started = true; Send(b, "Start"); }
            foreach (var b in Behaviours()) if (Running(b)) Send(b, "FixedUpdate");
            Physics();
            foreach (var b in Behaviours()) if (Running(b)) Send(b, "Update");
            foreach (var r in routines.ToList())
                if (!r.done && frame >= r.dueFrame && !(r.steps.Current is Coroutine { done: false }) && r.owner.gameObject.activeInHierarchy && !r.owner.destroyed) Step(r);
            routines.RemoveAll(r => r.done);
            Input.EndFrame();
            foreach (var o in doomed.ToList())
            {
                if (o.destroyed) continue;
                if (o is GameObject g) { Note("destroy " + g.name); Kill(g); }
                else if (o is Component c)
                {
                    if (c is Behaviour b) Enable(b, false);
                    c.destroyed = true;
                    c.gameObject.components.Remove(c);
                }
            }
            doomed.Clear();
            if (nextScene is int next) Load(next);
        }

        internal static void Load(int index)
        {
            foreach (var g in objects.Where(g => g.transform.parent is null).ToList()) Kill(g);
            routines.Clear();
            doomed.Clear();
            touching.Clear();
            nextScene = null;
            activeScene = index;
            building = true;
            try { scenes[index](); }
            finally { building = false; }
            Note("scene " + index);
            Wake(objects.Where(g => g.transform.parent is null && g.activeSelf).SelectMany(ActiveTree).ToList());
        }

        internal static void Note(string what) => notes.Add(what);

        internal static IEnumerable<GameObject> Tree(GameObject g) =>
            new[] { g }.Concat(g.transform.children.ToList().SelectMany(c => Tree(c.gameObject)));

        /// <summary>
        /// g has just turned active or inactive in the hierarchy: wakes (Awake, then OnEnable) or puts
        /// to sleep (OnDisable, coroutines stopped) it and its active children.
        /// </summary>
        internal static void Activate(GameObject g, bool on)
        {
            var tree = ActiveTree(g).ToList();
            if (on) { Wake(tree); return; }
            foreach (var c in tree.SelectMany(x => x.components).ToList()) if (c is Behaviour b) Enable(b, false);
            foreach (var r in routines) if (tree.Contains(r.owner.gameObject)) r.done = true;
        }

        static void Wake(List<GameObject> tree)
        {
            foreach (var c in Ordered(tree.SelectMany(x => x.components)).ToList())
            {
                if (!c.gameObject.activeInHierarchy) continue;
                if (!c.awoken) { c.awoken = true; Send(c, "Awake"); }
                if (c is Behaviour b && b.enabled && c.gameObject.activeInHierarchy) Enable(b, true);
            }
        }

        static IEnumerable<GameObject> ActiveTree(GameObject g) =>
            new[] { g }.Concat(g.transform.children.Where(c => c.gameObject.activeSelf).SelectMany(c => ActiveTree(c.gameObject)));

        internal static void Enable(Behaviour b, bool on)
        {
            if (b.live == on) return;
            b.live = on;
            b.Switched(on);
        }

        static void Kill(GameObject g)
        {
            if (g.activeInHierarchy) Activate(g, false);
            g.transform.parent = null;
            foreach (var x in Tree(g).ToList())
            {
                x.destroyed = true;
                foreach (var c in x.components) c.destroyed = true;
                objects.Remove(x);
            }
        }

        static IEnumerable<Component> Ordered(IEnumerable<Component> cs) => cs.OrderBy(c =>
        {
            var t = c.GetType();
            if (!orders.TryGetValue(t, out var o)) orders[t] = o = t.GetCustomAttribute<DefaultExecutionOrder>()?.order ?? 0;
            return o;
        });

        static List<MonoBehaviour> Behaviours() => Ordered(objects.SelectMany(g => g.components)).OfType<MonoBehaviour>().ToList();

        static bool Running(MonoBehaviour b) => b.enabled && !b.destroyed && b.gameObject.activeInHierarchy && b.gameObject.scene;

        internal static MethodInfo Method(System.Type type, string name, int arguments)
        {
            if (methods.TryGetValue((type, name, arguments), out var m)) return m;
            const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (var t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethods(all).FirstOrDefault(x => x.Name == name && x.GetParameters().Length == arguments);
            return methods[(type, name, arguments)] = m;
        }

        /// <summary>Calls a script's message method by name, private ones too, as Unity does.</summary>
        internal static void Send(Component c, string message, params object[] args)
        {
            if (!(c is MonoBehaviour)) return;
            var m = Method(c.GetType(), message, args.Length);
            try { m?.Invoke(c, args); }
            catch (TargetInvocationException e) { Debug.Log(e.InnerException); }
        }

        internal static Coroutine Run(MonoBehaviour owner, IEnumerator steps)
        {
            var r = new Routine { owner = owner, steps = steps };
            routines.Add(r);
            Step(r);
            return r;
        }

        /// <summary>Runs a coroutine to its next yield: null waits a frame, WaitForSeconds its time, a Coroutine its end.</summary>
        static void Step(Routine r)
        {
            try { r.done = !r.steps.MoveNext(); }
            catch (System.Exception e) { Debug.Log(e); r.done = true; }
            if (r.done) return;
            float wait = r.steps.Current is WaitForSeconds w ? w.seconds : 0;
            r.dueFrame = frame + System.Math.Max(1, (int)System.Math.Ceiling(wait / Time.deltaTime - 1e-3));
        }

        internal static List<SphereCollider> Colliders() => objects.Where(g => g.activeInHierarchy)
            .SelectMany(g => g.components).OfType<SphereCollider>().Where(c => c.enabled).ToList();

        /// <summary>
        /// Moves rigidbodies and agents, then sends trigger enter, stay and exit for every pair of
        /// overlapping spheres of which at least one is a trigger.
        /// </summary>
        static void Physics()
        {
            foreach (var g in objects.Where(g => g.activeInHierarchy).ToList())
                foreach (var c in g.components.ToList())
                {
                    if (c is Rigidbody rb) c.transform.position += rb.velocity * Time.deltaTime;
                    if (c is NavMeshAgent agent && agent.enabled) agent.Move(Time.deltaTime);
                }
            var cs = Colliders();
            var now = new List<(SphereCollider, SphereCollider)>();
            for (int i = 0; i < cs.Count; i++)
                for (int j = i + 1; j < cs.Count; j++)
                    if ((cs[i].isTrigger || cs[j].isTrigger)
                        && Vector3.Distance(cs[i].transform.position, cs[j].transform.position) < cs[i].radius + cs[j].radius)
                        now.Add((cs[i], cs[j]));
            var before = touching;
            touching = now;
            foreach (var p in before.Except(now)) Touch(p, "OnTriggerExit");
            foreach (var p in now) Touch(p, before.Contains(p) ? "OnTriggerStay" : "OnTriggerEnter");
        }

        /// <summary>Trigger messages go to every script on both objects, disabled ones too.</summary>
        static void Touch((SphereCollider, SphereCollider) pair, string message)
        {
            foreach (var (self, other) in new[] { pair, (pair.Item2, pair.Item1) })
                if (!self.destroyed && self.gameObject.activeInHierarchy)
                    foreach (var c in self.gameObject.components.ToList()) Send(c, message, other);
        }
    }
}
