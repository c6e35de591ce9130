/*
 * Deactivates, rather than destroys, any object tagged "Object" that enters this trigger.
 */
using UnityEngine;

public class DestroyWall_Carton : MonoBehaviour
{
    public void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Object")
        {
            other.gameObject.SetActive(false);
        }
    }
}
