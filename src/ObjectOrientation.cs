/*
 * Each frame, finds the object named Player and turns to face it.
 */
using UnityEngine;

public class ObjectOrientation : MonoBehaviour
{
    public GameObject _player;
    
    void Update()
    {
        _player = GameObject.Find("Player");
        transform.LookAt(_player.transform);
    }
}
