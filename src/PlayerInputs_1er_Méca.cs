/*
 * Reads movement and aim axes each frame. The player faces the aim stick when it is pushed past
 * 0.5 and the movement direction otherwise, and PlayerShot is asked to fire on every such aiming
 * frame, which leaves the rate limit to its own cooldown. Awake looks up the GameManager by object
 * name, and that GameManager receives the back-to-lobby button.
 */
using Cinemachine;
using UnityEngine;

public class PlayerInputs_1er_Méca : MonoBehaviour
{
    public Vector3 direction = Vector3.zero;
    public Vector3 rotatDirection = Vector3.zero;

    [SerializeField]
    private PlayerControls movement;
    [SerializeField]
    private GameManager gameManager;
    [SerializeField]
    private PlayerShot shot;
    public float rotation;

    [SerializeField]
    private float _nextTime = 0f;
    private float _next = 0f;


    private void Awake()
    {
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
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
        direction.z = Input.GetAxisRaw("Vertical");
        direction.x = Input.GetAxisRaw("Horizontal");

        rotatDirection.x = -Input.GetAxisRaw("VerticalOrientation");
        rotatDirection.z = Input.GetAxisRaw("HorizontalOrientation");


        if (rotatDirection.magnitude > 0.5f)
        {
            movement.SetRotation(rotatDirection);
        }
        else if (direction.magnitude > 0.5f && Time.time > _next)
        {
            movement.SetRotation(new Vector3(-direction.z, 0, direction.x));
            // After each turn toward the movement direction, the next one waits _nextTime seconds;
            // with the default 0 this means every frame.
            _next = Time.time + _nextTime;
        }


        //APPEL DE FONCTIONS POUR BOUGER LE JOUEUR
        movement.SetMovement(direction);
        movement.SetAcceleration(direction);
    }

    private void InputMenu()
    {
        //APPEL DE FONCTIONS POUR LE BOUTON D'ECHAPPATOIRE
        bool inputBack = Input.GetButton("BackToLobby");

        gameManager.BackToLobby(inputBack);
    }

    private void PlayerShot()
    {
        //APPEL DE FONCTIONS POUR TIRER
        if (rotatDirection.magnitude > 0.5f)
        {
            shot.Shot();
        }
    }
}
