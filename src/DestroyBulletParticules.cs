/*
 * Destroys its own GameObject once the time accumulated since it became active exceeds a
 * serialized limit, five seconds by default.
 */
using UnityEngine;

public class DestroyBulletParticules : MonoBehaviour
{
    [SerializeField]
    private float _coolDown = 5;

    [SerializeField]
    private float _exitCooldown;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        _exitCooldown += Time.deltaTime;

        if (_exitCooldown > _coolDown)
        {
            Destroy(gameObject);
        }

    }
}
