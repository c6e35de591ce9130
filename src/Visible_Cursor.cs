/*
 * Hides the system mouse cursor, reapplying this every frame.
 */
using UnityEngine;

public class Visible_Cursor : MonoBehaviour
{
    void Update()
    {
        Cursor.visible = false;
    }
}
