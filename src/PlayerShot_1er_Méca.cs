/*
 * Limits firing to once per fireRate seconds. When Shot is called after the cooldown, it reloads,
 * and then ShotCooldown shakes the camera, restarts the timer and plays the first three shot
 * particle systems, so the list needs at least three entries.
 */
using System.Collections.Generic;
using Cinemachine;
using UnityEngine;

public class PlayerShot_1er_Méca : MonoBehaviour
{
    [SerializeField]
    private float timeBeforeNextShot;
    [SerializeField]
    private float fireRate;

    [SerializeField]
    private List<ParticleSystem> shotParticle;

    public ScreenShake _screenShake;
    public PlayerWeaponReload _playerWeaponReload;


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
        _screenShake.CameraShake(10, 0.1f);
        timeBeforeNextShot = Time.time + fireRate;
        shotParticle[0].Play();
        shotParticle[1].Play();
        shotParticle[2].Play();
    }
}
