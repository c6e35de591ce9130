/*
 * Drives a reload indicator through a material's alpha. If its cooldown has passed, Reload plays a
 * sound, sets the alpha to zero and starts a cooldown of _reloadRate seconds. Update then raises
 * the alpha by _reloadSpeed per second and plays the sparks once the alpha exceeds 1.5.
 */
using UnityEngine;

public class PlayerWeaponReload : MonoBehaviour
{
    [Range(0, 1.5f)] 
    public float _transparency;

    public Material _playerWeaponReload;

    private float _timeBeforeNextReload;
    public float _reloadRate = 1f;

    [SerializeField]
    private float _reloadSpeed;

    [SerializeField]
    private ParticleSystem _reloadSparks;

    public bool _reloadHasBeenPlayed;

    public AudioSource _reloadSound;

    void Awake()
    {
        _transparency = 1.5f;
    }
    

    void Update()
    {
        _playerWeaponReload.color = new Color(1, 1, 1, _transparency);

        if (_transparency == 0 || _transparency < 1.5f)
        {
            // At a _reloadSpeed of 3, the alpha climbs from 0 past 1.5 in about half a second, and
            // the last step may overshoot.
            _transparency += _reloadSpeed * Time.deltaTime;
        }

        // The flag set in Reload makes the sparks play once per reload instead of every frame.
        if (_transparency > 1.5f && _reloadHasBeenPlayed)
        {
            _reloadSparks.Play();
            _reloadHasBeenPlayed = false;
        }
    }

    public void Reload()
    {
        if (Time.time > _timeBeforeNextReload)
        {
            _reloadSound.Play();

            _reloadHasBeenPlayed = true;

            _transparency = 0;
            
            ReloadCooldown();
        }
    }

    public void ReloadCooldown()
    {
        _timeBeforeNextReload = Time.time + _reloadRate;
    }

}
