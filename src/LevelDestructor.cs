/*
 * Destructor destroys the _atelier object one second after it is called, through a coroutine
 * started by name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;



public class LevelDestructor : MonoBehaviour
{
    public GameObject _atelier;

    public void Destructor()
    {

        StartCoroutine("WaitForDestruction");

    }

    private IEnumerator WaitForDestruction()
    {
        yield return new WaitForSeconds(1);
        Destroy(_atelier);
    }

}
