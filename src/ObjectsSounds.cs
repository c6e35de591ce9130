/*
 * Once the linked controller reports destruction, each frame enables one of two audio sources,
 * chosen at random with equal chance.
 */
using UnityEngine;

public class ObjectsSounds : MonoBehaviour
{
    public AudioSource _destruction1;
    public AudioSource _destruction2;

    public ObjectParticleController _objectParticleController;

    private void Update()
    {
        if (_objectParticleController._asBeenDestroy)
        {
            // Random.Range(0, 2) returns either 0 or 1.
            if (Random.Range(0, 2) == 0)
            {
                _destruction1.enabled = true;
            }
            else
            {
                _destruction2.enabled = true;
            }
        }

    }
}
