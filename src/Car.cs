/*
 * Slides this object along its own x axis each frame, right at _speed1 and left at _speed2 units
 * per second, depending on which flags are set, and returns _car to _carOriginTransform's position
 * once its x exceeds 210.
 */
using UnityEngine;

public class Car : MonoBehaviour
{
    public float _speed1, _speed2;
    public bool _carRight, _carLeft;

    public GameObject _car;
    public Transform _carOriginTransform;

    private void Update()
    {
        CarRespawn();

        if (_carRight)
        {
            CarRight();
        }
        if (_carLeft)
        {
            CarLeft();
        }
    }

    private void CarRight()
    {
        transform.Translate(Vector3.right * _speed1 * Time.deltaTime);
    }

    private void CarLeft()
    {
        transform.Translate(Vector3.left * _speed2 * Time.deltaTime);
    }

    private void CarRespawn()
    {
        if (_car.transform.position.x > 210)
        {
            _car.transform.position = _carOriginTransform.transform.position;
        }
    }


}
