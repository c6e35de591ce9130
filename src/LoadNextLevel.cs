using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadNextLevel : MonoBehaviour
{

    //cooldown
    [SerializeField] private float _cooldown = 1;

    //input
    [SerializeField] private float _exitCooldown;

    //Animation
    [SerializeField] private Animator _UIAnimator;

    //FirstSpawn
    [SerializeField] private Transform _firstSpawn;

    //screenShake
    public ScreenShake _screenShake;

    /// <summary>
    /// After more than _cooldown seconds inside the zone, the player is moved to _firstSpawn. The
    /// timer restarts on each entry.
    /// </summary>
    private void OnTriggerStay(Collider other)
    {
        if (other.gameObject.name == "Player")
        {
            _exitCooldown += Time.deltaTime;

            if (_exitCooldown > _cooldown)
            {
                other.transform.position = _firstSpawn.transform.position;
            }

        }

    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "Player")
        {
            _exitCooldown = 0;
        }
    }

}
