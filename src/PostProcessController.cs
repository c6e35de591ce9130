/*
 * Holds serialized references to a URP post-processing Volume, a velocity value and a
 * LoadNextLevel component, plus chromatic aberration and lens distortion fields.
 */
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.Universal;

public class PostProcessController : MonoBehaviour
{
    [SerializeField]
    private Volume _volume;

    private ChromaticAberration _CA;

    private LensDistortion _LD;

    [SerializeField]
    private float _velocity;

    public LoadNextLevel _loadNextLevel;

    void Start()
    {

    }

    void Update()
    {
    }

}
