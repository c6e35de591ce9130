/*
 * Builds the level from prefab parts placed end to end. Each LevelSpawn instantiates a random part
 * at the stored end position and reads that copy's child named EndPosition as the next spawn
 * point. Awake starts from _start and spawns one part.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelGenerator : MonoBehaviour
{
    private const float _playerDistanceForLevelSpawn = 400f;

    public Transform _start;
    public List<Transform> _levelList;
    public Vector3 _lastEndPosition;

    public GameObject _player;

    private List<Transform> _randomLevelPart;

    void Awake()
    {
        _lastEndPosition = _start.position;

        int levelToSpawn = 1;
        for (int i = 0; i < levelToSpawn; i++)
        {
            LevelSpawn();
        }
    }

    public void LevelSpawn()
    {
        // Random.Range with int arguments excludes the upper bound, so indices 0 to 5 are drawn
        // and _levelList needs at least six entries.
        Transform levelTransform = LevelSpawn(_levelList[Random.Range(0 , 6)], _lastEndPosition);
        _lastEndPosition = levelTransform.Find("EndPosition").position;
    }

    public Transform LevelSpawn(Transform _levelpart, Vector3 _spawnPosition)
    {
        return Instantiate(_levelpart, _spawnPosition, Quaternion.identity);
    }
}
