/*
 * Hides the _glitch object as soon as this component awakes.
 */
using UnityEngine;


public class Glitch : MonoBehaviour
{
    //prefab
    public GameObject _glitch;

    private void Awake()
    {
        _glitch.SetActive(false);
    }

}
