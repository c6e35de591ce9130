// A stand-in for Unity's engine, not the engine: the built-in components and static services the
// scripts call, with Unity's meaning. What a player would see or hear goes to Engine.notes.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        /// <summary>Moves the object each physics step; no gravity, no collision response.</summary>
        public Vector3 velocity;
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    /// <summary>A sphere centred on its transform.</summary>
    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
    }

    public class ParticleSystem : Component
    {
        /// <summary>A stand-in setting: how far the particles fly along the system's forward.</summary>
        public float reach;

        /// <summary>
        /// Each enabled solid collider the particles pass within its radius is hit: the scripts on
        /// the system's own object get OnParticleCollision with the hit object.
        /// </summary>
        public void Play()
        {
            if (!gameObject.scene || !gameObject.activeInHierarchy) return;
            Engine.Note("particles " + gameObject.name);
            if (reach <= 0) return;
            Vector3 from = transform.position, along = transform.forward;
            foreach (var c in Engine.Colliders())
            {
                if (c.isTrigger || !c.enabled || !c.gameObject.activeInHierarchy) continue;
                Vector3 p = c.transform.position;
                float t = System.Math.Clamp(Vector3.Dot(p - from, along), 0, reach);
                if (Vector3.Distance(from + along * t, p) <= c.radius)
                    foreach (var s in gameObject.components.ToList()) Engine.Send(s, "OnParticleCollision", c.gameObject);
            }
        }
    }

    public class AudioSource : Behaviour
    {
        public float pitch = 1;
        /// <summary>Enabling a source with playOnAwake plays it.</summary>
        public bool playOnAwake = true;

        public void Play()
        {
            if (enabled && gameObject.activeInHierarchy) Engine.Note("sound " + gameObject.name);
        }

        internal override void Switched(bool on)
        {
            if (on && playOnAwake) Play();
        }
    }

    public class Animator : Behaviour
    {
        public float speed = 1;
        string state;
        Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void Play(string stateName)
        {
            if (state != stateName) Engine.Note($"anim {gameObject.name} {stateName}");
            state = stateName;
        }

        public void SetBool(string parameter, bool value)
        {
            bools.TryGetValue(parameter, out var was);
            if (was != value) Engine.Note($"anim {gameObject.name} {parameter}={value}");
            bools[parameter] = value;
        }

        public void SetTrigger(string trigger) => Engine.Note($"anim {gameObject.name} {trigger}");
    }

    public class Light : Behaviour
    {
        public Color color = Color.white;
    }

    public class Material : Object
    {
        /// <summary>The main colour.</summary>
        public Color color = Color.white;
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public Material(string name) => this.name = name;
        public void SetColor(string property, Color value) => colors[property] = value;
    }

    public class Mesh : Object { }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
    }

    public class TerrainData : Object { }

    public class Terrain : Behaviour
    {
        public TerrainData terrainData;
    }

    /// <summary>A started coroutine: yielding it waits until it ends.</summary>
    public class Coroutine
    {
        internal bool done;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Time
    {
        public static float deltaTime => 0.02f;
        public static float time => Engine.frame * deltaTime;
    }

    /// <summary>The host sets axes and buttons by name; a button is held while its value is not 0.</summary>
    public static class Input
    {
        static Dictionary<string, float> now = new Dictionary<string, float>(), before = new Dictionary<string, float>();

        public static void Set(string name, float value) => now[name] = value;
        public static void Release() => now.Clear();
        public static float GetAxisRaw(string axisName) => now.TryGetValue(axisName, out var v) ? v : 0;
        public static bool GetButton(string buttonName) => GetAxisRaw(buttonName) != 0;
        public static bool GetButtonDown(string buttonName) => GetButton(buttonName) && !(before.TryGetValue(buttonName, out var v) && v != 0);
        internal static void EndFrame() => before = new Dictionary<string, float>(now);
    }

    public static class Random
    {
        static System.Random source = new System.Random();

        public static void InitState(int seed) => source = new System.Random(seed);
        /// <summary>max excluded.</summary>
        public static int Range(int min, int max) => max > min ? source.Next(min, max) : min;
        /// <summary>Both ends included.</summary>
        public static float Range(float min, float max) => min + (max - min) * (float)(source.Next() / (double)(int.MaxValue - 1));
    }

    public static class Mathf
    {
        public static float Lerp(float a, float b, float t) => a + (b - a) * System.Math.Clamp(t, 0, 1);
    }

    public static class Application
    {
        /// <summary>Ends the host's loop.</summary>
        public static void Quit()
        {
            if (!Engine.quit) Engine.Note("quit");
            Engine.quit = true;
        }
    }

    public static class Cursor
    {
        public static bool visible = true;
    }

    public static class Debug
    {
        public static void Log(object message) => System.Console.Error.WriteLine(message);
    }

    /// <summary>Editor drawing: accepted, nothing drawn.</summary>
    public static class Gizmos
    {
        public static Color color;
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }

    public struct LayerMask
    {
        public int value;
    }

    public class SerializeField : System.Attribute { }

    public class RangeAttribute : System.Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    public class HeaderAttribute : System.Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class DefaultExecutionOrder : System.Attribute
    {
        public int order;
        public DefaultExecutionOrder(int order) => this.order = order;
    }
}
