/*
 * When the Player enters this trigger, it spawns the next level part through the Generator-tagged
 * LevelGenerator, moves the player to _nextSpawn, and then calls the assigned LevelDestructor.
 */
using UnityEngine;

public class PlayerRespawn : MonoBehaviour
{
    public Transform _nextSpawn;

    public LevelDestructor _levelDestructor;

    public GameObject _levelGenerator;

    void Start()
    {
        _levelGenerator = GameObject.FindGameObjectWithTag("Generator");
    }
    
    void OnTriggerEnter(Collider player)
    {
        if(player.tag == "Player")
        {
            _levelGenerator.GetComponent<LevelGenerator>().LevelSpawn();
            player.transform.position = _nextSpawn.position;
            _levelDestructor.Destructor();
        }
    }
}
