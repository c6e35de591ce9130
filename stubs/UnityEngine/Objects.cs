// A stand-in for Unity's engine, not the engine: objects, components and the transform hierarchy,
// written from what the game's scripts call. Nothing of Unity's own source is in it.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // A destroyed object equals null, as in Unity.
        public static bool operator ==(Object a, Object b) => Alive(a) ? ReferenceEquals(a, b) : !Alive(b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => Alive(o);
        public override bool Equals(object other) => base.Equals(other);
        public override int GetHashCode() => base.GetHashCode();
        internal static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;

        /// <summary>Removes the object at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            if (Alive(obj)) Engine.doomed.Add(obj);
        }

        /// <summary>
        /// Copies the whole hierarchy of original with every component's fields; references into the
        /// original hierarchy point into the copy. The copy joins the scene and wakes at once.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var root = original as GameObject ?? (original as Component).gameObject;
            var map = new Dictionary<Object, Object>();
            foreach (var g in Engine.Tree(root))
            {
                // MemberwiseClone copies every field, private and non-serialized ones included,
                // whereas Unity's Instantiate copies only serialized fields. Arrays stay shared
                // with the original here, references and all, whereas Unity copies them.
                map[g] = (Object)g.MemberwiseClone();
                foreach (var c in g.components) map[c] = (Object)c.MemberwiseClone();
            }
            foreach (var copy in map.Values) Remap(copy, map);
            var top = (GameObject)map[root];
            top.name += "(Clone)";
            top.transform.parent = null;
            top.transform.localPosition = position;
            top.transform.localRotation = rotation;
            foreach (var g in Engine.Tree(top))
            {
                g.scene = true;
                Engine.objects.Add(g);
                foreach (var c in g.components) c.Reset();
            }
            Engine.Note("spawn " + top.name);
            if (top.activeSelf) Engine.Activate(top, true);
            return (T)map[original];
        }

        static void Remap(object copy, Dictionary<Object, Object> map)
        {
            const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (var t = copy.GetType(); t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(all))
                {
                    var v = f.GetValue(copy);
                    if (v is Object o && map.TryGetValue(o, out var mapped)) f.SetValue(copy, mapped);
                    else if (v is IList list && !(v is System.Array))
                    {
                        var fresh = (IList)System.Activator.CreateInstance(v.GetType());
                        foreach (var e in list) fresh.Add(e is Object eo && map.TryGetValue(eo, out var m) ? m : e);
                        f.SetValue(copy, fresh);
                    }
                    else if (v is IDictionary) f.SetValue(copy, System.Activator.CreateInstance(v.GetType(), v));
                }
        }
    }

    public class GameObject : Object
    {
        /// <summary>
        /// Any string is taken as a tag here, whereas Unity throws for a tag that is not defined in
        /// the project; FindGameObjectsWithTag likewise gives an empty array here where Unity
        /// throws.
        /// </summary>
        public string tag = "Untagged";
        bool active = true;
        internal bool scene = true;
        internal List<Component> components = new List<Component>();

        /// <summary>A new object is in the scene; Engine.Asset turns a built one into a prefab.</summary>
        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            if (scene && !Engine.building) Engine.Note((value ? "show " : "hide ") + name);
            if (scene && !Engine.building && was != activeInHierarchy) Engine.Activate(this, value);
        }

        public T GetComponent<T>()
        {
            foreach (var c in components) if (c is T found) return found;
            return default;
        }

        /// <summary>Looks on this object, then on its parents.</summary>
        public T GetComponentInParent<T>()
        {
            for (var t = transform; !(t is null); t = t.parent)
            {
                var found = t.gameObject.GetComponent<T>();
                if (found != null) return found;
            }
            return default;
        }

        /// <summary>For the host, which builds the scenes.</summary>
        public T AddComponent<T>() where T : Component, new()
        {
            // Nothing runs when the component is added here, whereas Unity calls Awake, and
            // OnEnable, at once on an active object.
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        /// <summary>
        /// Names are matched whole; Unity also follows a name containing slashes down the hierarchy
        /// as a path.
        /// </summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        internal bool awoken;

        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal virtual void Reset() => awoken = false;
    }

    public class Behaviour : Component
    {
        bool on = true;
        internal bool live;

        public bool enabled
        {
            get => on;
            set
            {
                if (on == value) return;
                on = value;
                if (awoken && gameObject.activeInHierarchy) Engine.Enable(this, value);
            }
        }

        /// <summary>What the behaviour does when it turns on or off: OnEnable/OnDisable for scripts.</summary>
        internal virtual void Switched(bool on) { }
        internal override void Reset() { base.Reset(); live = false; }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        internal override void Switched(bool on) => Engine.Send(this, on ? "OnEnable" : "OnDisable");
        internal override void Reset() { base.Reset(); started = false; }

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.Run(this, routine);
        public Coroutine StartCoroutine(string methodName) => Engine.Run(this, (IEnumerator)Engine.Method(GetType(), methodName, 0).Invoke(this, null));

        public void StopAllCoroutines()
        {
            foreach (var r in Engine.routines) if (r.owner == this) r.done = true;
        }
    }

    public class Transform : Component
    {
        Transform up;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        /// <summary>Setting the parent keeps the world position and rotation.</summary>
        public Transform parent
        {
            get => up;
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                up?.children.Remove(this);
                up = value;
                up?.children.Add(this);
                position = p;
                rotation = r;
            }
        }

        public Vector3 position
        {
            get => up is null ? localPosition : up.position + up.rotation * localPosition;
            set => localPosition = up is null ? value : Quaternion.Inverse(up.rotation) * (value - up.position);
        }

        public Quaternion rotation
        {
            get => up is null ? localRotation : up.rotation * localRotation;
            set => localRotation = up is null ? value : Quaternion.Inverse(up.rotation) * value;
        }

        public Vector3 forward => rotation * Vector3.forward;
        /// <summary>
        /// Scale is always one here, whereas Unity uses the object's scale.
        /// </summary>
        public Matrix4x4 localToWorldMatrix => Matrix4x4.TRS(position, rotation, Vector3.one);

        /// <summary>Moves along the transform's own axes.</summary>
        public void Translate(Vector3 translation) => position += rotation * translation;

        public void LookAt(Transform target)
        {
            Vector3 d = target.position - position;
            if (d != Vector3.zero) rotation = Quaternion.LookRotation(d);
        }

        /// <summary>
        /// Direct children only, matched by whole name; Unity's Transform.Find also follows
        /// slash-separated paths.
        /// </summary>
        public Transform Find(string n) => children.FirstOrDefault(c => c.gameObject.name == n);
    }
}
