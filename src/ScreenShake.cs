/*
 * CameraShake sets the Cinemachine noise amplitude and a timer. Update counts the timer down and
 * zeroes the amplitude when it runs out; for example, a time of 0.5 stops the shaking after half a
 * second.
 */
using Cinemachine;
using UnityEngine;

public class ScreenShake : MonoBehaviour
{

    [Header("ScreenShake")]
    //screenShake
    public CinemachineVirtualCamera _cam;
    public float _shakeTimer;

    void Update()
    {

        if(_shakeTimer > 0)
        {

            _shakeTimer -= Time.deltaTime;

            if (_shakeTimer <= 0f)
            {

                _cam.GetCinemachineComponent<CinemachineBasicMultiChannelPerlin>().m_AmplitudeGain = 0;

            }
        }    

    }

    public void CameraShake(float intensity, float time)
    {

        _cam.GetCinemachineComponent<CinemachineBasicMultiChannelPerlin>().m_AmplitudeGain = intensity;
        _shakeTimer = time;

    }
}
