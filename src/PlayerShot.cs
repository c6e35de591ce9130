/*
 * Fires at most once per fireRate seconds. After the cooldown, Shot runs the reload component and
 * ShotCooldown, which plays the sound, shakes the camera, restarts the timer and plays the shot
 * particles. SetRotationCrosshair turns the crosshair so that its left axis points along the given
 * direction.
 */
using System.Collections.Generic;
using Cinemachine;
using UnityEngine;

public class PlayerShot : MonoBehaviour
{
    [SerializeField]
    private float timeBeforeNextShot;
    [SerializeField]
    private float fireRate;

    [SerializeField]
    private List<ParticleSystem> shotParticle;

    public ScreenShake _screenShake;
    public PlayerWeaponReload _playerWeaponReload;

    public GameObject _crosshair;

    public AudioSource _shotSound;

    public void Shot()
    {
        if (Time.time > timeBeforeNextShot)
        {
            _playerWeaponReload.Reload();
            ShotCooldown();
        }
    }

    public void ShotCooldown()
    {
        _shotSound.Play();
        _screenShake.CameraShake(10, 0.1f);
        timeBeforeNextShot = Time.time + fireRate;
        // shotParticle must hold at least three entries.
        shotParticle[0].Play();
        shotParticle[1].Play();
        shotParticle[2].Play();
    }

    public void SetRotationCrosshair(Vector3 rotationDelta)
    {
        _crosshair.transform.rotation = Quaternion.FromToRotation(Vector3.left, rotationDelta);
    }
}
