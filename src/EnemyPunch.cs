using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Melee enemy. It chases with its NavMeshAgent within _range and plays the punch animation within
/// _rangeAnimPunch.
/// </summary>
public class EnemyPunch : MonoBehaviour
{
    [Range(0.1f, 50f)]
    [SerializeField]private int speed = 10;

    [Range(0, 50)]
    public int _range = 15;

    [Range(0, 50)]
    public int _rangeAnimPunch;

    private Transform _player;

    public NavMeshAgent _nav;

    public bool _isAlive;

    [SerializeField]
    private List<ParticleSystem> _destroyParticle;
    
    [SerializeField]
    private GameObject _playerDeathZone;    


    [SerializeField]
    private Animator _ennemyPunch_Animator;

    [SerializeField]
    private GameObject _ennemyDeath;
    [SerializeField]
    private GameObject _ennemyIsAlive;

    public AudioSource _ennemyBlood;


    //Un booléen détectent si l'enemy est dans sa zone de détéction.
    bool InRange
    {
        get
        {
            //Détéction entre lle monstre et le joueur.
            return Vector3.Distance(transform.position, _player.position) <= _range;
        }
    }
    bool InRangePunch
    {
        get
        {
            //Détéction entre lle monstre et le joueur.
            return Vector3.Distance(transform.position, _player.position) <= _rangeAnimPunch;
        }
    }

    //On appel ce que l'on souhaite en update.
    void Update()
    {
        // Looks up the object named "Player" every frame, so the target is whichever object has
        // that name.
        _player = GameObject.Find("Player").GetComponent<Transform>();

        Chase();
        EnnemyDeath();
    }

    //Poursuite en cas de detection de la distance.
    void Chase()
    {
        //Si notre boolean est vrai, alors...
        if (InRange && InRangePunch)
        {
            // This branch needs both ranges, so the punch plays only within the smaller of _range
            // and _rangeAnimPunch. After ObjectDestructor sets _range to 0, neither branch runs.
            _ennemyPunch_Animator.Play("Ennemy_Punch_Frappe");

            transform.LookAt(_player);
            _nav.SetDestination(_player.position);

        }else if (InRange)
        {
            _ennemyPunch_Animator.Play("Ennemy_Punch_Running");

            transform.LookAt(_player);
            _nav.SetDestination(_player.position);
        }
    }

    //Un OnDrawGizmos est la pour vérifier le scan de l'ennemi en fonction de ses mouvements.
    void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(transform.position, _range);

        Gizmos.color = Color.green;
        Gizmos.DrawWireSphere(transform.position, _rangeAnimPunch);
    }

    void EnnemyDeath()
    {
        // _isAlive false is the death signal. It has no initializer, so set it true in the
        // Inspector, or the death effects play on the first frame.
        if (!_isAlive)
        {
            _ennemyBlood.Play();

            _ennemyIsAlive.SetActive(false);
            _ennemyDeath.SetActive(true);
            _playerDeathZone.SetActive(false);

            // _destroyParticle needs at least three entries.
            _destroyParticle[0].Play();
            _destroyParticle[1].Play();
            _destroyParticle[2].Play();

            // Setting the flag back to true makes the death effects play only once.
            _isAlive = true;
        }
    }
}
