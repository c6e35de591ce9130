/*
 * Crossfades music through pitch. While the player stays in this trigger, both main tracks drop
 * toward pitch 0 and the home track rises toward 1 at _decrSpeed per second. After the player
 * leaves, the home track drops back and one main track rises to 1: _mainMusic below 20 deaths in
 * GameManager, _mainMusic2 from 20 on.
 */
using UnityEngine;

public class MusicController : MonoBehaviour
{
    public AudioSource _mainMusic;
    public AudioSource _mainMusic2;

    public AudioSource _homeMusic;

    public bool _respawned;

    public float _decrSpeed;



    public GameManager _gameManager;

    private void OnTriggerStay(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            _respawned = false;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            _respawned = true;
        }
    }


    private void Update()
    {
        PitchController();
    }

    private void PitchController()
    {
        // All three pitches snap to their end values as soon as either bound is overshot; at
        // _decrSpeed 0.5 and a 0.1 s frame, a main pitch of 0.03 would become -0.02 and is set to
        // 0.
        if (_respawned == false && _mainMusic.pitch >= 0)
        {
            _mainMusic.pitch -= _decrSpeed * Time.deltaTime;
            _mainMusic2.pitch -= _decrSpeed * Time.deltaTime;
            _homeMusic.pitch += _decrSpeed * Time.deltaTime;
            if (_mainMusic.pitch < 0 || _homeMusic.pitch > 1)
            {
                _mainMusic.pitch = 0.0f;
                _mainMusic2.pitch = 0.0f;
                _homeMusic.pitch = 1.0f;
            }
        }
        if (_respawned == true && _mainMusic.pitch < 1 && _gameManager._deathNumbers < 20)
        {
            _mainMusic.pitch += _decrSpeed * Time.deltaTime;
            _homeMusic.pitch -= _decrSpeed * Time.deltaTime;
            if (_mainMusic.pitch > 1 || _homeMusic.pitch < 0)
            {
                _mainMusic.pitch = 1.0f;
                _homeMusic.pitch = 0.0f;
            }
        }
        if (_respawned == true && _mainMusic2.pitch < 1 && _gameManager._deathNumbers >= 20)
        {
            _mainMusic2.pitch += _decrSpeed * Time.deltaTime;
            _homeMusic.pitch -= _decrSpeed * Time.deltaTime;
            if (_mainMusic2.pitch > 1 || _homeMusic.pitch < 0)
            {
                _mainMusic2.pitch = 1.0f;
                _homeMusic.pitch = 0.0f;
            }
        }
    }
}
