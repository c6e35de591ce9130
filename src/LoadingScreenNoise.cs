/*
 * When a Player-tagged collider enters this trigger, it enables the VideoPlayer on the
 * Noise-tagged object for half a second, then disables it. Both lookups run in Awake, so those
 * tagged objects must exist at that point.
 */
using System.Collections;
using UnityEngine;

public class LoadingScreenNoise : MonoBehaviour
{
    [SerializeField]
    private GameObject _noiseVideo;
    
    [SerializeField]
    private Transform _player;
    
    void Awake()
    {
        _noiseVideo = GameObject.FindGameObjectWithTag("Noise");
        _player = GameObject.FindGameObjectWithTag("Player").transform;
    }

    public void OnTriggerEnter(Collider player)
    {
        if (player.gameObject.tag == "Player")
        {
            // The coroutine is started by name, so this string must match the method name exactly.
            StartCoroutine("WaitForNoise");
        }
    }


    private IEnumerator WaitForNoise()
    {
        _noiseVideo.GetComponent<UnityEngine.Video.VideoPlayer>().enabled = true;
        yield return new WaitForSeconds(.5f);
        _noiseVideo.GetComponent<UnityEngine.Video.VideoPlayer>().enabled = false;
    }
}
