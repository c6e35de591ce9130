/*
 * A trigger zone for player death. When a Player-tagged collider enters, it counts a death on the
 * GameManager and starts a coroutine that shows the glitch video, moves the player to the spawn
 * point, and finally calls Destructor on the LevelDestructor found in a parent. All scene
 * references are found by tag or name in Awake.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerDeath : MonoBehaviour
{
    private GameObject _glitchVideo;

    private Transform _player;

    private GameObject _spawn;

    public bool _isDead;

    public GameObject _levelGenerator;

    public LevelDestructor _levelDestructor;

    [SerializeField]
    private GameManager _gameManager;

    private void Awake() 
    {
        _levelDestructor = this.gameObject.GetComponentInParent<LevelDestructor>();
        _levelGenerator = GameObject.FindGameObjectWithTag("Generator");
        _glitchVideo = GameObject.FindGameObjectWithTag("Glitch");
        _player = GameObject.FindGameObjectWithTag("Player").transform;
        _spawn = GameObject.FindGameObjectWithTag("Spawn");
        _gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
    }  

    public void OnTriggerEnter(Collider player)
    {
        if (player.gameObject.tag == "Player")
        {
            StartCoroutine("WaitForGlitch");
            // The death is counted at once, while the coroutine continues over later frames.
            _gameManager.NumberOfPlayerDeath();
        }
    }

    private IEnumerator WaitForGlitch()
    {
        _glitchVideo.GetComponent<UnityEngine.Video.VideoPlayer>().enabled = true;
        yield return new WaitForSeconds(0.2f);
        // The player is placed on the spawn twice, at 0.2 s and 0.7 s after entry, before the
        // video is turned off.
        _player.transform.position = _spawn.transform.position;
        yield return new WaitForSeconds(0.5f);
        _player.transform.position = _spawn.transform.position;
        _glitchVideo.GetComponent<UnityEngine.Video.VideoPlayer>().enabled = false;
        yield return new WaitForSeconds(0.05f);
        // Level teardown runs last, about 0.75 s (0.2 + 0.5 + 0.05) after entry.
        _levelDestructor.Destructor();
    }
    
}
