/*
 * Finds the Player-tagged object once at start, then destroys _atelier whenever the player's x
 * lies strictly between -800 and -600.
 */
using UnityEngine;

public class Destructor : MonoBehaviour
{
    public GameObject _atelier;
    private GameObject _player;

    private void Start()
    {
        _player = GameObject.FindGameObjectWithTag("Player");
    }

    private void Update()
    {
        if (_player.transform.position.x > -800 && _player.transform.position.x < -600)
        {
            Destroy(_atelier);
        }
    }
}
