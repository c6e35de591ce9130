/*
 * While the glitch video component is enabled, frame time builds up; once it passes two seconds,
 * the video is disabled, the timer resets and _player is moved to _spawn's position.
 */
using UnityEngine;
using UnityEngine.Video;

public class GlitchDebug : MonoBehaviour
{
    public VideoPlayer _glitchVideo;
    private float _cooldown = 2;
    public float _timeController;
    public GameObject _player, _spawn;


    private void Update()
    {
        if (_glitchVideo.enabled)
        {
            _timeController += Time.deltaTime;
        }
        Cooldown();
    }

    private void Cooldown()
    {
        if (_timeController > _cooldown)
        {
            _glitchVideo.enabled = false;
            _timeController = 0;
            _player.transform.position = _spawn.transform.position;
        }
    }


       
}
