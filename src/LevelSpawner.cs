/*
 * A trigger that destroys every Atelier-tagged object when the Player enters. When the Player
 * leaves, it resets the generator's end position to the generator's start point and spawns a new
 * level part there.
 */
using UnityEngine;

public class LevelSpawner : MonoBehaviour
{
    public LevelGenerator _levelGenerator;

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            GameObject[] _ateliers = GameObject.FindGameObjectsWithTag("Atelier");

            foreach (GameObject atelier in _ateliers)
            {
                Destroy(atelier);
            }
        }
    }

    private void OnTriggerExit(Collider other) 
    {
        if (other.gameObject.tag == "Player")
        {

            // The reset comes first so that the new part appears at _start rather than after the
            // last spawned part.
            _levelGenerator._lastEndPosition = new Vector3(_levelGenerator._start.position.x,
                                                           _levelGenerator._start.position.y,
                                                           _levelGenerator._start.position.z);

            _levelGenerator.LevelSpawn();
        }
    }
}
