/*
 * Copies PlayerInputs' _isRunning and _isShooting flags into the Animator's isRunning and
 * isShooting bools every frame, and sets both parameters whichever of the four combinations holds.
 */
using UnityEngine;

public class PlayerAnimation : MonoBehaviour
{
    [SerializeField]
    private PlayerInputs _playerInput;
    [SerializeField]
    private Animator _playerAnimator;

    void Update()
    {
        // These parameter names must match the Animator Controller's bool parameters exactly, or
        // the values are not applied.
        if (_playerInput._isRunning && !_playerInput._isShooting)
        {
            _playerAnimator.SetBool("isRunning", true);
            _playerAnimator.SetBool("isShooting", false);
        }
        else if (_playerInput._isRunning && _playerInput._isShooting)
        {
            _playerAnimator.SetBool("isRunning", true);
            _playerAnimator.SetBool("isShooting", true);
        }
        else if (!_playerInput._isRunning && _playerInput._isShooting)
        {
            _playerAnimator.SetBool("isRunning", false);
            _playerAnimator.SetBool("isShooting", true);
        }
        else
        {
            _playerAnimator.SetBool("isRunning", false);
            _playerAnimator.SetBool("isShooting", false);
        }
    }
}
