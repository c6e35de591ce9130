/*
 * Moves this object in a straight line toward the Player-tagged object each frame until it is
 * within the stopping distance, and draws its two radii as editor gizmos. The player Transform is
 * looked up once in Start, so a Player-tagged object must exist by then.
 */
using UnityEngine;
using UnityEngine.AI;

public class EnemyGun : MonoBehaviour
{

    [SerializeField]
    [Range(0.1f, 20f)]
    private float _speed = 10;

    [SerializeField]
    [Range(0.1f, 30f)]
    private float stoppingDistance = 20;

    [SerializeField]
    [Range(0.1f, 20f)]
    private float retreatDistance = 10;

    public Transform _player;

    public void Start()
    {
        _player = GameObject.FindGameObjectWithTag("Player").transform;
    }

    void Update()
    {
        //Detection de la distance entre les 2 objets.
        if (Vector3.Distance(transform.position, _player.position) > stoppingDistance)
        {
            // MoveTowards limits each step to speed times frame time, so at speed 10 and 0.02 s
            // per frame the object moves at most 0.2 units and never overshoots the player.
            transform.position = Vector3.MoveTowards(transform.position, _player.position, _speed * Time.deltaTime);
        }
        else if (Vector3.Distance(transform.position, _player.position) < stoppingDistance && Vector3.Distance(transform.position, _player.position) > retreatDistance)
        {
            //Si la distance est inférieur au stop et supérieur au recul, il ne bouge pas
            transform.position = transform.position;
        }
    }

    /// <summary>
    /// Green marks the stopping distance and yellow the retreat distance, both centred on the
    /// current position.
    /// </summary>
    private void OnDrawGizmos()
    {
        Gizmos.color = Color.green;
        Gizmos.DrawWireSphere(transform.position, stoppingDistance);

        Gizmos.color = Color.yellow;
        Gizmos.DrawWireSphere(transform.position, retreatDistance);
    }
}
