/*
 * Handles particles from this object's particle system that hit other objects. Object-tagged
 * targets are deactivated. Enemy and EnemyGun targets are disabled through their EnemyPunch or
 * IA_GUN components, their score value is added through the GameManager, and the chromatic
 * aberration of the assigned volume is raised slightly for each kill.
 */
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.Universal;

public class ObjectDestructor : MonoBehaviour
{ 
    [SerializeField]
    private GameManager _gameManager;

    [SerializeField]
    private int ennemyPunchScoreValue;

    [SerializeField]
    private int ennemyGunScoreValue;

    [SerializeField]
    private Volume _volume;
    private ChromaticAberration _CA;
    
    void Awake()
    {
        _gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
    }


    void OnParticleCollision(GameObject other)
    {
        #region Object
        if (other.tag == "Object")
        {
            other.SetActive(false);
        }
        #endregion

        #region Enemy Punch Destroy
        if (other.tag == "Enemy")
        {
            // TryGet fills _CA only if the volume profile contains a ChromaticAberration override,
            // and the increment below uses it.
            _volume.profile.TryGet(out _CA);

            other.GetComponent<EnemyPunch>()._range = 0;
            other.GetComponent<EnemyPunch>()._nav.speed = 0;
            // With the collider disabled, later particle hits no longer reach this enemy, so it is
            // scored once.
            other.GetComponent<Collider>().enabled = false;
            // Clearing _isAlive makes EnemyPunch play its death effects on its next Update.
            other.GetComponent<EnemyPunch>()._isAlive = false;

            _gameManager.IncrementScore(ennemyPunchScoreValue);

            // Each kill adds 0.01, so ten kills raise the intensity by 0.1.
            _CA.intensity.value += .01f;
        }
        #endregion

        #region Enemy Gun Destroy
        if (other.tag == "EnemyGun")
        {
            _volume.profile.TryGet(out _CA);

            other.GetComponent<IA_GUN>()._range = 0;
            other.GetComponent<IA_GUN>()._nav.speed = 0;
            other.GetComponent<Collider>().enabled = false;
            other.GetComponent<IA_GUN>()._isAlive = false;

            _gameManager.IncrementScore(ennemyGunScoreValue);

            _CA.intensity.value += .01f;
        }
        #endregion
    }
}
