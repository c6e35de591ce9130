/*
 * Moves the player's Rigidbody from directions sent by PlayerInputs. SetAcceleration restarts a
 * speed ramp on each frame without input, FixedUpdate raises _acctualSpeed along that ramp, and
 * SetMovement builds the velocity that PlayerMove applies.
 */
using UnityEngine;

public class PlayerControls : MonoBehaviour
{
    [SerializeField]
    private Rigidbody _playerRB;

    public float _speed = 5f;
    [SerializeField]
    private Vector3 _velocity;

    [SerializeField]
    private float _accelerationDuration = 0.5f;

    public Vector3 _currentMovement { get; private set; }

    public Vector3 direction;

    public float _acctualSpeed;
    private float accelerationStart;

    private void FixedUpdate()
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
        // Lerp clamps its factor to 0..1, so 0.25 s into a 0.5 s ramp at _speed 5 gives 2.5, and
        // the speed stays at 5 after that.
        float time = (Time.time - accelerationStart) / _accelerationDuration;

        _acctualSpeed = Mathf.Lerp(0, _speed, time);

        _playerRB.velocity = _velocity;
    }
}
