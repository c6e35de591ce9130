using UnityEngine;

public class EnemyOrientation : MonoBehaviour
{
    public GameObject _player;
    
    // Update is called once per frame
    void Update()
    {
        // _player has to be assigned in the Inspector, because nothing here looks it up.
        transform.LookAt(_player.transform);
    }
}
