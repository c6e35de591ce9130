/*
 * Reads input axes and buttons each frame and drives the player: movement goes to PlayerControls,
 * menu buttons go to GameManager, and the aim stick turns the crosshair, fires through PlayerShot
 * and sets the _isRunning and _isShooting flags that other scripts read. Awake replaces any
 * GameManager set in the inspector with the one on the object named "GameManager".
 */
using UnityEngine;

public class PlayerInputs : MonoBehaviour
{
    public Vector3 _direction = Vector3.zero;

    public Vector3 _rotatDirection = Vector3.zero;

    [SerializeField]
    private PlayerControls _movement;
    [SerializeField]
    private GameManager _gameManager;
    [SerializeField]
    private PlayerShot _shot;

    [SerializeField]
    private float _nextTime;
    private float _next;

    public bool _fire;
    private bool _shoots, _canShoots;
    public bool _isShooting, _isRunning;

    private void Awake()
    {
        _gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
    }

    private void Update()
    {
        PlayerMovementInput();
        InputMenu();
        PlayerShot();
    }

    private void PlayerMovementInput()
    {
        //INPUT POUR LES DIRECTIONS DU JOUEUR
        _direction.z = Input.GetAxisRaw("Vertical");
        _direction.x = Input.GetAxisRaw("Horizontal");

        //APPEL DE FONCTIONS POUR BOUGER LE JOUEUR
        _movement.SetMovement(_direction);
        _movement.SetAcceleration(_direction);
    }

    private void InputMenu()
    {
        //APPEL DE FONCTIONS POUR LE BOUTON D'ECHAPPATOIRE OU POUR RESTART
        bool inputBack = Input.GetButton("BackToLobby");
        _gameManager.BackToLobby(inputBack);

        bool inputRestart = Input.GetButton("RestartGame");
        _gameManager.RestartGame(inputRestart);
    }

    private void PlayerShot()
    {
        //INPUT POUR LES DIRECTIONS DU TIR
        _rotatDirection.x = -Input.GetAxisRaw("VerticalOrientation");
        _rotatDirection.z = Input.GetAxisRaw("HorizontalOrientation");

        //INPUT POUR TIRER
        _fire = Input.GetButtonDown("Shot");

        //CONDITION POUR TOURNER LE VISEUR DE TIR
        if (_rotatDirection.magnitude > 0.005f)
        {
            _shot.SetRotationCrosshair(_rotatDirection);
        }
        if (_rotatDirection.magnitude < 0.005f)
        {
            // This fallback works out to Vector3.forward, so a centred stick points the crosshair
            // along world +z.
            _shot.SetRotationCrosshair(Quaternion.Euler(0, 90, 0) * Vector3.left);
        }



        // _shoots latches when a shot fires and clears only once the stick drops below 0.5, so
        // holding it past 0.95 fires once per push instead of every frame.
        if (_rotatDirection.magnitude < 0.5f)
        {
            _shoots = false;
        }
        if (_rotatDirection.magnitude > 0.95f && _shoots == false)
        {
            _isShooting = true;
            Debug.Log("Ah salut !");
            _shoots = true;
            _movement._acctualSpeed = 0;
            _movement.SetRotation(_rotatDirection);
            _shot.Shot();
            // _isShooting stays true only on the firing frame; until _next passes, the run branch
            // is blocked and the else branch clears both flags.
            _next = Time.time + _nextTime;
        }
        else if (_direction.magnitude > 0.5f && Time.time > _next)
        {
            // Axes are stored as (-z, 0, x), as for the aim vector, so SetRotation points the
            // player's forward along the input; input (1,0,0) becomes (0,0,1), a 90° turn that
            // takes forward to +x.
            _movement.SetRotation(new Vector3(-_direction.z, 0, _direction.x));
            _isRunning = true;
        }
        else
        {
            _isRunning = false;
            _isShooting = false;
        }
    }

    /// <summary>
    /// Turns toward the aim and fires only on the frame Shot is pressed with the stick past 0.5,
    /// and sets neither _isRunning nor _isShooting.
    /// </summary>
    private void PlayerShot2()
    {
        //INPUT POUR LES DIRECTIONS DU TIR
        _rotatDirection.x = -Input.GetAxisRaw("VerticalOrientation");
        _rotatDirection.z = Input.GetAxisRaw("HorizontalOrientation");

        //INPUT POUR TIRER
        _fire = Input.GetButtonDown("Shot");

        if (_direction.magnitude > 0.5f && _fire == false && Time.time > _next)
        {
            _movement.SetRotation(new Vector3(-_direction.z, 0, _direction.x));
        }
        else if (_rotatDirection.magnitude > 0.5f && _fire == true)
        {
            //permet d'arreter le joueur lors du tir
            _movement._acctualSpeed = 0;
            _movement.SetRotation(_rotatDirection);
            _shot.Shot();
            _next = Time.time + _nextTime;
            _shot.SetRotationCrosshair(_rotatDirection);
        }
    }
}
