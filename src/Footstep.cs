/*
 * Plays footstep sounds spaced by distance travelled, but only while PlayerInputs reports running:
 * each running frame adds the distance moved since the last sampled position, and each step plays
 * with a random pitch between 0.8 and 1.2. Because _lastPos is updated only while running, the
 * first running frame after a stop also counts any movement made while not running.
 */
using UnityEngine;

public class Footstep : MonoBehaviour
{
    public AudioSource _footStepSource;

    private Vector3 _lastPos, _currentPos;

    public float _travelledDistance, _stepDistance, _randomStepDistance;

    public PlayerInputs _playerInputs;


    private void Start()
    {
        _lastPos = new Vector3(transform.position.x, transform.position.y, transform.position.z);
    }

    private void Update()
    {
        if (_playerInputs._isRunning)
        {
            DeltaMovement();
        }
    }


    private void DeltaMovement()
    {
        _currentPos = new Vector3(transform.position.x, transform.position.y, transform.position.z);

        _travelledDistance += Vector3.Distance(_lastPos, _currentPos);

        // A step plays after _randomStepDistance units of travel, and the next one is set to
        // _stepDistance varied by up to 20% either way.
        if (_travelledDistance >= _randomStepDistance)
        {
            PlayFootStep();

            _travelledDistance = 0f;

            _randomStepDistance = _stepDistance * Random.Range(0.8f, 1.2f);
        }

        _lastPos = _currentPos;
    }

    private void PlayFootStep()
    {
        _footStepSource.pitch = Random.Range(0.8f, 1.2f);
        _footStepSource.Play();
    }
}
