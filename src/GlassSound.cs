/*
 * Once the particle controller's _asBeenDestroy flag is set, switches from loud rain to heavy rain
 * and enables the glass explosion source, reapplying this every frame.
 */
using UnityEngine;

public class GlassSound : MonoBehaviour
{
    public AudioSource _glassExplosion, _heavyRain, _loudRain;

    public ObjectParticleController _objectParticleController;


    private void Update()
    {
        if (_objectParticleController._asBeenDestroy)
        {
            _heavyRain.enabled = true;
            _loudRain.enabled = false;
            _glassExplosion.enabled = true;
        }
    }
}
