/*
 * Keeps this object at the player's position plus a fixed offset every frame, without copying
 * rotation.
 */
using UnityEngine;

public class FollowPlayer : MonoBehaviour
{
    
    [SerializeField] private Transform _player;
    [SerializeField] private Vector3 _offset;


    void Update()
    {
        transform.position = _player.position + _offset; 
    }
}
