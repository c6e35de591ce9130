/*
 * Each frame, checks whether the watched object has been deactivated and, the first time it is,
 * plays the first two destroy particle systems.
 */
using System.Collections.Generic;
using UnityEngine;


public class ObjectParticleController : MonoBehaviour
{
    public GameObject _object;

    [SerializeField]
    private List<ParticleSystem> _destroyParticle;
    
    public bool _asBeenDestroy;

    private void Update()
    {
        DestroyObject();
    }

    public void DestroyObject()
    {
        if (!_object.activeSelf && !_asBeenDestroy)
        {
            _destroyParticle[0].Play();
            _destroyParticle[1].Play();

            // This flag stops the particles from replaying, and ObjectsSounds reads it.
            _asBeenDestroy = true;
        }
    }
}
