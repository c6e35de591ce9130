/*
 * Ramps the player's speed from 0 to _speed over _accelerationDuration after each frame without
 * input, and applies a velocity built from the input direction and that speed to the Rigidbody
 * once per rendered frame.
 */
using UnityEngine;

public class PlayerControls_1er_Méca : MonoBehaviour
{
    [SerializeField]
    private Rigidbody _playerRB;

    public float _speed = 5f;
    [SerializeField]
    private Vector3 _velocity;

    [SerializeField]
    private float _accelerationDuration = 0.5f;
    [SerializeField]
    private float _speedRotation;

    public Vector3 _currentMovement { get; private set; }

    public Vector3 direction;

    public float _acctualSpeed;
    private float accelerationStart;

    private void Update()
    {
        PlayerMove();
    }

    public void SetAcceleration(Vector3 direction)
    {
        if (direction == Vector3.zero)
        {
            accelerationStart = Time.time;
            _acctualSpeed = 0;
        }
    }

    public void SetRotation(Vector3 rotationDelta)
    {
        transform.rotation = Quaternion.FromToRotation(Vector3.left, rotationDelta);
    }

    public void SetMovement(Vector3 direction)
    {
        // Keeps the Rigidbody's current vertical velocity so gravity is not cancelled.
        _velocity = new Vector3(direction.x * _acctualSpeed, _playerRB.velocity.y, direction.z * _acctualSpeed);
    }

    private void PlayerMove()
    {
        float time = (Time.time - accelerationStart) / _accelerationDuration;

        // Lerp clamps the factor, so the speed stops rising once it reaches _speed.
        _acctualSpeed = Mathf.Lerp(0, _speed, time);

        _playerRB.velocity = _velocity;
    }
}
