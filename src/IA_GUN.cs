using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Ranged enemy. Within _range of _rangePoint it chases and fires, and within _stoppingDistance it
/// stands and fires.
/// </summary>
public class IA_GUN : MonoBehaviour
{
    [Range(0.1f, 50f)]
    [SerializeField]private int speed = 10;

    [Range(0.1f, 50f)]
    public int _range = 20;

    [Range(0.1f, 50f)]
    [SerializeField] private int _stoppingDistance = 10;

    private Transform _player;

    public NavMeshAgent _nav;

    [SerializeField]
    private Transform _rangePoint;

    /// <summary>
    /// timeBtwShots is the interval between shots. startTimeBtwShots holds the earliest time of the
    /// next shot, e.g. a shot at 10 s with an interval of 1.5 allows the next at 11.5 s.
    /// </summary>
    [SerializeField]
    private float timeBtwShots;
    [SerializeField]
    private float startTimeBtwShots;

    public GameObject _projetile;   

    [SerializeField]
    private List<ParticleSystem> _destroyParticle;
    
    public ParticleSystem _shotParticle;

    public Animator _EnnemyGunAnimator;

    public GameObject _EnnemyDeath;
    public GameObject _EnnemyGun;
    public GameObject _EnnemyAlive;

    public AudioSource _ennemyGunShotSound;
    public AudioSource _ennemyBlood;
    public GameObject _soldierVoice;

    public int _randomValue;
    public bool _isAlive = true;

    //Un booléen détectent si l'enemy est dans sa zone de détéction.
    bool InRangeMove
    {
        // The chase range is measured from _rangePoint, while the stop distance is measured from
        // this transform.
        get
        {
            //Détéction entre lle monstre et le joueur.
            return Vector3.Distance(_rangePoint.position, _player.position) <= _range;
        }
    }
    bool stopMove
    {
        get
        {
            //Détéction entre lle monstre et le joueur.
            return Vector3.Distance(transform.position, _player.position) <= _stoppingDistance;
        }
    }

    //On appel ce que l'on souhaite en update.
    void Update()
    {
        // Looks up the object named "Player" every frame. An object with that name must exist.
        _player = GameObject.Find("Player").GetComponent<Transform>();

        Chase();
        EnnemyDeath();
    }

    //Poursuite en cas de detection de la distance.
    void Chase()
    {
        //Si notre boolean est vrai, alors...
        if (InRangeMove && stopMove)
        {
            // The agent's destination becomes where it stands, so it stops there.
            transform.LookAt(_player);
            _nav.SetDestination(transform.position);

            if (Time.time > startTimeBtwShots)
            {
                // The projectile spawns at the enemy's origin with no rotation. Projectile.Start
                // then aims it at "PlayerTarget".
                Instantiate(_projetile, transform.position, Quaternion.identity);
                _ennemyGunShotSound.Play();
                startTimeBtwShots = Time.time + timeBtwShots;
                _shotParticle.Play();
            }

        }
        else if (InRangeMove)
        {
            transform.LookAt(_player);
            _nav.SetDestination(_player.position);

            _randomValue = Random.Range(0, 2);

            if (_randomValue == 0)
            {
                // Enabling the AudioSource starts it only through its Play On Awake setting.
                _soldierVoice.GetComponent<AudioSource>().enabled = true;
            }

            if (Time.time > startTimeBtwShots)
            {
                // The run-and-shoot animation is triggered only on frames when a shot fires.
                _EnnemyGunAnimator.Play("EnnemyGun - RunAndShoot");

                Instantiate(_projetile, transform.position, Quaternion.identity);
                _ennemyGunShotSound.Play();
                startTimeBtwShots = Time.time + timeBtwShots;

                _shotParticle.Play();
            }
        }
        else
        {
            _EnnemyGunAnimator.Play("EnnemyGun - Idle");
        }
    }

    //Un OnDrawGizmos est la pour vérifier le scan de l'ennemi en fonction de ses mouvements.
    void OnDrawGizmos()
    {
        Gizmos.color = Color.blue;
        Gizmos.DrawWireSphere(_rangePoint.position, _range);

        Gizmos.color = Color.yellow;
        Gizmos.DrawWireSphere(transform.position, _stoppingDistance);
    }

    void EnnemyDeath()
    {
        // _isAlive starts true here. ObjectDestructor sets it false, and it is reset so the
        // effects play once.
        if (!_isAlive)
        {
            _ennemyBlood.Play();

            _EnnemyAlive.SetActive(false);
            _EnnemyDeath.SetActive(true);
            _EnnemyGun.SetActive(false);

            // _destroyParticle needs at least three entries.
            _destroyParticle[0].Play();
            _destroyParticle[1].Play();
            _destroyParticle[2].Play();

            _isAlive = true;
        }
    }
}
