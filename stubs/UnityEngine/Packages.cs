// A stand-in for the Unity packages the scripts use (uGUI, scene management, video, navigation,
// URP volumes, Cinemachine, TextMeshPro), not the packages: only what the scripts call.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Color color = Color.white;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        /// <summary>At the end of the frame every scene object goes and the scene's builder runs.</summary>
        public static void LoadScene(int sceneBuildIndex) => Engine.nextScene = sceneBuildIndex;
        public static Scene GetActiveScene() => new Scene { buildIndex = Engine.activeScene };
    }
}

namespace UnityEngine.Video
{
    /// <summary>Enabled is showing.</summary>
    public class VideoPlayer : Behaviour
    {
        internal override void Switched(bool on) => Engine.Note($"video {gameObject.name} {(on ? "on" : "off")}");
    }
}

namespace UnityEngine.AI
{
    /// <summary>Walks straight at its destination at speed units a second; there is no NavMesh.</summary>
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        Vector3? destination;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }

        internal void Move(float seconds)
        {
            if (!(destination is Vector3 target)) return;
            transform.position = Vector3.MoveTowards(transform.position, target, speed * seconds);
        }
    }

    public enum NavMeshBuildSourceShape { Mesh, Terrain }

    public struct NavMeshBuildSource
    {
        public NavMeshBuildSourceShape shape;
        public Object sourceObject;
        public Matrix4x4 transform;
        public int area;
    }
}

namespace UnityEngine.Rendering
{
    public class Volume : Behaviour
    {
        public VolumeProfile profile = new VolumeProfile();
    }

    public class VolumeProfile : Object
    {
        public List<VolumeComponent> components = new List<VolumeComponent>();

        public bool TryGet<T>(out T component) where T : VolumeComponent
        {
            component = components.OfType<T>().FirstOrDefault();
            return component != null;
        }
    }

    public class VolumeComponent : Object { }

    public class ClampedFloatParameter
    {
        public float value;
    }
}

namespace UnityEngine.Rendering.Universal
{
    public class ChromaticAberration : VolumeComponent
    {
        public ClampedFloatParameter intensity = new ClampedFloatParameter();
    }

    public class LensDistortion : VolumeComponent { }
}

namespace UnityEngine.Events
{
    /// <summary>NavMeshSourceTag names this namespace; nothing in it is called.</summary>
    public delegate void UnityAction();
}

namespace Cinemachine
{
    public class CinemachineVirtualCamera : MonoBehaviour
    {
        /// <summary>The pipeline stages sit on the camera's own object here.</summary>
        public T GetCinemachineComponent<T>() => GetComponent<T>();
    }

    public class CinemachineBasicMultiChannelPerlin : MonoBehaviour
    {
        public float m_AmplitudeGain;
    }
}

namespace TMPro
{
    public abstract class TMP_InputValidator
    {
        /// <summary>Checks ch typed at pos into text; returns 0 to refuse it.</summary>
        public abstract char Validate(ref string text, ref int pos, char ch);
    }

    public class TextMeshProUGUI : Behaviour
    {
        public string text = "";
    }

    public class TMP_Dropdown : Behaviour
    {
        public int value;
    }
}
